using System;
using System.Diagnostics;

using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

/// <summary>
/// Database of colours for use in land and pets
/// </summary>
public class ColourPalette : ConfigDiffObject<ColourPalette>
{
	[Serializable]
	public class ColourNamePair
	{
		public string _Name = "White"; // Just a label for this colour entry, not used in-game.
		public UnityEngine.Color _Colour = UnityEngine.Color.white; // This is the suggested ColourPalette colour.
	}
	
	// These ideally should contain stuff we actually use in the game.
	public ColourNamePair[] _Colours = new ColourNamePair[1];

	/// <summary>
	/// Returns white when zIndex is negative, past the end, or the array is null, so callers need
	/// no range check of their own.
	/// </summary>
	public UnityEngine.Color GetColour( int zIndex )
	{
		if( zIndex >= 0 && _Colours != null && zIndex < _Colours.Length ) // != null bounds checking
		{
			return _Colours[zIndex]._Colour;
		}

		return UnityEngine.Color.white;
	}
}
