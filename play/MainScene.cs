// MainScene, built in code as the Unity scene would hold it: the camera, the managers on objects
// that stay active, the canvas with its screens and popups (the texts and images that show in a
// popup sit inside it), the board (objMainGame with GameMaster, its pools and prefabs) and the
// in-game UI (objMainGameUI with UIManager). Everything else comes from SceneBuilder's fill.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Play.SceneBuilder;

namespace Play
{
    public static partial class MainScene
    {
        /// <summary>
        /// Builds the scene in dependency order: camera and event system, the managers, then the
        /// menu's canvas with the menu and shop. After those come the board, left inactive at the
        /// scene root, and the in-game UI, left inactive on the canvas. BuildShop runs after
        /// BuildMenu because it moves objects that BuildMenu has already placed.
        /// </summary>
        public static void Build()
        {
            Create("Main Camera").AddComponent<Camera>();
            // Kept so it can be set on the menu once the MenuManager exists.
            EventSystem eventSystem = Add<EventSystem>(Create("EventSystem"));

            // The managers first, in the order their Start needs: sound and ads before the
            // player's info and the menu.
            Transform managers = Create("Managers").transform;
            AudioManager audio = Add<AudioManager>(Create("AudioManager", managers));
            // The general sound pool holds 10 AudioSources and the ball sound pool holds 5.
            // MakePool marks both as able to grow.
            MakePool(audio, "audioPool", Prefab("AudioSource", typeof(AudioSource)), 10);
            MakePool(audio, "ballAudioPool", Prefab("BallAudioSource", typeof(AudioSource)), 5);
            Add<AdManager>(Create("AdManager", managers));
            GPGManager gpg = Add<GPGManager>(Create("GPGManager", managers));
            // The ids are set right after GPGManager is added, before any later manager exists.
            SetPlayIds(gpg);
            Add<AnalyticsManager>(Create("AnalyticsManager", managers));
            Add<TextMaster>(Create("TextMaster", managers));
            Add<GameProgress>(Create("GameProgress", managers));
            Add<ResourceManager>(Create("ResourceManager", managers));
            Add<DBManager>(Create("DBManager", managers));
            PlayerInfoManager player = Add<PlayerInfoManager>(Create("PlayerInfoManager", managers));
            MenuManager menu = Add<MenuManager>(Create("MenuManager", managers));
            Set(menu, "eventSystem", eventSystem);

            // The canvas is the menu's own field object. It is detached to the scene root, and its
            // scaler replaces the component the menu's field pointed to.
            GameObject canvas = Get<GameObject>(menu, "objCanvas");
            canvas.transform.SetParent(null);
            ReplaceComponent(menu, "canvasScaler", canvas.AddComponent<CanvasScaler>());
            BuildMenu(menu, player, canvas.transform);
            BuildShop(menu, player);

            GameObject mainGame = Get<GameObject>(menu, "objMainGame");
            mainGame.transform.SetParent(null);
            // The board object is inactive when the build ends, and GameMaster sits on a child of
            // it, so GameMaster is inactive with it.
            mainGame.SetActive(false);
            GameMaster game = Add<GameMaster>(Create("GameMaster", mainGame.transform));
            BuildBoard(game, menu);

            GameObject mainGameUI = Get<GameObject>(menu, "objMainGameUI");
            // Unlike the board, the in-game UI goes on the canvas, inactive.
            mainGameUI.transform.SetParent(canvas.transform);
            mainGameUI.SetActive(false);
            UIManager ui = Add<UIManager>(Create("UIManager", mainGameUI.transform));
            BuildGameUI(ui, menu, player, game);
        }

        // The shop's product buttons (MainScene.Shop.cs).
        static partial void BuildShop(MenuManager menu, PlayerInfoManager player);

        private static T Add<T>(GameObject go) where T : Component
        {
            // Forwards to SceneBuilder.Add, so inside this class the short name is the only Add.
            return SceneBuilder.Add<T>(go);
        }

        // The ids of the leaderboards and achievements, as the inspector holds them.
        private static void SetPlayIds(GPGManager gpg)
        {
            Set(gpg, "leaderboardStage", "leaderboard_stage");
            Set(gpg, "leaderboardRankTurnScore", "leaderboard_rank_turn_score");
            Set(gpg, "leaderboardRankTurnLink", "leaderboard_rank_turn_link");
            Set(gpg, "leaderboardRankTimeScore", "leaderboard_rank_time_score");
            Set(gpg, "leaderboardRankTimeLink", "leaderboard_rank_time_link");
            Set(gpg, "leaderboardRankCombo", "leaderboard_rank_combo");
            for (int i = 1; i <= 16; i++)
                Set(gpg, "achievement" + i, "achievement_" + (GPGManager.GPGAchievement)i);
        }

