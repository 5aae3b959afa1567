// The shop and purchases. The store answers unpaid unless a test sets
// AnswerPaid, and the server refuses every receipt, so no purchase grants anything.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Store = UnityEngine.Purchasing.IAPButton.IAPButtonStoreManager;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds its own GameLaunch inside a using block, so the launch is disposed when the
    /// test ends. The static helpers below read the scene and PlayerPrefs directly instead of going
    /// through the launch.
    /// </summary>
    public class ShopTests
    {
        /// <summary>
        /// These are the nine product ids the charge popup's buttons must carry, in the order
        /// Products returns them. Assert.Equal compares the arrays element by element, so the order
        /// matters as much as the ids.
        /// </summary>
        private static readonly string[] StoreProducts =
        {
            "fruit_gold_01", "fruit_gold_02", "fruit_gold_03", "fruit_gold_04", "fruit_gold_05",
            "fruit_package_01", "fruit_package_02", "fruit_package_03", "fruit_remove_ads"
        };
        /// <summary>
        /// The tests pair index i with the key HasPackage(i+1) and with slot i of SoldOut. For
        /// example, index 1 is fruit_event_package_02, which pairs with HasPackage2.
        /// </summary>
        private static readonly string[] EventPackages =
        {
            "fruit_event_package_01", "fruit_event_package_02", "fruit_event_package_03", "fruit_event_package_04"
        };

        [Fact]
        public void ShopSellsItsProductsAndAnUnpaidPurchaseGrantsNothing()
        {
            using (GameLaunch game = new GameLaunch())
            {
                game.EnterMap();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                game.Execute("click MenuManager.ShowChargePopup");
                // The first click shows the charge popup. After a second click, the event packages
                // are read from objSpecialShopPopup instead.
                Assert.Equal(StoreProducts, Products(player, "objChargePopup"));
                game.Execute("click MenuManager.ShowChargePopup");
                Assert.Equal(EventPackages, Products(player, "objSpecialShopPopup"));
                // This snapshot of every grantable key lets the end of the test check, key by key,
                // that nothing changed.
                int[] before = Holdings();

                // Buy advances only one engine step, so the wait frame is checked while the
                // purchase is still pending. After Run(1), the unpaid answer has come back and the
                // frame must be hidden.
                Buy("fruit_gold_03");
                Assert.True(WaitFrame(game).activeSelf);
                game.Run(1);
                // Single also proves that the store recorded exactly one purchase. It throws on
                // none or on several.
                Store.Purchase purchase = Store.Purchases.Single();
                Assert.Equal("fruit_gold_03", purchase.productId);
                Assert.False(string.IsNullOrEmpty(purchase.developerPayload));
                Assert.False(purchase.paid);
                Assert.False(WaitFrame(game).activeSelf);
                // An unpaid answer sends nothing to the server for verification.
                Assert.Empty(DsHttpsObject.Server.Verifications);
                Assert.Equal(before, Holdings());
                Assert.False(GameLaunch.Field<GameObject>(game.Find<MenuManager>(), "objCouponResultPopup").activeSelf);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void APaidReceiptGoesToTheServerWhichRefusesItSoNothingIsGranted()
        {
            using (GameLaunch game = new GameLaunch())
            {
                game.EnterMap();
                game.Execute("click MenuManager.ShowChargePopup");
                int[] before = Holdings();
                // This is set after the snapshot and before the press, so the store answers this
                // purchase as paid.
                Store.AnswerPaid = true;
                Buy("fruit_package_01");
                game.Run(1);
                Store.Purchase purchase = Store.Purchases.Single();
                Assert.True(purchase.paid);
                // The server got exactly one receipt. Its productId and developerPayload must
                // match the store's purchase, which ties the verification to that purchase.
                JObject order = DsHttpsObject.Server.Verifications.Single();
                Assert.Equal("fruit_package_01", (string)order["productId"]);
                Assert.Equal(purchase.developerPayload, (string)order["developerPayload"]);
                Assert.Equal(before, Holdings());
                // Ten more seconds give a late refusal time to take effect. By then the wait frame
                // and the coupon result popup must both be hidden.
                game.Run(10);
                Assert.False(WaitFrame(game).activeSelf);
                Assert.False(GameLaunch.Field<GameObject>(game.Find<MenuManager>(), "objCouponResultPopup").activeSelf);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void AProductTheGameDoesNotKnowStartsNoPurchase()
        {
            using (GameLaunch game = new GameLaunch())
            {
                game.EnterMap();
                game.Execute("click MenuManager.ShowChargePopup");
                // A real button is given an id that is not in StoreProducts. Pressing it must
                // record no purchase and must not show the wait frame.
                IAPButton button = Button("fruit_gold_05");
                button.productId = "fruit_gold_06";
                button.PurchaseProduct();
                game.Run(1);
                Assert.Empty(Store.Purchases);
                Assert.False(WaitFrame(game).activeSelf);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void EventPackagesAreSoldOnceAndTheOfferSkipsTheBoughtOnes()
        {
            using (GameLaunch game = new GameLaunch(storedBefore: () =>
            {
                // Packages 1 and 3 are stored as bought before the map is entered. The slots
                // checked right after the shop opens already follow them, with no restore click.
                PlayerPrefs.SetInt("HasPackage1", 1);
                PlayerPrefs.SetInt("HasPackage3", 1);
            }))
            {
                game.EnterMap();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                game.Execute("click MenuManager.ShowChargePopup");
                game.Execute("click MenuManager.ShowChargePopup");
                Assert.Equal(new[] { true, false, true, false }, SoldOut(player));
                // The recommendation popup offers only the first unbought package, which is
                // fruit_event_package_02 here.
                game.Execute("click PlayerInfoManager.ShowPackageRecommandPopup");
                Assert.Equal(new[] { "fruit_event_package_02" }, Products(player, "objPackageRecommandPopup"));
                Assert.Equal("15", GameLaunch.Field<Text[]>(player, "textRecommandPackages")[1].text);

                // With all four bought there is nothing left to offer.
                game.Execute("click MenuManager.OnClickedHidePackageRecommandButton");
                // Writing the keys directly changes nothing on screen by itself. The restore click
                // reads them back before the popup is asked for again.
                PlayerPrefs.SetInt("HasPackage2", 1);
                PlayerPrefs.SetInt("HasPackage4", 1);
                game.Execute("click PlayerInfoManager.OnClickedRestoreBuyButton");
                game.Execute("click PlayerInfoManager.ShowPackageRecommandPopup");
                // With all four packages bought, the recommendation popup stays hidden.
                Assert.False(GameLaunch.Field<GameObject>(player, "objPackageRecommandPopup").activeSelf);
                Assert.Equal(new[] { true, true, true, true }, SoldOut(player));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void RestoringPurchasesFollowsWhatIsStoredAndNothingMore()
        {
            using (GameLaunch game = new GameLaunch())
            {
                game.EnterMap();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                int[] before = Holdings();
                // A restore with nothing stored keeps the banner visible, leaves every slot open
                // and grants nothing.
                game.Execute("click PlayerInfoManager.OnClickedRestoreBuyButton");
                Assert.False(player.IsRemovedAds);
                Assert.True(GoogleMobileAds.Api.BannerView.Visible);
                Assert.Equal(new[] { false, false, false, false }, SoldOut(player));
                Assert.Equal(before, Holdings());

                // What a loaded save leaves: ad removal and the second package.
                PlayerPrefs.SetInt("RemoveAds", 1);
                PlayerPrefs.SetInt("HasPackage2", 1);
                // Holdings is taken again after the two keys are set, so the check after the
                // restore proves it added nothing beyond what is stored.
                before = Holdings();
                game.Execute("click PlayerInfoManager.OnClickedRestoreBuyButton");
                Assert.True(player.IsRemovedAds);
                Assert.False(GoogleMobileAds.Api.BannerView.Visible);
                // Ad removal shows on the store's ad button as a scale of zero.
                Assert.Equal(Vector3.zero, GameLaunch.Field<GameObject>(player, "objStoreAdButton").transform.localScale);
                Assert.Equal(new[] { false, true, false, false }, SoldOut(player));
                Assert.Equal(before, Holdings());
                // Restoring never goes through the store.
                Assert.Empty(Store.Purchases);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void SigningInChecksTheStoredAdRemovalAndPackages()
        {
            // LoginLog is stored before launch. The ad and package keys are written only after the
            // map is entered, so the state checked after the login click and one second comes from
            // signing in.
            using (GameLaunch game = new GameLaunch(storedBefore: () => PlayerPrefs.SetInt("LoginLog", -1)))
            {
                game.EnterMap();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                PlayerPrefs.SetInt("RemoveAds", 1);
                PlayerPrefs.SetInt("HasPackage4", 1);
                game.Execute("click MenuManager.OnClickedLoginButton");
                game.Run(1);
                Assert.True(player.IsRemovedAds);
                Assert.False(GoogleMobileAds.Api.BannerView.Visible);
                Assert.Equal(new[] { false, false, false, true }, SoldOut(player));
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void TheSecondLossOfASessionOffersTheFirstPackageUntilClosed()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => PlayerPrefs.SetInt("Gold", 500)))
            {
                GameMaster master = game.StartStage(7);
                UIManager ui = game.Find<UIManager>();
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                GameObject offer = GameLaunch.Field<GameObject>(player, "objPackageRecommandPopup");
                game.SpendTurns(master);
                // The first SpendTurns uses up every turn of stage 7, and this first loss shows no
                // package offer.
                Assert.False(offer.activeSelf);

                // A continue gives five turns more, which run out too.
                game.Execute("click GameMaster.OnClickedContinueButton");
                // After two seconds the continue popup must be gone, so the next SpendTurns plays
                // out the extra turns.
                game.Run(2);
                Assert.False(ui.IsActivedContinuePopup());
                game.SpendTurns(master);
                // The second loss shows the offer, and only the first event package is in it.
                Assert.True(offer.activeSelf);
                Assert.Equal(new[] { "fruit_event_package_01" }, Products(player, "objPackageRecommandPopup"));

                // Closing the offer hides it and brings up the continue popup.
                game.Execute("click MenuManager.OnClickedHidePackageRecommandButton");
                Assert.False(offer.activeSelf);
                Assert.True(ui.IsActivedContinuePopup());
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void ClearingStageFifteenOffersAdRemovalWhoseCloseOpensTheNextStage()
        {
            using (GameLaunch game = new GameLaunch(localHour: 10))
            {
                // The helper ends with Next pressed. With ads not removed, the ad-removal offer
                // comes up and the stage info popup waits behind it.
                ClearStageFifteenAndGoOn(game);
                PlayerInfoManager player = game.Find<PlayerInfoManager>();
                MenuManager menu = game.Find<MenuManager>();
                Assert.True(player.IsActivedAdRemoveRecommandPopup());
                Assert.Equal(new[] { "fruit_remove_ads" }, Products(player, "objAdRemoveRecommandPopup"));
                Assert.False(menu.IsActivedInfoPopup());

                // Closing the offer is what opens the info popup, here showing stage 16.
                game.Execute("click MenuManager.OnClickedHideAdRemoveRecommandButton");
                Assert.False(player.IsActivedAdRemoveRecommandPopup());
                Assert.True(menu.IsActivedInfoPopup());
                Assert.Equal("16", GameLaunch.Field<Text>(menu, "textStagePopupLevelNum").text);
                game.AssertNoErrors();
            }
        }

        [Fact]
        public void WithAdsRemovedClearingStageFifteenGoesStraightToTheNextStage()
        {
            // With RemoveAds stored before launch, no offer appears and Next leads straight to
            // stage 16's info popup.
            using (GameLaunch game = new GameLaunch(localHour: 10, storedBefore: () => PlayerPrefs.SetInt("RemoveAds", 1)))
            {
                ClearStageFifteenAndGoOn(game);
                MenuManager menu = game.Find<MenuManager>();
                Assert.False(game.Find<PlayerInfoManager>().IsActivedAdRemoveRecommandPopup());
                Assert.True(menu.IsActivedInfoPopup());
                Assert.Equal("16", GameLaunch.Field<Text>(menu, "textStagePopupLevelNum").text);
                game.AssertNoErrors();
            }
        }

        // The ids of the product buttons on screen in a popup of the player's.
        private static string[] Products(PlayerInfoManager player, string popup)
        {
            // The popup object is read from a field of the player. Every IAPButton in the scene is
            // then kept only if its transform lies under that popup, and the ids come out in
            // FindAll's order.
            Transform parent = GameLaunch.Field<GameObject>(player, popup).transform;
            return Engine.FindAll<IAPButton>().Where(b => Inside(b.transform, parent)).Select(b => b.productId).ToArray();
        }

        private static bool Inside(Transform child, Transform parent)
        {
            // The walk starts at the child itself and climbs parent by parent until the chain ends
            // at the root, which returns false. For a button two levels under the popup, the third
            // step reaches the popup and returns true.
            for (Transform t = child; t != null; t = t.parent)
            {
                if (t == parent)
                    return true;
            }
            return false;
        }

        private static IAPButton Button(string productId)
        {
            // First throws when no button carries the id, so a missing product fails the test at
            // this point.
            return Engine.FindAll<IAPButton>().First(b => b.productId == productId);
        }

        // Presses a product's button, as the player does.
        private static void Buy(string productId)
        {
            Button(productId).PurchaseProduct();
            // Only one step is advanced, so callers can inspect the state just after the press,
            // before any Run.
            Engine.Step();
        }

        private static GameObject WaitFrame(GameLaunch game)
        {
            // MenuManager's black touch block is the frame shown while a purchase waits for the
            // store.
            return GameLaunch.Field<GameObject>(game.Find<MenuManager>(), "objTouchBlockBlack");
        }

        private static bool[] SoldOut(PlayerInfoManager player)
        {
            // There is one flag per package slot, true when the slot's black cover is active. The
            // tests read true as sold out.
            return GameLaunch.Field<GameObject[]>(player, "objPackageBlackSlots").Select(o => o.activeSelf).ToArray();
        }

        // What a purchase could grant: gold, items, ad removal and the one-time packages.
        private static int[] Holdings()
        {
            // A missing key reads as 0, so an absent key and a stored 0 compare equal. The fixed
            // key order keeps two snapshots comparable with Assert.Equal.
            return new[] { "Gold", "Item1", "Item2", "Item3", "Item4", "Item5", "RemoveAds", "HasPackage1", "HasPackage2", "HasPackage3", "HasPackage4" }
                .Select(key => PlayerPrefs.GetInt(key, 0)).ToArray();
        }

        // Plays stage 15 (its tutorial waits for a tap) to its clear and presses Next.
        private static void ClearStageFifteenAndGoOn(GameLaunch game)
        {
            game.EnterMap();
            // The argument 15 picks stage 15 in the map's stage popup before the start button is
            // pressed.
            game.Execute("click MenuManager.OnClickedPopupItemButton 15");
            game.Execute("click PlayerInfoManager.OnClickedStageStartButton");
            // The && short-circuits, so Field is read only once a GameMaster exists. The wait ends
            // when the tutorial frame button is active, or after the limit of 10.
            GameLaunch.RunUntil(() => Engine.Find<GameMaster>() && GameLaunch.Field<GameObject>(Engine.Find<GameMaster>(), "objTutoFrameButton").activeInHierarchy, 10);
            game.Execute("click GameMaster.OnClickedTutoFrameButton");
            // RunUntilPlayable returns the master once the tutorial tap has let play begin.
            GameMaster master = game.RunUntilPlayable();
            game.PlayToClear(master);
            // Stage 15 has a second mission.
            game.RunUntilPlayable();
            // The same master plays the second mission on a settled board.
            Board.Settle();
            game.PlayToClear(master);
            // Next is pressed only after the clear popup is up, and then the next screen gets one
            // second to appear.
            GameLaunch.RunUntil(game.Find<UIManager>().IsActivedClearPopup, 10);
            game.Execute("click GameMaster.OnClickedNextStageButton");
            game.Run(1);
        }

    }
}
