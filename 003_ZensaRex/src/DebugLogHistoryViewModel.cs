using System.Collections.Generic;

/// <summary>
/// What the log history view lists: the history's items as they stand at each draw.
/// </summary>
public class DebugLogHistoryViewModel
{
	readonly DebugLogHistory _history;

	public DebugLogHistoryViewModel(DebugLogHistory zHistory)
	{
		_history = zHistory;
	}

	public List<LogHistoryItem> LogHistoryItems
	{
		get { return _history.Items; }
	}
}
