/*
 * Side bar for a gate: shows its translated title, description and reward, and shows the unlock
 * button only when the gate can be claimed. Claiming marks the gate's story node complete,
 * refreshes the map, closes the popup, then shows an OK popup whose text gets the award message
 * and whose callback pays the award and saves.
 */
using System;
using UnityEngine;

public class GateMapLocationSideBar : MapLocationSideBar
{
    public UILabel _Title;

    public UILabel _Description;

    public NGUIButton _UnlockButton;

	public GateReward _Reward;
	
	public bool _Debug;
	
    GateMapLocation _gateMapLocation;

    public override void Initialise(MapLocation location, bool skipToVisibleState)
    {
        base.Initialise(location, skipToVisibleState);
        _gateMapLocation = location as GateMapLocation;

		var gateData = _gateMapLocation._GateNodeData;
		
		_Title.text = gateData._EventName.Translate();
        _Description.text = gateData._Description.Translate();

		// Only one reward is shown, with gems taking precedence over coins and coins over social;
		// the second argument picks the icon, and AwardCurrency uses the same order, so the shown
		// reward is the one paid.
		if(_gateMapLocation._GateNodeData._AwardedGems > 0)
		{
			_Reward.ShowReward(_gateMapLocation._GateNodeData._AwardedGems, 1);
		}
		else if(_gateMapLocation._GateNodeData._AwardedCoins > 0)
		{
			_Reward.ShowReward(_gateMapLocation._GateNodeData._AwardedCoins, 0);
		}
		else
		{
			// If gems and coins are both zero, the social amount is shown even when it is zero
			// too.
			_Reward.ShowReward(_gateMapLocation._GateNodeData._AwardedSocial, 2);
		}

		var readyToClickUnlock = true;
		
		if(!gateData.AnyConditionMet())
		{
		    readyToClickUnlock = false;
		}
		
        // they need to complete the parent of us before being able to claim the reward for this gate
		if(!MapSaveGame.Instance.IsStoryMatchComplete(location.Map._MapIndex, gateData._ParentId))
		{
		    readyToClickUnlock = false;
		}
		
        // Debug mode shows the button whatever the conditions.
        this._UnlockButton.gameObject.SetActive(_Debug || readyToClickUnlock);
        // Assignment replaces any earlier handler, so re-initialising does not stack unlock calls.
        _UnlockButton.Trigger.Triggered = UnlockGate;
    }
	   
    void UnlockGate()
    {
        // The node is marked complete before the refresh so the map is rebuilt with the new state.
        MapSaveGame.Instance.CompleteStoryMatch(_gateMapLocation.Map._MapIndex, _gateMapLocation._GateNodeData._Id);
        MapScreen.Instance.RefreshMap();
        MapScreen.Instance.ClosePopup(false);

        _gateMapLocation._GateNodeData.CompleteCriteria();
        PrefabSingleton<UIPopup>.Instance.ShowOK(
            SingletonAsset<GenericPopups>.Instance.GetPopup(GenericPopups.MapPopups.GateUnlockedAward),
            AwardCurrency, ProcessString); 
    }

    private void AwardCurrency()
    {
        if(_gateMapLocation._GateNodeData._AwardedGems > 0)
        {
            // The detail reads map_, the quest's current map index, an underscore and the gate id,
            // e.g. map_2_7.
            PlayerStats.Instance.AddGems(
                    _gateMapLocation._GateNodeData._AwardedGems,
                    "gate_unlock_award", 
                    "map_" + _gateMapLocation._GateNodeData._QuestData.CurrentMapIndex + "_" +  _gateMapLocation._GateNodeData._Id);
        }
        else if(_gateMapLocation._GateNodeData._AwardedCoins > 0)
        {
            PlayerStats.Instance.AddCoins(
                    _gateMapLocation._GateNodeData._AwardedCoins,
                    "gate_unlock_award", 
                    "map_" + _gateMapLocation._GateNodeData._QuestData.CurrentMapIndex + "_" +  _gateMapLocation._GateNodeData._Id);
        }
        else
        {
            PlayerStats.Instance.AddSocialCurrency(
                    _gateMapLocation._GateNodeData._AwardedSocial,
                    "gate_unlock_award", 
                    "map_" + _gateMapLocation._GateNodeData._QuestData.CurrentMapIndex + "_" +  _gateMapLocation._GateNodeData._Id);
        }
        SaveGame.Instance.SaveAllGameData();
    }

    public string ProcessString(string text)
    {
        text = text.Replace("{AWARD_MESSAGE}", _gateMapLocation._GateNodeData._AwardMessage.Translate());
        return text;
    }
}
