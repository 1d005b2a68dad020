using System;

/// <summary>
/// A text that the game shows to the player, as it is written in the asset that holds it.
/// </summary>
[Serializable]
public class TranslatableString
{
	public string _Text = string.Empty;
	/// <summary>
	/// The text for a count other than one.
	/// </summary>
	public string _PluralText = string.Empty;

	public string Translate()
	{
		return _Text;
	}

	public string Translate(int zCount)
	{
		return zCount == 1 ? _Text : _PluralText;
	}
}
