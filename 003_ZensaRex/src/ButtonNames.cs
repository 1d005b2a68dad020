/// <summary>
/// The buttons' names for analytics, by their analytics id, from the ButtonNames asset.
/// </summary>
public class ButtonNames : SingletonAsset<ButtonNames>
{
	public string[] _Names = new string[0];

	/// <summary>
	/// "Button" and the id for an id with no name.
	/// </summary>
	public string GetName(int zAnalyticsID)
	{
		return zAnalyticsID >= 0 && zAnalyticsID < _Names.Length ? _Names[zAnalyticsID] : "Button" + zAnalyticsID;
	}
}
