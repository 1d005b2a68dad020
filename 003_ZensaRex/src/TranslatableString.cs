using System;

/// <summary>
/// A text that the game shows to the player, as it is written in the asset that holds it.
/// </summary>
[Serializable]
public class TranslatableString
{
	public string _Text = string.Empty;

	public string Translate()
	{
		return _Text;
	}
}
