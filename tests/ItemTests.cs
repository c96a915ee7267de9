/*
 * Covers the four shop items: the aim guide at 200 coins, the line-up at 400, glue at 600 and the
 * slow crane at 900. It also covers buying without enough coins and the block overlays. Bought
 * clicks a button, then checks that both Money and the saved PlayerPrefs "Money" fell by exactly
 * the price. A price of 0 therefore doubles as proof that a click charged nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The four items, their prices and their overlays.</summary>
public class ItemTests : Round
{
    static void Bought(string button, int price)
    {
        int before = Money;
        Click(button);
        Assert.Equal(before - price, Money);
        Assert.Equal(Money, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void TheAimGuideFollowsTheTopHouseForEightSeconds()
    {
        PlayTo(2);
        SetMoney(1000);
        Bought("aimBtn", 200);
        Transform guide = Items.instance.aimTransform;
        Assert.True(guide.gameObject.activeSelf);
        Wait(240);
        // The guide is on screen, so its x is compared with the top house's world position
        // projected through the main camera, to whole units. Its y stays at the HousePos height.
        Assert.Equal(Camera.main.WorldToScreenPoint(Top.position).x, guide.position.x, 0);
        Assert.Equal(Create.instance.HousePos.position.y, guide.position.y, 0);
        // After 485 steps from purchase in all, the guide must be hidden.
        Wait(245);
        Assert.False(guide.gameObject.activeSelf);
    }

    [Fact]
    public void TheLineUpLiftsEachLooseHouseToTheMiddleAndLetsThemFallBack()
    {
        PlayTo(3);
        SetMoney(1000);
        float[] heights = Create.instance.housePool.Select(h => h.position.y).ToArray();
        Bought("lineBtn", 400);
        Assert.Equal(Vector2.zero, Physics2D.gravity);
        Assert.All(Create.instance.housePool, h => Assert.Equal("Fly", h.tag));
        Wait(50);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(0, Create.instance.housePool[i].position.x, 1);
            // House i should be centred on x 0 and raised 0.5 units per index above its recorded
            // height, so with three houses the lifts are 0, 0.5 and 1.
            Assert.Equal(heights[i] + 0.5f * i, Create.instance.housePool[i].position.y, 1);
        }
        Wait(60);
        // Gravity must be back at -9.81, and each house must land back at its recorded height to
        // two places, with touch restored and Level still 3.
        Assert.Equal(-9.81f, Physics2D.gravity.y, 3);
        for (int i = 0; i < 3; i++) Assert.Equal(heights[i], Create.instance.housePool[i].position.y, 2);
        Assert.True(Create.instance.canTouch);
        Assert.Equal(3, Level);
    }

    [Fact]
    public void GlueFreezesTheTowerOnceALevel()
    {
        PlayTo(2);
        SetMoney(1500);
        Bought("fixedBtn", 600);
        Assert.Equal(2, Items.instance.fixedPool.Count);
        Assert.All(Create.instance.housePool, h => Assert.Equal(RigidbodyConstraints2D.FreezeAll, h.GetComponent<Rigidbody2D>().constraints));
        Wait(60);
        Assert.All(Items.instance.fixedPool, g => Assert.False(g.GetComponent<Fixed>().isMove));
        // A second glue within the same level is refused with nothing charged. After PlayTo(3) it
        // costs 600 again.
        Bought("fixedBtn", 0);
        PlayTo(3);
        Bought("fixedBtn", 600);
    }

    [Fact]
    public void TheSlowCraneHalvesTheSpeedUntilTenLevelsOn()
    {
        PlayTo(1);
        SetMoney(1000);
        Bought("slowBtn", 900);
        Assert.True(Items.instance.SlowTransform.gameObject.activeSelf);
        WaitUntil(() => Mathf.Abs(CraneMove.instance.crane.anchoredPosition.x) < 100);
        float from = CraneMove.instance.crane.anchoredPosition.x;
        Wait(30);
        // The crane is sampled near the middle, where |x| < 100, and must travel 140 to 160 units
        // in 30 steps at the slowed speed.
        Assert.InRange(Mathf.Abs(CraneMove.instance.crane.anchoredPosition.x - from), 140, 160);
        Wait(100);
        Assert.False(Items.instance.SlowTransform.gameObject.activeSelf);
        // Bought at level 1, the slowdown must still be on at level 11 and must be off two steps
        // after level 12.
        PlayTo(11);
        Assert.True(Items.instance.isSlow);
        PlayTo(12);
        Wait(2);
        Assert.False(Items.instance.isSlow);
    }

    [Fact]
    public void WithTooFewCoinsEachItemOpensTheMoneyScreen()
    {
        PlayTo(1);
        foreach (string item in new[] { "aimBtn", "lineBtn", "fixedBtn", "slowBtn" })
        {
            // Closing the money menu first means each assertion proves that this item's own click
            // opened it.
            UI.instance.MoneyMenu.SetActive(false);
            Bought(item, 0);
            Assert.True(UI.instance.MoneyMenu.activeSelf, item);
        }
        Assert.False(Items.instance.aimTransform.gameObject.activeSelf);
        Assert.Empty(Items.instance.fixedPool);
        Assert.False(Items.instance.isSlow);
    }

    [Fact]
    public void EachBlockOverlayHidesOnceTheCoinsCoverItsItem()
    {
        Wait(1);
        Assert.True(Items.instance.aimBlock.activeSelf && Items.instance.SlowBlock.activeSelf);
        // 450 coins covers the aim (200) and the line-up (400) but not glue (600) or slow (900),
        // so only the first two overlays hide.
        SetMoney(450);
        Wait(1);
        Assert.False(Items.instance.aimBlock.activeSelf);
        Assert.False(Items.instance.LineBlock.activeSelf);
        Assert.True(Items.instance.FixedBlock.activeSelf);
        Assert.True(Items.instance.SlowBlock.activeSelf);
    }
}
