using System;
using UnityEngine;

/// <summary>
/// The shop screen: its controller and its tabs.
/// </summary>
public class ShopPrefab : MonoBehaviour
{
	public ShopController _ShopController;

	public bool IsShowing
	{
		get { return gameObject.activeSelf; }
	}

	public void ShowShop()
	{
		gameObject.SetActive(true);
	}

	public void HideShop(bool zPurchaseMade)
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs zOnline when the game server answers, else zOffline.
	/// </summary>
	public void ProceedIfOnline(Action zOnline, Action zOffline)
	{
		new SimpleStringHttpServiceRequest("/battle-braves/check/", HttpMethod.GET)
		{
			SkipSignatureVerificationForThisRequest = true,
			SuccessCallback = response => zOnline(),
			FailureCallback = error => zOffline()
		}.Request();
	}
}
