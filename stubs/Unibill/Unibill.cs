// Stand-in for the Unibill in-app billing plugin: it initialises ready and answers unpaid: a
// purchase fails and a restore restores nothing, unless a test's own call to PayForTest says that
// the player paid for an item.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS }

public class PurchasableItem
{
    internal PurchasableItem(string id) { Id = id; }

    public string Id { get; }
    /// <summary>
    /// Always EUR in this stub; Unibill reports the currency of the player's store.
    /// </summary>
    public string isoCurrencySymbol { get { return "EUR"; } }
    /// <summary>The store gives no prices here.</summary>
    public string localizedPriceString { get { return null; } }
    /// <summary>
    /// The id serves as the title here, where Unibill gives the store's localized title.
    /// </summary>
    public string localizedTitle { get { return Id; } }
}

namespace Unibill
{
    public class PurchaseFailedEvent
    {
        internal PurchaseFailedEvent(string reason) { Reason = reason; }

        public object Reason { get; }
    }
}

public static class Unibiller
{
    class State
    {
        public Action<UnibillState> ready;
        public Action<PurchasableItem> complete, refunded, deferred;
        public Action<Unibill.PurchaseFailedEvent> failed;
        public Action<bool> restored;
        public readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();
        public readonly HashSet<string> paid = new HashSet<string>();
        public readonly Dictionary<string, int> purchases = new Dictionary<string, int>();
    }

    static State Store { get { return PerWorld<State>.Value; } }

    public static event Action<UnibillState> onBillerReady { add { Store.ready += value; } remove { Store.ready -= value; } }
    public static event Action<PurchasableItem> onPurchaseComplete { add { Store.complete += value; } remove { Store.complete -= value; } }
    /// <summary>
    /// Refunds and deferrals are never raised here; Unibill raises them on a store refund or
    /// deferral.
    /// </summary>
    public static event Action<PurchasableItem> onPurchaseRefunded { add { Store.refunded += value; } remove { Store.refunded -= value; } }
    public static event Action<PurchasableItem> onPurchaseDeferred { add { Store.deferred += value; } remove { Store.deferred -= value; } }
    public static event Action<Unibill.PurchaseFailedEvent> onPurchaseFailed { add { Store.failed += value; } remove { Store.failed -= value; } }
    public static event Action<bool> onTransactionsRestored { add { Store.restored += value; } remove { Store.restored -= value; } }

    /// <summary>A test's own call: the player paid for the item, so its purchase completes and a
    /// restore gives it back.</summary>
    public static void PayForTest(string purchasableId) { Store.paid.Add(purchasableId); }

    /// <summary>
    /// Reports SUCCESS at once here; Unibill reports once the store answers.
    /// </summary>
    public static void Initialise() { Store.ready?.Invoke(UnibillState.SUCCESS); }

    public static PurchasableItem GetPurchasableItemById(string id)
    {
        if (!Store.items.TryGetValue(id, out PurchasableItem item)) Store.items[id] = item = new PurchasableItem(id);
        return item;
    }

    public static int GetPurchaseCount(PurchasableItem item)
    {
        return item != null && Store.purchases.TryGetValue(item.Id, out int n) ? n : 0;
    }

    public static void initiatePurchase(string purchasableId)
    {
        PurchasableItem item = GetPurchasableItemById(purchasableId);
        if (!Store.paid.Contains(purchasableId))
        {
            Store.failed?.Invoke(new Unibill.PurchaseFailedEvent("Payment declined"));
            return;
        }
        Store.purchases[purchasableId] = GetPurchaseCount(item) + 1;
        Store.complete?.Invoke(item);
    }

    public static void restoreTransactions()
    {
        foreach (string id in Store.paid)
            Store.purchases[id] = Math.Max(1, GetPurchaseCount(GetPurchasableItemById(id)));
        Store.restored?.Invoke(true);
    }
}
