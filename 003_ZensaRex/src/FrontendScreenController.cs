using UnityEngine;

/// <summary>
/// The front end's screens; the opponent warrior shown on them.
/// </summary>
public class FrontendScreenController : SceneSingleton<FrontendScreenController>
{
	public GameObject _OpponentWarrior;
}
