/*
 * Exercises combo scoring, the height record and the phase title shown every thirty levels.
 * PlayTo(n, true) lands houses in a row, and each landing adds 0.2 to Score.comboNum. The drop
 * after four such landings launches five winged houses from comboPool, which line up on the top
 * house and bring Level to 10. The record fact climbs past the best height saved under
 * "PreBestPos", then reloads to show that the next run measures against that height.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Combo, record and phase title.</summary>
public class RoundTests : Round
{
    [Fact]
    public void ALandingOnEveryPassFillsTheComboAndFiveWingedHousesDropOntoTheTower()
    {
        PlayTo(1);
        for (int landings = 2; landings <= 4; landings++)
        {
            PlayTo(landings, true);
            // Two landings give 0.4 and four give 0.8. The combo label shows the landing count,
            // not the fraction.
            Assert.Equal(landings * 0.2f, Score.instance.comboNum, 3);
            Assert.Equal(landings.ToString(), ComboAnimation.instance.ComboNumTransform.GetComponent<UnityEngine.UI.Text>().text);
        }
        Assert.True(Program.Drop());
        WaitUntil(() => Create.instance.isComboMove);
        Transform[] winged = Create.instance.comboPool.ToArray();
        Assert.Equal(5, winged.Length);
        // Three of the five winged houses start left of x = -4. Glue is applied at the same
        // moment, so fixedPool holds 2 entries and the combo is emptied.
        Assert.Equal(3, winged.Count(h => h.position.x < -4));
        Assert.Equal(2, Items.instance.fixedPool.Count);
        Assert.Equal(0, Score.instance.comboNum);
        Assert.Contains("Fly", winged[0].Find("Left").GetComponent<Animator>().triggers);

        float topX = Create.instance.housePool[4].position.x;
        WaitUntil(() => Level == 10);
        Assert.Equal(10, Houses);
        // Each winged house must end on the x that the top house (index 4) had at launch, to three
        // places.
        Assert.All(winged, h => Assert.Equal(topX, h.position.x, 3));
        Assert.Equal(0, Score.instance.comboNum);
    }

    [Fact]
    public void APassWithNoDropEmptiesTheComboBar()
    {
        PlayTo(2, true);
        Assert.Equal(0.4f, Score.instance.comboNum, 3);
        // Without a drop, comboNum must drain to 0 within 200 steps, and one step later the bar's
        // fillAmount must read 0 too.
        WaitUntil(() => Score.instance.comboNum == 0, 200);
        Wait(1);
        Assert.Equal(0, Score.instance.comboIma.fillAmount);
    }

    [Fact]
    public void TheRecordFiresOnceAtThePreviousBestAndTheNextRunStartsFromTheSavedHeight()
    {
        int recordLevel = 0;
        Click("CanCreateHouse");
        while (Level < 8)
        {
            PlayTo(Level + 1);
            // Only the first level on which the ribbon is entered is recorded. At that moment the
            // record title and 20 Ribbon objects must exist.
            if (CreateRibbon.instance.IsEnter && recordLevel == 0)
            {
                recordLevel = Level;
                Assert.True(RecordTitle.instance.Title.gameObject.activeSelf);
                Assert.Equal(20, Engine.All<Ribbon>().Count());
            }
        }
        // The record is expected at level 5. By level 8 the title has gone, and PreBestPos equals
        // the top house's height.
        Assert.Equal(5, recordLevel);
        Assert.False(RecordTitle.instance.Title.gameObject.activeSelf);
        float best = PlayerPrefs.GetFloat("PreBestPos");
        Assert.Equal(Top.position.y, best, 2);

        Reload();
        Assert.Equal(best, Score.instance.preBestPos.position.y, 3);
        // After Reload the best-height marker sits at the saved height, so level 7 stays under it
        // and level 8 enters the ribbon again.
        PlayTo(7);
        Assert.False(CreateRibbon.instance.IsEnter);
        PlayTo(8);
        Assert.True(CreateRibbon.instance.IsEnter);
    }

    [Fact]
    public void EveryThirtyLevelsThePhaseTitlePulsesAndTheTowerIsGlued()
    {
        PlayTo(30);
        PhaseTitle phase = PhaseTitle.instance;
        Assert.True(phase.Title.gameObject.activeSelf);
        Assert.Same(phase.phaseFont, phase.LevelText.font);
        WaitUntil(() => Items.instance.fixedPool.Count == 2);
        Assert.All(Create.instance.housePool, h => Assert.Equal(RigidbodyConstraints2D.FreezeAll, h.GetComponent<Rigidbody2D>().constraints));
        float smallest = 1, largest = 0;
        // Sampling up to 60 frames while still on level 30 captures the title's pulse: its scale
        // must dip to about 0.9 and return to about 1.
        for (int i = 0; i < 60 && Level == 30; i++)
        {
            Engine.Frame();
            smallest = System.Math.Min(smallest, phase.Title.localScale.x);
            largest = System.Math.Max(largest, phase.Title.localScale.x);
        }
        Assert.InRange(smallest, 0.88f, 0.92f);
        Assert.InRange(largest, 0.98f, 1.01f);

        PlayTo(31);
        Wait(2);
        Assert.False(phase.Title.gameObject.activeSelf);
        Assert.Same(phase.font, phase.LevelText.font);
        // Past level 31 the plain font is back, and the next phase level is 60.
        Assert.Equal(60, phase.level);
    }
}
