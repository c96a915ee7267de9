/*
 * Checks how a round ends and how a new one starts. After Lose(), the facts follow the countdown
 * from 8 to the bomb, the flash and the results menu sliding in; they also check the respawn
 * button's coin threshold, a fallen house leaving housePool, and restarting from either menu. All
 * of them drive the game through the shared Round helpers and read its state through the static
 * instance fields. AssertAfreshRound holds the values every new round must show, then creates and
 * drops houses to prove that play resumes.
 */
using UnityEngine;
using Xunit;

/// <summary>Game over and play again.</summary>
public class EndTests : Round
{
    [Fact]
    public void AHouseOutOfViewCountsDownFromEightThenTheBombEndsTheRound()
    {
        Lose();
        Assert.True(UI.instance.fire.activeSelf);
        Assert.False(CraneMove.instance.isOn);
        Assert.False(UI.instance.MRespawnBtn.enabled);
        Assert.Equal("8", BoomAnima.instance.counting.text);
        // The label must drop by one after each 60-step wait: 8 at the loss, 7 after 60 steps, 1
        // after 420. The bomb must then appear within 70 more steps.
        for (int shown = 7; shown >= 1; shown--)
        {
            Wait(60);
            Assert.Equal(shown.ToString(), BoomAnima.instance.counting.text);
        }
        WaitUntil(() => BoomAnima.instance.bomb.activeSelf, 70);
        Assert.False(UI.instance.WastedMenu.activeSelf);
        Assert.True(Flash.instance.isOn);
        Assert.Equal(new Vector2(10000, 10000), UI.instance.Items.anchoredPosition);
        Assert.Equal(new Vector2(10000, 10000), UI.instance.Level.anchoredPosition);
        // The results menu must still be off zero 85 steps after the bomb and on zero 10 steps
        // later, which pins its arrival to that window.
        Wait(85);
        Assert.NotEqual(Vector2.zero, UI.instance.countingMenu.anchoredPosition);
        Wait(10);
        Assert.Equal(Vector2.zero, UI.instance.countingMenu.anchoredPosition);
        Assert.Equal(PlayerPrefs.GetInt("Level").ToString(), Score.instance.countingMenuBestScore.text);
    }

    [Fact]
    public void TheRespawnButtonIsEnabledFromAThousandCoins()
    {
        SetMoney(1000);
        Lose();
        Assert.True(UI.instance.MRespawnBtn.enabled);
        Assert.Equal(Color.white, UI.instance.MRespawnImage.color);
    }

    [Fact]
    public void WhenTheHouseUnderTheTopFallsOutOfViewThatHouseLeavesThePool()
    {
        PlayTo(3);
        Transform newest = Top, fallen = Create.instance.housePool[1];
        // Moving the house one unit below downBorder is what puts it out of view. The wasted menu
        // must follow within 2 steps, while the newest house stays Top.
        fallen.position = new Vector3(fallen.position.x, Items.instance.downBorder - 1, 0);
        WaitUntil(() => UI.instance.WastedMenu.activeSelf, 2);
        Assert.Same(newest, Top);
        Assert.DoesNotContain(fallen, Create.instance.housePool);
    }

    static void AssertAfreshRound()
    {
        Assert.Equal(0, Houses);
        Assert.Equal(0, Level);
        Assert.Equal(0, Score.instance.comboNum);
        Assert.Empty(Items.instance.fixedPool);
        Assert.False(Items.instance.aimTransform.gameObject.activeSelf);
        Assert.Equal(10, AirPlane.instance.level);
        Assert.Equal(70, UFO.instance.level);
        Assert.Equal(Vector2.zero, UI.instance.Hint2.anchoredPosition);
        Assert.True(CraneMove.instance.isOn);
        Assert.Equal(1, CraneMove.instance.moveType);
        Click("CanCreateHouse");
        Assert.Equal(1, Houses);
        Program.Drop();
        WaitUntil(() => Level >= 1);
    }

    [Fact]
    public void RestartFromTheGameOverMenuClearsTheRound()
    {
        SetMoney(1000);
        PlayTo(2);
        Click("fixedBtn");
        Click("aimBtn");
        Lose();
        Click("restrart");
        Wait(1);
        Assert.False(UI.instance.WastedMenu.activeSelf);
        AssertAfreshRound();
        // Six hundred steps outlast the lost round's countdown of about 490 steps, so a bomb
        // showing now would mean that timer survived the restart.
        Wait(600);
        Assert.False(BoomAnima.instance.bomb.activeSelf);
    }

    [Fact]
    public void RestartFromTheResultsMenuClearsTheRound()
    {
        Lose();
        WaitUntil(() => UI.instance.countingMenu.anchoredPosition == Vector2.zero, 700);
        Click("restrart");
        Wait(1);
        AssertAfreshRound();
        Assert.NotEqual(Vector2.zero, UI.instance.countingMenu.anchoredPosition);
    }
}
