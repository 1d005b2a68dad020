/*
 * Animates a gold label counting down from collected plus winning coins to zero over the duration
 * of the TimelineEffect on the same object. Trigger disables any FightStatsDisplay on the label so
 * it cannot overwrite the count, and sets a fixed rate. Update then subtracts that rate each frame
 * until FinaliseCountup writes "0"; disabling the object also finalises.
 */
using UnityEngine;

public class CountDownGold : EventReceiver
{
	public UILabel _Label = null;

	bool _isCounting = false;
	float _quantityShown = 0;
	float _coinsPerSecond = 0;

	public override void Trigger()
	{
		float duration = GetComponent<TimelineEffect>().duration;
		
		FightStatsDisplay displayComponent = _Label.GetComponent<FightStatsDisplay>();
		if(displayComponent != null)
		{
			displayComponent.enabled = false;
		}
		
		_quantityShown = (int)FightStats.IntCoins + (int)FightStats.WinningCoins;
		// The rate spreads the whole amount over the duration: 300 coins over 2 seconds drop by
		// 150 per second.
		_coinsPerSecond = _quantityShown / duration;
		
		_isCounting = true;
	}
	
	void Update()
	{
		if(_isCounting)
		{
			_quantityShown -= Time.deltaTime * _coinsPerSecond;
			_Label.text = ((int)_quantityShown).ToString();
			if(_quantityShown <= 0)
			{
				FinaliseCountup();
			}
		}
	}
	
	void OnDisable()
	{
		FinaliseCountup();
	}
	
	void FinaliseCountup()
	{
		_isCounting = false;
		_Label.text = "0";
	}
}
