using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a fresh scene with its own PlayerPrefs file, as a new user would.</summary>
public abstract class Play : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected Play() => Reload();

    /// <summary>Starts the player again on the same PlayerPrefs file, as a second run does.</summary>
    protected void Reload()
    {
        UnityEngine.Random.InitState(7);
        Scene.Load(prefs);
        Engine.Frame();
    }

    public void Dispose() => File.Delete(prefs);

    protected static void Click(string name) => Program.Tap(Program.Find(name).transform.position);
    protected static void Wait(int frames) => Program.Frames(frames);

    protected static void WaitUntil(Func<bool> done, int frames = 1200)
    {
        for (int i = 0; i < frames && !done(); i++) Engine.Frame();
        Assert.True(done(), "not reached in " + frames + " frames");
    }

    protected static void SetMoney(int money)
    {
        Score.instance.Money = money;
        PlayerPrefs.SetInt("Money", money);
    }

    protected static int Houses => Create.instance.housePool.Count;
    protected static int Level => Score.instance.Level;
    protected static int Money => Score.instance.Money;
    protected static Transform Top => Create.instance.housePool[Create.instance.housePool.Count - 1];
}

public abstract class Round : Play
{
    /// <summary>
    /// Starts a round and drops until the level is reached, as a player would; unless combo is
    /// set, it lets a pass go by between drops, so that the combo bar empties.
    /// </summary>
    protected static void PlayTo(int level, bool combo = false)
    {
        if (UI.instance.Hint2.anchoredPosition.x == 0)
        {
            Click("CanCreateHouse");
            Wait(1);
        }
        while (true)
        {
            WaitUntil(() => Houses == 0 || !Top.GetComponent<Unit>().isActive && Create.instance.canTouch);
            Wait(10);
            if (Level >= level) return;
            if (!combo) WaitUntil(() => Score.instance.comboNum == 0);
            Assert.True(Program.Drop());
        }
    }

    /// <summary>Drops a house far from a stack of three, so that it falls out of view.</summary>
    protected static void Lose()
    {
        PlayTo(3);
        Wait(60);
        WaitUntil(() => Create.instance.isCreate && Mathf.Abs(CraneMove.instance.crane.anchoredPosition.x) is > 200 and < 300);
        Program.Tap(new Vector2(360, 640));
        WaitUntil(() => UI.instance.WastedMenu.activeSelf);
    }
}
