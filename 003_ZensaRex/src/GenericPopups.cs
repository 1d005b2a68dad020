/*
 * Each group of popups has its own enum, a matching array of title and message pairs, and a
 * GetPopup overload. Each overload reads its group's array at the enum value's number, so the
 * array's elements must stay in the enum's order. A group's array must be at least as long as its
 * enum.
 */
using System;

/// <summary>
/// The texts of the game's common message boxes, one for each value of their enums, from the
/// GenericPopups asset.
/// </summary>
public class GenericPopups : SingletonAsset<GenericPopups>
{
	[Serializable]
	public class PopupData
	{
		public TranslatableString _Title = new TranslatableString();
		public TranslatableString _Message = new TranslatableString();
	}

	public enum IAPPopups
	{
		PurchaseFailed
	}

	/// <summary>
	/// The editor labels each element with the name of the IAPPopups value whose number is its
	/// index.
	/// </summary>
	[EnumArray(typeof(IAPPopups))]
	public PopupData[] _IAPPopups = new PopupData[0];

	public PopupData GetPopup(IAPPopups zPopup)
	{
		// The arrays start empty, so a lookup throws IndexOutOfRangeException until the asset
		// fills the array.
		return _IAPPopups[(int)zPopup];
	}

	public enum WarriorBookPopups
	{
		UncollectedWarrior
	}

	[EnumArray(typeof(WarriorBookPopups))]
	public PopupData[] _WarriorBookPopups = new PopupData[0];

	public PopupData GetPopup(WarriorBookPopups zPopup)
	{
		return _WarriorBookPopups[(int)zPopup];
	}

	public enum MapPopups
	{
		GateUnlockedAward
	}

	[EnumArray(typeof(MapPopups))]
	public PopupData[] _MapPopups = new PopupData[0];

	public PopupData GetPopup(MapPopups zPopup)
	{
		return _MapPopups[(int)zPopup];
	}

	public enum ConnectivityPopups
	{
		DailyRewardsOffline,
		DateTimeFailedVerification
	}

	[EnumArray(typeof(ConnectivityPopups))]
	public PopupData[] _ConnectivityPopups = new PopupData[0];

	public PopupData GetPopup(ConnectivityPopups zPopup)
	{
		return _ConnectivityPopups[(int)zPopup];
	}
}
