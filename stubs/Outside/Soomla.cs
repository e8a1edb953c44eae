// Stand-in for the Soomla Store billing service (Soomla.Store). It answers unpaid: every item's
// balance is 0, and BuyMarketItem and RestoreTransactions complete no purchase. Only a test's own
// call may raise StoreEvents.OnMarketPurchase.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public abstract class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType
    {
        public PurchaseWithMarket(string productId, double price) { }
    }

    public class VirtualItem
    {
        public string ItemId;
        protected VirtualItem(string name, string description, string itemId) { ItemId = itemId; }
    }

    public class PurchasableVirtualItem : VirtualItem
    {
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId) { }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCurrency { }
    public class VirtualCurrencyPack { }
    public class VirtualCategory { }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
    }

    public static class SoomlaStore
    {
        public static bool Initialized { get; private set; }
        public static void Initialize(IStoreAssets storeAssets) { Initialized = true; }
        public static void BuyMarketItem(string productId, string payload) { UnityEngine.Engine.Report("store: no purchase of " + productId + " (unpaid)"); }
        public static void RestoreTransactions() { UnityEngine.Engine.Report("store: nothing to restore"); }
    }

    public static class StoreInventory
    {
        public static int GetItemBalance(string itemId) { return 0; }
    }
}
