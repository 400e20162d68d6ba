// Stand-in for the Steam client: always initialized; it records and logs each achievement set.
using System.Collections.Generic;
using UnityEngine;

public static class SteamManager
{
	public static bool Initialized
	{
		get { return true; }
	}
}

namespace Steamworks
{
	public static class SteamUserStats
	{
		public static List<string> achievements = new List<string>();

		public static bool RequestCurrentStats()
		{
			return true;
		}

		public static bool SetAchievement(string achievementName)
		{
			achievements.Add(achievementName);
			Debug.Log("Steam achievement set: " + achievementName);
			return true;
		}

		public static bool StoreStats()
		{
			return true;
		}
	}
}
