using System;

/// <summary>
/// Settings of the main menu's popups, from the MainMenuPopupData asset.
/// </summary>
public class MainMenuPopupData : SingletonAsset<MainMenuPopupData>
{
	[Serializable]
	public class StarterPackData
	{
		/// <summary>
		/// How many times the starter pack offer is shown before it expires.
		/// </summary>
		public int _NumberOfShows = 3;
	}

	public StarterPackData _StarterPack = new StarterPackData();
}
