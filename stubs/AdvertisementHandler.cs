// Stand-in for the ad-service plug-in: no ad is fetched or shown; what the game asks is printed.
using System;

public static class AdvertisementHandler {
	public enum AdvSize { SMART_BANNER, BANNER, IAB_MRECT, IAB_LEADERBOARD }

	public enum AdvOrientation { HORIZONTAL, VERTICAL }

	public enum Position { BOTTOM, CENTER, CENTER_HORIZONTAL }

	public enum AnimationInType { }

	public enum AnimationOutType { FADE_OUT }

	public enum LevelOfDebug { LOW }

	public static void Instantiate(string publisherId, AdvSize size, AdvOrientation orientation, Position positionOne, Position positionTwo,
			bool isTesting, string testDeviceId, AnimationInType animationIn, AnimationOutType animationOut, LevelOfDebug levelOfDebug) {
		Console.WriteLine("Ads: " + publisherId + " " + size + " " + orientation + " " + positionOne + " " + positionTwo);
	}

	public static void EnableAds() { Console.WriteLine("Ads: enabled"); }

	public static void DisableAds() { Console.WriteLine("Ads: disabled"); }
}
