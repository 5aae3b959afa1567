// Stand-in for UnityEngine.Purchasing's IAPButton (Unity IAP's codeless button, in the game's
// customised form) and its IAPButtonStoreManager, the store behind the buttons (Google Play).
// A button carries a product id. Its click does not buy: it hands the product to the game
// (onClick, wired to PlayerInfoManager.CallDeveloperPayLoad), which gets a developer payload from
// its server and then calls IAPButtonStoreManager.Instance.InitiatePurchase. The store answers
// on a later frame through the active button that carries the product: unpaid by default, so the
// purchase fails (onPurchaseFailed, wired to BuyItemFailed). Only a test's own call
// (AnswerPaid = true) makes it answer paid: the purchase then completes (onPurchaseComplete,
// wired to CallVerifyGooglePayLoad) with a Google Play receipt carrying the developer payload.
// The store never grants anything; the game does that after its server has verified the receipt.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public class IAPButton : MonoBehaviour
    {
        public string productId;

        public UnityEvent<Product> onClick = new UnityEvent<Product>();
        public UnityEvent<PurchaseEventArgs> onPurchaseComplete = new UnityEvent<PurchaseEventArgs>();
        public UnityEvent onPurchaseFailed = new UnityEvent();

        // Only the buttons on screen hear the store's answers.
        private void OnEnable()
        {
            IAPButtonStoreManager.Instance.AddButton(this);
        }

        private void OnDisable()
        {
            IAPButtonStoreManager.Instance.RemoveButton(this);
        }

        // What the button's own click calls.
        public void PurchaseProduct()
        {
            onClick.Invoke(IAPButtonStoreManager.Instance.GetProduct(productId));
        }

        public class IAPButtonStoreManager
        {
            // The install's package name, which the store writes into each order.
            private const string packageName = "com.example.game";

            private static IAPButtonStoreManager instance;
            private static readonly Dictionary<string, Product> products = new Dictionary<string, Product>();
            private readonly List<IAPButton> buttons = new List<IAPButton>();

            // Stand-in only: a test sets this to make the store answer paid; by default every
            // purchase fails unpaid.
            public static bool AnswerPaid;

            // Stand-in only: every purchase the game started, in order, for a test to read.
            public static readonly List<Purchase> Purchases = new List<Purchase>();

            public class Purchase
            {
                public readonly string productId;
                public readonly string developerPayload;
                public readonly bool paid;

                internal Purchase(string productId, string developerPayload, bool paid)
                {
                    this.productId = productId;
                    this.developerPayload = developerPayload;
                    this.paid = paid;
                }
            }

            public static IAPButtonStoreManager Instance
            {
                get
                {
                    if (instance == null)
                        instance = new IAPButtonStoreManager();
                    return instance;
                }
            }

            internal void AddButton(IAPButton button)
            {
                if (!buttons.Contains(button))
                    buttons.Add(button);
            }

            internal void RemoveButton(IAPButton button)
            {
                buttons.Remove(button);
            }

            // One product object per id, as the store keeps its catalogue.
            internal Product GetProduct(string productId)
            {
                if (!products.TryGetValue(productId, out Product product))
                {
                    product = new Product(productId);
                    products[productId] = product;
                }
                return product;
            }

            public void InitiatePurchase(Product product, string developerPayload)
            {
                bool paid = AnswerPaid;
                string id = product.definition.id;
                Purchases.Add(new Purchase(id, developerPayload, paid));
                Engine.Defer(() =>
                {
                    IAPButton button = ButtonFor(id);
                    if (!paid)
                    {
                        if (button)
                            button.onPurchaseFailed.Invoke();
                        return;
                    }
                    product.receipt = MakeReceipt(id, developerPayload);
                    if (button)
                        button.onPurchaseComplete.Invoke(new PurchaseEventArgs(product));
                });
            }

            // One purchase gets one answer, given to the first button on screen that sells it.
            private IAPButton ButtonFor(string productId)
            {
                buttons.RemoveAll(b => !b);
                return buttons.Find(b => b.isActiveAndEnabled && b.productId == productId);
            }

            // A Unity IAP receipt for Google Play: Store, TransactionID and a Payload whose "json"
            // is the order as Google Play signs it. The stand-in holds no signing key, so the
            // signature is empty.
            private static string MakeReceipt(string productId, string developerPayload)
            {
                string token = Guid.NewGuid().ToString("N");
                JObject order = new JObject
                {
                    ["orderId"] = "GPA." + Guid.NewGuid().ToString("N"),
                    ["packageName"] = packageName,
                    ["productId"] = productId,
                    ["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                    ["purchaseState"] = 0,
                    ["developerPayload"] = developerPayload,
                    ["purchaseToken"] = token
                };
                JObject payload = new JObject
                {
                    ["json"] = order.ToString(Formatting.None),
                    ["signature"] = string.Empty
                };
                JObject receipt = new JObject
                {
                    ["Store"] = "GooglePlay",
                    ["TransactionID"] = token,
                    ["Payload"] = payload.ToString(Formatting.None)
                };
                return receipt.ToString(Formatting.None);
            }

            // Stand-in only: a test calls this to start clean (unpaid answers, no purchases, no
            // receipts); a device restart (Engine.Reset) does not reach these statics.
            public static void Reset()
            {
                AnswerPaid = false;
                Purchases.Clear();
                Restart();
            }

            // A device restart ends the store's process and the products it had fetched.
            internal static void Restart()
            {
                products.Clear();
            }
        }
    }
}
