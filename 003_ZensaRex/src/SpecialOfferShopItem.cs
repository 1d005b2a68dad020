using UnityEngine;
using System;

[Serializable]
public class SpecialOfferShopItem
{
	public bool _Purchased;
	public int _NumberOfShowRemaining;
	public bool _HasShown;
	/// <summary>
	/// When the offer's time runs out.
	/// </summary>
	public DateTime _ExpiresOn;

	/// <summary>
	/// Seconds until _ExpiresOn; 0 once it has passed.
	/// </summary>
	public double TimeLeft
	{
		get { return Math.Max(0, (_ExpiresOn - DateTime.UtcNow).TotalSeconds); }
	}

	public void StartOffer()
	{
		_NumberOfShowRemaining = SingletonAsset<MainMenuPopupData>.Instance._StarterPack._NumberOfShows;
		_HasShown = true;
	}

	public bool HasShown
	{
		get {return (_HasShown);}
	}

	public bool Available
	{
		get { return (!Expired && !_Purchased); }
	}

	public bool Expired
	{
		get
		{
			// A count of zero or below counts as expired, so an offer never started is
			// unavailable.
			if (_NumberOfShowRemaining <= 0) return (true);
			return (false);
		}
	}

	/// <summary>
	/// Not clamped; going below zero keeps it expired.
	/// </summary>
	public void SeenOffer()
	{
		_NumberOfShowRemaining--;
	}
}
