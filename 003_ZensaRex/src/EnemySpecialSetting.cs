/*
 * Holds the data for an enemy special, which can be authored and loaded as a config object. That
 * data is an icon resource, translated name and description, mana cost and a resource path to a
 * mechanic prefab. LoadMechanic instantiates that prefab once per name. The Mechanic property
 * later finds it again by file name. Subclasses copy their own values onto it in
 * SetupMechanicWithSettings. SetUpTexture loads the icon once and caches it for later calls.
 */
using System.IO;
using UnityEngine;
using System.Diagnostics;

public abstract class EnemySpecialSetting : ConfigDiffObject<EnemySpecialSetting>
{
	
	[ResourceAttribute("Art/UI/Resources/SpecialIcons", "SpecialIcons", typeof(Texture2D))]
	public string _UITexture="AirBoost";
	public TranslatableString _Name;
	public TranslatableString _Description;
	
	public int _ManaCost = 1;
	
	[RecursiveResourceAttribute("Prefabs/Resources/Mechanics/EnemySpecials", true)]
	public string _Mechanic;

	private Texture2D _texture2D = null;
	
	public Mechanic Mechanic
	{
		get
		{
			// The lookup uses Path.GetFileName, so only the last path segment (extension included)
			// is matched.
			return global::Mechanic.GetMechanic(Path.GetFileName(_Mechanic));
		}
	}
	
	public override string ToString ()
	{
		// Returns the last '/'-separated segment: "A/B/Stealth" gives "Stealth", and a path with
		// no '/' is returned whole.
		string[] strings = _Mechanic.Split(new char[] {'/'});
		return strings[strings.Length - 1];
	}
	
	public virtual void LoadMechanic()
	{
		// Skips loading when a mechanic of that name already exists, so repeated calls create only
		// one instance.
		if (!global::Mechanic.DoesMechanicExist(Path.GetFileName(_Mechanic)))
		{
			var stopWatch = Stopwatch.StartNew();
			GameObject mech = GameObject.Instantiate(Resources.Load(_Mechanic.ToString())) as GameObject;
			UnityEngine.Debug.Log("Time to load mechanic "+_Mechanic+": "+stopWatch.ElapsedMilliseconds+"ms");
			// The instance is renamed to the bare file name, which the existence check and lookup
			// match against.
			mech.name = Path.GetFileNameWithoutExtension(_Mechanic);
		}
	}
	
	public abstract void SetupMechanicWithSettings(float specialLevel);
	
	public void SetUpTexture(UITexture texture, bool makePixelPerfect = false)
	{
		// Unity's implicit bool check treats both a null and a destroyed UITexture as missing, and
		// the method returns after logging.
		if(!texture)
		{
			UnityEngine.Debug.LogError("Trying to set up texture for Special, but the UITexture is Null or missing!");
			return;
		}
		
		// The texture is loaded once and cached; later calls reuse it even if _UITexture changes.
		if(_texture2D == null)
		{
			if(string.IsNullOrEmpty(_UITexture))
			{
				// An empty icon path falls back to this object's name, and the field keeps that
				// value from then on.
				_UITexture = name;
			}
			
			_texture2D = Resources.Load(_UITexture, typeof(Texture2D)) as Texture2D;
		}
		
		texture.mainTexture = _texture2D;
		
		if(makePixelPerfect)
			texture.MakePixelPerfect();
	}
}
