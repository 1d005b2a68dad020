/*
 * Keeps the player's purchase receipts as a lazily made singleton saved through SaveGame. Storing
 * a receipt flags the data as changed, so the next SaveAllGameData writes the whole list into
 * SaveGameData.receipts, and loading replaces the list with the saved one.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The receipts of what the player bought, kept in the save game, which carries them to the game
/// server to be validated with each server save.
/// </summary>
public class ServerReceipts : ISaveable
{
	[Serializable]
	public class ExtraIAPData
	{
		public string title;
		public string price;
		public string formattedPrice;
		public string description;
		public string currencyCode;
	}

	[Serializable]
	public class Receipt
	{
		public eReceiptType _Type;
		public string _Receipt;
		public string _ProductId;
		public string _TransactionId;
		public ExtraIAPData _Extra;
	}

	static ServerReceipts _instance;
	public static ServerReceipts Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new ServerReceipts();
				// SaveGame.Instance does not register this system itself, so receipts join saves
				// and loads only once this property is first read; RegisterSystem also calls
				// InitialiseSaveable.
				SaveGame.Instance.RegisterSystem("Receipts", _instance);
			}
			return _instance;
		}
	}

	List<Receipt> _receipts = new List<Receipt>();

	public List<Receipt> Receipts
	{
		get { return _receipts; }
	}

	public bool GameDataChanged { get; set; }

	public void StoreReceipt(eReceiptType zType, string zReceipt)
	{
		_receipts.Add(new Receipt { _Type = zType, _Receipt = zReceipt });
		// The flag makes the next SaveAllGameData save even when not forced.
		GameDataChanged = true;
	}

	public void StoreGoogleReceipt(string zProductId, string zReceipt, string zTransactionId, ExtraIAPData zExtra)
	{
		_receipts.Add(new Receipt { _Type = eReceiptType.GoogleIAP, _Receipt = zReceipt, _ProductId = zProductId, _TransactionId = zTransactionId, _Extra = zExtra });
		GameDataChanged = true;
	}

	public bool LoadGameData(SaveGameData zLoadedData)
	{
		_receipts = zLoadedData.receipts ?? new List<Receipt>();
		// A save with no receipts yields an empty list and false, so SaveGame then calls
		// ResetGameData.
		return zLoadedData.receipts != null;
	}

	public void SaveGameData(SaveGameData zDataToSave)
	{
		zDataToSave.receipts = _receipts;
	}

	public void ResetGameData()
	{
		_receipts = new List<Receipt>();
	}

	public void MigrateSaveGame()
	{
	}

	public void InitialiseSaveable()
	{
	}
}
