/*
 * Forwards a timeline trigger to BattleController: each flag that is set runs its action, and when
 * several are set they all run in one Trigger call in this order: start, apply stats, golden
 * heart, continue, then quit.
 */
using UnityEngine;

public class BattleEvents : EventReceiver
{
    public bool _StartBattle = false,
        _ApplyStats = false,
        _GoldenHeart = false,
        _ContinueBattle = false,
        _QuitBattle = false;

    public override void Trigger()
    {
        if (_StartBattle)
        {
            BattleController.Instance.StartBattle();
        }

        if (_ApplyStats)
        {
            BattleController.Instance.ApplyStats();
        }
        
        if (_GoldenHeart)
        {
            BattleController.Instance.GoldenHeart();
        }

        if (_ContinueBattle)
        {
            BattleController.Instance.ContinueBattle();
        }
		
		if(_QuitBattle)
		{
			BattleController.Instance.QuitBattle();
		}
    }
}