        private static void BuildMenu(MenuManager menu, PlayerInfoManager player, Transform canvas)
        {
            // Sets the length of each array field before the nesting below reads it. For example,
            // slotStage gets 80 entries, which the loop at the end of this method walks.
            Size(menu, "slotStage", 80);
            Size(menu, "textRankModeSelectDescs", 5);
            Size(menu, "imageLangCheckMarks", 15);
            Size(menu, "imageGoalComboCountTexts", 3);
            Size(menu, "imageRankSelectMarks", 5);
            Size(menu, "imageRankSelectPers", 5);
            Size(player, "objPackageBlackSlots", 4);
            Size(player, "objAdRewardSlots", 9);
            Size(player, "imageStarRewardCards", 2);
            Size(player, "tweenScaleStarRewardCards", 2);
            Size(player, "tweenPositionStarRewardCards", 2);
            Size(player, "textItemName", 6);
            Size(player, "textItemText", 6);
            Size(player, "textRecommandPackages", 6);

            // One object each for the option popups, which both managers open and close.
            Share(menu, player, "objOptionPopup");
            Share(menu, player, "objOptionLangPopup");

            // Screens and popups sit on the canvas; the title and the map start as the menu's
            // Init leaves them, the popups hidden.
            Move(canvas, menu, "objMainMenuUI objMenuTitleUI objInfoPopup objInfoRankPopup objRankSelectPopup objDailyRewardResultPopup objAllClearPopup objEventPopup objTipPopup objOptionPopup objSavePopup objOptionLangPopup objCouponPopup objCouponResultPopup objExitGamePopup objUpdateGamePopup objTutoInfoPopup objUnlockStageFrame objAllBlackFrame objTouchBlockInvisible objTouchBlockBlack");
            Move(canvas, player, "objHeartUI objChargePopup objItemAddPopup objErrorPopup objRewardStepPopup objGoldRewardPopup objStarRewardPopup objAdRewardListPopup objPackageRecommandPopup objAdRemoveRecommandPopup objFacebookSharePopup objSpecialShopPopup objErrorWall");
            // Popups and Hide use different lists. objMenuTitleUI, objTouchScreenText,
            // objTitleButton and objMenuStageUI count as popups. objTouchBlockInvisible is moved
            // and hidden but is not a popup.
            Popups(menu, "objMenuTitleUI objTouchScreenText objTitleButton objMenuStageUI objInfoPopup objInfoRankPopup objRankSelectPopup objDailyRewardResultPopup objAllClearPopup objEventPopup objTipPopup objOptionPopup objSavePopup objOptionLangPopup objCouponPopup objCouponResultPopup objExitGamePopup objUpdateGamePopup objTutoInfoPopup objUnlockStageFrame objAllBlackFrame objTouchBlockBlack");
            Popups(player, "objChargePopup objItemAddPopup objErrorPopup objRewardStepPopup objGoldRewardPopup objStarRewardPopup objAdRewardListPopup objPackageRecommandPopup objAdRemoveRecommandPopup objFacebookSharePopup objSpecialShopPopup objErrorWall");
            // objLoadBar, imageTitleText and the rest of the title stay visible, while
            // objTouchScreenText and objTitleButton inside it start hidden.
            Hide(menu, "objMenuStageUI objInfoPopup objInfoRankPopup objRankSelectPopup objDailyRewardResultPopup objAllClearPopup objEventPopup objTipPopup objOptionPopup objSavePopup objOptionLangPopup objCouponPopup objCouponResultPopup objExitGamePopup objUpdateGamePopup objTutoInfoPopup objUnlockStageFrame objAllBlackFrame objTouchBlockInvisible objTouchBlockBlack objTouchScreenText objTitleButton");
            Hide(player, "objChargePopup objItemAddPopup objErrorPopup objRewardStepPopup objGoldRewardPopup objStarRewardPopup objAdRewardListPopup objPackageRecommandPopup objAdRemoveRecommandPopup objFacebookSharePopup objSpecialShopPopup objErrorWall");
            // Half full, so show prints it as a "bar:" line at 0.5 until the game fills it.
            Get<Image>(menu, "imageLoadBar").fillAmount = 0.5f;

            // The title screen and the stage map.
            Nest(menu, "objMenuTitleUI", "objLoadBar objTouchScreenText objTitleButton imageTitleText imageTitleLogo imageTitleBg");
            Nest(menu, "objLoadBar", "imageLoadBar textNowLoading");
            Nest(menu, "objTitleButton", "textTitlePlay imageStartButtonText tweenScaleTitleButtonNormal tweenScaleTitleButtonClick");
            Nest(menu, "objMainMenuUI", "objMenuStageUI");
            Nest(menu, "objMenuStageUI", "scrollRect currentStepEffect objFirstFocusHand objRankModeButton objMenuAdButton objMovieShareButton textMainMenuPlay textMainMenuTip");
            // Here the child fields are read from PlayerInfoManager but placed under the menu's
            // objMenuStageUI.
            Nest(menu, "objMenuStageUI", player, "textstarRewardMain objStarRewardIconMark tweenScaleStarRewardIconEffect objStageAdButton");
            Nest(player, "objStageAdButton", "imageMenuAdIcon textMenuAdTimer");
            Nest(menu, "scrollRect", "scrollContentRectTrans");
            Nest(menu, "scrollContentRectTrans", "scrollGridGroup");
            Nest(menu, "scrollGridGroup", "slotStage");
            Nest(menu, "objRankModeButton", "objRankModeNoti imageRankButtonText imageRankButtonOpenText");
            Nest(menu, "objMenuAdButton", "imageGetGoldAdText");

            // The stage's goal popup, with a slot per goal kind.
            Nest(menu, "objInfoPopup", "tweenPositionPopupInfo imageMissionWinFrame objScoreStar textScoreStar textStagePopupLevelNum textStagePopupStageNum objInfoGoalStars objInfoGoalSpecials objInfoGoalScore objInfoGoalBoss objInfoGoalRock objInfoGoalBat objInfoGoalGhost objInfoGoalJelly objInfoGoalFrog objInfoGoalIce objInfoGoalWeb objInfoGoalJail objInfoGoalReaper objInfoGoalTimeBomb objInfoGoalDrop objInfoGoalUFO objInfoGoalOver objInfoGoalCombo objInfoAllClearMark objMissionInfoStepLock objMissionInfoStepButtons objMissionInfoCountImage objMissionInfoStepMark objMissionStepTutoArrow textReadyInfoTitle textReadyInfoOk imageStartGameButtonText textInfoMissionMark textTargetScore");
            // The slot array is read before it is nested. Each slot then receives the count text
            // and the all-clear mark with its own index, so those arrays must be at least as long
            // as the slot array.
            Transform[] starSlots = Get<RectTransform[]>(menu, "transSlotGoalStars");
            Nest(menu, "objInfoGoalStars", "transSlotGoalStars textGoalScoreAllCount");
            for (int i = 0; i < starSlots.Length; i++)
            {
                Get<Text[]>(menu, "textGoalStarsCount")[i].transform.SetParent(starSlots[i]);
                Get<GameObject[]>(menu, "objInfoStarAllClearMark")[i].transform.SetParent(starSlots[i]);
            }
            Transform[] specialSlots = Get<RectTransform[]>(menu, "transSlotGoalSpecials");
            Nest(menu, "objInfoGoalSpecials", "transSlotGoalSpecials");
            // Each special slot receives the count text with the same index.
            for (int i = 0; i < specialSlots.Length; i++)
                Get<Text[]>(menu, "textGoalSpecialsCount")[i].transform.SetParent(specialSlots[i]);
            Nest(menu, "objInfoGoalScore", "textGoalScoreCount");
            Nest(menu, "objInfoGoalBoss", "transSlotGoalBoss textGoalBossCount imageGoalBossIcon");
            Nest(menu, "objInfoGoalCombo", "imageGoalComboCountTexts");
            Nest(menu, "objInfoGoalOver", "transSlotGoalOver textGoalOverCount imageOverGoalInfo");
            // Example: "Rock" nests transSlotGoalRock and textGoalRockCount under objInfoGoalRock.
            foreach (string goal in new[] { "Rock", "Bat", "Ghost", "Jelly", "Frog", "Ice", "Web", "Jail", "Reaper", "Drop", "UFO" })
                Nest(menu, "objInfoGoal" + goal, "transSlotGoal" + goal + " textGoal" + goal + "Count");
            // TimeBomb is nested on its own because its count text field is
            // textGoalTimeBombCbount.
            Nest(menu, "objInfoGoalTimeBomb", "transSlotGoalTimeBomb textGoalTimeBombCbount");
            Nest(menu, "objMissionStepTutoArrow", "textChainMissionTuto");

            // The other menu popups.
            Nest(menu, "objInfoRankPopup", "textRankModeInfoDesc textRankModeDesc textRankModeScore imageRankModeReadyMark imageRankModeReadyPer imageRankModeTitle textRankStart");
            Nest(menu, "objRankSelectPopup", "imageRankSelectMarks imageRankSelectPers textRankModeSelectDescs imageRankSelectTitleText imageRankSelectMoveScoreText imageRankSelectMoveLinkText imageRankSelectTimeScoreText imageRankSelectTimeLinkText imageRankSelectComboText textRankMode");
            Nest(menu, "objDailyRewardResultPopup", "textDailyReward imageDailyReward textDailyBonusTitle textDailyBonusOk");
            Nest(menu, "objEventPopup", "textReviewPopupTitle textReviewPopupText textLater textRateNow imageMultiLangReview imageMultiLangReviewLater imageMultiLangRateNow");
            Nest(menu, "objTipPopup", "imageTipFrame textTipText");
            Nest(menu, "objOptionPopup", "textOptionLogin ImageOptionMusic ImageOptionSE objOptionPushMark ImageOptionMusic2 ImageOptionSE2 ImageOptionLogin imageSoundButtonBack textAlarmSetting textOptionSave textOptionLoad objCouponButton textOptionCoupon textLanguageOptionTitle textSaveTime textLastSaveDay textLastSaveTime textWarningSave textWarningDeleteData textPlayerNum textVersionNum");
            Nest(menu, "objOptionLangPopup", "imageLangCheckMarks textLanguageSelect");
            Nest(menu, "objSavePopup", "imageMultiLangOptionLoad textSaveData textLoadData textSaveSuccess textLoadSuccess objOptionSaveOkButton objOptionSaveOkCancelButtons objOptionLoadOkCancelButtons textSaveLoadClose");
            Nest(menu, "textSaveData", "textSaveStep");
            Nest(menu, "textLoadData", "textLoadStep");
            Nest(menu, "textSaveSuccess", "textSaveComplete");
            Nest(menu, "textLoadSuccess", "textLoadComplete");
            Nest(menu, "objOptionSaveOkCancelButtons", "textSaveOk");
            Nest(menu, "objOptionLoadOkCancelButtons", "textLoadOk");
            Nest(menu, "objCouponPopup", "inputCouponNum textOptionCouponDesc textOptionCouponConfirm textOptionCouponCancel");
            Nest(menu, "objCouponResultPopup", "textCouponPopupResult textCouponPopupResultTitle textCouponResultClose");
            Nest(menu, "objExitGamePopup", "textQuit imageMultiLangQuit");
            Nest(menu, "objAllClearPopup", "textAllClar");
            Nest(menu, "objUpdateGamePopup", "imageMultiLangUpdateNow");
            Nest(menu, "objTutoInfoPopup", "imageTutoInfoPopup imageTutoInfoButtonText textTutoInfoPopup");
            Nest(menu, "objUnlockStageFrame", "textNewChapterOpen");
            Nest(menu, "objAllBlackFrame", "aniAllBlack");

            // The player's popups, and the menu's labels that sit in them.
            Nest(player, "objHeartUI", "textGoldCount");
            Nest(player, "objChargePopup", "scrollViewStore objStoreAdButton objiAPButton objChargeButtonBack");
            // The menu's shop labels sit in the player's charge popup. BuildShop later moves the
            // package titles and remove-ads labels onto their product buttons.
            Nest(player, "objChargePopup", menu, "textRemoveAds imageMultiLangRemoveAds textPackageTitle1 textPackageTitle2 textPackageTitle3");
            Nest(player, "objStoreAdButton", "imageShopAdIcon textShopAdTimer");
            Nest(player, "objStoreAdButton", menu, "textRewardAdDesc");
            Nest(player, "objItemAddPopup", "tweenPositionPopupItemAdd textUseGoldCount imageItemCost textItemName textItemText imageItemIcon imageItemName imageItemText");
            Nest(player, "objErrorPopup", "imageErrorText");
            Nest(player, "objErrorPopup", menu, "textNetworkError textErrorClose");
            Nest(player, "objRewardStepPopup", menu, "textRewardStep textRewardStepOk");
            Nest(player, "objGoldRewardPopup", "imageRewardGoldIcon imageRewardGoldText textRewardGoldText");
            Nest(player, "objGoldRewardPopup", menu, "textGetGoldTitle textGetGoldOk");
            Nest(player, "objStarRewardPopup", "imageStarRewardBox tweenScaleStarRewardBoxEffect imageStarRewardCards objStarRewardOKButton objStarRewardCloseButton");
            // Card i receives the scale tween and the position tween with index i, so both tween
            // arrays must be as long as the card array (2 each, from the sizes above).
            Image[] cards = Get<Image[]>(player, "imageStarRewardCards");
            for (int i = 0; i < cards.Length; i++)
            {
                Get<uTools.TweenScale[]>(player, "tweenScaleStarRewardCards")[i].transform.SetParent(cards[i].transform);
                Get<uTools.TweenPosition[]>(player, "tweenPositionStarRewardCards")[i].transform.SetParent(cards[i].transform);
            }
            Nest(player, "objStarRewardOKButton", menu, "textStarRewardOk");
            Nest(player, "objStarRewardCloseButton", menu, "textStarRewardClose");
            Nest(player, "objAdRewardListPopup", "objAdRewardSlots");
            Nest(player, "objAdRewardListPopup", menu, "textRewardListTitle textRewardListDesc textRewardListClose");
            Nest(player, "objPackageRecommandPopup", "textRecommandPackages buttonRecommandPackage1 buttonRecommandPackage2 buttonRecommandPackage3 buttonRecommandPackage4");
            Nest(player, "objPackageRecommandPopup", menu, "textRecommandPackageTitle");
            Nest(player, "objAdRemoveRecommandPopup", menu, "textRecommandAdRemoveTitle textRecommandAdRemoveDesc");
            Nest(player, "objFacebookSharePopup", menu, "textShareTitle textShareDesc textShareOk");
            Nest(player, "objSpecialShopPopup", "objPackageBlackSlots");
            Nest(player, "objSpecialShopPopup", menu, "textSpecialStoreTitle textSpecialStoreOnce1 textSpecialStoreOnce2 textSpecialStoreOnce3 textSpecialStoreOnce4");
            // Each sold-out cover carries its done text. BuildShop later moves the covers under
            // their package buttons, and the done text moves with them.
            GameObject[] soldOut = Get<GameObject[]>(player, "objPackageBlackSlots");
            for (int i = 0; i < soldOut.Length; i++)
                Get<Text>(menu, "textSpecialStoreDone" + (i + 1)).transform.SetParent(soldOut[i].transform);
            // Shown by no code: kept where nothing shows it.
            Nest(menu, "objUpdateGamePopup", "textPurchaseRestored");

            // Every one of the 80 slots gets its background image as a child.
            foreach (SlotStage slot in Get<SlotStage[]>(menu, "slotStage"))
                Get<Image>(slot, "imageBackground").transform.SetParent(slot.transform);
        }

