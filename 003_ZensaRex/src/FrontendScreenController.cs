using UnityEngine;

/// <summary>
/// The front end's screens; the opponent warrior shown on them.
/// </summary>
public class FrontendScreenController : SceneSingleton<FrontendScreenController>
{
	public GameObject _OpponentWarrior;

	/// <summary>
	/// The screen most recently moved to.
	/// </summary>
	public string CurrentScreen { get; private set; }

	/// <summary>
	/// Moves to the named screen: its child of that name is shown and the other screens hidden.
	/// </summary>
	public void DoTransition(string zScreen)
	{
		CurrentScreen = zScreen;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform screen = transform.GetChild(i);
			screen.gameObject.SetActive(screen.name == zScreen);
		}
	}
}
