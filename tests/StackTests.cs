/*
 * Covers the first moments of play on the Play fixture, which begins at the start screen. The
 * facts test the start button, the crane's sweep and hooks, stacking, coins, the camera and saving
 * across a reload. They also test taps that must drop nothing. Houses grows with every drop, while
 * Level grows only when a house lands on the stack.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starting a round, the crane, dropping and stacking.</summary>
public class StackTests : Play
{
    [Fact]
    public void StartButtonHidesTheStartScreenAndDropsTheFirstHouse()
    {
        // A tap before the start button is clicked creates no house.
        Program.Tap(new Vector2(360, 640));
        Assert.Equal(0, Houses);

        Click("CanCreateHouse");
        Assert.Equal(new Vector2(10000, 10000), UI.instance.Hint2.anchoredPosition);
        Assert.Equal(new Vector2(10000, 10000), UI.instance.ShareFackBook.anchoredPosition);
        Assert.Equal(new Vector2(-270, 90), UI.instance.Items.anchoredPosition);
        Assert.Equal(new Vector2(175, -40), UI.instance.ComboBar.anchoredPosition);
        Assert.True(CraneMove.instance.isLeft);
        Assert.Equal(1, Houses);

        WaitUntil(() => Level == 1);
        Assert.Equal(3, Engine.All<MoneyAnimation>().Count());
        // Level 1 sends three coin animations, and Money reaches 6 once they finish, so each
        // landing is worth 6 coins here.
        WaitUntil(() => Money == 6);
        Assert.Empty(Engine.All<MoneyAnimation>());
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(Scene.MainHouse.position.y + 2.7f, Top.position.y, 2);
    }

    [Fact]
    public void CraneSweepsBetweenTheEdgesAndADropOpensTheHooks()
    {
        Click("CanCreateHouse");
        // The hooks start at 325 and 35 degrees. After the first drop has gone, the left hook
        // reads 359.
        Assert.Equal(325, CraneMove.instance.LeftHook.localEulerAngles.z, 1);
        Assert.Equal(35, CraneMove.instance.RightHook.localEulerAngles.z, 1);
        List<float> xs = new List<float>();
        int turns = 0;
        for (int i = 0; i < 300; i++)
        {
            bool left = CraneMove.instance.isLeft;
            Engine.Frame();
            xs.Add(CraneMove.instance.crane.anchoredPosition.x);
            // A turn is counted whenever isLeft flips between frames. Over 300 frames there must
            // be four turns, with x reaching about ±400 at each edge.
            if (left != CraneMove.instance.isLeft) turns++;
        }
        Assert.InRange(xs.Min(), -412, -388);
        Assert.InRange(xs.Max(), 388, 412);
        Assert.Equal(4, turns);
        Assert.Equal(359, CraneMove.instance.LeftHook.localEulerAngles.z, 1);
    }

    [Fact]
    public void DropsStackUpLevelsCoinsAndTheCameraAndASecondRunKeepsThem()
    {
        Click("CanCreateHouse");
        Wait(120);
        for (int i = 0; i < 5; i++)
        {
            Assert.True(Program.Drop());
            Wait(120);
        }
        Assert.Equal(6, Level);
        Assert.Equal(6, Houses);
        Assert.Equal(36, Money);
        // Six landings at 6 coins give 36, and the camera sits 1.5 units above the top house.
        Assert.Equal(Top.position.y + 1.5f, Camera.main.transform.position.y, 1);

        Click("aimBtn");
        Wait(5);
        Assert.Equal(6, Houses);
        // With 36 coins the 200-coin aim fails and opens the money menu, and the click creates no
        // house.
        Assert.True(UI.instance.MoneyMenu.activeSelf);

        Reload();
        Assert.Equal(36, Money);
        Assert.Equal(6, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void AHouseThatMissesTheStackAddsNoLevel()
    {
        Click("CanCreateHouse");
        // Waiting until the crane is past x -250 puts the drop far from the stack, so the house
        // misses and ends below MainHouse.
        WaitUntil(() => Level == 1 && CraneMove.instance.crane.anchoredPosition.x < -250 && Create.instance.isCreate);
        Program.Tap(new Vector2(360, 640));
        Assert.Equal(2, Houses);
        WaitUntil(() => !Top.GetComponent<Unit>().isActive);
        Wait(60);
        Assert.Equal(1, Level);
        Assert.True(Top.position.y < Scene.MainHouse.position.y);
    }

    [Fact]
    public void ATapOverAButtonDropsNothing()
    {
        Click("CanCreateHouse");
        WaitUntil(() => Level == 1 && Create.instance.isCreate);
        Click("Pause");
        Assert.Equal(1, Houses);
        Program.Tap(new Vector2(360, 640));
        // The click on Pause must not count as a drop, while the next plain tap still creates a
        // house.
        Assert.Equal(2, Houses);
    }

    [Fact]
    public void NoDropBeforeTheLastHouseHasSettled()
    {
        Click("CanCreateHouse");
        WaitUntil(() => Create.instance.isCreate);
        // While the top house is still active, a tap is ignored.
        Assert.True(Top.GetComponent<Unit>().isActive);
        Program.Tap(new Vector2(360, 640));
        Assert.Equal(1, Houses);
    }
}
