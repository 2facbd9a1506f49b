// Stand-in for the Soomla store (Soomla.Store): the billing service is not here. The market answers
// every purchase unpaid; only a test's own call (marketPays) makes it pay.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        VirtualGood[] GetGoods();
    }

    public class PurchasableVirtualItem { public string ItemId; }

    public class VirtualGood : PurchasableVirtualItem { }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string itemId) { ItemId = itemId; }
    }

    public class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized = delegate { };
        public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
    }

    public class SoomlaStore
    {
        public static bool Initialized, marketPays;
        internal static readonly Dictionary<string, VirtualGood> goods = new Dictionary<string, VirtualGood>();

        public static void Initialize(IStoreAssets storeAssets)
        {
            foreach (var good in storeAssets.GetGoods()) goods[good.ItemId] = good;
            Initialized = true;
            Debug.Log("[store] initialized");
            StoreEvents.OnSoomlaStoreInitialized();
        }
    }

    public class StoreInventory
    {
        public static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

        public static int GetItemBalance(string itemId) => balances.GetValueOrDefault(itemId);

        public static void BuyItem(string itemId)
        {
            Debug.Log("[store] purchase of " + itemId + " asked");
            if (!SoomlaStore.marketPays || !SoomlaStore.goods.TryGetValue(itemId, out var good))
            {
                Debug.Log("[store] the market answers: unpaid");
                return;
            }
            balances[itemId] = 1;
            Debug.Log("[store] the market answers: paid");
            StoreEvents.OnItemPurchased(good, "");
        }
    }
}
