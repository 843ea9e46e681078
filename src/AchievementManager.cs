/*
 * Tracks game achievements by listening to Messenger events and reporting each qualifying one to
 * Unity's Social API at full progress. Init registers the handlers, each handler applies its own
 * threshold and calls ReportAchievement, and the report callback records the outcome per ID in
 * _listAchievement. Entries left false can be sent again with ReportUnsendAchievement, while
 * GetModel and LoadModel copy the map to and from AchievementStoreModel.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;


    public class AchievementManager
    {
        /// <summary>
        /// Created lazily by the first GetInstance call; every caller then shares this one instance
        /// and its dictionary.
        /// </summary>
        private static AchievementManager _instance = null;

        public static AchievementManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = new AchievementManager();
            }

            return _instance;
        }

        /// <summary>
        /// Maps an achievement ID to whether its last report succeeded; an ID only appears once a
        /// report callback has run or LoadModel has added it.
        /// </summary>
        private Dictionary<string, bool> _listAchievement = new Dictionary<string, bool>();

        private const string FirstWin = "ACHIEVEMENT_FIRST_WIN_ID";
        private const string TryHard = "ACHIEVEMENT_TRY_HARD_ID";
        private const string FastWin = "ACHIEVEMENT_FAST_WIN_ID";
        private const string WinStreak = "ACHIEVEMENT_WIN_STREAK_ID";
        private const string FirstMoveAce = "ACHIEVEMENT_FIRST_MOVE_ACE_ID";

        private int _nReplayClick;
        private const int REPLAY_NUMBER = 3;
        private const int MOVE_NUMBER = 80;


        /// <summary>
        /// FastWin and WinStreak are registered with an int argument, so broadcasters must send an
        /// int under those names.
        /// </summary>
        public void Init()
        {
            Messenger.AddListener(Constant.Message.Msg_AchivementNewGame, OnNewGame);
            Messenger.AddListener(Constant.Message.Msg_AchivementReplay, OnReplay);
            Messenger.AddListener<int>(Constant.Message.Msg_AchivementFastWin, OnFastWin);
            Messenger.AddListener<int>(Constant.Message.Msg_AchivementWinStreak, OnWinStreak);
            Messenger.AddListener(Constant.Message.Msg_AchivementFirstDragAce, OnFirstDragAce);
        }

        public void ShowAchievement()
        {
            Social.localUser.Authenticate((bool success) =>
            {
                // handle success or failure

                if (success)
                {
                    Social.ShowAchievementsUI();
                }
            });
        }

        public void ResetAchievement()
        {
        }

        public void ReportUnsendAchievement()
        {
            // Iterates over a copy because each report callback writes back into _listAchievement,
            // and changing a dictionary while enumerating it throws.
            foreach (var dict in new Dictionary<string, bool>(_listAchievement))
            {
                if (!dict.Value)
                {
                    ReportAchievement(dict.Key);
                }
            }
        }


        private void ReportAchievement(string sAchievementID)
        {
            Social.ReportProgress(sAchievementID, 100.0f, (bool result) =>
            {
                // Stores the outcome, so a failed report stays false and ReportUnsendAchievement
                // picks it up again.
                _listAchievement[sAchievementID] = result;
                Debug.Log(result ? "Reported achievement " + sAchievementID : "Failed to report achievement " + sAchievementID);
            });
        }

        private void ReportFirstWin()
        {
            ReportAchievement(FirstWin);
        }

        private void ReportTryHard()
        {
            ReportAchievement(TryHard);
        }

        private void ReportFastWin()
        {
            ReportAchievement(FastWin);
        }

        private void ReportWinStreak()
        {
            ReportAchievement(WinStreak);
        }

        private void ReportFirstMoveAce()
        {
            ReportAchievement(FirstMoveAce);
        }

        //Callback
        private void OnNewGame()
        {
            _nReplayClick = 0;
        }

        private void OnReplay()
        {
            // Example: three replays after a new game bring the count to 3 and report TryHard;
            // every further replay reports again, since the test is >= rather than ==.
            _nReplayClick++;

            if (_nReplayClick >= REPLAY_NUMBER)
            {
                ReportAchievement(TryHard);
            }
        }

        private void OnFastWin(int nMove)
        {
            // Reports only when the move count received is at least MOVE_NUMBER (80); 79 reports
            // nothing.
            if (nMove >= MOVE_NUMBER)
            {
                ReportAchievement(FastWin);
            }
        }

        private void OnWinStreak(int nStreak)
        {
            // Only a streak of exactly 1 or 3 reports anything; 2, or 4 and above, fall through.
            switch (nStreak)
            {
                case 1: ReportAchievement(FirstWin); break;
                case 3: ReportAchievement(WinStreak); break;
            }
        }

        private void OnFirstDragAce()
        {
            ReportAchievement(FirstMoveAce);
        }

        //ModelStore
        public AchievementStoreModel GetModel()
        {
            AchievementStoreModel model = new AchievementStoreModel();
            foreach (var dict in _listAchievement)
            {
                model._listAchievement.Add(dict.Key, dict.Value);
            }

            return model;
        }

        public void LoadModel(AchievementStoreModel model)
        {
            // Dictionary.Add throws on a key already present, so this expects to run before any
            // report has filled _listAchievement.
            foreach (var dict in model._listAchievement)
            {
                _listAchievement.Add(dict.Key, dict.Value);
            }
        }
    }