        private static void BuildBoard(GameMaster game, MenuManager menu)
        {
            // Debug mode is switched off explicitly.
            Set(game, "isDebugMode", false);
            // 200 balls, 60 sparks, 5 touches and 10 of each bomb or hit effect. MakePool makes
            // every pool resizable, so these are starting sizes.
            MakePool(game, "ballPool", BallPrefab(), 200);
            MakePool(game, "sparkPool", SparkPrefab(), 60);
            MakePool(game, "touchPool", Prefab("Touch"), 5);
            MakePool(game, "bombSPool", Prefab("BombSEffect"), 10);
            MakePool(game, "bombMPool", Prefab("BombMEffect"), 10);
            MakePool(game, "bombLPool", Prefab("BombLEffect"), 10);
            MakePool(game, "bombXLPool", Prefab("BombXLEffect"), 10);
            MakePool(game, "rockHitEffectPool", Prefab("RockHitEffect", typeof(Animator)), 10);
            MakePool(game, "seedHitEffectPool", Prefab("SeedHitEffect"), 10);

            // The bomb areas: triggers that list the balls inside; each starts hidden until a
            // bomb is touched. Sizes grow by about one ring of balls a step.
            float[] radii = { 1.0f, 1.6f, 2.2f, 3.0f };
            string[] areas = { "bombSAreaPrefab", "bombMAreaPrefab", "bombLAreaPrefab", "bombXLAreaPrefab" };
            // Area i gets radii[i], so the two arrays must line up. For example, bombLAreaPrefab
            // gets a trigger of radius 2.2.
            for (int i = 0; i < areas.Length; i++)
            {
                GameObject area = Get<GameObject>(game, areas[i]);
                area.AddComponent<Bomb>();
                CircleCollider2D trigger = area.AddComponent<CircleCollider2D>();
                trigger.isTrigger = true;
                trigger.radius = radii[i];
                // Each area is deactivated after its Bomb and collider are added.
                area.SetActive(false);
            }

            GameObject wall = Get<Wall>(game, "objWall").gameObject;
            // The wall is detached to the root and registered with Engine.MakePrefab, as the pool
            // prefabs are.
            wall.transform.SetParent(null);
            Engine.MakePrefab(wall);

            // The floor of the board, which counts a drop ball that reaches it; a wide circle
            // whose top is the bottom edge of the board.
            GameObject floor = Create("Floor", Get<GameObject>(game, "objPhysicFrames").transform);
            floor.transform.localPosition = new Vector3(0f, -104f, 0f);
            // Worked number: the circle's centre is at local y -104 and its radius is 100, so its
            // top sits at local y -4 within objPhysicFrames.
            floor.AddComponent<CircleCollider2D>().radius = 100f;
            // The component that counts drops sits on the floor object itself.
            floor.AddComponent<DropCollisionManager>();

            // The HP badges carry their digits; the tutorial arrow is the menu's.
            Nest(game, "objImageBossHp", "spriteBossHPTen spriteBossHPOne");
            GameObject[] ufoHps = Get<GameObject[]>(game, "objImageUFOHps");
            for (int i = 0; i < ufoHps.Length; i++)
            {
                // Badge i receives the tens digit and the ones digit with index i.
                Get<SpriteRenderer[]>(game, "spriteUFOHPTens")[i].transform.SetParent(ufoHps[i].transform);
                Get<SpriteRenderer[]>(game, "spriteUFOHPOnes")[i].transform.SetParent(ufoHps[i].transform);
            }
            GameObject[] jails = Get<GameObject[]>(game, "objImageJailBalls");
            for (int i = 0; i < jails.Length; i++)
            {
                foreach (string letter in new[] { "A", "B", "C", "D", "E" })
                    Get<SpriteRenderer[]>(game, "spriteJailBall" + letter)[i].transform.SetParent(jails[i].transform);
            }
            // The game's field of this name is filled with the menu's object.
            Share(menu, game, "objMissionStepTutoArrow");
            // The tutorial frame button and both touch-block frames start hidden.
            Hide(game, "objTutoFrameButton objTouchBlockInvisibleFrame objTouchBlockBlackFrame");
        }

