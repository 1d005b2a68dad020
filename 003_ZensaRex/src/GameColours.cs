/*
 * Holds the game's shared UI colours as a singleton asset, loaded lazily from the Resources path
 * "GameColours". Instance loads it on first access. OnDestroy clears the static reference, so the
 * next access loads it again.
 */
using UnityEngine;

class GameColours : ConfigDiffObject<GameColours>
{
	private static GameColours _instance;
	public static GameColours Instance
	{
		get { InitialiseNow(); return _instance; }
	}
	public static void InitialiseNow()
	{
		// Loading runs only while _instance is null, so repeated calls reuse the same asset.
		if( _instance == null )
		{
			_instance = Resources.Load("GameColours", typeof(GameColours)) as GameColours;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		_instance = null;
	}

	public Texture2D _MissingWarriorTexture;
	
	/// <summary>
	/// Pairs a text symbol with the colour used for it.
	/// </summary>
	[System.Serializable]
	public class LabelColor
	{
		public string 	    _Symbol = string.Empty;
		public Color        _Color = Color.white;
	}
	public LabelColor[] _LabelColors;
	
	// The values of poor, good, and great stats compared to the player's warrior
	public Color _BetterStatColor	= Color.green;
	public Color _SameStatColor	    = Color.white;
	public Color _WorseStatColor	= Color.red;
	
	public Color _HealthRelatedColor		= Color.red;
	public Color _ManaRelatedColor			= new Color( 140f / 255f, 255f / 255f, 253f / 255f );
	public Color _PoisonRelatedColor		= new Color( 242f / 255f, 0f, 255f / 255f );
	public Color _SleepRelatedColor			= Color.white;
	
	/// <summary>
	/// The low, mid and high stat bands default to red, yellow and green.
	/// </summary>
	public Color _LowStatColour  = Color.red;
	public Color _MidStatColour	 = Color.yellow;
	public Color _HighStatColour = Color.green;

	public Color	_AirElementalColor   = Color.yellow;
	public Color	_FireElementalColor  = Color.red;
	public Color	_EarthElementalColor = Color.green;
	public Color	_WaterElementalColor = Color.white;
	
	public Color	_DisabledInTutorialMultiplyTint = new Color( 0.5f, 0.5f, 0.5f, 1.0f );

	public Color	_LeaderboardLocalPlayerColor = Color.white;
	public Color	_LeaderboardOtherPlayerColor = Color.grey;
}
