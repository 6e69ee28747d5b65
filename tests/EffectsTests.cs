/*
 * Stages level 1 through Play and checks the game's visual effects by the state they leave:
 * particle children, rigidbody forces, time scale, transforms, render queues, the GUI drawn list
 * and UI colours. Each test drives time with Wait or Engine.Frame and collisions with Hit or
 * Engine.Collide, then asserts after set waits, so each expected window depends on those times
 * (the slow motion, for one, must hold at 1.9 seconds after the hit and be over by 2.1).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests : Play
{
    /// <summary>
    /// Looks at direct children only, so a particle parented any deeper is not counted.
    /// </summary>
    static bool HasParticle(GameObject g) => Enumerable.Range(0, g.transform.childCount).Any(i => g.transform.GetChild(i).name == "HitParticle(Clone)");

    [Fact]
    public void ABulletSmashesTheBottleOnceAndRingsGetTheirParticle()
    {
        Stage(1);
        var bottle = Go("Bottle");
        var explode = bottle.GetComponent<BottleExplode>();
        var spin = Go("Spinner").GetComponent<Translate>();
        Hit("Bottle");
        Assert.False(On("Bullet"));
        Assert.True(HasParticle(bottle));
        Assert.Null(bottle.transform.parent);
        Assert.Equal(75f, spin.RotationSpeedZ);
        Assert.All(explode.mObjectBodies, p => Assert.Equal("smashed", p.tag));
        Assert.All(explode.mObjectBodies.Select(p => p.GetComponent<Rigidbody>()), r =>
        {
            Assert.False(r.isKinematic);
            Assert.InRange(r.addedForce.y, 400, 500);
            Assert.InRange(System.Math.Abs(r.addedTorque.x), 100, 300);
        });
        Assert.Contains("[sound] Smash", Said());
        // Time scale is expected at 0.25 at 1.9 s after the hit and back at 1 by 2.1 s.
        Wait(1.9f);
        Assert.Equal(0.25f, Time.timeScale);
        Wait(0.2f);
        Assert.Equal(1f, Time.timeScale);
        // A second explode on the same bottle must leave the spinner speed at 75.
        explode.explode();
        Assert.Equal(75f, spin.RotationSpeedZ);
        Wait(7);
        Assert.True(bottle == null);

        Hit("Ring5");
        Assert.True(HasParticle(Go("Ring5")));
        Assert.Contains("[sound] Hit", Said());
        // Resets the time scale before the hand-made bullet, which has only a tag and a bare
        // Collider; the test expects it to leave no particle on Ring6.
        Time.timeScale = 1;
        var bullet = new GameObject("Bullet") { tag = "Bullet" };
        bullet.AddComponent<Collider>();
        Engine.Collide(Go("Ring6"), bullet);
        Assert.False(HasParticle(Go("Ring6")));
    }

    [Fact]
    public void SmashUsesTheGentlerExplosion()
    {
        Stage(1);
        var bottle = Go("Bottle");
        bottle.GetComponent<BulletHitParticle2>().smash();
        // The pieces of this bottle get 200 to 300 of upward force here, against 400 to 500 after
        // a bullet hit.
        Assert.All(bottle.GetComponent<BottleExplode>().mObjectBodies, p => Assert.InRange(p.GetComponent<Rigidbody>().addedForce.y, 200, 300));
    }

    [Fact]
    public void SpinnerSpinsAndSwaysAndTheCameraFollowsTheBottle()
    {
        Stage(1);
        var spinner = Go("Spinner").transform;
        var spin = spinner.GetComponent<Translate>();
        Assert.Contains(spin.direction, new[] { -1, 1 });
        var camera = Go("FollowCamera").transform;
        Assert.Null(camera.parent);
        Wait(1);
        // After one second the spinner's z angle is expected near 45 degrees in its direction: 40
        // to 50 for +1, and 310 to 320 for −1, which is −50 to −40 wrapped into [0, 360).
        Assert.InRange(spinner.localEulerAngles.z, spin.direction > 0 ? 40 : 310, spin.direction > 0 ? 50 : 320);
        Assert.True(spinner.localPosition.z > 0);
        var target = camera.GetComponent<SmoothFollowCS>().target.position;
        float dx = camera.position.x - target.x, dz = camera.position.z - target.z;
        // Horizontal distance from camera to target, expected within 0.1 of 10.
        Assert.InRange((float)System.Math.Sqrt(dx * dx + dz * dz), 9.9f, 10.1f);
        Wait(8);
        Assert.InRange(camera.position.y, camera.GetComponent<SmoothFollowCS>().target.position.y + 3, camera.GetComponent<SmoothFollowCS>().target.position.y + 7);
        Assert.False(spinner.GetComponent<ToAndFro>().moveForward);
        PlayerPrefs.SetInt("Stop_spinner", 1);
        Engine.Frame();
        Assert.False(spin.enabled);
        Object.Destroy(Go("Bottle"));
        Wait(0.2f);
        Assert.False(On("FollowCamera"));
    }

    [Fact]
    public void EffectsQueueFadeShowColourControlsAndCollisions()
    {
        Stage(1);
        Assert.Equal(2001, Go("Decal").GetComponent<Renderer>().sharedMaterial.renderQueue);
        var projector = Go("Shadow").GetComponent<Projector>();
        Assert.Equal(2000, projector.material.renderQueue);
        Wait(0.12f);
        Assert.Equal(2001, projector.material.renderQueue);
        Wait(1);
        // Single requires exactly one texture in drawn at this point; its alpha is expected
        // between 0.3 and 0.4.
        Assert.InRange(GUI.drawn.Single().color.a, 0.3f, 0.4f);
        var fader = Go("Fader");
        // Turning the fader off and on is expected to start it again at full alpha after one
        // frame.
        fader.SetActive(false);
        fader.SetActive(true);
        Engine.Frame();
        Assert.InRange(GUI.drawn.Single().color.a, 0.99f, 1f);

        var player = Go("Player");
        Assert.False(player.GetComponent<FPSInputController>().enabled);
        Assert.True(player.GetComponent<FPSInputControllerMobile>().enabled);
        var spark = Go("Spark");
        spark.SetActive(false);
        spark.SetActive(true);
        Assert.Equal(2, Go("Effect").GetComponent<EffectSettings>().collisions);

        gm.levelCompleteObjects.SetActive(true);
        Wait(0.4f);
        Assert.False(On("Stars"));
        Wait(0.2f);
        Assert.True(On("Stars"));
        Hit("Ring7");
        var label = Go("FloatingText(Clone)").GetComponent<Text>();
        Assert.Contains(label.color, One<FloatingTextController>().floatingTextPrefab.GetComponent<FloatingText>().allColors);
    }
}
