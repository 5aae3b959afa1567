// The engine host's part: starts the game at its first scene and runs the commands of a tester,
// one a line: wait, click, show, prefs, quit, and the game server operator's mail and coupon.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// Holds counters that carry over between commands, so each Execute and each show print only
    /// what was added since they last printed. Start resets the engine but leaves these counters
    /// and Finished unchanged.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Index into Engine.Errors of the first error not yet printed. Execute moves it to the end
        /// after every command, so each error is printed once, below the output of the command that
        /// was running when it was logged.
        /// </summary>
        private int errorsShown;
        /// <summary>
        /// How many Facebook ActivateApp calls show has already reported. That count is a plain
        /// number rather than a list, so it cannot go through Since.
        /// </summary>
        private int activationsShown;
        /// <summary>
        /// Maps each record list, keyed by the list object itself, to how many of its entries have
        /// been printed. Since reads and updates this map.
        /// </summary>
        private readonly Dictionary<object, int> recordsShown = new Dictionary<object, int>();

        /// <summary>
        /// Becomes true on quit, or after any command that leaves Engine.HasQuit set. Nothing in
        /// this class sets it back to false.
        /// </summary>
        public bool Finished { get; private set; }

        /// <summary>
        /// The popup list is cleared before the engine is reset, so show never lists popups left
        /// over from an earlier start. The scenes are registered before the first one is loaded.
        /// </summary>
        public void Start()
        {
            SceneBuilder.PopupObjects.Clear();
            Engine.Reset();
            Scenes.Register();
            Engine.LoadFirstScene(Scenes.First);
        }

        // Runs one command and returns what it prints.
        public string Execute(string line)
        {
            StringBuilder output = new StringBuilder();
            // Splitting with RemoveEmptyEntries merges runs of spaces, so "wait   2" gives the two
            // words "wait" and "2".
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line, or a line whose first word starts with #, runs nothing and prints
            // nothing. This lets a script of commands carry comments.
            if (words.Length == 0 || words[0].StartsWith("#"))
                return string.Empty;
            // Only the six listed exception types become a "? message" line; any other exception
            // passes to the caller. A missing argument such as a bare "wait" fails at words[1]
            // with IndexOutOfRangeException. A number that will not parse fails with
            // FormatException.
            try
            {
                Run(words, output);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidOperationException || e is InvalidCastException || e is OverflowException)
            {
                output.AppendLine("? " + e.Message);
            }
            // Engine errors are printed even when the command itself failed, after its output or
            // its "?" line.
            for (; errorsShown < Engine.Errors.Count; errorsShown++)
                output.AppendLine("error: " + Engine.Errors[errorsShown]);
            if (Engine.HasQuit)
                Finished = true;
            return output.ToString();
        }

        private void Run(string[] words, StringBuilder output)
        {
            switch (words[0])
            {
                // wait advances the engine by the given number of seconds. For example, "wait 1.5"
                // runs 1.5 seconds.
                case "wait":
                    Engine.Run(ParseFloat(words[1]));
                    break;
                // The words after the target become the handler's arguments. One engine step
                // follows, so the effects of the click can show before the next command.
                case "click":
                    Click(words[1], words.Skip(2).ToArray());
                    Engine.Step();
                    break;
                // touch and drag run the same code. The point is applied, then held for
                // InputSeconds.
                case "touch":
                case "drag":
                    Engine.Touch(new Vector2(ParseFloat(words[1]), ParseFloat(words[2])));
                    Engine.Run(InputSeconds);
                    break;
                case "release":
                    Engine.Release();
                    Engine.Run(InputSeconds);
                    break;
                case "move":
                    // Moves a ball, as the physics the stand-in does not simulate would (a drop
                    // reaching the floor, a ball pushed off another).
                    Vector2 from = new Vector2(ParseFloat(words[1]), ParseFloat(words[2]));
                    // Only a ball that is not dead and whose centre lies within 0.4 of the given
                    // point can be picked; that is the body radius BallPrefab gives. When several
                    // are that close, the nearest one is moved. For example, "move 1 2 1 -3" takes
                    // the ball nearest to (1, 2) and puts it at (1, -3).
                    Ball ball = Engine.FindAll<Ball>().Where(b => !b.IsDead && Vector2.Distance(b.transform.position, from) < 0.4f)
                        .OrderBy(b => Vector2.Distance(b.transform.position, from)).FirstOrDefault();
                    if (ball == null)
                        throw new ArgumentException("no ball at " + words[1] + " " + words[2]);
                    // The new position is set in world space with z set to 0, then one step lets
                    // the game react to it.
                    ball.transform.position = new Vector3(ParseFloat(words[3]), ParseFloat(words[4]), 0f);
                    Engine.Step();
                    break;
                case "settle":
                    Settle();
                    Engine.Step();
                    break;
                // The key is held down for one step and up for the next. Code that polls the key
                // sees it pressed in exactly one step.
                case "key":
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
                    Engine.SetKey(key, true);
                    Engine.Step();
                    Engine.SetKey(key, false);
                    Engine.Step();
                    break;
                case "type":
                    // Types into the active input field, as the phone's keyboard does.
                    InputField field = Engine.FindAll<InputField>().FirstOrDefault();
                    if (field == null)
                        throw new InvalidOperationException("no active input field");
                    // The remaining words are joined with single spaces, so spacing in the line is
                    // not kept. A bare "type" sets the text to empty.
                    field.text = string.Join(" ", words.Skip(1));
                    Engine.Step();
                    break;
                case "pause":
                    Engine.Pause(ParseFloat(words[1]));
                    Engine.Step();
                    break;
                // Syntax: "mail ITEMS [TITLE...]". The title is every word after the items, or
                // "Gift" when there are none. The sender is always "Operator".
                case "mail":
                    // The game server's operator posts a gift mail to the current player, or adds
                    // a coupon; ITEMS in the game's form, item1?2!gold?300.
                    MenuManager menu = Engine.Find<MenuManager>();
                    // The player's id comes from MenuManager, so mail only works once the menu
                    // object exists.
                    if (menu == null)
                        throw new InvalidOperationException("no player yet");
                    DsHttpsObject.Server.AddMail(menu.UserId, words.Length > 2 ? string.Join(" ", words.Skip(2)) : "Gift", "Operator", words[1]);
                    break;
                case "coupon":
                    // The coupon code is upper-cased before it is added, so "coupon abc ..."
                    // registers ABC. The second word is passed exactly as typed.
                    DsHttpsObject.Server.AddCoupon(words[1].ToUpper(), words[2]);
                    break;
                case "show":
                    Show(output);
                    Records(output);
                    break;
                case "balls":
                    Balls(output);
                    break;
                case "prefs":
                    // Keys are sorted ordinally and values are formatted with the invariant
                    // culture. This keeps the output the same from run to run and on any machine
                    // locale.
                    foreach (KeyValuePair<string, object> pair in PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal))
                        output.AppendLine(pair.Key + " = " + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
                    break;
                case "quit":
                    // quit only ends the session for the caller; the engine is not told anything.
                    Finished = true;
                    break;
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
        }

        // A touch, a drag to the next ball or a release holds for a few frames, as a finger does.
        private const double InputSeconds = 0.1;

        private static float ParseFloat(string text)
        {
            // The invariant culture makes "1.5" read as one and a half on any machine locale.
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        // Calls what a button of the scene calls: a handler of the active game component (OnClick…,
        // Show…, Hide…) or a member of a UI component, on the object named by its name or path when
        // the target is OBJECT/Component.Method.
        private static void Click(string target, string[] args)
        {
            // Example: for "Frame/MenuManager.OnClickPlay", objectName is "/Frame", typeName is
            // "MenuManager" and methodName is "OnClickPlay". If there is no dot, or the last dot
            // lies inside the path, then dot is not greater than slash and the target is rejected.
            int slash = target.LastIndexOf('/');
            int dot = target.LastIndexOf('.');
            if (dot <= slash)
                throw new ArgumentException("click needs Component.Method");
            // A "/" is put in front of both the object name and the object's path. That way
            // "Frame" matches a path ending in ".../Frame" but not one ending in ".../OldFrame".
            string objectName = slash < 0 ? null : "/" + target.Substring(0, slash);
            string typeName = target.Substring(slash + 1, dot - slash - 1);
            string methodName = target.Substring(dot + 1);
            // The first component in FindAll's order whose class name matches, and whose own
            // object's path ends with the given name, is the one used.
            MonoBehaviour component = Engine.FindAll<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == typeName && (objectName == null || ("/" + Engine.PathOf(c.gameObject)).EndsWith(objectName)));
            if (component == null)
                throw new ArgumentException("no active " + target.Substring(0, dot));
            // The method picked is the first public instance method with that name that accepts
            // this many arguments. For M(int a, int b = 2), one or two arguments fit.
            MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length);
            if (method == null)
                throw new ArgumentException("no public " + typeName + "." + methodName + " taking " + args.Length + " argument(s)");
            string space = method.DeclaringType.Namespace;
            // A method declared in the game's own assembly must start with OnClick, Show or Hide.
            // Any other method must be declared in UnityEngine.UI or UnityEngine.Purchasing.
            // Inherited methods are judged by the type that declares them.
            if (method.DeclaringType.Assembly == typeof(MenuManager).Assembly ? !new[] { "OnClick", "Show", "Hide" }.Any(methodName.StartsWith) : space != "UnityEngine.UI" && space != "UnityEngine.Purchasing")
                throw new ArgumentException(typeName + "." + methodName + " is not a button's handler");
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            // Each word is converted to its parameter's type with the invariant culture.
            // Parameters with no word take their default value. For example, "click X.M 3" on
            // M(int n, bool b = false) passes 3 and false. A word that cannot convert throws an
            // exception, which Execute turns into a "?" line.
            for (int i = 0; i < parameters.Length; i++)
                values[i] = i < args.Length ? Convert.ChangeType(args[i], parameters[i].ParameterType, CultureInfo.InvariantCulture) : parameters[i].DefaultValue;
            // An exception thrown inside the handler arrives wrapped by reflection. It is
            // unwrapped and handed to Engine.ReportException with the target text, rather than
            // ending the command with a "?" line.
            try
            {
                method.Invoke(component, values);
            }
            catch (TargetInvocationException e)
            {
                Engine.ReportException(e.InnerException, target);
            }
        }

        // Without a physics simulation nothing falls, so the tester lets the balls fall as gravity
        // would: they keep their order from the bottom up and close the gaps in the spawn lattice
        // (7 columns 0.78 apart, each slot 0.08375 higher, GameMaster.SetBallCreatePos).
        public static void Settle()
        {
            // Balls are sorted bottom-up, then left to right, and the i-th ball goes to lattice
            // slot i. For example, i = 8 gives column 1 and local position (-1.57, 4.67). Dead
            // balls are left where they are.
            List<Ball> balls = Engine.FindAll<Ball>().Where(b => !b.IsDead).OrderBy(b => b.transform.position.y).ThenBy(b => b.transform.position.x).ToList();
            for (int i = 0; i < balls.Count; i++)
                balls[i].transform.localPosition = new Vector3(-2.35f + i % 7 * 0.78f, 4f + i * 0.08375f, 0f);
        }

        // A stage on the map: its number, a * per star, # while locked, [n] for the ready stage.
        private static string Slot(SlotStage slot)
        {
            // Example: stage 12 with two active stars reads "12**". It becomes "12**#" while
            // locked, and "[12**]" when it is the ready stage.
            string text = slot.StageNum + new string('*', SceneBuilder.Get<GameObject[]>(slot, "objStars").Count(s => s.activeSelf));
            if (SceneBuilder.Get<GameObject>(slot, "objLock").activeSelf)
                text += "#";
            Image background = slot.imageBackground;
            // The ready mark is the first child of the background being active. A background with
            // no children is never bracketed.
            return background.transform.childCount > 0 && background.transform.GetChild(0).gameObject.activeSelf ? "[" + text + "]" : text;
        }

        // Each ball on the board: number, position, type and what is on it.
        private static void Balls(StringBuilder output)
        {
            // Every ball is listed, dead ones included, in BallNum order. Positions print with at
            // most two decimals, so 4.5 prints as "4.5" and 4.0 prints as "4".
            foreach (Ball ball in Engine.FindAll<Ball>().OrderBy(b => b.BallNum))
            {
                Vector3 p = ball.transform.position;
                StringBuilder line = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "ball {0} ({1:0.##}, {2:0.##}) {3}", ball.BallNum, p.x, p.y, ball.BallType));
                if (ball.BallType == DataMaster.BallType.Bomb)
                    line.Append(' ').Append(ball.BombType);
                if (ball.BallType == DataMaster.BallType.UFO)
                    line.Append(" of ").Append(ball.UFOType);
                if (ball.Hp != 0)
                    line.Append(" hp ").Append(ball.Hp);
                // Flags are appended in this fixed order. glow follows whether spriteGlow's object
                // is active, and hint follows whether the aniFocusBall animator is enabled.
                foreach ((bool on, string mark) in new[] { (ball.IsDead, "dead"), (ball.IsMarked, "linked"), (ball.isIceBall, "ice"), (ball.isCoverFrog, "frog"), (ball.isCoverWeb, "web"), (ball.isSnowBall, "snow"), (ball.isBatBox, "bat"), (ball.isGhostBox, "ghost"), (ball.isReaperBall, "reaper"), (ball.lockCount > 0, "locked"), (SceneBuilder.Get<SpriteRenderer>(ball, "spriteGlow").gameObject.activeSelf, "glow"), (SceneBuilder.Get<Animator>(ball, "aniFocusBall").enabled, "hint") })
                {
                    if (on)
                        line.Append(' ').Append(mark);
                }
                if (ball.timeCount > 0)
                    line.Append(" time ").Append(ball.timeCount);
                output.AppendLine(line.ToString());
            }
        }

        // What the stand-ins recorded since the last show: Play Games, analytics, the store.
        private void Records(StringBuilder output)
        {
            // Each list goes through Since, so one show prints only the entries added after the
            // previous show.
            foreach ((string board, long score) in Since(GooglePlayGames.PlayGamesPlatform.ReportedScores))
                output.AppendLine("play games: score " + score + " to " + board);
            foreach ((string id, double progress) in Since(GooglePlayGames.PlayGamesPlatform.ReportedAchievements))
                output.AppendLine("play games: achievement " + id + " at " + progress.ToString(CultureInfo.InvariantCulture));
            foreach ((string file, int bytes) in Since(GooglePlayGames.PlayGamesPlatform.WrittenSavedGames))
                output.AppendLine("play games: saved game " + file + " written, " + bytes + " bytes");
            foreach ((string name, object[] args) in Since(IgaworksUnityAOS.IgaworksUnityPluginAOS.Events))
                output.AppendLine("analytics: Igaworks " + string.Join(" ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture)).Prepend(name)));
            for (; activationsShown < Facebook.Unity.FB.ActivateAppCount; activationsShown++)
                output.AppendLine("analytics: Facebook ActivateApp");
            foreach (UnityEngine.Purchasing.IAPButton.IAPButtonStoreManager.Purchase purchase in Since(UnityEngine.Purchasing.IAPButton.IAPButtonStoreManager.Purchases))
                output.AppendLine("store: " + purchase.productId + " asked, answered " + (purchase.paid ? "paid" : "unpaid"));
        }

        /// <summary>
        /// Returns the entries past the stored count, then stores the list's current count. For
        /// example, with 5 entries and 3 already shown, entries 3 and 4 are returned and 5 is
        /// stored. A list seen for the first time starts at 0.
        /// </summary>
        private List<T> Since<T>(List<T> records)
        {
            recordsShown.TryGetValue(records, out int shown);
            recordsShown[records] = records.Count;
            return records.Skip(shown).ToList();
        }

        // What the screen shows: the scene, each open popup or frame, each active text.
        private static void Show(StringBuilder output)
        {
            output.AppendLine("scene: " + Engine.ActiveScene);
            // The truth test skips destroyed objects. Only popups active in the hierarchy are
            // printed.
            foreach (GameObject go in SceneBuilder.PopupObjects.Where(o => o && o.activeInHierarchy))
                output.AppendLine("popup: " + Engine.PathOf(go));
            StringBuilder map = new StringBuilder();
            foreach (SlotStage slot in Engine.FindAll<SlotStage>())
                map.Append(' ').Append(Slot(slot));
            // The map line is printed only when at least one stage slot exists.
            if (map.Length > 0)
                output.AppendLine("map:" + map);
            foreach (Text text in Engine.FindAll<Text>())
            {
                // Texts inside a stage slot are left out because the map line already shows the
                // slots. Newlines are escaped so each text stays on one output line.
                if (text.enabled && !string.IsNullOrEmpty(text.text) && !text.GetComponentInParent<SlotStage>())
                    output.AppendLine("text: " + Engine.PathOf(text.gameObject) + " = " + text.text.Replace("\n", "\\n"));
            }
            // The rewarded count adds both video sources.
            output.AppendLine("ads: banner " + (GoogleMobileAds.Api.BannerView.Visible ? "shown" : "hidden") + ", interstitials " + GoogleMobileAds.Api.InterstitialAd.Shown.Count
                + ", rewarded " + (UnityEngine.Monetization.Monetization.ShownPlacements.Count + Mintegral.ShownVideos.Count));
            // Opened links and started shares are printed in full on every show, not only the ones
            // since the last show.
            foreach (string url in Engine.OpenedUrls)
                output.AppendLine("opened: " + url);
            foreach (AndroidJavaObject chooser in AndroidJavaObject.StartedActivities)
                output.AppendLine("shared: " + ((AndroidJavaObject)chooser.Get("android.intent.extra.INTENT")).Get("android.intent.extra.TEXT").ToString().Replace("\n", "\\n"));
            foreach (Image image in Engine.FindAll<Image>())
            {
                // Only images filled below 1 count as bars, so a full bar prints nothing.
                if (image.enabled && image.fillAmount < 1f)
                    output.AppendLine("bar: " + Engine.PathOf(image.gameObject) + " = " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
            }
        }
    }
}
