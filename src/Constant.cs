    /// <summary>
    /// Shared constants: the leaderboard ID, the score type enum, string keys for options and
    /// statistics, and the Messenger event names that link otherwise separate components.
    /// </summary>
    public class Constant
    {
        public static string LeaderboardID = "LEADERBOARD_ID";

        public enum TypeScore
        {
            /// <summary>
            /// None (-1) lies outside the two scoring modes, Standard (0) and Vegas (1).
            /// </summary>
            None = -1,
            Standard = 0,
            Vegas = 1
        }

        public struct Option
        {
            /// <summary>
            /// Code must use these fields rather than typed keys, since IsCumulative's value
            /// differs in letter case from its field name.
            /// </summary>
            public static string IsSoundOff = "IsSoundOff";
            public static string IsLeftHand = "IsLeftHand";
            public static string IsDisplayTimeMove = "IsDisplayTimeMove";
            public static string IsDraw3 = "IsDraw3";
            public static string TypeScore = "TypeScore";
            public static string IsCumulative = "IsCumuLative";
            public static string SaveBeforeDestroy = "SaveBeforeDestroy";
        }

        public struct Statistic
        {
            public static string SaveStatistic = "SaveStatistic";
        }

        //Message
        public struct Message
        {
            public static string Msg_OnEndDragCard = "MsgOnEndDragCard";
            public static string Msg_OnBeginDragCard = "MsgOnBeginDragCard";
            public static string Msg_OnDrag = "MsgOnDrag";

            public static string Msg_GetDragableList = "MsgGetDragableList";
            public static string Msg_OnDoubleClickCard = "MsgOnDoubleClickCard";

            public static string Msg_OnHintClick = "MsgGameOnHintClick";
            public static string Msg_OnUndoClick = "MsgGameOnUndoClick";
            public static string Msg_OnNewGameClick = "MsgGameOnNewGameClick";
            public static string Msg_OnReplayClick = "MsgGameOnReplayClick";
            public static string Msg_IncreaseMove = "MsgGameIncreaseMove";
            public static string Msg_IncreaseTime = "MsgGameIncreaseTime";
            public static string Msg_NotifyScoreStandard = "MsgGameNotifyScoreStandard";
            public static string Msg_NotifyScoreVegas = "MsgGameNotifyScoreVegas";

            public static string Msg_OptionCheckSound = "MsgOptionCheckSound";
            public static string Msg_OptionCheckLeftHand = "MsgOptionCheckLeftHand";
            public static string Msg_OptionCheckTimeMove = "MsgOptionCheckTimeMove";
            public static string Msg_OptionCheckDraw3 = "MsgOptionCheckDraw3";
            public static string Msg_OptionCheckCumulative = "MsgOptionCheckCumulative";
            public static string Msg_OptionButtonScore = "MsgOptionButtonScore";
            public static string Msg_OptionResetVegas = "MsgOptionResetVegas";

            public static string Msg_StatisticGameWin = "MsgStatisticGameWin";

            public static string Msg_AdsLoaded = "MsgAdsLoaded";
            /// <summary>
            /// AdsManager broadcasts this both when a banner fails to load and when it is closed.
            /// </summary>
            public static string Msg_AdsFailedToLoad = "MsgAdsFailedToLoad";

            public static string Msg_HideBotUI = "MsgHideBotUI";
            public static string Msg_ShowBotUI = "MsgShowBotUI";

            public static string Msg_AchivementNewGame = "MsgAchievementNewGame";
            public static string Msg_AchivementReplay = "MsgAchievementReplay";
            /// <summary>
            /// AchievementManager reports FirstMoveAce on this name; Msg_AchievementFirstMoveAce
            /// below is not among its listeners.
            /// </summary>
            public static string Msg_AchivementFirstDragAce = "MsgAchievementFirstDragAce";
            public static string Msg_AchivementFastWin = "MsgAchievementFastWin";
            public static string Msg_AchivementWinStreak = "MsgAchievementWinStreak";
            public static string Msg_AchievementFirstMoveAce = "MsgAchievementFirstMoveAce";
        }
    }
