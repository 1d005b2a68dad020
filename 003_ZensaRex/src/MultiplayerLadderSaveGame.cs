/*
 * Lazily created singleton that holds the current multiplayer ladder and registers itself with
 * SaveGame as "MultiplayerLadder" on first access. Setting CurrentLadder or completing an entry
 * marks the data changed and saves all game data at once. Bank pays out the ladder's battle points
 * and gold and clears it, but only when the player is logged in with Facebook. Lost clears the
 * ladder without paying and without saving straight away.
 */
using P31RestKit;
using UnityEngine;

public class MultiplayerLadderSaveGame : ISaveable
{
    private static MultiplayerLadderSaveGame _instance = null;

    public MultiplayerLadder CurrentLadder
    {
        get
        {
            return _ladder;
        }
        set
        {
            _ladder = value;
            // Assigning null saves too, so clearing the ladder through this setter is written out
            // at once.
            GameDataChanged = true;
            SaveGame.Instance.SaveAllGameData();
        }
    }

    public void MigrateSaveGame()
    {
    }

    public void InitialiseSaveable()
    {
    }

    public static MultiplayerLadderSaveGame Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MultiplayerLadderSaveGame();
                SaveGame.Instance.RegisterSystem("MultiplayerLadder", _instance);
            }

            return _instance;
        }
    }

    public void Bank()
    {
        // Nothing to pay out when no ladder is running.
        if (CurrentLadder == null)
        {
            return;
        }

        {
            BattleController.BattlePointsData battlePointsData = new BattleController.BattlePointsData();
            battlePointsData._BattlePoints = CurrentLadder.BattlePointsWon;

            if (SelfInstantiatingSingleton<WarriorsFacebook>.Instance.IsLoggedIn())
            {
                // The request isn't awaited: rewards are granted below without waiting for the
                // server, and its result is only logged.
                new SimpleStringHttpServiceRequest(
                    "/battle-braves/battle-points/",
                    HttpMethod.POST)
                {
                    SuccessCallback = responseBody =>
                    {
                        Debug.Log("Saved battle points successfully: message=" + responseBody);
                    },
                    FailureCallback = errorCode =>
                    {
                        Debug.Log("Failed to save battle points: errorCode=" + errorCode);
                    },
                    FakeResponseDataString = string.Empty,
                    DataObject = battlePointsData,
                }.Request();

                PlayerStats.Instance.BattlePoints += CurrentLadder.BattlePointsWon;
                PlayerStats.Instance.AddCoins(CurrentLadder.GoldWon, "multiplayer_ladder", string.Empty, false);

                // Goes through the setter, so clearing the ladder marks it changed and saves all
                // game data.
                CurrentLadder = null;
            }
            else
            {
                // Without a login the ladder is kept, so its rewards can still be banked later.
                Debug.LogWarning("Battle points not saved as user has not logged in using Facebook");
            }
        }
    }

    public bool LoadGameData(SaveGameData loadedData)
    {
        throw new UnityException("Morgan thought this save game wasn't being used any more so he didn't fix up the interface when he refactored the general save game system");
    }

    public void SaveGameData(SaveGameData dataToSave)
    {
        throw new UnityException("Morgan thought this save game wasn't being used any more so he didn't fix up the interface when he refactored the general save game system");
    }

    public void Lost()
    {
        _ladder = null;
        // Unlike the setter, this only flags the change and leaves saving to the next save.
        GameDataChanged = true;
    }

    private MultiplayerLadder _ladder;

    public void ResetGameData()
    {
        _ladder = null;
    }

    public bool GameDataChanged
    {
        get;
        set;
    }

    public void CompleteEntry(MultiplayerLadderOpponent chosenOpponent)
    {
        // Throws if no ladder is set.
        _ladder.CompleteCurrent(chosenOpponent);

        // save
        GameDataChanged = true;
        SaveGame.Instance.SaveAllGameData();
    }
}
