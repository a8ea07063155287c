/*
 * Connects a Unity component to Google Play in-app billing through the Prime31 GoogleIAB plugin.
 * It initialises billing on start, queries four product ids half a second later, and reacts to the
 * plugin's static events. A query showing "no_ads" purchased unlocks RestorePurchase, and a later
 * success or a response-7 failure during a restore saves the no-ads flag. Coin packs are consumed
 * after purchase and credited only once consumption succeeds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using Heyzap;

public class PurchaseManager : MonoBehaviour 
{
	/// <summary>
	/// Set true by RestorePurchase and not reset anywhere in this class, so it governs the restore
	/// alert and the response-7 branch for every later purchase result.
	/// </summary>
	private bool isRestoring = false;

	/// <summary>
	/// Handlers are attached here and detached in OnDisable, so plugin callbacks reach this
	/// instance only while it is enabled.
	/// </summary>
	private void OnEnable()
	{
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}


	private void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}


	/// <summary>
	/// Gate for RestorePurchase; only an inventory entry for "no_ads" in the Purchased state sets
	/// it true.
	/// </summary>
	private bool canRestored = false;
	void Start () 
	{
		canRestored = false;

		var skus = new string[] 
		{
			"no_ads",
			"five_hundred",
			"one_thousand",
			"five_thousand"
		};

		Debug.Log ("Android");
		string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init (key);
		// Invoke looks QueryProducts up by name, so renaming that method stops the query without
		// any compile error.
		Invoke ("QueryProducts", 0.5f);


	}

	public void QueryProducts()
	{
		var skus = new string[] 
		{
			"no_ads",
			"five_hundred",
			"one_thousand",
			"five_thousand"
		};

		// Results arrive asynchronously in queryInventorySucceededEvent or
		// queryInventoryFailedEvent.
		GoogleIAB.queryInventory (skus);
	}


	public void PurchaseProduct(string pid)
	{
		Debug.Log ("Purchasing product - " + pid);
		GoogleIAB.purchaseProduct (pid);
	}

	public void RestorePurchase()
	{
		// Until a successful inventory query has reported "no_ads", this call does nothing.
		if (canRestored) 
		{
			isRestoring = true;
			Debug.Log ("Restore Purchase");
			GoogleIAB.purchaseProduct ("no_ads");

		} 

	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	#region Google IAB events

	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		for (int i = 0; i < purchases.Count; i++) 
		{
			Debug.Log ("Product id = " + purchases[i].productId + "   State = " + purchases[i].purchaseState);
		
			if(purchases[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased && purchases[i].productId.Equals("no_ads"))
			{
				Debug.Log("Can Restore purchse");
				canRestored = true;

			}

		}

	}


	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
		Debug.Log ("Android");
		string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

		// Each failure re-initialises billing and schedules another query, so queries keep
		// retrying every half second until one succeeds.
		GoogleIAB.init (key);
		Invoke ("QueryProducts", 0.5f);
	}



	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );

		// "no_ads" is never consumed and is saved at once, while coin packs go to consumeProduct
		// and are credited in consumePurchaseSucceededEvent.
		if (purchase.productId == "no_ads") 
		{
			Debug.Log("No ads purchased");

			HZBannerAd.Hide();

			GameData.isNoads = true;

			PreviewLabs.PlayerPrefs.SetBool("no_ads", GameData.isNoads);

			if(isRestoring)
			{
				EtceteraAndroid.showAlert( "Purchase Restored", "Ads removed", "Ok" );
			}

		} 
		else if(purchase.productId == "five_hundred")
		{
			//And consume them
			GoogleIAB.consumeProduct("five_hundred");
		}
		else if(purchase.productId == "one_thousand")
		{
			//And consume them
			GoogleIAB.consumeProduct("one_thousand");
		}
		else if(purchase.productId == "five_thousand")
		{
			//And consume them
			GoogleIAB.consumeProduct("five_thousand");
		}


	PreviewLabs.PlayerPrefs.Flush();
	}
		

	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );

		// Response 7 grants no-ads only while a restore is in progress; every other failure is
		// only logged.
		if (response == 7 && isRestoring) 
		{
			HZBannerAd.Hide();

			GameData.isNoads = true;

			PreviewLabs.PlayerPrefs.SetBool ("no_ads", GameData.isNoads);
			PreviewLabs.PlayerPrefs.Flush ();

			EtceteraAndroid.showAlert ("Purchase Restored", "Ads removed", "Ok");	


		}

	}


	private int coinCountPurchased;
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase.productId );


		if (purchase.productId == "five_hundred")
		{
			coinCountPurchased = 500;

		}
		else if(purchase.productId == "one_thousand")
		{
			coinCountPurchased = 1000;
		}
		else if(purchase.productId == "five_thousand")
		{
			coinCountPurchased = 5000;
		}


		// Example: a balance of 1000 plus a consumed "five_hundred" gives 1500, which is saved
		// under "Coins" before listeners are notified.
		GameData.totalCoinsAvailable += coinCountPurchased;

		PreviewLabs.PlayerPrefs.SetInt("Coins",GameData.totalCoinsAvailable);

		PreviewLabs.PlayerPrefs.Flush();

		GameEventManager.TriggerCoinUpdate ();

	}
		
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}

	#endregion


}
