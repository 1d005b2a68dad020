/*
 * UI item for one opponent choice. Initialise stores the opponent, passes it to every display
 * child, plays the used or available animation and disables the button once used. A click raises
 * OnSelected with the stored opponent and plays the selected animation when one is assigned.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(UIFolder))]
public class MultiplayerLadderOpponentItem : MonoBehaviour
{
	/// <summary>
	/// Starts with an empty delegate so raising it needs no null check.
	/// </summary>
	public event Action<MultiplayerLadderOpponent> OnSelected = delegate(MultiplayerLadderOpponent a) { };

	public Timeline _UsedTimeline;
	public Timeline _NotUsedTimeline;
	public Timeline _SelectedTimeline;

	private MultiplayerLadderOpponent _currentOpponent;

	private void Awake()
	{
		var button = GetComponentsInChildren<NGUIButton>(true)[0];
		button.ResetTrigger();
        button.Trigger.Triggered += () =>
		{
			OnSelected(_currentOpponent);
			
			if(_SelectedTimeline)
			{
				_SelectedTimeline.Play(true);
			}
		};
	}
	
	public void Initialise(MultiplayerLadderOpponentChoice opponent)
	{
		Debug.Log("Initialised for opponent "+opponent._Opponent._Name, gameObject);

		_currentOpponent = opponent._Opponent;

		foreach(MultiplayerOpponentDisplayItem displayItem in GetComponentsInChildren<MultiplayerOpponentDisplayItem>(true))
		{
			displayItem.InitialiseForOpponent(opponent._Opponent);
		}

		if(opponent._Used)
		{
			// Only the most recently beaten opponent plays the used animation; earlier ones jump
			// straight to its end state.
			if(MultiplayerLadderSaveGame.Instance.CurrentLadder._LastBeatenOpponent == opponent._Opponent)
			{
				_UsedTimeline.Play(true);
			}
			else
			{
				_UsedTimeline.GoToEnd();
			}
		}
		else
		{
			_NotUsedTimeline.Play(true);
		}

        GetComponentsInChildren<NGUIButton>(true)[0].Trigger.triggerEnabled = !opponent._Used;
	}
}
