/*
 * Tests the sound and music toggles, share rewards, the Google Play panel and the ad banner,
 * mostly through the log lines the engine records. Printed() drains those lines, so each assertion
 * sees only what was logged since the previous call, and a leading Printed() discards setup
 * output.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Settings, share rewards, the Google Play panel and the banner.</summary>
public class ServiceTests : Round
{
    static List<string> Printed() => Engine.TakePrinted();
    static SettingMenu Settings => Engine.Find("SettingMenu script").GetComponent<SettingMenu>();

    [Fact]
    public void SoundAndMusicTurnOffAndOn()
    {
        Printed();
        Click("SoundBtn");
        Click("TwitterShareBtn");
        // The sound button plays its own click (key1) before turning sound off. The share click
        // that follows therefore logs only its url, with no sound.
        Assert.Equal(new[] { "[audio] btnSource key1", "[url] https://www.twitter.com" }, Printed());
        Assert.True(Settings.SoundImaOff.activeSelf);
        Assert.False(Settings.SoundImaOn.activeSelf);
        Click("SoundBtn");
        Click("InstagramShareBtn");
        // With sound back on, the share reward plays the money sound.
        Assert.Contains("[audio] moneySource money1", Printed());
        Assert.True(Settings.SoundImaOn.activeSelf);

        AudioSource music = AudioManager.instance.bgmSource;
        Assert.True(music.isPlaying);
        Click("MusicBtn");
        Assert.Contains("[audio] bgmSource pause", Printed());
        Assert.False(music.isPlaying);
        Assert.True(Settings.MusicImaOff.activeSelf);
        Click("MusicBtn");
        Assert.Contains("[audio] bgmSource Bgm", Printed());
        Assert.True(music.isPlaying && Settings.MusicImaOn.activeSelf);
    }

    [Fact]
    public void EachShareButtonPaysAThousandOnce()
    {
        Printed();
        string[] shares = { "FaceBookShareBtn", "TwitterShareBtn", "InstagramShareBtn" };
        string[] said = { "[facebook] share https://developers.facebook.com/", "[url] https://www.twitter.com", "[url] https://www.instagram.com" };
        for (int i = 0; i < 3; i++)
        {
            Click(shares[i]);
            Assert.StartsWith(said[i], Printed()[0]);
            // Rewards add up to 1000, 2000 and then 3000. A second click on the same button, now
            // disabled and grey, changes nothing and logs nothing.
            Assert.Equal(1000 * (i + 1), Money);
            Button button = Program.Find(shares[i]);
            Assert.False(button.enabled);
            Assert.Equal(Color.gray, button.GetComponent<Image>().color);
            Click(shares[i]);
            Assert.Equal(1000 * (i + 1), Money);
            Assert.Empty(Printed());
        }
    }

    [Fact]
    public void TheGooglePlayPanelPaysForTheUploadAndTheGiftOnceAndPostsTheLevel()
    {
        Lose();
        WaitUntil(() => UI.instance.countingMenu.anchoredPosition == Vector2.zero, 700);
        int money = Money;
        Printed();
        Click("UploadScoreBtn");
        Assert.StartsWith("[facebook] share", Printed()[0]);
        Click("UploadScoreBtn");
        // After two upload clicks the coins are up by exactly 500, so the upload pays once.
        Assert.Equal(money + 500, Money);

        Click("LeaderBoardBtn");
        Assert.Equal(new[] { "[googleplay] posted 3 to YOUR_LEADERBOARD_ID", "[googleplay] board YOUR_LEADERBOARD_ID: best 3" }, Printed());

        Click("GiftBtn");
        Click("GiftBtn");
        Assert.Contains("[ads] rewarded video shown", Printed());
        // Two gift clicks after the rewarded video leave the total 1000 above the upload's, so the
        // gift also pays once.
        Assert.Equal(money + 1000, Money);
    }

    [Fact]
    public void TheBannerLoadsBelowTheScreenAndMovesToTheBottomAndBack()
    {
        // The banner loads at y 1380 during setup. Showing it moves it to the bottom, and closing
        // it returns it to 1380.
        Assert.Contains("[ad] banner at y 1380", Printed());
        FBAds.instance.ShowFBBanner();
        Assert.Equal(new[] { "[ad] banner at BOTTOM" }, Printed());
        FBAds.instance.CloseFBBanner();
        Assert.Equal(new[] { "[ad] banner at y 1380" }, Printed());
    }
}
