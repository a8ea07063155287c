// Stand-in for the SmartLevelsMap plug-in's level map logic (LevelsMap, MapProgressManager, events).
// Does: 50 levels; level 1 is open and level n opens once level n-1 has a star; keeps each level's
// best star count, the last played level and a one-shot "new level unlocked" flag in
// PreviewLabs.PlayerPrefs (flushed); raises LevelSelected and LevelReached.
// Doesn't: draw or scroll a map, animate a character, or ask for confirmation in its own UI.
using System;
using UnityEngine;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
	public class LevelReachedEventArgs : EventArgs
	{
		public int Number { get; }

		public LevelReachedEventArgs(int number)
		{
			Number = number;
		}
	}

	public class MapProgressManager
	{
		internal const int LevelCount = 50;
		internal const string StarsKey = "LevelsMap.Stars.";

		public int LoadLevelStarsCount(int number)
		{
			return PreviewLabs.PlayerPrefs.GetInt(StarsKey + number, 0);
		}

		public int GetLatestUnlockedLevelNumber()
		{
			int n = LevelCount;
			while (n > 1 && LevelsMap.IsLevelLocked(n))
				n--;
			return n;
		}
	}

	public class LevelsMap : MonoBehaviour
	{
		private const string LastPlayedKey = "LevelsMap.LastPlayed";
		private const string NewUnlockedKey = "LevelsMap.NewLevelUnlocked";

		public static readonly MapProgressManager _mapProgressManager = new MapProgressManager();

		public static event EventHandler<LevelReachedEventArgs> LevelSelected;
		public static event EventHandler<LevelReachedEventArgs> LevelReached;

		public static void SetLastPlayedLevel(int number)
		{
			PreviewLabs.PlayerPrefs.SetInt(LastPlayedKey, number);
			PreviewLabs.PlayerPrefs.Flush();
		}

		public static void CompleteLevel(int number, int starsCount)
		{
			bool nextWasLocked = IsLevelLocked(number + 1);
			if (starsCount > _mapProgressManager.LoadLevelStarsCount(number))
				PreviewLabs.PlayerPrefs.SetInt(MapProgressManager.StarsKey + number, starsCount);
			bool opened = nextWasLocked && !IsLevelLocked(number + 1);
			if (opened)
				PreviewLabs.PlayerPrefs.SetBool(NewUnlockedKey, true);
			PreviewLabs.PlayerPrefs.Flush();
			if (opened && LevelReached != null)
				LevelReached(null, new LevelReachedEventArgs(number + 1));
		}

		public static bool ISNewLevelUnlocked()
		{
			if (!PreviewLabs.PlayerPrefs.GetBool(NewUnlockedKey, false))
				return false;
			PreviewLabs.PlayerPrefs.SetBool(NewUnlockedKey, false);
			PreviewLabs.PlayerPrefs.Flush();
			return true;
		}

		public static bool GetIsConfirmationEnabled()
		{
			return true;
		}

		public static bool IsLevelLocked(int number)
		{
			if (number < 1 || number > MapProgressManager.LevelCount)
				return true;
			return number > 1 && _mapProgressManager.LoadLevelStarsCount(number - 1) < 1;
		}

		internal static void RaiseLevelSelected(int number)
		{
			if (LevelSelected != null)
				LevelSelected(null, new LevelReachedEventArgs(number));
		}
	}
}
