/*
 * Drives a settings panel: Start wires each button to a private handler and assumes sound and
 * music start on. The sound and music handlers flip a flag, swap which icon object is active and
 * call AudioManager.instance. Each share handler opens a share target, adds points through
 * Score.instance, then grays and disables its own button, so each reward is given once per panel
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Facebook.Unity;

public class SettingMenu : MonoBehaviour {

    public Button SoundBtn;
    public Button MusicBtn;
    public Button NoAdsBtn;
    public Button FaceBookShareBtn;
    public Button TwitterShareBtn;
    public Button InstagramShareBtn;
    public Image FacebookShareIma;
    public Image TwitterIma;
    public Image InstagramIma;


    public GameObject SoundImaOn;
    public GameObject MusicImaOn;
    public GameObject SoundImaOff;
    public GameObject MusicImaOff;
    /// <summary>
    /// These flags are set to true in Start and never read from AudioManager, so they track only
    /// what this panel last showed.
    /// </summary>
    private bool soundOn;
    private bool musicOn;
    // Use this for initialization
    void Start () {
        SoundBtn.onClick.AddListener(SoundClicked);
        MusicBtn.onClick.AddListener(MusicClicked);
        NoAdsBtn.onClick.AddListener(NoAdsClicked);
        FaceBookShareBtn.onClick.AddListener(FaceBookClicked);
        TwitterShareBtn.onClick.AddListener(TwitterClicked);
        InstagramShareBtn.onClick.AddListener(InstagramClicked);

        soundOn = true;
        musicOn = true;
    }

    /// <summary>
    /// Both branches make the same two AudioManager calls, and MusicClicked follows the same
    /// pattern; only the icons and the flag depend on the branch.
    /// </summary>
    private void SoundClicked()
    {
        if(soundOn == true)
        {
            SoundImaOff.SetActive(true);
            SoundImaOn.SetActive(false);
            AudioManager.instance.ChangeMusic(AudioManager.Music.key1);
            AudioManager.instance.LockAudio();
            soundOn = false;
        }
        else
        {
            SoundImaOff.SetActive(false);
            SoundImaOn.SetActive(true);
            AudioManager.instance.ChangeMusic(AudioManager.Music.key1);
            AudioManager.instance.LockAudio();
            soundOn = true;
        }

    }

    private void MusicClicked()
    {
        if (musicOn == true)
        {
            MusicImaOff.SetActive(true);
            MusicImaOn.SetActive(false);
            AudioManager.instance.ChangeMusic(AudioManager.Music.key1);
            AudioManager.instance.BgmPlay();
            musicOn = false;
        }
        else
        {
            MusicImaOff.SetActive(false);
            MusicImaOn.SetActive(true);
            AudioManager.instance.ChangeMusic(AudioManager.Music.key1);
            AudioManager.instance.BgmPlay();
            musicOn = true;
        }

    }

    private void NoAdsClicked()
    {
        
    }

    private void ShareCallback(IShareResult result)
    {
        // A cancelled share is logged as an error even when Error is empty; otherwise PostId is
        // logged if present, else a plain success line.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else if (!String.IsNullOrEmpty(result.PostId))
        {
            // Print post identifier of the shared content
            Debug.Log(result.PostId);
        } else
        {
            // Share succeeded without postID
            Debug.Log("ShareLink success!");
        }
    }


    private void FaceBookClicked()
    {
        FB.ShareLink(
       new System.Uri("https://developers.facebook.com/"), 
       callback: ShareCallback);

        // Points are added at once, before ShareCallback reports success or cancel.
        Score.instance.Add(1000, 0);

        FacebookShareIma.color = Color.gray;
        // Disabling the Button component, not the GameObject, stops further clicks while the
        // grayed image stays visible.
        FaceBookShareBtn.enabled = false;
    }

    private void TwitterClicked()
    {
        // OpenURL returns no result, so the points below follow whether or not anything was
        // shared.
        Application.OpenURL("https://www.twitter.com");

        Score.instance.Add(1000, 0);

        TwitterIma.color = Color.gray;
        TwitterShareBtn.enabled = false;
    }

    private void InstagramClicked()
    {
        Application.OpenURL("https://www.instagram.com");

        Score.instance.Add(1000, 0);

        InstagramIma.color = Color.gray;
        InstagramShareBtn.enabled = false;
    }
}
