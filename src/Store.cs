using Soomla.Store;

/// <summary>
/// Soomla asset set: no currencies, packs or categories, only the lifetime goods below.
/// </summary>
public class Store : IStoreAssets {
	
	public int GetVersion() {
		return 1;
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{
		};
	}
	
	public VirtualGood[] GetGoods() {
		// Every good must be listed here for the store to know it.
		return new VirtualGood[] { NO_ADS, LEVEL_2, LEVEL_3, LEVEL_4, LEVEL_5, ALL_LEVELS };
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] {
		};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{
		};
	}

	/** PRODUCT IDS **/
	public const string NO_ADS_PRODUCT_ID = "no_ads";
	/// <summary>
	/// Lifetime goods are bought once and kept; price is in the market's currency.
	/// </summary>
	public static VirtualGood NO_ADS = new LifetimeVG (
		"No Ads",                                                // name
		"No More Ads!",                                                // description
		NO_ADS_PRODUCT_ID,                                             // item id
		new PurchaseWithMarket(NO_ADS_PRODUCT_ID, 1.99)                // the way this virtual good is purchased
		);

	public const string UNLOCK_LEVEL_2_PRODUCT_ID = "unlock_level_2";
	public static VirtualGood LEVEL_2 = new LifetimeVG (
		"Unlock Level 2",                // name
		"Unlock Level 2",       // description
		UNLOCK_LEVEL_2_PRODUCT_ID,       // item id
		new PurchaseWithMarket(UNLOCK_LEVEL_2_PRODUCT_ID, 0.99)     // the way this virtual good is purchased
		);

	public const string UNLOCK_LEVEL_3_PRODUCT_ID = "unlock_level_3";
	public static VirtualGood LEVEL_3 = new LifetimeVG (
		"Unlock Level 3",                // name
		"Unlock Level 3",       // description
		UNLOCK_LEVEL_3_PRODUCT_ID,       // item id
		new PurchaseWithMarket(UNLOCK_LEVEL_3_PRODUCT_ID, 0.99)     // the way this virtual good is purchased
		);

	public const string UNLOCK_LEVEL_4_PRODUCT_ID = "unlock_level_4";
	public static VirtualGood LEVEL_4 = new LifetimeVG (
		"Unlock Level 4",                // name
		"Unlock Level 4",       // description
		UNLOCK_LEVEL_4_PRODUCT_ID,       // item id
		new PurchaseWithMarket(UNLOCK_LEVEL_4_PRODUCT_ID, 0.99)     // the way this virtual good is purchased
		);

	public const string UNLOCK_LEVEL_5_PRODUCT_ID = "unlock_level_5";
	public static VirtualGood LEVEL_5 = new LifetimeVG (
		"Unlock Level 5",                // name
		"Unlock Level 5",       // description
		UNLOCK_LEVEL_5_PRODUCT_ID,       // item id
		new PurchaseWithMarket(UNLOCK_LEVEL_5_PRODUCT_ID, 0.99)     // the way this virtual good is purchased
		);

	public const string UNLOCK_ALL_LEVELS_PRODUCT_ID = "unlock_all_levels";
	/// <summary>
	/// StoreManager grants all level keys and no_ads for this one purchase.
	/// </summary>
	public static VirtualGood ALL_LEVELS = new LifetimeVG (
		"Unlock All Levels",                // name
		"Unlock All Levels",       // description
		UNLOCK_ALL_LEVELS_PRODUCT_ID,       // item id
		new PurchaseWithMarket(UNLOCK_ALL_LEVELS_PRODUCT_ID, 2.99)     // the way this virtual good is purchased
		);
}
