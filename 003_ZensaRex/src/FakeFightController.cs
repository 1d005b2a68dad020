using UnityEngine;

public class FakeFightController : MonoBehaviour
{
	public UILabel _FightInfoLabel;
	
	// Use this for initialization
	void Awake ()
	{
		
	}
}
