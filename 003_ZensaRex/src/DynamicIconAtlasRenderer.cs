/*
 * Renders the fight's warrior, enemy and special icons through a camera for a few frames, then
 * switches the camera and panel off. Start loads each warrior's HUD texture synchronously into its
 * slot, with a fallback texture, and turns rendering on. OnPostRender counts frames once the
 * camera's target texture exists and stops after the fifth. Resuming from a pause starts the cycle
 * again.
 */
using UnityEngine;

public class DynamicIconAtlasRenderer : MonoBehaviour
{
	public UITexture[] _Warrior;
	public UITexture[] _Enemy;
	public UITexture[] _Specials;
	
	public UIPanel _Panel;
	public Camera _Camera;
	
	int _numberOfRenders = 0;
	
	// Use this for initialization
	void Start ()
	{
		// Each slot array needs at least as many entries as there are warriors on its side, or the
		// indexing throws.
		for(int i = 0; i < FightInfo.YourWarriors.Count;i++)
		{
			_Warrior[i].SetMainTextureResourcePath(FightInfo.YourWarriors[i].Outfit.HUDTexturePath, GameColours.Instance._MissingWarriorTexture, LoadMethod.Synchronous, UITexture.PixelPerfect.NotPixelPerfect);
			FightInfo.YourWarriors[i].Special.SetUpTexture(_Specials[i], WarriorType.Local, i);
		}
		for(int i = 0; i < FightInfo.OpponentWarriors.Count;i++)
		{
			_Enemy[i].SetMainTextureResourcePath(FightInfo.OpponentWarriors[i].Outfit.HUDTexturePath, GameColours.Instance._MissingWarriorTexture, LoadMethod.Synchronous, UITexture.PixelPerfect.NotPixelPerfect);
		}
		_numberOfRenders = 0;
		_Panel.gameObject.SetActive(true);
		_Camera.enabled = true;
	}
	
	void OnPostRender()
	{
		if(_Camera.targetTexture.IsCreated())
		{
			// Counts 0 to 3 keep rendering and the post-render at count 4 disables, so five frames
			// are drawn into a created texture.
			if(_numberOfRenders >= 4)
			{
				_Panel.gameObject.SetActive(false);
				_Camera.enabled = false;
			}
			++_numberOfRenders;
		}
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		if(!pauseStatus)
		{
			_numberOfRenders = 0;
			_Panel.gameObject.SetActive(true);
			_Camera.enabled = true;
		}
	}
}
