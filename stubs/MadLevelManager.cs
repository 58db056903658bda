// Replacement for MadLevelManager, the level-select library, which can't be had: the level chosen on the
// level-select screen, and each level's completion, kept in PlayerPrefs.
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public static string arguments;
		public static string currentLevelName;
	}

	public static class MadLevelProfile
	{
		public static void SetCompleted (string levelName, bool completed) => PlayerPrefs.SetInt ("MadLevel.completed." + levelName, completed ? 1 : 0);
	}
}
