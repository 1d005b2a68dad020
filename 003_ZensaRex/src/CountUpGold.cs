/*
 * Animates a gold label from a start value to a total taken from FightStats over the
 * TimelineEffect's duration, then shows the exact total. Trigger picks the start and end for the
 * chosen stat and disables any FightStatsDisplay on the label. Update adds the rate each frame,
 * and FinaliseCountup writes the end value.
 */
using UnityEngine;

public class CountUpGold : EventReceiver
{
	public enum Type
	{
		GOLD_WON,
		GOLD_COLLECTED,
		TOTAL_GOLD,
		
		GOLD_LOST
	};
	
	public UILabel _Label = null;
	
	public Type _StatToCountup = Type.GOLD_WON;
	
	bool _isCounting = false;
	float _quantityShown = 0;
	int _endingQuantity = 0;
	float _coinsPerSecond = 0;
	
	/// <summary>
	/// Only the two stats that count from zero reset the label before triggering; the others keep
	/// whatever text the label already has.
	/// </summary>
	void Awake()
	{
		if(_StatToCountup == Type.GOLD_WON || _StatToCountup == Type.GOLD_COLLECTED)
		{
			_Label.text = "0";
		}
	}
	
	public override void Trigger()
	{
		float duration = GetComponent<TimelineEffect>().duration;
		
		FightStatsDisplay displayComponent = _Label.GetComponent<FightStatsDisplay>();
		if(displayComponent != null)
		{
			displayComponent.enabled = false;
		}
		
		switch(_StatToCountup)
		{
		case Type.GOLD_COLLECTED:
			_quantityShown = 0f;
			_endingQuantity = (int)FightStats.IntCoins;
			break;
			
		case Type.GOLD_WON:
			_quantityShown = 0f;
			_endingQuantity = (int)FightStats.WinningCoins;
			break;
			
		case Type.TOTAL_GOLD:
			_quantityShown = 0f;
			_endingQuantity = (int)FightStats.IntCoins + (int)FightStats.WinningCoins;
			break;
			
		// Start equals end here, so the rate is zero and the first Update finishes at once. For
		// example, 249.6 unawarded coins round to 250, and adding 1000 for a win shows 1250.
		case Type.GOLD_LOST:
			_endingQuantity = Mathf.RoundToInt((float)FightStats.FloatCoinsNotAwarded) + FightInfo.CoinsForWin;
			_quantityShown = (float)_endingQuantity;
			break;
		}
		
		_coinsPerSecond = (_endingQuantity - _quantityShown) / duration;
		
		_isCounting = true;
	}
	
	void Update()
	{
		if(_isCounting)
		{
			_quantityShown += Time.deltaTime * _coinsPerSecond;
			_Label.text = ((int)_quantityShown).ToString();
			if(_quantityShown >= (float)_endingQuantity)
			{
				FinaliseCountup();
			}
		}
	}
	
	/// <summary>
	/// Disabling the object mid-count shows the final amount; an untriggered label keeps its text.
	/// </summary>
	void OnDisable()
	{
		if(_isCounting)
			FinaliseCountup();
	}
	
	void FinaliseCountup()
	{
		_isCounting = false;
		_Label.text = _endingQuantity.ToString();
	}
}
