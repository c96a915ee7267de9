// Stand-ins for the game's outside services, which can't be had here. Each prints what it was
// asked. Facebook's SDK (Facebook.Unity): nobody is signed in, so a share comes back cancelled.
// The banner ad SDK (AudienceNetwork): keeps where the banner is shown. The Google Play Games
// service (GooglePlayManager): signs in and keeps the best score posted to each board. The
// rewarded-video ad service (UnityAdsMain): says a video was shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string PostId { get; }
    }

    public static class FB
    {
        class CancelledShare : IShareResult
        {
            public bool Cancelled => true;
            public string Error => null;
            public string PostId => null;
        }

        public static void ShareLink(Uri contentURL, Action<IShareResult> callback = null)
        {
            Engine.Print("[facebook] share " + contentURL + ": cancelled, nobody is signed in");
            callback?.Invoke(new CancelledShare());
        }
    }
}

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50 }
    public enum AdPosition { BOTTOM }

    public class AdView
    {
        readonly string placement;
        public AdView(string placementId, AdSize size) { placement = placementId; }
        public void Register(GameObject owner) { }
        public void LoadAd() => Engine.Print("[ad] banner " + placement + " loaded");
        public void Show(double y) => Engine.Print("[ad] banner at y " + y);
        public void Show(AdPosition position) => Engine.Print("[ad] banner at " + position);
    }
}

public static class GooglePlayManager
{
    static readonly Dictionary<string, long> best = new Dictionary<string, long>();

    public static void Init() => Engine.Print("[googleplay] ready");

    public static void Authenticating(Action<bool> callback)
    {
        Engine.Print("[googleplay] signed in");
        callback?.Invoke(true);
    }

    public static void PostScore(long score, string board)
    {
        best[board] = best.TryGetValue(board, out long old) ? Math.Max(old, score) : score;
        Engine.Print("[googleplay] posted " + score + " to " + board);
    }

    public static void ShowLeaderboard(string board) =>
        Engine.Print("[googleplay] board " + board + ": best " + (best.TryGetValue(board, out long s) ? s.ToString() : "none"));
}

public class UnityAdsMain : MonoBehaviour
{
    public static UnityAdsMain instance;

    void Awake() => instance = this;

    public void ShowRewardedVideo() => Engine.Print("[ads] rewarded video shown");
}
