/*
 * Serializable holder for the achievement ID map that AchievementManager copies in and out.
 */
using System.Collections.Generic;


    [System.Serializable]
    public class AchievementStoreModel
    {
        public Dictionary<string, bool> _listAchievement = new Dictionary<string, bool>();
    }
