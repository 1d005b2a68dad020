/*
 * Lets the player choose which warrior's helmet, body, shield and sword to wear. Event indices
 * from the generic event handler move each slot's index in PlayerStats forward or back through
 * DressUpWarriors. Locked warriors are skipped unless the cheat toggle is on. UpdateWarrior then
 * shows the chosen warriors' names. Leaving for the front end saves game data only if a slot
 * changed after Start.
 */
using UnityEngine;

public class DressUpController : GenericEventHandler
{
	public Warrior	_Warrior;

	public UILabel	_HelmetLabel;
	public UILabel	_BodyLabel;
	public UILabel	_ShieldLabel;
	public UILabel	_SwordLabel;
    public UILabel _CheatLabel;

	private DressUpWarriors		_dressUpData;
    /// <summary>
    /// Set by UpdateWarrior and cleared at the end of Start, so only the player's own changes cause
    /// a save.
    /// </summary>
    private bool _needToSave;
    /// <summary>
    /// When true, cycling ignores unlock state and every warrior in the list can be picked.
    /// </summary>
    private bool _unlockAllWarriors;
	
	public enum eDressUpEvents
	{
		HELMET_NEXT,
		HELMET_PREVIOUS,
		BODY_NEXT,
		BODY_PREVIOUS,
		SHIELD_NEXT,
		SHIELD_PREVIOUS,
		SWORD_NEXT,
		SWORD_PREVIOUS,
		LOAD_FRONTEND,
        TOGGLE_CHEAT
	}

	private void Start()
	{
		_HelmetLabel.text = "Not set";
		_BodyLabel.text = "Not set";
		_ShieldLabel.text = "Not set";
		_SwordLabel.text = "Not set";
		_CheatLabel.text = "Enable All\nOutfits";

		_dressUpData = DressUpWarriors.Instance;

		UpdateWarrior ();

        // This must come after UpdateWarrior, which sets the flag, so the first display does not
        // count as a change.
        _needToSave = false;
	}

	public override System.Type GetEnumType()
	{
		// The event indices passed to TriggerGenericEvent are cast to this enum.
		return typeof(eDressUpEvents);
	}

	public override void TriggerGenericEvent(int zEventIndex)
	{
        bool changed = false;

        PlayerStats playerStats = PlayerStats.Instance;

		// An index outside the enum falls to the default case, which only logs it.
		switch((eDressUpEvents)zEventIndex)
		{
			default:
                Debug.Log("Triggered unknown event : " + zEventIndex);
				break;

			case eDressUpEvents.HELMET_NEXT:
                playerStats.DressUpHelmet = _dressUpData.GetNextUnlockedIndex(playerStats.DressUpHelmet, _unlockAllWarriors);
                changed = true;
				break;

			case eDressUpEvents.HELMET_PREVIOUS:
                playerStats.DressUpHelmet = _dressUpData.GetPreviousUnlockedIndex(playerStats.DressUpHelmet, _unlockAllWarriors);
				changed = true;
				break;

			case eDressUpEvents.BODY_NEXT:
                playerStats.DressUpBody = _dressUpData.GetNextUnlockedIndex(playerStats.DressUpBody, _unlockAllWarriors);
				changed = true;
				break;

			case eDressUpEvents.BODY_PREVIOUS:
                playerStats.DressUpBody = _dressUpData.GetPreviousUnlockedIndex(playerStats.DressUpBody, _unlockAllWarriors);
				changed = true;
				break;

			case eDressUpEvents.SHIELD_NEXT:
                playerStats.DressUpShield = _dressUpData.GetNextUnlockedIndex(playerStats.DressUpShield, _unlockAllWarriors);
				changed = true;
				break;

			case eDressUpEvents.SHIELD_PREVIOUS:
                playerStats.DressUpShield = _dressUpData.GetPreviousUnlockedIndex(playerStats.DressUpShield, _unlockAllWarriors);
				changed = true;
				break;

			case eDressUpEvents.SWORD_NEXT:
                playerStats.DressUpSword = _dressUpData.GetNextUnlockedIndex(playerStats.DressUpSword, _unlockAllWarriors);
				changed = true;
				break;

			case eDressUpEvents.SWORD_PREVIOUS:
                playerStats.DressUpSword = _dressUpData.GetPreviousUnlockedIndex(playerStats.DressUpSword, _unlockAllWarriors);
				changed = true;
				break;

			case eDressUpEvents.LOAD_FRONTEND:
                // Nothing is saved if no slot changed while this screen was open.
                if (_needToSave)
		            SaveGame.Instance.SaveAllGameData();
				Application.LoadLevel("FrontEnd");
				break;

			case eDressUpEvents.TOGGLE_CHEAT:
				// Toggling only affects later cycling; slots already chosen stay as they are.
				_unlockAllWarriors = !_unlockAllWarriors;
                _CheatLabel.text = _unlockAllWarriors ? "Disable\nAll\nOutfits" : "Enable\nAll\nOutfits";
				break;
		}

		if (changed)
		{
			UpdateWarrior();
		}
	}
	
	private void UpdateWarrior()
	{
        PlayerStats playerStats = PlayerStats.Instance;

        WarriorVisuals visuals = ScriptableObject.CreateInstance<WarriorVisuals>();

        // Each slot's stored index is used directly as an index into _WarriorList, so it must be
        // within that array's bounds.
        _HelmetLabel.text = _dressUpData._WarriorList[playerStats.DressUpHelmet]._Name;
        _BodyLabel.text = _dressUpData._WarriorList[playerStats.DressUpBody]._Name;
        _ShieldLabel.text = _dressUpData._WarriorList[playerStats.DressUpShield]._Name;
        _SwordLabel.text = _dressUpData._WarriorList[playerStats.DressUpSword]._Name;

        _needToSave = true;
    }
}
