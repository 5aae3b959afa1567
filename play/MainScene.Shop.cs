// MainScene's shop: the product buttons, wired as Unity IAP's codeless buttons are in the scene.
// Each IAPButton carries a product id that PlayerInfoManager.CallDeveloperPayLoad and BuyItem
// know; its click hands the product to CallDeveloperPayLoad, a completed purchase goes to
// CallVerifyGooglePayLoad and a failed one to BuyItemFailed. The labels the menu writes for a
// product sit on its button.
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using static Play.SceneBuilder;

namespace Play
{
    public static partial class MainScene
    {
        static partial void BuildShop(MenuManager menu, PlayerInfoManager player)
        {
            // The store's list, which ShowChargePopup scrolls to the top: coins, the three
            // packages and ad removal.
            Transform store = Get<ScrollRect>(player, "scrollViewStore").transform;
            for (int i = 1; i <= 5; i++)
                ProductButton(player, store, "fruit_gold_0" + i);
            for (int i = 1; i <= 3; i++)
                Get<Text>(menu, "textPackageTitle" + i).transform.SetParent(ProductButton(player, store, "fruit_package_0" + i));
            Transform removeAds = ProductButton(player, store, "fruit_remove_ads");
            Get<Text>(menu, "textRemoveAds").transform.SetParent(removeAds);
            Get<Image>(menu, "imageMultiLangRemoveAds").transform.SetParent(removeAds);

            // The special shop's one-time packages; the sold-out cover that CheckHavePackages
            // shows lies over the package's button.
            Transform special = Get<GameObject>(player, "objSpecialShopPopup").transform;
            GameObject[] soldOut = Get<GameObject[]>(player, "objPackageBlackSlots");
            for (int i = 1; i <= 4; i++)
            {
                Transform button = ProductButton(player, special, "fruit_event_package_0" + i);
                Get<Text>(menu, "textSpecialStoreOnce" + i).transform.SetParent(button);
                soldOut[i - 1].transform.SetParent(button);
            }

            // The offers: the package offer shows the button of the package it recommends, and
            // the ad-removal offer sells ad removal (BuyItem closes it once bought).
            for (int i = 1; i <= 4; i++)
                Wire(Add<IAPButton>(Get<GameObject>(player, "buttonRecommandPackage" + i)), player, "fruit_event_package_0" + i);
            ProductButton(player, Get<GameObject>(player, "objAdRemoveRecommandPopup").transform, "fruit_remove_ads");
        }

        private static Transform ProductButton(PlayerInfoManager player, Transform parent, string productId)
        {
            IAPButton button = Add<IAPButton>(Create(productId, parent));
            Wire(button, player, productId);
            return button.transform;
        }

        private static void Wire(IAPButton button, PlayerInfoManager player, string productId)
        {
            button.productId = productId;
            button.onClick.AddListener(player.CallDeveloperPayLoad);
            button.onPurchaseComplete.AddListener(player.CallVerifyGooglePayLoad);
            button.onPurchaseFailed.AddListener(player.BuyItemFailed);
        }
    }
}
