/*
 * One rung on the ladder screen: shows its battle point reward and drives its won, lost and
 * up-next animations.
 */
using UnityEngine;

public class MultiplayerLadderUIItem : MonoBehaviour
{
    public int _LadderIndex;
    public UILabel _BattlePoints;

    public Timeline _WonTimeline;
	public Timeline _LostTimeline;
	public Timeline _UpNextTimeline;
    
    void Start()
	{
	    if(!FightInfo.FrontEndInitialised)
	    {
	        // Without an initialised front end the label shows the rung index instead of a reward.
	        _BattlePoints.text = _LadderIndex.ToString();
	    }
	    else
	    {
		    _BattlePoints.text = MultiplayerLadderSaveGame.Instance.CurrentLadder._Entries[_LadderIndex]._BattlePoints.ToString();
		}
    }

    public void Won(System.Action finishedCallback)
	{
		_WonTimeline.Play();
		_WonTimeline.OnFinishedPlaying += finishedCallback;
	}

    public void PreWon()
	{
		// Rewinding to the start shows the rung as not yet won, ready for Won to play.
		_WonTimeline.GotoTime(0.0f);
	}

    public void AlreadyWon()
    {
        // Jumping to the end shows the finished won state without playing it.
        _WonTimeline.GotoTime(_WonTimeline.length);
    }

    public void Lost(System.Action finishedCallback)
	{
		_LostTimeline.Play();
		_LostTimeline.OnFinishedPlaying += finishedCallback;
	}

	public void UpNext()
	{
		if(_UpNextTimeline)
		{
			_UpNextTimeline.Play();
		}
	}
}
