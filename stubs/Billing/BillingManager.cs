// Stand-in for the store's billing service: it lists the game's two products and answers every
// purchase unpaid, so callback, run when a purchase finishes, is never run by it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleProductTemplate
{
	public string SKU;
	public string description;
	public string price;
}

public class BillingManager
{
	public static readonly BillingManager Instance = new BillingManager();

	public Action callback;

	public List<GoogleProductTemplate> GetProducts()
	{
		return new List<GoogleProductTemplate> {
			new GoogleProductTemplate { SKU = "jp.quarotix.fireworks.item.1", description = "Removes the ads.", price = "$0.99" },
			new GoogleProductTemplate { SKU = "jp.quarotix.fireworks.item.2", description = "Unlocks every firework.", price = "$2.99" },
		};
	}

	public bool IsItemPurchased(GoogleProductTemplate product)
	{
		return false;
	}

	public void purchase(string sku)
	{
		Debug.Log("Billing: " + sku + " was not paid (stand-in store)");
	}
}
