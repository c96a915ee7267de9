/*
 * Walks one round through the sky events, reaching each threshold with PlayTo(n, true): the plane
 * at 11, the light halo dimming near 21, and rain with lightning at 31, gone by 45. It then checks
 * the rocket at 51 and the UFO at 71, each moving in its own direction.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The sky changes with the level.</summary>
public class SkyTests : Round
{
    static float X(Transform t) => t.position.x;
    static float Y(Transform t) => t.position.y;

    [Fact]
    public void PlaneRainLightningRocketAndUfoComeAtTheirLevels()
    {
        PlayTo(11, true);
        Transform plane = AirPlane.instance.transform;
        Assert.True(AirPlane.instance.isOn);
        float x = X(plane);
        Wait(30);
        // The plane moves left and must stay within one unit of rightBorder.
        Assert.True(X(plane) < x);
        Assert.True(X(plane) < Items.instance.rightBorder + 1);

        PlayTo(21, true);
        WaitUntil(() => AirPlane.instance.level == 20 && AirPlane.instance.isOn);
        Wait(60);
        Assert.True(LightHaloAlpha() < 1);

        PlayTo(31, true);
        Engine.TakePrinted();
        WaitUntil(() => Engine.All<RainDrop>().Any() && Flash.instance.isOn, 300);
        Assert.Contains("[audio] weatherSource Lighting", Engine.TakePrinted());
        Transform bolt = Engine.All<Lighting>().Single().transform;
        WaitUntil(() => X(bolt) < 100, 300);
        Assert.InRange(X(bolt), Items.instance.leftBorder, Items.instance.rightBorder);

        PlayTo(45, true);
        WaitUntil(() => !Engine.All<RainDrop>().Any(), 600);
        // Once no raindrop is left, the bolt is parked at x 10000.
        Assert.Equal(10000, X(bolt));

        PlayTo(51, true);
        Transform rocket = Rocket.instance.transform;
        Assert.True(Rocket.instance.isOn);
        float y = Y(rocket);
        Wait(30);
        Assert.True(Y(rocket) > y);

        PlayTo(71, true);
        Transform ufo = UFO.instance.transform;
        Assert.True(UFO.instance.isOn);
        x = X(ufo);
        Wait(30);
        Assert.True(X(ufo) > x);
    }

    static float LightHaloAlpha() => Engine.All<LightHalo>().Single().halo.color.a;
}
