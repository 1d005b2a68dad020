using System.Collections.Generic;
using UnityEngine;
using ZensaRex.Warriors;

/// <summary>
/// The player's currencies, saved with the save game, and their standing with the game server.
/// </summary>
public class PlayerStats : ISaveable
{
	[System.Serializable]
	public class Data
	{
		public int _Gems;
		public int _Coins;
		public int _BattlePoints;
		public int _SocialCurrency;
		public string _Username;
		public int _Stamina;
		public int _Health = 3;
		public int _MaxHealth = 3;
		public SpecialOfferShopItem _SpecialOffer = new SpecialOfferShopItem();
		public int _DressUpHelmet;
		public int _DressUpBody;
		public int _DressUpShield;
		public int _DressUpSword;
		public int _PlayerLevel = 1;
		public int _DailyRewardIndex;
		public System.DateTime _LastDailyRewardClaimed;
	}

	Data _data = new Data();

	public bool GameDataChanged { get; set; }

	public PlayerStatsSettings PlayerStatsSettings
	{
		get { return PlayerStatsSettings.Instance; }
	}

	public int Gems
	{
		get { return _data._Gems; }
	}

	/// <summary>
	/// The gems as the screen shows them, which is all the player has.
	/// </summary>
	public int VisualGems
	{
		get { return Gems; }
	}

	/// <summary>
	/// The name the player chose; null until they choose one.
	/// </summary>
	public string Username
	{
		get { return _data._Username; }
		set
		{
			_data._Username = value;
			GameDataChanged = true;
		}
	}

	/// <summary>
	/// The dress-up screen's choices: an index into DressUpWarriors' warrior list for each piece.
	/// </summary>
	public int DressUpHelmet
	{
		get { return _data._DressUpHelmet; }
		set { _data._DressUpHelmet = value; GameDataChanged = true; }
	}

	public int DressUpBody
	{
		get { return _data._DressUpBody; }
		set { _data._DressUpBody = value; GameDataChanged = true; }
	}

	public int DressUpShield
	{
		get { return _data._DressUpShield; }
		set { _data._DressUpShield = value; GameDataChanged = true; }
	}

	public int DressUpSword
	{
		get { return _data._DressUpSword; }
		set { _data._DressUpSword = value; GameDataChanged = true; }
	}

	/// <summary>
	/// The player's own hearts on the map, out of MaxHealth.
	/// </summary>
	public int Health
	{
		get { return _data._Health; }
		set
		{
			_data._Health = Mathf.Clamp(value, 0, MaxHealth);
			GameDataChanged = true;
		}
	}

	public int MaxHealth
	{
		get { return _data._MaxHealth; }
	}

	public int Stamina
	{
		get { return _data._Stamina; }
		set
		{
			_data._Stamina = value;
			GameDataChanged = true;
		}
	}

	/// <summary>
	/// The player went up a level and hasn't been shown it yet.
	/// </summary>
	public bool LevelUpToBeShown { get; set; }

	/// <summary>
	/// The experience bar is shown filling as a demonstration, as in the tutorial.
	/// </summary>
	public bool ShowFakeXPVisuals { get; set; }

	public int Coins
	{
		get { return _data._Coins; }
	}

	/// <summary>
	/// The player's special offer; a new one is created for a save without one.
	/// </summary>
	public SpecialOfferShopItem SpecialOfferShopItem
	{
		get { return _data._SpecialOffer ?? (_data._SpecialOffer = new SpecialOfferShopItem()); }
	}

	/// <summary>
	/// Forgets the fetched activity; zOnServer clears the server's record of it too.
	/// </summary>
	public void ClearActivity(bool zOnServer)
	{
		Activity = new List<string>();
		if (zOnServer)
		{
			new SimpleStringHttpServiceRequest("/warriors/user-activity", HttpMethod.DELETE)
			{
				FailureCallback = error => Debug.Log("PlayerStats: activity not cleared: " + error)
			}.Request();
		}
	}

	public int BattlePoints
	{
		get { return _data._BattlePoints; }
		set
		{
			_data._BattlePoints = value;
			GameDataChanged = true;
		}
	}

	public int SocialCurrency
	{
		get { return _data._SocialCurrency; }
	}

	public void AddSocialCurrency(int zAmount, string zSource, string zItem, bool zPurchased = false)
	{
		_data._SocialCurrency += zAmount;
		GameDataChanged = true;
		Debug.Log("PlayerStats: " + zAmount + " blue gems from " + zSource);
	}

	public void AddCoins(int zAmount, string zSource, string zItem, bool zPurchased = false)
	{
		_data._Coins += zAmount;
		GameDataChanged = true;
		Debug.Log("PlayerStats: " + zAmount + " coins from " + zSource + (zPurchased ? " (purchased)" : string.Empty));
	}

	/// <summary>
	/// zSource and zItem say where the gems came from; zPurchased is true when they were paid for.
	/// </summary>
	public void AddGems(int zAmount, string zSource, string zItem, bool zPurchased = false)
	{
		_data._Gems += zAmount;
		GameDataChanged = true;
		Debug.Log("PlayerStats: " + zAmount + " gems from " + zSource + (zPurchased ? " (purchased)" : string.Empty));
	}

	public int PlayerLevel
	{
		get { return _data._PlayerLevel; }
	}

	/// <summary>
	/// The daily reward to claim next; it goes back to the first after the last.
	/// </summary>
	public int DailyRewardIndex
	{
		get { return _data._DailyRewardIndex; }
		set { _data._DailyRewardIndex = value; GameDataChanged = true; }
	}

	/// <summary>
	/// When the last daily reward was claimed (UTC).
	/// </summary>
	public System.DateTime LastDailyRewardClaimed
	{
		get { return _data._LastDailyRewardClaimed; }
		set { _data._LastDailyRewardClaimed = value; GameDataChanged = true; }
	}

	public bool LoadGameData(SaveGameData zLoadedData)
	{
		_data = zLoadedData.playerStats;
		return _data != null;
	}

	public void SaveGameData(SaveGameData zDataToSave)
	{
		zDataToSave.playerStats = _data;
	}

	public void ResetGameData()
	{
		_data = new Data();
		GameDataChanged = true;
	}

	public void MigrateSaveGame()
	{
	}

	public void InitialiseSaveable()
	{
	}

	static PlayerStats _instance;
	public static PlayerStats Instance
	{
		get { return _instance ?? (_instance = new PlayerStats()); }
	}

	/// <summary>
	/// What the server has recorded of the player's activity; null until it has answered.
	/// </summary>
	public List<string> Activity { get; private set; }

	public void CheckAndPopulateActivity()
	{
		new HttpServiceRequest<PlayerActivityResponseDTO>(new PlayerActivityRequestDTO())
		{
			SuccessCallback = response => Activity = response.Activity ?? new List<string>(),
			FailureCallback = error => Debug.Log("PlayerStats: activity not fetched: " + error)
		}.Request();
	}
}
