// Stand-in for the SmartLevelsMap plug-in's map pieces: a level button and the map camera flag.
// Does: MapLevel.Click raises LevelsMap.LevelSelected with its Number, locked or not (the caller
// checks the lock); MapCamera only holds the ShouldScrollMap flag.
// Doesn't: draw buttons, stars or locks, or scroll anything.
using UnityEngine;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
	public class MapLevel : MonoBehaviour
	{
		public int Number;

		public void Click()
		{
			LevelsMap.RaiseLevelSelected(Number);
		}
	}

	public class MapCamera : MonoBehaviour
	{
		public static bool ShouldScrollMap;
	}
}
