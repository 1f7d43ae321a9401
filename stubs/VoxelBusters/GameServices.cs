// Stands in for VoxelBusters Native Plugins: game services (local player, achievements, leaderboards) kept in the UNITY_CLOUD file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public enum eLeaderboardTimeScope { ALL_TIME }

	public class Achievement
	{
		public delegate void ReportProgressCompletion(bool _success, string _error);
	}

	public class LocalUser
	{
		public bool IsAuthenticated
		{
			get { return Name() != null; }
		}

		public void Authenticate(Action<bool, string> _onCompletion)
		{
			string error = null;
			if (Application.internetReachability == NetworkReachability.NotReachable)
				error = "no network";
			else
			{
				JsonObject root = CloudFile.Load();
				root["localUser"] = Environment.UserName;
				CloudFile.Save(root);
				Player.Print("game services: signed in as " + Environment.UserName);
			}
			Player.Post(() => _onCompletion(error == null, error));
		}

		public override string ToString()
		{
			string name = Name();
			return name != null ? "local user " + name + ", signed in" : "local user, not signed in";
		}

		internal static string Name()
		{
			JsonValue name = CloudFile.Load()["localUser"] as JsonValue;
			return name != null ? name.GetValue<string>() : null;
		}
	}

	public class GameServices
	{
		static Dictionary<string, int> steps;

		public LocalUser LocalUser { get; } = new LocalUser();

		// Steps per achievement id, from the catalogue beside the program.
		static Dictionary<string, int> Catalogue()
		{
			if (steps == null)
			{
				steps = new Dictionary<string, int>();
				foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "VoxelBusters", "achievements.tsv")))
				{
					string[] parts = line.Split('\t');
					if (parts.Length == 2)
						steps[parts[0]] = int.Parse(parts[1], CultureInfo.InvariantCulture);
				}
			}
			return steps;
		}

		public int GetNoOfStepsForCompletingAchievement(string _achievementGID)
		{
			int count;
			return Catalogue().TryGetValue(_achievementGID, out count) ? count : 0;
		}

		public void ReportProgressWithGlobalID(string _achievementGID, double _progressPercentage, Achievement.ReportProgressCompletion _onCompletion)
		{
			string error = LocalUser.Name() == null ? "not signed in" : !Catalogue().ContainsKey(_achievementGID) ? "no achievement " + _achievementGID : null;
			if (error == null)
			{
				JsonObject root = CloudFile.Load();
				JsonObject achievements = CloudFile.Section(root, "achievements");
				double old = achievements[_achievementGID] != null ? achievements[_achievementGID].GetValue<double>() : 0;
				double progress = Math.Min(100, _progressPercentage);
				if (progress > old)
				{
					achievements[_achievementGID] = progress;
					CloudFile.Save(root);
					Player.Print("achievement \"" + _achievementGID + "\": " + Percent(progress) + (progress >= 100 ? ", unlocked" : ""));
				}
			}
			Player.Post(() => _onCompletion(error == null, error));
		}

		public void ReportScoreWithGlobalID(string _leaderboardGID, long _score, Action<bool, string> _onCompletion)
		{
			string error = LocalUser.Name() == null ? "not signed in" : null;
			if (error == null)
			{
				JsonObject root = CloudFile.Load();
				JsonObject leaderboards = CloudFile.Section(root, "leaderboards");
				if (leaderboards[_leaderboardGID] == null || leaderboards[_leaderboardGID].GetValue<long>() < _score)
				{
					leaderboards[_leaderboardGID] = _score;
					CloudFile.Save(root);
					Player.Print("leaderboard \"" + _leaderboardGID + "\": best score " + _score);
				}
			}
			Player.Post(() => _onCompletion(error == null, error));
		}

		public void ShowAchievementsUI(Action<string> _onCompletion)
		{
			string error = LocalUser.Name() == null ? "not signed in" : null;
			if (error != null)
				Player.Print("achievements: " + error);
			else
			{
				JsonObject achievements = CloudFile.Section(CloudFile.Load(), "achievements");
				Player.Print("achievements:");
				foreach (KeyValuePair<string, int> entry in Catalogue())
				{
					double progress = achievements[entry.Key] != null ? achievements[entry.Key].GetValue<double>() : 0;
					Player.Print("  \"" + entry.Key + "\": " + Percent(progress) + " of " + entry.Value + " steps");
				}
			}
			Player.Post(() => _onCompletion(error));
		}

		public void ShowLeaderboardUIWithGlobalID(string _leaderboardGID, eLeaderboardTimeScope _timeScope, Action<string> _onCompletion)
		{
			string error = LocalUser.Name() == null ? "not signed in" : null;
			if (error != null)
				Player.Print("leaderboard \"" + _leaderboardGID + "\": " + error);
			else
			{
				JsonNode score = CloudFile.Section(CloudFile.Load(), "leaderboards")[_leaderboardGID];
				Player.Print("leaderboard \"" + _leaderboardGID + "\" (" + _timeScope + "): " + (score != null ? LocalUser.Name() + " " + score.GetValue<long>() : "no scores"));
			}
			Player.Post(() => _onCompletion(error));
		}

		static string Percent(double progress)
		{
			return progress.ToString("0.#", CultureInfo.InvariantCulture) + "%";
		}
	}
}
