/*
 * Tests the theme carousel. Arrows and swipes move Theme.num by one, and the fade to the new theme
 * takes about 80 steps; colliders, sprites and the lock or start images switch over during it.
 * Other facts cover the leaves and snow of particular themes and unlocking at theme × 1000 coins,
 * with the unlock kept in PlayerPrefs. They also cover the help panel and the perks of themes 2
 * and 3.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Themes and unlocking them.</summary>
public class ThemeTests : Round
{
    static ThemeManage Theme => ThemeManage.instance;

    [Fact]
    public void ArrowsAndSwipesStepThroughTheThemesWithAFade()
    {
        Click("RightArrowBtn");
        Click("RightArrowBtn");
        // The second click comes while isChange is still false, so num steps only once, to 2.
        Assert.Equal(2, Theme.num);
        Wait(40);
        Assert.False(Theme.isChange);
        Assert.False(Theme.Theme2[3].GetComponent<BoxCollider2D>().enabled);
        Wait(40);
        Assert.True(Theme.isChange);
        Assert.True(Theme.Theme2[3].GetComponent<BoxCollider2D>().enabled);
        Assert.False(Theme.Theme1[3].GetComponent<BoxCollider2D>().enabled);
        Assert.True(Theme.Theme1[0].color.a <= 0);
        Assert.Equal("house1", Theme.HouseImage.sprite.name);
        Assert.Same(Theme.imaOn, Theme.Themeimas[1].sprite);
        Assert.Same(Theme.imaOff, Theme.Themeimas[0].sprite);
        Assert.True(Theme.lockImage.gameObject.activeSelf && Theme.money2.gameObject.activeSelf && Theme.money1.gameObject.activeSelf);
        Assert.False(Theme.startImage.gameObject.activeSelf);

        Program.Swipe(-1);
        Wait(80);
        Program.Swipe(-1);
        Wait(80);
        // Two swipes take num to 4, and the right arrow leaves it there. moneyRespawn50 is shown
        // on that theme.
        Click("RightArrowBtn");
        Assert.Equal(4, Theme.num);
        Assert.True(Theme.moneyRespawn50.gameObject.activeSelf);
        Program.Swipe(1);
        Assert.Equal(3, Theme.num);
        Wait(80);
        Click("LeftArrowBtn");
        Wait(80);
        Click("LeftArrowBtn");
        Wait(80);
        // The third left click leaves num at 1, where startImage shows instead of the lock.
        Click("LeftArrowBtn");
        Assert.Equal(1, Theme.num);
        Assert.True(Theme.startImage.gameObject.activeSelf);
    }

    [Fact]
    public void LeavesAndSnowFallInTheirThemesAndGoWhenTheThemeChanges()
    {
        Wait(150);
        Assert.Empty(Engine.All<LeafMove>());
        Click("RightArrowBtn");
        Wait(150);
        // No leaves fall on the first theme. On the next theme one leaf falls, it is removed a
        // step after the theme changes again, and the theme after that shows one snowflake.
        LeafMove leaf = Engine.All<LeafMove>().Single();
        float y = leaf.transform.position.y;
        Wait(30);
        Assert.True(leaf.transform.position.y < y);
        Click("RightArrowBtn");
        Wait(1);
        Assert.Empty(Engine.All<LeafMove>());
        Wait(80);
        Click("RightArrowBtn");
        Wait(150);
        Assert.Single(Engine.All<SnowflakeMove>());
    }

    [Fact]
    public void UnlockingChargesThePriceAndLastsAcrossRuns()
    {
        for (int theme = 2; theme <= 4; theme++)
        {
            Click("RightArrowBtn");
            Wait(80);
            // One coin short opens the money menu. Then theme × 1000 + 5 coins leaves exactly 5
            // after the unlock, for example 2005 − 2000 for theme 2.
            SetMoney(theme * 1000 - 1);
            Click("UnLockSkin");
            Assert.True(UI.instance.MoneyMenu.activeSelf);
            Click("CloseMoneyMenu");
            SetMoney(theme * 1000 + 5);
            Click("UnLockSkin");
            Assert.Equal(5, Money);
            Assert.Equal(5, PlayerPrefs.GetInt("Money"));
            Assert.True(Theme.startImage.gameObject.activeSelf);
            Assert.False(Theme.lockImage.gameObject.activeSelf);
        }
        // After Reload the unlock flags of themes 2 to 4 are still set.
        Reload();
        Assert.True(Theme.Unlock2 && Theme.Unlock3 && Theme.Unlock4);
    }

    [Fact]
    public void TheHelpButtonShowsTheShownThemesPerk()
    {
        Click("RightArrowBtn");
        Wait(80);
        Click("RightArrowBtn");
        Wait(80);
        Click("HelpSkin");
        Assert.Equal(Vector2.zero, Theme.helpTheme.anchoredPosition);
        Assert.True(Theme.info3.gameObject.activeSelf);
        Assert.False(Theme.info2.gameObject.activeSelf || Theme.info4.gameObject.activeSelf);
        Click("CloseHelp");
        Assert.False(Theme.info3.gameObject.activeSelf);
    }

    [Fact]
    public void ThemeTwosPurchaseMakesTheFirstItemFreeAndItsRoundUsesItsHouses()
    {
        SetMoney(2200);
        Click("RightArrowBtn");
        Wait(80);
        Click("UnLockSkin");
        PlayTo(1);
        Assert.StartsWith("House2_", Top.name);
        int money = Money;
        Click("aimBtn");
        // With theme 2 unlocked, its houses are the ones spawned, the first aim costs nothing and
        // the next costs the usual 200.
        Assert.Equal(money, Money);
        Assert.True(Items.instance.aimTransform.gameObject.activeSelf);
        Click("aimBtn");
        Assert.Equal(money - 200, Money);
    }

    [Fact]
    public void ThemeThreePaysFourACoin()
    {
        PlayerPrefs.SetInt("Unlock3", 1);
        Reload();
        Click("RightArrowBtn");
        Wait(80);
        Click("RightArrowBtn");
        Wait(80);
        PlayTo(1);
        WaitUntil(() => !Engine.All<MoneyAnimation>().Any());
        // Theme 3 is unlocked through PlayerPrefs and then selected. The first landing then pays
        // 12 coins, against 6 on the default theme in StackTests.
        Assert.Equal(12, Money);
    }
}
