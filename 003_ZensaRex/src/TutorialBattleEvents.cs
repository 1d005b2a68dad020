/*
 * Applies tutorial changes to a battle when the event fires. Each boolean set in the inspector
 * selects one change to a battle singleton: hiding consumables, power segments, tactic buttons or
 * the pause button, pausing or resuming the intro timeline, switching coin, heart or
 * opponent-attack handling, toggling the automatic strike, or granting power segments. Trigger
 * checks every flag in a fixed order and applies all that are set, so one component can bundle
 * several changes.
 */
using UnityEngine;

public class TutorialBattleEvents : EventReceiver
{

	public bool _HideConsumables = false;
	public bool _HidePowerSegments = false;
	public bool _HideTacticButtons = false;
	public bool _HidePauseButton = false;
	public bool _DisableCoinCollection = false;
	public bool _DisableHeartCollection = false;
	public bool _EnableHeartCollection = false;
	public bool _DisableOpponentAttack = false;
	public bool _EnableOpponentAttack = false;
	public bool _DisableOpponentSpecials = false;

	public bool _EnableAutomaticStrike = false;
	public bool _DisableAutomaticStrike = false;

	public bool _PauseIntroSequence;
	public bool _ResumeIntroSequence;

	public bool _AddMana;

	public override void Trigger()
	{
		if (_HideConsumables)
		{
			ConsumablesMechanic.Instance.gameObject.SetActive(false);
		}
		if (_HidePowerSegments)
		{
			// Both the current mana and the starting segment count are cleared, so the bar is
			// empty now and its configured start value is zero too.
			TacticsMechanic.Instance.RemoveMana(10);
			TacticsMechanic.Instance._StartingNumberOfPowerSegments = 0;
		}
		if (_HideTacticButtons)
		{
			TacticsMechanic.Instance._HideTacticButtons = true;
		}
		if (_HidePauseButton)
		{
			PauseButton.Instance.gameObject.SetActive(false);
		}
		if (_PauseIntroSequence)
		{
			IntroSequence.Instance.GetComponent<TimelineSequence>().Paused = true;
		}
		if (_ResumeIntroSequence)
		{
			IntroSequence.Instance.GetComponent<TimelineSequence>().Paused = false;
		}
		if (_DisableCoinCollection)
		{
			LayoutLootController.Instance._TurnOffCoinCollection = true;
		}
		if (_DisableHeartCollection)
		{
			RadialLootController.Instance._TurnOffHeartCollection = true;
		}
		// Each enable flag for hearts is checked after its disable flag, so if both are set on one
		// component the enable wins and heart collection stays on.
		if (_EnableHeartCollection)
		{
			RadialLootController.Instance._TurnOffHeartCollection = false;
		}
		if (_DisableOpponentSpecials)
		{
			OpponentAttackMechanic.Instance._TurnOffSpecials = true;
		}
		if (_DisableOpponentAttack)
		{
			OpponentAttackMechanic.Instance._SkipOpponentAttack = true;
		}
		// As with hearts, enabling is checked last, so setting both attack flags leaves the
		// opponent attack on.
		if (_EnableOpponentAttack)
		{
			OpponentAttackMechanic.Instance._SkipOpponentAttack = false;
		}
		if (_EnableAutomaticStrike)
		{
			ConsumablesMechanic.Instance.PerfectStrikeActive = true;
		}
		// Here the order is reversed: disabling comes after enabling, so setting both leaves the
		// perfect strike off.
		if (_DisableAutomaticStrike)
		{
			ConsumablesMechanic.Instance.PerfectStrikeActive = false;
		}
		if (_AddMana)
		{
			// Three calls of one segment each give three segments in total.
			TacticsMechanic.Instance.AddPowerSegment(1);
			TacticsMechanic.Instance.AddPowerSegment(1);
			TacticsMechanic.Instance.AddPowerSegment(1);
		}

	}
}