        private static void BuildGameUI(UIManager ui, MenuManager menu, PlayerInfoManager player, GameMaster game)
        {
            // Goal slot i receives the count text and clear mark with index i.
            Nest(ui, "objGoalPanel", "objGoalSlots");
            GameObject[] goalSlots = Get<GameObject[]>(ui, "objGoalSlots");
            for (int i = 0; i < goalSlots.Length; i++)
            {
                Get<Text[]>(ui, "textGoalCounts")[i].transform.SetParent(goalSlots[i].transform);
                Get<GameObject[]>(ui, "objGoalClearMarks")[i].transform.SetParent(goalSlots[i].transform);
            }
            // The slot at the Star goal type's index is the parent for every star slot and for the
            // all-star slot.
            Transform starGroup = goalSlots[(int)DataMaster.GoalType.Star].transform;
            GameObject[] starSlots = Get<GameObject[]>(ui, "objStarSlots");
            for (int i = 0; i < starSlots.Length; i++)
            {
                // Each star slot holds the count, clear mark and all-clear icon with its own
                // index.
                starSlots[i].transform.SetParent(starGroup);
                Get<Text[]>(ui, "textStarCounts")[i].transform.SetParent(starSlots[i].transform);
                Get<GameObject[]>(ui, "objStarClearMarks")[i].transform.SetParent(starSlots[i].transform);
                Get<GameObject[]>(ui, "objStarAllClearIcons")[i].transform.SetParent(starSlots[i].transform);
            }
            Get<GameObject>(ui, "objAllStarSlot").transform.SetParent(starGroup);
            Nest(ui, "objAllStarSlot", "textAllStarCount objAllStarClearMark");
            // The special slots, with their counts and clear marks, go into the slot at the
            // Special goal type's index.
            Transform specialGroup = goalSlots[(int)DataMaster.GoalType.Special].transform;
            GameObject[] specialSlots = Get<GameObject[]>(ui, "objSpecialSlots");
            for (int i = 0; i < specialSlots.Length; i++)
            {
                specialSlots[i].transform.SetParent(specialGroup);
                Get<Text[]>(ui, "textSpecialCounts")[i].transform.SetParent(specialSlots[i].transform);
                Get<GameObject[]>(ui, "objSpecialClearMarks")[i].transform.SetParent(specialSlots[i].transform);
            }
            // The boss icon and HP text go into the Boss goal slot, and the over icon and line go
            // into the Over goal slot.
            Get<Image>(ui, "imageBossIcon").transform.SetParent(goalSlots[(int)DataMaster.GoalType.Boss].transform);
            Get<Text>(ui, "textBossHp").transform.SetParent(goalSlots[(int)DataMaster.GoalType.Boss].transform);
            Get<Image>(ui, "imageOverGoalIcon").transform.SetParent(goalSlots[(int)DataMaster.GoalType.Over].transform);
            Get<Text>(ui, "textOverLine").transform.SetParent(goalSlots[(int)DataMaster.GoalType.Over].transform);

            Nest(ui, "objRankGoalPanel", "textRankTitle objRankScoreUI objRankLinkUI objRankComboUI");
            Nest(ui, "objRankScoreUI", "textRankTargetScore textRankBestScore textRankRushLevel textRankRushScore");
            Nest(ui, "objRankLinkUI", "textRankTargetLink textRankBestLink");
            Nest(ui, "objRankComboUI", "textRankTargetCombo textRankBestCombo");
            // Each rank goal panel takes the menu's matching title image.
            Nest(ui, "objRankScoreUI", menu, "imageRankTargetScoreText");
            Nest(ui, "objRankLinkUI", menu, "imageRankTargetLinkText");
            Nest(ui, "objRankComboUI", menu, "imageRankTargetComboText");
            Nest(ui, "objTurnUI", "textLeftTurn objMoveMinusMark objMoveMinusEffect");
            Nest(ui, "objTimeUI", "textTimeCount");
            Nest(ui, "objMissionStepUI", "textMissionStep");
            Nest(ui, "objOverLinkGauge", "imageOverLinkGauge textOverLinkCount objOverLinkIconGoal objOverLinkIconRank");
            Nest(ui, "objForceButton", "objForceButtonEffect");
            Nest(ui, "objTutorialFrame", "objTutoObjects objTutoTypeObjects objTutoSmallObjects objTutoSmallTypeObjects objTutoFocusObjects objTutoImageText textTutorialDesc objTutoHand objTutoFocusHandFrame objTutoMissionInfoHand");
            Nest(ui, "objTutorialFrame", menu, "textTutoOKButton textTutoOKButtonTime textNewItem textConnectMore textNoConnectBall");
            // The tutorial frame takes fields from all three components: the UI's own, the menu's
            // labels and GameMaster's two buttons.
            Nest(ui, "objTutorialFrame", game, "objTutoFrameButton objTutoboxButton");
            Nest(ui, "objMissionInfoPopup", "textMissionInfoNum textMissionInfoStep textMissionInfoDesc");
            Nest(ui, "objContinuePopup", "textContinueTitle textContinueLimit textContinueCost");
            Nest(ui, "objRankContinuePopup", "textRankContinueTitle textRankContinueScore textRankContinueRecord textRankContinueCost");
            Nest(ui, "objGameOverPopup", "textGameOverTitle textGameOverScore");
            Nest(ui, "objGameOverPopup", menu, "textMissionFailed imageRetryButtonText");
            Nest(ui, "objClearPopup", "textClearTitle textClearScore textClearCoin imageClearScoreGauge objClearStars objClearNewStars objClearGoldButton");
            // textClearTitle appears in both lists, so the clear popup takes both UIManager's
            // field and MenuManager's field of that name.
            Nest(ui, "objClearPopup", menu, "textNext imageNextButtonText textClearTitle textClearScoreMark textRewardAdClearDesc imageGetBonusGoldAdText");
            Nest(ui, "objClearPopup", player, "textstarRewardGame");
            Nest(ui, "objRankClearPopup", "textRankClearTitle textRankClearScore textRankClearRecord objRankNewRecordMark textRankClearDesc");
            Nest(ui, "objPausePopup", "textPauseResume textPauseRestart");
            // The same holds here: textPauseResume and textPauseRestart are taken from both
            // UIManager and MenuManager.
            Nest(ui, "objPausePopup", menu, "textPauseResume textPauseRestart imageResumeButtonText textBattleTip");
            Nest(ui, "objTipPopup", "imageTip textTipTitle textTipPage");
            Nest(ui, "objTipPopup", menu, "textTipText2");
            Nest(ui, "objItemInfoFrame", "textItemInfoName textItemInfoDesc textItemInfoGuide");
            Nest(ui, "objItemInfoFrame", menu, "textItemHammer textItemRainbow textItemColorLight textItemBomb textItemBombM textItemShuffle textItemHammerText textItemRainbowText textItemColorLightText textItemBombText textItemBombMText textItemShuffleText textSelectItem textSelectBreakBall textSelectReplaceBall");
            Nest(ui, "objStartUI", "textStartLimit");
            Nest(ui, "objChainUI", "textChainCount");
            Nest(ui, "objComboEffect", "textComboCount");
            Nest(ui, "objBombBornExpect", "imageBombBornExpect");
            Nest(ui, "objHelpMark", "objHelpMarkSigns");
            // The UI image is placed under GameMaster's objShuffleGauge object.
            Get<Image>(ui, "imageShuffleGauge").transform.SetParent(Get<GameObject>(game, "objShuffleGauge").transform);
            Popups(ui, "objTutoObjects objTutoTypeObjects objTutoSmallObjects objTutoSmallTypeObjects objTutoFocusObjects objTutoHand objTutoFocusHandFrame objTutoMissionInfoHand");
            Popups(game, "objTutoFrameButton objTutoboxButton");
            Popups(ui, "objTutorialFrame objMissionInfoPopup objContinuePopup objRankContinuePopup objGameOverPopup objClearPopup objRankClearPopup objPausePopup objTipPopup objItemInfoFrame objBlackFrame objAllBlackFrame objStartUI");
        }

