/*
 * Links in-app purchases to unlock keys stored in CyteNo.Identity.PlayerPrefs. Start initializes
 * the store once, subscribes OnMarketPurchase and syncs items already owned. Each purchase writes
 * a payload under its key: the player id plus a transaction id. The buy methods start a market
 * purchase only when the matching key is absent. RestorePurchases, LockEverything and
 * UnlockEverything restore, clear or set the keys in bulk.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;

public class StoreManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//initialize inventory for IAP
		if (!SoomlaStore.Initialized) {
			SoomlaStore.Initialize(new Store());

			StoreEvents.OnMarketPurchase += OnMarketPurchase;

			//restore purchases if real purchases do not show as purchased
			SyncPurchases ();
		}
	}

	void SyncPurchases() {
		// The payload is the stored PlayerUUID, or the device id if none is stored. It is tagged
		// ",restored" so these entries can be told apart from live purchases.
		string payloadString = PlayerPrefs.GetString ("PlayerUUID", SystemInfo.deviceUniqueIdentifier) + ",restored";
		
		// Because this is an else-if chain, each call records only the first product that is owned
		// in inventory but missing its key. Owning unlock_all_levels writes every key, including
		// no_ads.
		if (!CyteNo.Identity.PlayerPrefs.HasKey ("no_ads") && StoreInventory.GetItemBalance (Store.NO_ADS_PRODUCT_ID) >= 1) {
			CyteNo.Identity.PlayerPrefs.SetString("no_ads", payloadString); 
			
		} else if (!CyteNo.Identity.PlayerPrefs.HasKey ("unlock_level_2") && StoreInventory.GetItemBalance (Store.UNLOCK_LEVEL_2_PRODUCT_ID) >= 1) {
			CyteNo.Identity.PlayerPrefs.SetString("unlock_level_2", payloadString);
			
		} else if (!CyteNo.Identity.PlayerPrefs.HasKey ("unlock_level_3") && StoreInventory.GetItemBalance (Store.UNLOCK_LEVEL_3_PRODUCT_ID) >= 1) {
			CyteNo.Identity.PlayerPrefs.SetString("unlock_level_3", payloadString);
			
		} else if (!CyteNo.Identity.PlayerPrefs.HasKey ("unlock_level_4") && StoreInventory.GetItemBalance (Store.UNLOCK_LEVEL_4_PRODUCT_ID) >= 1) {
			CyteNo.Identity.PlayerPrefs.SetString("unlock_level_4", payloadString);
			
		} else if (!CyteNo.Identity.PlayerPrefs.HasKey ("unlock_level_5") && StoreInventory.GetItemBalance (Store.UNLOCK_LEVEL_5_PRODUCT_ID) >= 1) {
			CyteNo.Identity.PlayerPrefs.SetString("unlock_level_5", payloadString); 
			
		} else if (!CyteNo.Identity.PlayerPrefs.HasKey ("unlock_all_levels") && StoreInventory.GetItemBalance (Store.UNLOCK_ALL_LEVELS_PRODUCT_ID) >= 1) {
			CyteNo.Identity.PlayerPrefs.SetString("unlock_all_levels", payloadString);
			CyteNo.Identity.PlayerPrefs.SetString("unlock_level_2", payloadString);
			CyteNo.Identity.PlayerPrefs.SetString("unlock_level_3", payloadString);
			CyteNo.Identity.PlayerPrefs.SetString("unlock_level_4", payloadString);
			CyteNo.Identity.PlayerPrefs.SetString("unlock_level_5", payloadString);
			CyteNo.Identity.PlayerPrefs.SetString("no_ads", payloadString);
		}
	}

	public void OnMarketPurchase(PurchasableVirtualItem item, string payload, Dictionary<string, string> response) {
		// The purchase payload is joined by a comma to the platform's transaction id: orderId on
		// Android, receipt on iOS. Other platforms keep only the trailing comma. Example: payload
		// "p" with order "o" gives "p,o".
		string payloadString = payload + ",";

		if (Application.platform == RuntimePlatform.Android) {
			// Dictionary indexing throws KeyNotFoundException if the response lacks this entry.
			payloadString += response ["orderId"];
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			payloadString += response ["receipt"];
		}

		// Item ids not listed here change no keys. The all-levels purchase also writes each level
		// key and no_ads.
		switch(item.ItemId) {
			case Store.NO_ADS_PRODUCT_ID:
				CyteNo.Identity.PlayerPrefs.SetString("no_ads", payloadString); 
				break;
			case Store.UNLOCK_LEVEL_2_PRODUCT_ID:
				CyteNo.Identity.PlayerPrefs.SetString("unlock_level_2", payloadString);
				break;
			case Store.UNLOCK_LEVEL_3_PRODUCT_ID:
				CyteNo.Identity.PlayerPrefs.SetString("unlock_level_3", payloadString);
				break;
			case Store.UNLOCK_LEVEL_4_PRODUCT_ID:
				CyteNo.Identity.PlayerPrefs.SetString("unlock_level_4", payloadString);
				break;
			case Store.UNLOCK_LEVEL_5_PRODUCT_ID:
				CyteNo.Identity.PlayerPrefs.SetString("unlock_level_5", payloadString); 
				break;
			case Store.UNLOCK_ALL_LEVELS_PRODUCT_ID:
				CyteNo.Identity.PlayerPrefs.SetString("unlock_all_levels", payloadString);
				CyteNo.Identity.PlayerPrefs.SetString("unlock_level_2", payloadString);
				CyteNo.Identity.PlayerPrefs.SetString("unlock_level_3", payloadString);
				CyteNo.Identity.PlayerPrefs.SetString("unlock_level_4", payloadString);
				CyteNo.Identity.PlayerPrefs.SetString("unlock_level_5", payloadString);
				CyteNo.Identity.PlayerPrefs.SetString("no_ads", payloadString);
				break;
		}
	}

	/// <summary>
	/// Each Buy method skips the market call when its key already exists. The payload it sends is
	/// the stored PlayerUUID, or the device id if none is stored.
	/// </summary>
	public void BuyRemoveAds() {
		if (!CyteNo.Identity.PlayerPrefs.HasKey ("no_ads")) {
			SoomlaStore.BuyMarketItem (Store.NO_ADS_PRODUCT_ID, PlayerPrefs.GetString ("PlayerUUID", SystemInfo.deviceUniqueIdentifier));
		}
	}

	public void BuyLevel2() {
		if (!CyteNo.Identity.PlayerPrefs.HasKey ("unlock_level_2")) {
			SoomlaStore.BuyMarketItem (Store.UNLOCK_LEVEL_2_PRODUCT_ID, PlayerPrefs.GetString ("PlayerUUID", SystemInfo.deviceUniqueIdentifier));
		}
	}

	public void BuyLevel3() {
		if (!CyteNo.Identity.PlayerPrefs.HasKey ("unlock_level_3")) {
			SoomlaStore.BuyMarketItem (Store.UNLOCK_LEVEL_3_PRODUCT_ID, PlayerPrefs.GetString ("PlayerUUID", SystemInfo.deviceUniqueIdentifier));
		}
	}

	public void BuyLevel4() {
		if (!CyteNo.Identity.PlayerPrefs.HasKey ("unlock_level_4")) {
			SoomlaStore.BuyMarketItem (Store.UNLOCK_LEVEL_4_PRODUCT_ID, PlayerPrefs.GetString ("PlayerUUID", SystemInfo.deviceUniqueIdentifier));
		}
	}

	public void BuyLevel5() {
		if (!CyteNo.Identity.PlayerPrefs.HasKey ("unlock_level_5")) {
			SoomlaStore.BuyMarketItem (Store.UNLOCK_LEVEL_5_PRODUCT_ID, PlayerPrefs.GetString ("PlayerUUID", SystemInfo.deviceUniqueIdentifier));
		}
	}

	/// <summary>
	/// Checks only unlock_all_levels, so this purchase is still started even when each single level
	/// is already unlocked.
	/// </summary>
	public void BuyAllLevels() {
		if (!CyteNo.Identity.PlayerPrefs.HasKey ("unlock_all_levels")) {
			SoomlaStore.BuyMarketItem (Store.UNLOCK_ALL_LEVELS_PRODUCT_ID, PlayerPrefs.GetString ("PlayerUUID", SystemInfo.deviceUniqueIdentifier));
		}
	}

	/// <summary>
	/// SyncPurchases runs right after the restore request and reads whatever item balances the
	/// inventory holds at that moment.
	/// </summary>
	public void RestorePurchases() {
		SoomlaStore.RestoreTransactions ();
		SyncPurchases ();
	}

	/// <summary>
	/// Clears all six unlock keys. PlayerPrefs.DeleteAll then also wipes every ordinary preference,
	/// including volumes, sensitivity, control scheme, the ad countdown and PlayerUUID, so later
	/// payloads fall back to the device id.
	/// </summary>
	public void LockEverything() {
		//locks everything so you can test IAP
		CyteNo.Identity.PlayerPrefs.DeleteKey ("no_ads");
		CyteNo.Identity.PlayerPrefs.DeleteKey("unlock_level_2");
		CyteNo.Identity.PlayerPrefs.DeleteKey ("unlock_level_3");
		CyteNo.Identity.PlayerPrefs.DeleteKey ("unlock_level_4");
		CyteNo.Identity.PlayerPrefs.DeleteKey ("unlock_level_5");
		CyteNo.Identity.PlayerPrefs.DeleteKey ("unlock_all_levels");
		PlayerPrefs.DeleteAll (); //locks out games even if they're previously played
	}

	/// <summary>
	/// Writes every key with the payload tagged ",Super Secret Button", so these entries can be
	/// told apart from purchased and restored ones.
	/// </summary>
	public void UnlockEverything() {
		string payloadString = PlayerPrefs.GetString ("PlayerUUID", SystemInfo.deviceUniqueIdentifier) + ",Super Secret Button";
		CyteNo.Identity.PlayerPrefs.SetString("no_ads", payloadString);
		CyteNo.Identity.PlayerPrefs.SetString("unlock_level_2", payloadString);
		CyteNo.Identity.PlayerPrefs.SetString("unlock_level_3", payloadString);
		CyteNo.Identity.PlayerPrefs.SetString("unlock_level_4", payloadString);
		CyteNo.Identity.PlayerPrefs.SetString("unlock_level_5", payloadString);
		CyteNo.Identity.PlayerPrefs.SetString ("unlock_all_levels", payloadString);
	}
}
