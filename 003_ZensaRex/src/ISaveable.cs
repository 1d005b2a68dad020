/*
 * Contract for objects that load, save, reset and migrate their state within save-game data.
 */
using Blackbird;
using Glyph.Kochava;
using UnityEngine;

public interface ISaveable
{
	// Properties
	bool GameDataChanged { get; set; }

	// Methods
	bool LoadGameData(SaveGameData loadedData);
	void SaveGameData(SaveGameData dataToSave);
	void ResetGameData();
	void MigrateSaveGame();
	void InitialiseSaveable();
}
