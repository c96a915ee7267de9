/*
 * Wires three buttons: a Facebook share, a leaderboard button that posts Score.instance.Level and
 * then shows the board, and a rewarded ad. The share and gift handlers each grant
 * Score.instance.Add(500,0). They then gray out and disable their own button, so it cannot be
 * clicked again while disabled.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class GooglePlayAndroid : MonoBehaviour
{
    public Button UploadScoreBtn;
    public Button LeaderBoardBtn;
    public Button GiftBtn;
    public Image UploadScoreIma;
    public Image LeaderBoardIma;
    public Image GiftIma;
    void Awake()
    {
        UploadScoreBtn.onClick.AddListener(UploadClicked);
        LeaderBoardBtn.onClick.AddListener(LeaderBoardClicked);
        GiftBtn.onClick.AddListener(GiftClicked);
    }
    /// <summary>
    /// Play Games setup runs in Start, after Awake has already registered the click listeners.
    /// </summary>
    void Start()
    {
        GooglePlayManager.Init();
        GooglePlayManager.Authenticating(null);
    }

    static Action<bool> callback;
    void SignIn()
    {
        Social.localUser.Authenticate((bool success) => {
            // handle success or failure
        });
    }

    void UploadClicked()
    {
        
        FaceBookAndroid.instance.ShareFaceBook();
        UploadScoreIma.color=Color.gray;
        UploadScoreBtn.enabled=false;
        Score.instance.Add(500,0);
    }

    void LeaderBoardClicked()
    {
        GooglePlayManager.PostScore(Score.instance.Level, "YOUR_LEADERBOARD_ID");
        GooglePlayManager.ShowLeaderboard("YOUR_LEADERBOARD_ID");
    }

    void GiftClicked()
    {
        UnityAdsMain.instance.ShowRewardedVideo();
        GiftIma.color=Color.gray;
        GiftBtn.enabled=false;
        Score.instance.Add(500,0);
    }

}
