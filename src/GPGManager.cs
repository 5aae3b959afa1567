/*
 * Wraps Google Play Games sign-in, leaderboards, achievements and cloud saves behind one scene
 * object. Each Show method checks the sign-in state. When the user is signed out, it calls
 * LoginGooglePlayGames with a call index, and the sign-in callback switches on that index to run
 * the action that was asked for. The isAuthenticating flag is set while sign-in is pending, and
 * public methods and callbacks return early while it is set. Save, load and read-info requests
 * store caller handlers in the events and open the "autosave" slot. Private callbacks then commit
 * or read the data and report back through those handlers.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System;

public class GPGManager : MonoBehaviour
{
    public delegate void MyLoadEventHandler(byte[] data, bool isSuccess);
    public delegate void MyLoginEventHandler(bool isSuccess, string userId);
    public delegate void MyReadInfoEventHandler(string day, string time, string userId, bool isSuccess);
    /// <summary>
    /// Every call in this class passes false for isAutoSave.
    /// </summary>
    public delegate void MySaveEventHandler(string day, string time, bool isSuccess, bool isAutoSave);
    public delegate void MyWaitEventHandler();

    // Values 1 to 16 are the achievement1..achievement16 IDs that OnUnlockAchievement switches on.
    public enum GPGAchievement { Stage_10 = 1, Stage_50, Stage_100, Stage_200, Stage_300, Stage_700, Stage_1000, Stage_1300, Stage_1500, Stage_1700, Stage_2000, RescueStar_100, RescueStar_500, RescueStar_1000, RescueStar_5000, RescueStar_10000 }

    /// <summary>
    /// Found lazily by getInstance. A new search runs on each access while it is still null, and it
    /// stays null if no GPGManager is in the scene.
    /// </summary>
    private static GPGManager instance;

    /// <summary>
    /// The leaderboard and achievement IDs are filled in through the inspector.
    /// </summary>
    [SerializeField]
    private string leaderboardStage;

    [SerializeField]
    private string leaderboardRankTurnScore;

    [SerializeField]
    private string leaderboardRankTurnLink;

    [SerializeField]
    private string leaderboardRankTimeScore;

    [SerializeField]
    private string leaderboardRankTimeLink;

    [SerializeField]
    private string leaderboardRankCombo;

    [SerializeField]
    private string achievement1;

    [SerializeField]
    private string achievement2;

    [SerializeField]
    private string achievement3;

    [SerializeField]
    private string achievement4;

    [SerializeField]
    private string achievement5;

    [SerializeField]
    private string achievement6;

    [SerializeField]
    private string achievement7;

    [SerializeField]
    private string achievement8;

    [SerializeField]
    private string achievement9;

    [SerializeField]
    private string achievement10;

    [SerializeField]
    private string achievement11;

    [SerializeField]
    private string achievement12;

    [SerializeField]
    private string achievement13;

    [SerializeField]
    private string achievement14;

    [SerializeField]
    private string achievement15;

    [SerializeField]
    private string achievement16;

    /// <summary>
    /// Set just before Social.localUser.Authenticate and cleared first thing in its callback.
    /// </summary>
    private bool isAuthenticating;
    private Texture2D mScreenImage;
    /// <summary>
    /// Holds the bytes from BackgroundSaveState until the open callback commits them. A second save
    /// made before the first open finishes replaces them.
    /// </summary>
    private byte[] saveData;

    /// <summary>
    /// The events start with empty delegates, so invoking them before a handler is set does nothing
    /// instead of throwing.
    /// </summary>
    private event MyWaitEventHandler wait = delegate { };
    private event MySaveEventHandler save = delegate { };
    private event MyLoadEventHandler load = delegate { };
    private event MyReadInfoEventHandler readInfo = delegate { };
    private event MyLoginEventHandler loginSucces = delegate { };

    public static GPGManager getInstance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType(typeof(GPGManager)) as GPGManager;
            return instance;
        }
    }

    public bool IsAuthenticating
    {
        get
        {
            return isAuthenticating;
        }
    }

    public bool Authenticated
    {
        get
        {
            // Check if user is already authenticated
            return Social.localUser.authenticated;
        }
    }

    void Start ()
    {
        isAuthenticating = false;
    }

    public void DestroyManager()
    {
    }

    public void LoginEventConnect(MyLoginEventHandler loginEvent)
    {
        if (loginEvent != null)
        {
            // Replaces any earlier handler instead of adding to it. A null argument keeps the
            // previous one.
            loginSucces = loginEvent;
        }
    }

    /// <summary>
    ///  인증화면 - [index-Num] 0:X, 1:Leaderboard, 2:Stage, 3:, 4:, 5:UI, 6:Leader_TurnScore, 7:Leader_TurnLink, 8:Leader_TimeScore, 9:Leader_TimeLink, 10:Leader_Combo, 11: No DoSome
    /// </summary>
    public void LoginGooglePlayGames (int callIndex = 0)
    {
        // Calls made after sign-in, or while it is pending, are dropped. The callIndex of a
        // dropped call is lost.
        if (Authenticated || isAuthenticating)
        {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes PlayGamesPlatform the Social.Active platform, which the callback below
        // casts to.
        PlayGamesPlatform.Activate();

        // Set before the request, so re-entrant calls hit the guard above. It is cleared at the
        // top of the callback, so the actions dispatched below pass their own isAuthenticating
        // checks.
        isAuthenticating = true;
        Social.localUser.Authenticate(success =>
        {
            isAuthenticating = false;

            // A guest user always ends up at case 16 unless the index was 15. For example,
            // ShowAchievements as a guest passes 5, which becomes 16, so the load question popup
            // appears instead of the achievements list.
            if (PlayerInfoManager.getInstance.IsGuestID && callIndex != 15)
            {
                callIndex = 16;
            }

            if (success)
            {
                ((PlayGamesPlatform)Social.Active).SetGravityForPopups(Gravity.BOTTOM);
                AdManager.getInstance.HideLoginBanner();

                // The login handler runs before the dispatched action.
                loginSucces(success, Social.localUser.id);
                Debug.Log("Login successful!");

                // Indexes 0, 3, 4, 11, 14 and any value without a case do nothing beyond the login
                // handler. Indexes 6 to 10 first submit the stored rank record and then open the
                // matching board.
                switch(callIndex)
                {
                    case 1: ShowLeaderBoard(); break;
                    case 2: ShowLeaderBoardStage(); break;
                    case 3: break;
                    case 4: break;
                    case 5: ShowAchievements(); break;
                    case 6: AddScoreToLeaderBoardRankTurnScore(PlayerInfoManager.getInstance.RankRecordTurnScore); ShowLeaderBoardRankTurnScore(); break;
                    case 7: AddScoreToLeaderBoardRankTurnLink(PlayerInfoManager.getInstance.RankRecordTurnLink); ShowLeaderBoardRankTurnLink(); break;
                    case 8: AddScoreToLeaderBoardRankTimeScore(PlayerInfoManager.getInstance.RankRecordTimeScore); ShowLeaderBoardRankTimeScore(); break;
                    case 9: AddScoreToLeaderBoardRankTimeLink(PlayerInfoManager.getInstance.RankRecordTimeLink); ShowLeaderBoardRankTimeLink(); break;
                    case 10: AddScoreToLeaderBoardRankCombo(PlayerInfoManager.getInstance.RankRecordCombo); ShowLeaderBoardRankCombo(); break;
                    // Index 12 saves the current GameProgress strings. Indexes 13 and 15 both load
                    // and differ only in the flag they pass.
                    case 12: PlayerInfoManager.getInstance.CallSaveUserData(GameProgress.getInstance.ToStrings(),false); break;
                    case 13: PlayerInfoManager.getInstance.CallLoadUserData(false); break;
                    case 14: break;
                    case 15: PlayerInfoManager.getInstance.CallLoadUserData(true); break;
                    case 16: MenuManager.getInstance.ShowLoadQuestionPopup(); break;
                }
            }
            else
            {
                // On failure the handler gets an empty user id, and the requested action is
                // skipped.
                loginSucces.Invoke(success, string.Empty);
                Debug.LogWarning("Failed to sign in with Google Play Games.");
            }
        });
    }

    public void LogoutGooglePlayGames()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    public void ShowLeaderBoard()
    {
        // Same pattern as the other Show methods: ignore the call while sign-in is pending. If
        // signed out, log in with this method's index so the callback opens the view afterwards.
        if (isAuthenticating)
            return;

        if (!Authenticated)
        {
            LoginGooglePlayGames(1);
        }
        else
            Social.ShowLeaderboardUI();
    }

    public void ShowLeaderBoardStage()
    {
        if (isAuthenticating)
            return;

        if (!Authenticated)
        {
            // Index 2 maps back to ShowLeaderBoardStage in the login switch. Indexes 6 to 10 below
            // map to the rank boards the same way.
            LoginGooglePlayGames(2);
        }
        else
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardStage);
    }

    public void ShowLeaderBoardRankTurnScore()
    {
        if (isAuthenticating)
            return;

        if (!Authenticated)
        {
            LoginGooglePlayGames(6);
        }
        else
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardRankTurnScore);
    }

    public void ShowLeaderBoardRankTurnLink()
    {
        if (isAuthenticating)
            return;

        if (!Authenticated)
        {
            LoginGooglePlayGames(7);
        }
        else
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardRankTurnLink);
    }

    public void ShowLeaderBoardRankTimeScore()
    {
        if (isAuthenticating)
            return;

        if (!Authenticated)
        {
            LoginGooglePlayGames(8);
        }
        else
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardRankTimeScore);
    }

    public void ShowLeaderBoardRankTimeLink()
    {
        if (isAuthenticating)
            return;

        if (!Authenticated)
        {
            LoginGooglePlayGames(9);
        }
        else
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardRankTimeLink);
    }

    public void ShowLeaderBoardRankCombo()
    {
        if (isAuthenticating)
            return;

        if (!Authenticated)
        {
            LoginGooglePlayGames(10);
        }
        else
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardRankCombo);
    }

    /// <summary>
    /// 리더보드 (최고레벨 갱신 시에 실행)
    /// </summary>
    public void AddScoreToLeaderBoardStage(long score)
    {
        // Scores sent while signed out or during sign-in are dropped, not queued, and the report
        // result is ignored.
        if(Authenticated && !isAuthenticating)
            Social.ReportScore(score, leaderboardStage, success => { });
    }

    public void AddScoreToLeaderBoardRankTurnScore(long score)
    {
        if (Authenticated && !isAuthenticating)
            Social.ReportScore(score, leaderboardRankTurnScore, success => { });
    }

    public void AddScoreToLeaderBoardRankTurnLink(long score)
    {
        if (Authenticated && !isAuthenticating)
            Social.ReportScore(score, leaderboardRankTurnLink, success => { });
    }

    public void AddScoreToLeaderBoardRankTimeScore(long score)
    {
        if (Authenticated && !isAuthenticating)
            Social.ReportScore(score, leaderboardRankTimeScore, success => { });
    }

    public void AddScoreToLeaderBoardRankTimeLink(long score)
    {
        if (Authenticated && !isAuthenticating)
            Social.ReportScore(score, leaderboardRankTimeLink, success => { });
    }

    public void AddScoreToLeaderBoardRankCombo(long score)
    {
        if (Authenticated && !isAuthenticating)
            Social.ReportScore(score, leaderboardRankCombo, success => { });
    }
    

    /// <summary>
    ///  업적 달성
    /// </summary>
    public void OnUnlockAchievement(GPGAchievement achievement)
    {
        // The enum is cast to int, and only values 1 to 16 match a case. A progress of 100.0
        // reports the achievement as fully unlocked.
        if(Authenticated && !isAuthenticating)
            switch((int)achievement)
            {
                case 1:
                    Social.ReportProgress(achievement1, 100.0, success => { });
                    break;
                case 2:
                    Social.ReportProgress(achievement2, 100.0, success => { });
                    break;
                case 3:
                    Social.ReportProgress(achievement3, 100.0, success => { });
                    break;
                case 4:
                    Social.ReportProgress(achievement4, 100.0, success => { });
                    break;
                case 5:
                    Social.ReportProgress(achievement5, 100.0, success => { });
                    break;
                case 6:
                    Social.ReportProgress(achievement6, 100.0, success => { });
                    break;
                case 7:
                    Social.ReportProgress(achievement7, 100.0, success => { });
                    break;
                case 8:
                    Social.ReportProgress(achievement8, 100.0, success => { });
                    break;
                case 9:
                    Social.ReportProgress(achievement9, 100.0, success => { });
                    break;
                case 10:
                    Social.ReportProgress(achievement10, 100.0, success => { });
                    break;
                case 11:
                    Social.ReportProgress(achievement11, 100.0, success => { });
                    break;
                case 12:
                    Social.ReportProgress(achievement12, 100.0, success => { });
                    break;
                case 13:
                    Social.ReportProgress(achievement13, 100.0, success => { });
                    break;
                case 14:
                    Social.ReportProgress(achievement14, 100.0, success => { });
                    break;
                case 15:
                    Social.ReportProgress(achievement15, 100.0, success => { });
                    break;
                case 16:
                    Social.ReportProgress(achievement16, 100.0, success => { });
                    break;
            }
    }

    /// <summary>
    ///  업적 리스트
    /// </summary>
    public void ShowAchievements()
    {
        if (isAuthenticating)
            return;

        if (!Authenticated)
        {
            LoginGooglePlayGames(5);
        }
        else
            Social.ShowAchievementsUI();
    }
    


    /// 저장 관련은 모두 이곳에서 처리(딜레이때문에 세이브와 로드를 백그라운드로 처리함)

    /// <summary>
    ///  클라우드 저장하기
    /// </summary>
    public void BackgroundSaveState(byte[] data, MySaveEventHandler handler, MyWaitEventHandler waitEvent)
    {
        // The save is dropped while sign-in is pending.
        if (isAuthenticating)
            return;

        if (!Authenticated)
        {
            // When signed out, a plain login (index 0) starts, and the data and handlers are
            // discarded, so the caller has to save again after signing in.
            LoginGooglePlayGames();
        }
        else
        {
            // A null handler keeps the previously stored one.
            if (handler != null)
                this.save = handler;

            if (waitEvent != null)
                this.wait = waitEvent;

            saveData = data;
            // The same "autosave" slot is opened for save, read-info and load, reading from the
            // cache or the network. The UseUnmerged conflict strategy is passed to the open.
            PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution("autosave",
                DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseUnmerged,
                SavedGameOpenedToAutoSave);
            // The wait handler runs right after the open request is issued, not when it completes.
            // The result arrives later through save.
            wait();
        }
    }

    
    /// <summary>
    /// Reports the local date and time of the last cloud save to the handler. Unlike save and load,
    /// it does not start a login when signed out, and the handler is not called in that case.
    /// </summary>
    public void LoadLastSavedTime(MyReadInfoEventHandler handler)
    {
        if (isAuthenticating)
            return;

        if (!Authenticated)
        {
            return;
        }

        if(handler != null)
            this.readInfo = handler;
        
        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution("autosave",
            DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseUnmerged,
            SavedGameOpenedToReadInfo);
    }
    

    /// <summary>
    ///  클라우드 로드하기
    /// </summary>
    public void BackgroundLoadState(MyLoadEventHandler handler, MyWaitEventHandler waitEvent)
    {
        if (isAuthenticating)
            return;

        if (!Authenticated)
        {
            LoginGooglePlayGames();
        }
        else
        {
            if (waitEvent != null)
                this.wait = waitEvent;

            // Assigned without a null check, unlike the wait handler.
            load = handler;
            PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution("autosave",
                DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseUnmerged,
                SavedGameOpenedToAutoLoad);
            wait();
        }
    }


    /// <summary>
    ///  Cloud에 저장
    /// </summary>
    private void SavedGameOpenedToAutoSave(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        // If sign-in was lost or restarted between the request and this callback, it returns
        // without calling the save handler.
        if (!Authenticated || isAuthenticating)
            return;

        if (status == SavedGameRequestStatus.Success)
        {
            // The metadata description is set to "autosave", and CommitUpdate writes saveData with
            // SavedGameWritten as its callback.
            SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("autosave");
            SavedGameMetadataUpdate updatedMetadata = builder.Build();
            PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, updatedMetadata, saveData, SavedGameWritten);
        }
        else
            save(string.Empty, string.Empty, false, false);
    }

    /// <summary>
    ///  Cloud의 내 세이브파일 확인
    /// </summary>
    private void SavedGameOpenedToReadInfo(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (!Authenticated || isAuthenticating)
            return;

        if (status == SavedGameRequestStatus.Success)
        {
            // The local offset from UTC is added to the timestamp. For example, with an offset of
            // +9 hours, a LastModifiedTimestamp of 03:00 is shown as 12:00.
            TimeSpan timeSpan = DateTime.Now - DateTime.UtcNow;
            DateTime dateTime = game.LastModifiedTimestamp.Add(timeSpan);

            string userId = Social.localUser.id;
            // Results are given as "yyyy-MM-dd" and "HH:mm", with the user id after them.
            readInfo(string.Format("{0:d4}-{1:d2}-{2:d2}", dateTime.Year, dateTime.Month, dateTime.Day), string.Format("{0:d2}:{1:d2}", dateTime.Hour, dateTime.Minute), userId, true);
        }
        else
            readInfo(string.Empty, string.Empty, string.Empty, false);
    }
    

    /// <summary>
    ///  Cloud의 내 데이터 확인
    /// </summary>
    private void SavedGameOpenedToAutoLoad(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        // Successful opens continue to ReadBinaryData, which delivers the bytes to
        // SavedGameLoadedAuto. A failed open reports null data and false.
        if (!Authenticated || isAuthenticating)
            return;

        if (status == SavedGameRequestStatus.Success)
            PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, SavedGameLoadedAuto);
        else
            load(null, false);
    }
    

    /// <summary>
    ///  화면 전체 캡처 (Screen.width, Screen.height)
    /// </summary>
    public void CaptureScreenshot()
    {
        // Destroys the previous capture before replacing it, so only one texture is kept.
        if (mScreenImage != null)
            Destroy(mScreenImage);
        mScreenImage = new Texture2D(Screen.width, Screen.height);
        // Reads the whole screen into the texture, and Apply then uploads the pixels.
        mScreenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        mScreenImage.Apply();
    }


    /// <summary>
    ///  결과 안내
    /// </summary>
    public void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        // Formats the commit time like SavedGameOpenedToReadInfo does, as "yyyy-MM-dd" and "HH:mm"
        // in local time.
        if(status == SavedGameRequestStatus.Success && game != null)
        {
            TimeSpan timeSpan = DateTime.Now - DateTime.UtcNow;
            DateTime dateTime = game.LastModifiedTimestamp.Add(timeSpan);
            save(string.Format("{0:d4}-{1:d2}-{2:d2}", dateTime.Year, dateTime.Month, dateTime.Day), 
                string.Format("{0:d2}:{1:d2}", dateTime.Hour, dateTime.Minute), 
                status == SavedGameRequestStatus.Success, false);
        }
        else
        save(string.Empty, string.Empty, false, false);
    }
    
    //불러옴<-클라우드
    public void SavedGameLoaded(SavedGameRequestStatus status, byte[] data)
    {
        // Passes the bytes on along with whether the read succeeded. The data is forwarded even on
        // failure.
        load(data, status == SavedGameRequestStatus.Success);
    }

    /// <summary>
    /// The read callback for BackgroundLoadState, reached through SavedGameOpenedToAutoLoad. It
    /// behaves the same as SavedGameLoaded.
    /// </summary>
    public void SavedGameLoadedAuto(SavedGameRequestStatus status, byte[] data)
    {
        load(data, status == SavedGameRequestStatus.Success);
    }
}
