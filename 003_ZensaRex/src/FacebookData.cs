using System;

/// <summary>
/// What the game posts to Facebook, from the FacebookData asset.
/// </summary>
public class FacebookData : SingletonAsset<FacebookData>
{
	[Serializable]
	public class Brag
	{
		public TranslatableString _Title = new TranslatableString();
		public TranslatableString _Caption = new TranslatableString();
		public TranslatableString _Description = new TranslatableString();
		public string _PictureURL;
	}

	public string WarriorsStoreURL;
	public Brag _LeaderboardBrag = new Brag();
}
