// Stand-in for the engine's ad service (UnityEngine.Advertisements). Nothing in the game
// initialises it, so no ad is ever ready.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady () {
			return false;
		}

		public static void Show () {
		}
	}
}
