// Stand-in for the Unity Ads service (UnityEngine.Advertisements; not its code). No ad is fetched
// or shown: a video counts as loaded after about two seconds of connected frames from Initialize,
// Show writes that it played, and it shows for about a second of frames.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		const int LoadFrames = 120, ShowFrames = 60;
		static bool initialized;
		static int loaded, showing;

		public static bool isShowing { get { return showing > 0; } }

		public static void Initialize(string appId, bool testMode) { initialized = true; }

		public static bool isReady() { return initialized && loaded >= LoadFrames && !isShowing; }

		public static void Show()
		{
			Engine.Output("[ads] video played");
			showing = ShowFrames;
			loaded = 0;
		}

		internal static void Tick()
		{
			if (showing > 0) showing--;
			else if (initialized && Application.internetReachability != NetworkReachability.NotReachable) loaded++;
		}

		internal static void Reset() { initialized = false; loaded = showing = 0; }
	}
}
