/*
 * Turns gameplay and menu actions into Adbrix analytics calls through the Igaworks Android plugin.
 * Callers reach the scene's single AnalyticsManager through the static getInstance property and
 * pass an AnalyticsType value, plus a stage number for stage-specific events, to
 * SendAnalyticsEvent. That method switches on the value, builds up to three strings, and sends a
 * pair of them to Adbrix.retention. Stage clears also send one firstTimeExperience call. The class
 * keeps no state between calls except the cached instance reference, so events can be sent in any
 * order.
 */
using UnityEngine;
using IgaworksUnityAOS;

/// <summary>
/// As a MonoBehaviour, this component must be attached to a GameObject in a loaded scene for
/// getInstance to find it.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{

    /// <summary>
    /// Cached result of the scene lookup, shared by every caller of getInstance; it starts null and
    /// is filled on first access.
    /// </summary>
    static AnalyticsManager instance;

    /// <summary>
    /// Lazy lookup: the first access searches the loaded scene for an AnalyticsManager component
    /// and caches what it finds, and later accesses return the cached reference without searching
    /// again.
    /// </summary>
    public static AnalyticsManager getInstance
    {
        get
        {
            // Unity's overloaded == treats a destroyed component as null, so a cached manager that
            // has been destroyed also triggers a new search here.
            if (instance == null)
            {
                // FindObjectOfType searches every active object in the scene, which is costly;
                // caching keeps that cost to the first access. If no AnalyticsManager exists, the
                // result stays null and every later access searches again, so callers receive null
                // until one is present.
                instance = FindObjectOfType(typeof(AnalyticsManager)) as AnalyticsManager;
            }

            return instance;
        }
    }

    /// <summary>
    /// Each member selects one case in SendAnalyticsEvent; the member name usually matches the
    /// string sent, but not always (stage_start1 sends "stage_start").
    /// </summary>
    public enum AnalyticsType
    {
        /// <summary>
        /// Only the first member has an explicit value; the rest count up by one in declaration
        /// order (start_button is 1, stage_start1 is 2), so inserting a member in the middle
        /// renumbers every member after it.
        /// </summary>
        login = 0,
        start_button,
        stage_start1,
        Google_login,
        Lobby_moregame,
        Lobby_share,
        Lobby_Google_Rank,
        Lobby_Google_Ach,
        Lobby_Reward_Button,
        Lobby_Shop_Reward_Button,
        Stage_Help,
        stage_Mission_UI_Start,
        stage_Mission_UI_Close,
        Stage_Clear_UI_Next,
        Stage_Clear_UI_Close,
        Stage_Continue_UI_GiveUp,
        Stage_Continue_UI_gold,
        Stage_Continue_UI_ad,
        Stage_Fail_UI_Close,
        Stage_Fail_UI_ReGame,
        stage_Start,
        stage_Clear_Event,
        stage_Gameover,
        stage_Continue_Gameover,
        Stage_item_01Hammer,
        Stage_item_02Rainbow,
        Stage_item_03Thunder,
        Stage_item_04Bomb,
        Stage_item_05Bomb2,
        Stage_item_06Shuffle,
        Intro_Page01,
        Intro_Page02,
        Intro_Page03,
        Intro_Page04,
        Intro_PageStart,

        /// <summary>
        /// The fifteen ranked-mode members come in three groups of five (Start, Continue, Clear)
        /// across the same five modes; their cases ignore stageNum.
        /// </summary>
        Stage_Rank_MoveScore_Start,
        Stage_Rank_MoveLink_Start,
        Stage_Rank_TimeScore_Start,
        Stage_Rank_TimeLink_Start,
        Stage_Rank_Combo_Start,
        Stage_Rank_MoveScore_Continue,
        Stage_Rank_MoveLink_Continue,
        Stage_Rank_TimeScore_Continue,
        Stage_Rank_TimeLink_Continue,
        Stage_Rank_Combo_Continue,
        Stage_Rank_MoveScore_Clear,
        Stage_Rank_MoveLink_Clear,
        Stage_Rank_TimeScore_Clear,
        Stage_Rank_TimeLink_Clear,
        Stage_Rank_Combo_Clear,
    }

    /// <summary>
    /// Picks the event strings for type and sends them to Adbrix. stageNum only matters for the
    /// cases that format it into the event name, and it defaults to 0 for callers that have no
    /// stage. A value with no matching case, for example an int cast outside the enum, matches no
    /// branch and sends nothing.
    /// </summary>
    public void SendAnalyticsEvent(AnalyticsType type, int stageNum = 0)
    {
        // All three strings start empty so each case only sets what it needs; ActionName stays
        // empty in the cases that send ActionKind with ActionType.
        string ActionKind = string.Empty;
        string ActionType = string.Empty;
        string ActionName = string.Empty;


        // There are two sending patterns. General menu and intro events send ActionKind ("ETC")
        // with ActionType. Per-stage events send ActionType with a stage-prefixed ActionName.
        switch (type)
        {
            //로그인 부분
            case AnalyticsType.login:
                {

                    ActionKind = "ETC";
                    ActionType = "login";

                    // For this group the pair sent is the fixed "ETC" kind plus the action string,
                    // with no stage number.
                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);

                }
                break;

            //진행메뉴 부분
            case AnalyticsType.start_button:
                {

                    ActionKind = "ETC";
                    ActionType = "start_button";

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            //스테이지 진행
            case AnalyticsType.stage_start1:
                {

                    // The string sent here is "stage_start", without the trailing 1 of the enum
                    // name; reporting that relies on the exact text will not match stage_start1.
                    ActionKind = "ETC";
                    ActionType = "stage_start";

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            case AnalyticsType.Google_login:
                {

                    ActionKind = "ETC";
                    ActionType = "Google_login";

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            case AnalyticsType.Lobby_moregame:
                {

                    ActionKind = "ETC";
                    ActionType = "Lobby_moregame";

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            case AnalyticsType.Lobby_share:
                {

                    ActionKind = "ETC";
                    ActionType = "Lobby_share";

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            case AnalyticsType.Lobby_Google_Rank:
                {

                    ActionKind = "ETC";
                    ActionType = "Lobby_Google_Rank";

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            case AnalyticsType.Lobby_Google_Ach:
                {

                    ActionKind = "ETC";
                    ActionType = "Lobby_Google_Ach";

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            case AnalyticsType.Lobby_Reward_Button:
                {

                    ActionKind = "ETC";
                    ActionType = "Lobby_Reward_Button";

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            case AnalyticsType.Lobby_Shop_Reward_Button:
                {

                    ActionKind = "ETC";
                    ActionType = "Lobby_Shop_Reward_Button";

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            //스테이지 진행
            case AnalyticsType.Stage_Help:
                {

                    ActionKind = "ETC";
                    ActionType = "Stage_Help";

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            //스테이지 진행
            case AnalyticsType.stage_Mission_UI_Start:
                {

                    // In this and the following per-stage cases, string.Format with no
                    // placeholders returns its format text unchanged, so ActionType is just the
                    // literal event name.
                    ActionKind = "Stage_Mission_UI";
                    ActionType = string.Format("stage_Mission_UI_Start");
                    // D4 pads the stage number to at least four digits: stageNum 7 gives
                    // "0007stage_Mission_UI_Start", the default 0 gives
                    // "0000stage_Mission_UI_Start", 12345 gives "12345stage_Mission_UI_Start" (no
                    // truncation), and -7 gives "-0007stage_Mission_UI_Start".
                    ActionName = string.Format("{0:D4}stage_Mission_UI_Start", stageNum);

                    // In the per-stage cases the retention pair is ActionType and ActionName, so
                    // each stage gets its own name under a shared event group.
                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);
                }
                break;

            //스테이지 진행
            case AnalyticsType.stage_Mission_UI_Close:
                {

                    ActionKind = "Stage_Mission_UI";
                    ActionType = string.Format("stage_Mission_UI_Close");
                    ActionName = string.Format("{0:D4}stage_Mission_UI_Close", stageNum);

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);
                }
                break;

            //스테이지 진행
            case AnalyticsType.Stage_Clear_UI_Next:
                {

                    ActionKind = "Stage_Clear_UI";
                    ActionType = string.Format("Stage_Clear_UI_Next");
                    ActionName = string.Format("{0:D4}Stage_Clear_UI_Next", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);
                }
                break;

            //스테이지 진행
            case AnalyticsType.Stage_Clear_UI_Close:
                {

                    ActionKind = "Stage_Clear_UI";
                    ActionType = string.Format("Stage_Clear_UI_Close");
                    ActionName = string.Format("{0:D4}Stage_Clear_UI_Close", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);
                }
                break;

            //스테이지 진행
            case AnalyticsType.Stage_Continue_UI_GiveUp:
                {

                    ActionKind = "Stage_Continue_UI";
                    ActionType = string.Format("Stage_Continue_UI_GiveUp");
                    ActionName = string.Format("{0:D4}Stage_Continue_UI_GiveUp", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);
                }
                break;

            //스테이지 진행
            case AnalyticsType.Stage_Continue_UI_gold:
                {

                    ActionKind = "Stage_Continue_UI";
                    ActionType = string.Format("Stage_Continue_UI_gold");
                    ActionName = string.Format("{0:D4}Stage_Continue_UI_gold", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);
                }
                break;

            //스테이지 진행
            case AnalyticsType.Stage_Continue_UI_ad:
                {

                    ActionKind = "Stage_Continue_UI";
                    ActionType = string.Format("Stage_Continue_UI_ad");
                    ActionName = string.Format("{0:D4}Stage_Continue_UI_ad", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);
                }
                break;

            //스테이지 진행
            case AnalyticsType.Stage_Fail_UI_Close:
                {

                    ActionKind = "Stage_Fail_UI";
                    ActionType = string.Format("Stage_Fail_UI_Close");
                    ActionName = string.Format("{0:D4}Stage_Fail_UI_Close", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);
                }
                break;

            //스테이지 진행
            case AnalyticsType.Stage_Fail_UI_ReGame:
                {

                    ActionKind = "Stage_Fail_UI";
                    ActionType = string.Format("Stage_Fail_UI_ReGame");
                    ActionName = string.Format("{0:D4}Stage_Fail_UI_ReGame", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);
                }
                break;

            //스테이지 진행
            case AnalyticsType.stage_Start:
                {

                    // The group string sent is "stage_Start_Event", which differs from the enum
                    // name stage_Start; the stage name, for example "0003stage_Start" for stageNum
                    // 3, identifies the stage.
                    ActionKind = "stage_Event";
                    ActionType = string.Format("stage_Start_Event");

                    ActionName = string.Format("{0:D4}stage_Start", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);

                }
                break;


            //스테이지 진행
            case AnalyticsType.stage_Clear_Event:
                {

                    // This is the only case that makes two plugin calls: a retention event
                    // followed by a first-time-experience event for the same stage.
                    ActionKind = "stage_Event";
                    ActionType = string.Format("stage_Clear_Event");
                    ActionName = string.Format("{0:D4}stage_Clear_Event", stageNum);

                    // This call must come before the next line, because the next line overwrites
                    // ActionName; swapping them would send the first-time name as the retention
                    // name.
                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);

                    // The first-time name puts the stage number after the prefix rather than
                    // before it: stageNum 12 gives "StageClear_0012" here, while the retention
                    // call above used "0012stage_Clear_Event".
                    ActionName = string.Format("StageClear_{0:D4}", stageNum);
                    // firstTimeExperience is sent every time a stage is cleared; this method does
                    // not check whether the stage was cleared before.
                    IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(ActionName);

                }
                break;

            //스테이지 진행
            case AnalyticsType.stage_Gameover:
                {

                    // Both game-over cases share the group string "stage_Gameover_Event" and
                    // differ only in the name suffix, so "0005stage_Gameover" and
                    // "0005stage_Continue_Gameover" fall under one group.
                    ActionKind = "stage_Event";
                    ActionType = string.Format("stage_Gameover_Event");
                    ActionName = string.Format("{0:D4}stage_Gameover", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);

                }
                break;

            //스테이지 진행
            case AnalyticsType.stage_Continue_Gameover:
                {

                    // The group matches stage_Gameover above; only the name suffix
                    // "stage_Continue_Gameover" separates the two outcomes for the same stage.
                    ActionKind = "stage_Event";
                    ActionType = string.Format("stage_Gameover_Event");
                    ActionName = string.Format("{0:D4}stage_Continue_Gameover", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);

                }
                break;

            //스테이지 진행
            case AnalyticsType.Stage_item_01Hammer:
                {

                    // Each of the six item cases sends the item name as the group and the
                    // stage-prefixed item name, for example "0020Stage_item_01Hammer" for stageNum
                    // 20, so item use can be counted per stage.
                    ActionKind = "Stage_item";
                    ActionType = string.Format("Stage_item_01Hammer");
                    ActionName = string.Format("{0:D4}Stage_item_01Hammer", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);
                }
                break;


            //스테이지 진행
            case AnalyticsType.Stage_item_02Rainbow:
                {

                    ActionKind = "Stage_item";
                    ActionType = string.Format("Stage_item_02Rainbow");
                    ActionName = string.Format("{0:D4}Stage_item_02Rainbow", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);
                }
                break;

            //스테이지 진행
            case AnalyticsType.Stage_item_03Thunder:
                {

                    ActionKind = "Stage_item";
                    ActionType = string.Format("Stage_item_03Thunder");
                    ActionName = string.Format("{0:D4}Stage_item_03Thunder", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);
                }
                break;

            //스테이지 진행
            case AnalyticsType.Stage_item_04Bomb:
                {

                    ActionKind = "Stage_item";
                    ActionType = string.Format("Stage_item_04Bomb");
                    ActionName = string.Format("{0:D4}Stage_item_04Bomb", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);

                }
                break;

            //스테이지 진행
            case AnalyticsType.Stage_item_05Bomb2:
                {

                    ActionKind = "Stage_item";
                    ActionType = string.Format("Stage_item_05Bomb2");
                    ActionName = string.Format("{0:D4}Stage_item_05Bomb2", stageNum);


                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);

                }
                break;

            //스테이지 진행
            case AnalyticsType.Stage_item_06Shuffle:
                {

                    ActionKind = "Stage_item";
                    ActionType = string.Format("Stage_item_06Shuffle");
                    ActionName = string.Format("{0:D4}Stage_item_06Shuffle", stageNum);

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionType, ActionName);
                }
                break;

            // The intro page cases return to the "ETC" pattern; stageNum is ignored and the same
            // string is sent whatever stage number is passed.
            case AnalyticsType.Intro_Page01:
                {

                    ActionKind = "ETC";
                    ActionType = string.Format("Intro_Page01");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            case AnalyticsType.Intro_Page02:
                {

                    ActionKind = "ETC";
                    ActionType = string.Format("Intro_Page02");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            case AnalyticsType.Intro_Page03:
                {

                    ActionKind = "ETC";
                    ActionType = string.Format("Intro_Page03");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            case AnalyticsType.Intro_Page04:
                {

                    ActionKind = "ETC";
                    ActionType = string.Format("Intro_Page04");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            case AnalyticsType.Intro_PageStart:
                {

                    ActionKind = "ETC";
                    ActionType = string.Format("Intro_PageStart");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            // Ranked-mode start events are sent with "stage_Event" as the first argument and the
            // mode name as the second, unlike the numbered stage events, which send their
            // ActionType first.
            case AnalyticsType.Stage_Rank_MoveScore_Start:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_MoveScore_Start");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;
            case AnalyticsType.Stage_Rank_MoveLink_Start:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_MoveLink_Start");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;
            case AnalyticsType.Stage_Rank_TimeScore_Start:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_TimeScore_Start");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;
            case AnalyticsType.Stage_Rank_TimeLink_Start:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_TimeLink_Start");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;
            case AnalyticsType.Stage_Rank_Combo_Start:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_Combo_Start");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            // Continue events follow the same pattern as the start events above; only the suffix
            // changes, so each mode's start, continue and clear counts stay separate.
            case AnalyticsType.Stage_Rank_MoveScore_Continue:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_MoveScore_Continue");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;
            case AnalyticsType.Stage_Rank_MoveLink_Continue:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_MoveLink_Continue");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;
            case AnalyticsType.Stage_Rank_TimeScore_Continue:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_TimeScore_Continue");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;
            case AnalyticsType.Stage_Rank_TimeLink_Continue:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_TimeLink_Continue");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;
            case AnalyticsType.Stage_Rank_Combo_Continue:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_Combo_Continue");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;

            // Clear events for ranked modes send only a retention call; unlike stage_Clear_Event,
            // they make no firstTimeExperience call and carry no stage number.
            case AnalyticsType.Stage_Rank_MoveScore_Clear:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_MoveScore_Clear");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;
            case AnalyticsType.Stage_Rank_MoveLink_Clear:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_MoveLink_Clear");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;
            case AnalyticsType.Stage_Rank_TimeScore_Clear:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_TimeScore_Clear");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;
            case AnalyticsType.Stage_Rank_TimeLink_Clear:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_TimeLink_Clear");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                break;
            case AnalyticsType.Stage_Rank_Combo_Clear:
                {
                    ActionKind = "stage_Event";
                    ActionType = string.Format("Stage_Rank_Combo_Clear");

                    IgaworksUnityPluginAOS.Adbrix.retention(ActionKind, ActionType);
                }
                // After the last case the method returns without a default branch, so an unhandled
                // type has no effect on analytics.
                break;
        }

    }

}
