/// <summary>
/// The data that the saveable parts of the game write into the save game and read back.
/// </summary>
public class SaveGameData
{
	public PlayerStats.Data playerStats;
	public TutorialSaveGame.Data tutorial;
	public System.Collections.Generic.List<ServerReceipts.Receipt> receipts;
	public MapSaveGame.Data map;
	public ConsumablesSaveGame.Data consumables;
	public System.Collections.Generic.List<CollectibleWarrior> warriors;
}
