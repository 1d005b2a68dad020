/*
 * Each method names one analytics event and hands it, with its fields, to Queue; nothing here
 * sends anything, so delivery is left to the queue. Field names are written in snake case. Fields
 * are passed either as a dictionary or as name and value arguments that alternate.
 */
using System.Collections.Generic;

/// <summary>
/// The game's analytics events. Each is queued with its fields and sent to the eventing server
/// when the queue is pumped.
/// </summary>
public static class WA
{
	/// <summary>
	/// Every event method enqueues into this field, and it is public, so assigning a new queue
	/// redirects all later events.
	/// </summary>
	public static IAnalyticsQueue Queue = new AnalyticsQueue();

	public static void affiliate_source(string zTrackerToken, string zTrackerName, string zNetwork, bool zFirstInstall, string zCampaign, string zAdgroup, string zCreative, string zClickLabel)
	{
		// Nothing here checks for null, so a null argument is handed on as it is.
		Queue.Enqueue("affiliate_source", new Dictionary<string, object>
		{
			{ "tracker_token", zTrackerToken },
			{ "tracker_name", zTrackerName },
			{ "network", zNetwork },
			{ "first_install", zFirstInstall },
			{ "campaign", zCampaign },
			{ "adgroup", zAdgroup },
			{ "creative", zCreative },
			{ "click_label", zClickLabel }
		});
	}

	public static void linear_tutorial_part_seen(string zSequence, string zPart)
	{
		Queue.Enqueue("linear_tutorial_part_seen", "sequence", zSequence, "part", zPart);
	}

	public static void ui_clicked(string zButton)
	{
		Queue.Enqueue("ui_clicked", "button", zButton);
	}

	public static void iap_completed(string zGameArea, string zCurrencyCode, string zPrice, string zProductId, string zTransactionId, string zReceipt, int zHighestMap, int zHighestMatch)
	{
		// Names and values alternate, so any new field must be added as a name followed by its
		// value to keep the pairs aligned.
		Queue.Enqueue("iap_completed", "game_area", zGameArea, "currency_code", zCurrencyCode, "price", zPrice, "product_id", zProductId,
			"transaction_id", zTransactionId, "receipt", zReceipt, "highest_map", zHighestMap, "highest_match", zHighestMatch);
	}

	public static void story_written_on_facebook(string zStory)
	{
		Queue.Enqueue("story_written_on_facebook", "story", zStory);
	}

	public static void fight_action_performed(string zFightId, string zSide, int zWarriorIndex, string zTacticId, string zAction)
	{
		Queue.Enqueue("fight_action_performed", "fight_id", zFightId, "side", zSide, "warrior_index", zWarriorIndex, "tactic_id", zTacticId, "action", zAction);
	}
}
