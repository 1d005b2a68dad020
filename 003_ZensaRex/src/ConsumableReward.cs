/*
 * A server-granted reward holding counts of two consumable kinds. Applying it adds both counts to
 * the consumables save game under the "server_reward" source. Its message and ConsumableType take
 * PerfectStrike whenever that count is positive and otherwise fall back to ManaChunk.
 */
using UnityEngine;

public class ConsumableReward : ServerReward{

   
	public int PerfectStrike;
	public int ManaChunk;

	public override bool IsValid
	{
		get{
			return true;
		}
	}


	public override void ApplyToSaveGame(string serverReceipt){
		// Both kinds are added every time, even when one count is zero.
		ConsumablesSaveGame.Instance.AddConsumable(ConsumableTypeEnum.PerfectStrike, "server_reward", PerfectStrike);
		ConsumablesSaveGame.Instance.AddConsumable(ConsumableTypeEnum.ManaChunk, "server_reward", ManaChunk);
	}

	public override string RewardMessage{
		get{
		   if(PerfectStrike > 0)
		   {
			   return string.Format(ServerTranslations.Instance._PlPerfectStrikePrize.Translate(PerfectStrike), PerfectStrike);
		   }

		   // Reached whenever PerfectStrike is not positive. A reward with both counts set
		   // therefore describes only its PerfectStrike part.
		   return string.Format(ServerTranslations.Instance._PlManaPotionPrize.Translate(ManaChunk), ManaChunk);
		}
	}

	public override string ShortRewardMessage{
		get{
		   return RewardMessage;
		}
	}

	public override RewardType Type{
		get{
			return RewardType.Consumable;
		}
	}

	public ConsumableTypeEnum ConsumableType{
		get{
		   if(PerfectStrike > 0)
		   {
					return ConsumableTypeEnum.PerfectStrike;
		   }

		   if(ManaChunk > 0)
		   {
				   return ConsumableTypeEnum.ManaChunk;
		   }

		   // should never happen
		   Debug.LogError("ConsumableReward rewarded 0 consumables for all known types, defaulting to PerfectStrike");
		   return ConsumableTypeEnum.PerfectStrike;
		}
	}
}