        // The ball: the body collider (layer 8) and rigidbody on the root, the touch collider
        // (layer 10) on a child, the link line turned by a pivot.
        private static GameObject BallPrefab()
        {
            GameObject ball = Create("Ball");
            Ball script = Add<Ball>(ball);
            ball.layer = 8;
            // The fill gave col and rigid objects of their own. Those objects are destroyed so the
            // body collider and rigidbody can sit on the ball's root, and the fields are then set
            // to the new components.
            DestroyImmediate(Get<CircleCollider2D>(script, "col").gameObject);
            DestroyImmediate(Get<Rigidbody2D>(script, "rigid").gameObject);
            CircleCollider2D body = ball.AddComponent<CircleCollider2D>();
            // The body radius of 0.4 is also how far from a point the host's move command looks
            // for a ball.
            body.radius = 0.4f;
            Set(script, "col", body);
            Set(script, "rigid", ball.AddComponent<Rigidbody2D>());
            CircleCollider2D touch = Get<CircleCollider2D>(script, "checkCol");
            touch.gameObject.layer = 10;
            touch.isTrigger = true;
            // The touch trigger reaches 0.1 beyond the body's radius.
            touch.radius = 0.5f;
            Transform pivot = Create("LinePivot", ball.transform).transform;
            // The line sprite is moved under the pivot, so turning the pivot turns the line around
            // the ball's centre.
            Get<SpriteRenderer>(script, "spriteLine").transform.SetParent(pivot);
            Nest(script, "spriteMark", "spriteMarkBack");
            Nest(script, "aniFocusBall", "spriteGlowFocus");
            // The finished ball is returned as a prefab, which BuildBoard gives to the ball pool.
            return Engine.MakePrefab(ball);
        }

        private static GameObject SparkPrefab()
        {
            GameObject spark = Create("Spark");
            // Each spark's effect time is set to half a second.
            Set(Add<BallDestroyEffect>(spark), "time", 0.5f);
            return Engine.MakePrefab(spark);
        }

        /// <summary>
        /// A bare prefab with any extra components given. For example, Prefab("RockHitEffect",
        /// typeof(Animator)) gets an Animator, while Prefab("Touch") gets none.
        /// </summary>
        private static GameObject Prefab(string name, params System.Type[] components)
        {
            GameObject go = Create(name);
            foreach (System.Type type in components)
                go.AddComponent(type);
            return Engine.MakePrefab(go);
        }

        /// <summary>
        /// The pool's filled-in object is destroyed and replaced by the given prefab, with its
        /// starting count and resizing switched on. Each literal count passed in fits in a short.
        /// </summary>
        private static void MakePool(Component owner, string field, GameObject prefab, short count)
        {
            GameObjectPool pool = Get<GameObjectPool>(owner, field);
            DestroyImmediate(Get<GameObject>(pool, "obj"));
            Set(pool, "obj", prefab);
            Set(pool, "count", count);
            Set(pool, "isResizable", true);
        }
    }
}
