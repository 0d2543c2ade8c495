// Stand-in for the AdColony video ad service: a configured zone has a video, one plays at a time,
// and it ends on the next frame with OnVideoFinished(true), then the zone is available again.
using System;
using System.Linq;
using UnityEngine;

public static class AdColony {
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string> OnAdAvailabilityChange;
	static string[] zones = new string[0];
	static string playing;

	public static void Configure(string appVersion, string appId, params string[] zoneIds) { zones = zoneIds; }

	public static bool IsVideoAvailable(string zoneId) => playing == null && zones.Contains(zoneId);

	public static bool ShowVideoAd(string zoneId) {
		if (!IsVideoAvailable(zoneId)) return false;
		playing = zoneId;
		Debug.Log("AdColony video playing in zone " + zoneId);
		GameObject video = new GameObject("AdColony video");
		UnityEngine.Object.DontDestroyOnLoad(video);
		video.AddComponent<VideoPlayback>();
		return true;
	}

	/// <summary>Ends the playing video on the frame after it was shown.</summary>
	class VideoPlayback : MonoBehaviour {
		void Update() {
			string zone = playing;
			playing = null;
			Destroy(gameObject);
			OnVideoFinished?.Invoke(true);
			OnAdAvailabilityChange?.Invoke(true, zone);
		}
	}
}
