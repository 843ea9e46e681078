/*
 * Sign-in stand-in for Play Games (GooglePlayGames, GooglePlayGames.BasicApi): no service is
 * reached. Once activated it is Social's platform: the local player signs in, reported scores and
 * achievements are kept in memory, and the leaderboard and achievements screens log what was
 * reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder RequireGooglePlus() { return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class LocalPlayer : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { callback(true); }
		}

		static PlayGamesPlatform _instance;
		public static bool DebugLogEnabled;

		List<KeyValuePair<string, long>> _listScore = new List<KeyValuePair<string, long>>();
		Dictionary<string, double> _achievements = new Dictionary<string, double>();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (_instance == null) _instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			InitializeInstance(null);
			Social.Active = _instance;
			return _instance;
		}

		public ILocalUser localUser { get { return new LocalPlayer(); } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			_listScore.Add(new KeyValuePair<string, long>(board, score));
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			_achievements[achievementID] = Math.Max(progress, _achievements.TryGetValue(achievementID, out double d) ? d : 0);
			callback(true);
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Leaderboard: " + (_listScore.Count == 0 ? "no scores" : string.Join(", ", _listScore.Select(p => p.Key + " " + p.Value))));
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Achievements: " + (_achievements.Count == 0 ? "none" : string.Join(", ", _achievements.Select(p => p.Key + " " + p.Value + "%"))));
		}
	}
}
