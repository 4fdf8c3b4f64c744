// Stand-in for the outside services (MasterAudio sound, CameraFade, iTween, Flurry analytics, Android device, Vungle ads, billing): each prints one line.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MasterAudio
{
	public static HashSet<string> mutedBuses = new HashSet<string>();
	public static bool IsBusMuted(string bus) => mutedBuses.Contains(bus);
	public static void PlaySoundAndForget(string sound, float volume = 1f) { if (!IsBusMuted("SFX")) Host.Log("[sound] " + sound); }
	public static void MuteBus(string bus) => mutedBuses.Add(bus);
	public static void UnmuteBus(string bus) => mutedBuses.Remove(bus);
	public static void MutePlaylist(string p) => Host.Log("[music] muted");
	public static void UnmutePlaylist(string p) => Host.Log("[music] playing");
	internal static void Reset() => mutedBuses.Clear();
}

public static class CameraFade
{
	/// <summary>
	/// Ignores fadeIn and color and draws no fade; only the level load after fadeOut seconds
	/// happens.
	/// </summary>
	public static void LoadLevel(int level, float fadeOut, float fadeIn, Color color) => LeanTween.delayedCall(fadeOut, () => Application.LoadLevel(level));
}

public class iTween : MonoBehaviour { public static void Init(GameObject target) { } }

public class FlurryAnalytics
{
	static FlurryAnalytics _instance;
	public static FlurryAnalytics Instance() => _instance ?? (_instance = new FlurryAnalytics());
	public void LogEvent(string name, Dictionary<string, string> parameters = null, bool timed = false) =>
		Host.Log("[event] " + name + (parameters == null ? "" : string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value))));
}

public class AndroidBridgeManager
{
	static AndroidBridgeManager _instance;
	public static AndroidBridgeManager Instance() => _instance ?? (_instance = new AndroidBridgeManager());
	public void Share(string title, string text, string chooser) => Host.Log("[share] " + text);
	public void FireNotification(string title, string text, long seconds, int id) => Host.Log("[notify] " + id + " " + seconds + " " + text);
	public void CancelNotification(int id) => Host.Log("[cancel] " + id);
}

public class VungleAd
{
	static VungleAd _instance;
	public static VungleAd Instance() => _instance ?? (_instance = new VungleAd());
	/// <summary>
	/// Always false here, so no ad is ever shown; the Vungle SDK reports whether an ad is ready.
	/// </summary>
	public bool IsAdCached() => false;
	public void PlayAd() => Host.Log("[ad] none cached");
}

public class SmartIAP
{
	static SmartIAP _instance;
	public static SmartIAP Instance() => _instance ?? (_instance = new SmartIAP());
	public void Purchase(string id) => Host.Log("[billing] " + id + " unpaid");
}
