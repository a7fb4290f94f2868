/*
 * Builds bare Screen components and steps simulated time to check how they slide, scale and fade
 * in and out. It also checks the depth each screen takes in the stack toward the camera, the order
 * of close callbacks, and the blocker screen shown while an ad pause lasts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ChartboostSDK;
using MelriRia;
using UnityEngine;
using Xunit;
using static Prefabs;
using Screen = MelriRia.Screen;

public class ScreenTests : GameTest
{
    /// <summary>
    /// The set action runs while the object is inactive, so every field is in place before the
    /// Screen starts.
    /// </summary>
    private static Screen MakeScreen(string name, Action<Screen> set = null)
    {
        GameObject go = Make(name, null, false);
        Screen screen = go.AddComponent<Screen>();
        if (set != null) set(screen);
        go.SetActive(true);
        return screen;
    }

    [Fact]
    public void ScreensSlideScaleAndFadeIn()
    {
        bool slidIn = false;
        Screen slide = MakeScreen("slide", s =>
        {
            s.slidesIn = true;
            s.slideInMovement = new Vector3(0, 100, 0);
            s.fadeLayer = Add<SpriteRenderer>("fade", s.gameObject);
            s.fadeAmount = 0.6f;
            s.onFinishSlideIn += () => slidIn = true;
        });
        Screen scale = MakeScreen("scale", s => { s.scalesIn = true; s.transform.localScale = new Vector3(2, 2, 2); });
        Screen panel = MakeScreen("panel", s =>
        {
            s.scalesIn = true;
            s.objectToAnimate = Make("inner", s.gameObject);
            s.objectToAnimate.transform.localScale = new Vector3(3, 3, 3);
        });

        // After the first frame the sliding screen starts one movement below its place (y -100)
        // with its fade at 0. The scaling screen starts at 0.2 on x and 0 on z.
        Host.Step();
        Assert.Equal(-100, slide.transform.position.y);
        Assert.Equal(0.2f, scale.transform.localScale.x);
        Assert.Equal(0, scale.transform.localScale.z);
        Assert.Equal(0, slide.fadeLayer.color.a);

        // A quarter second in, the slide is part way and its finish event has not fired.
        Host.Play(0.25f);
        Assert.InRange(slide.transform.position.y, -90, -1);
        Assert.False(slidIn);

        // At half a second the slide sits at z -20, its stack depth, and has fired its event. Each
        // scaled object is back at the scale it was given, the panel's own scale stays 1, and the
        // fade reaches fadeAmount.
        Host.Play(0.25f);
        Assert.Equal(new Vector3(0, 0, -20), slide.transform.position);
        Assert.True(slidIn);
        Assert.Equal(new Vector3(2, 2, 2), scale.transform.localScale);
        Assert.Equal(new Vector3(3, 3, 3), panel.objectToAnimate.transform.localScale);
        Assert.Equal(new Vector3(1, 1, 1), panel.transform.localScale);
        Assert.Equal(0.6f, slide.fadeLayer.color.a, 3);
    }

    [Fact]
    public void ScreensStackTowardsTheCameraUpToTheTopScreen()
    {
        // Standard error is captured so the stack-overflow message can be looked for, then
        // restored in finally.
        StringWriter errors = new StringWriter();
        TextWriter stderr = Console.Error;
        Console.SetError(errors);
        try
        {
            List<Screen> screens = new List<Screen> { MakeScreen("first"), MakeScreen("second"), MakeScreen("top", s => s.isTopScreen = true) };
            for (int i = 0; i < 16; i++) screens.Add(MakeScreen("more" + i));
            // Depths start at -20 and move 10 closer per screen, while the top screen always takes
            // -190 and does not use a step. So screens[3] gets -40 and screens[18] gets -40 - 150
            // = -190.
            Host.Step();
            Assert.Equal(-20, screens[0].transform.position.z);
            Assert.Equal(-30, screens[1].transform.position.z);
            Assert.Equal(-190, screens[2].transform.position.z);
            Assert.Equal(-40, screens[3].transform.position.z);
            Assert.Equal(-190, screens[18].transform.position.z);
            Assert.DoesNotContain("too many screens", errors.ToString());
            // The twentieth screen would go past -190; it is held at -190 and "too many screens"
            // is logged.
            screens.Add(MakeScreen("one too many"));
            Host.Step();
            Assert.Equal(-190, screens[19].transform.position.z);
            Assert.Contains("too many screens", errors.ToString());
        }
        finally
        {
            Console.SetError(stderr);
        }
    }

    [Fact]
    public void CloseCallsBackThenDropsAndDestroysTheScreenOnce()
    {
        List<string> calls = new List<string>();
        Screen screen = MakeScreen("plain");
        Host.Step();
        screen.onClose += s => calls.Add("onClose");
        // Close runs the callback before onClose, the second Close is ignored, and the object
        // lives until the next frame.
        screen.Close(() => calls.Add("callback"));
        screen.Close(() => calls.Add("callback"));
        Assert.Equal(new[] { "callback", "onClose" }, calls);
        Assert.False(screen == null);
        Host.Step();
        Assert.True(screen == null);

        // A closed screen frees its depth, so the next one is placed at -20 again.
        Screen next = MakeScreen("next");
        Host.Step();
        Assert.Equal(-20, next.transform.position.z);

        // Destroying a screen's object without Close also frees its depth.
        UnityEngine.Object.Destroy(next.gameObject);
        Host.Step();
        Screen last = MakeScreen("last");
        Host.Step();
        Assert.Equal(-20, last.transform.position.z);
    }

    [Fact]
    public void SlideOutMovesAndFadesBeforeClosing()
    {
        List<string> calls = new List<string>();
        Screen screen = MakeScreen("sliding", s =>
        {
            s.slidesOut = true;
            s.slideOutMovement = new Vector3(0, -50, 0);
            s.fadeLayer = Add<SpriteRenderer>("fade", s.gameObject);
            s.onFinishSlideOut += () => calls.Add("slidOut");
        });
        // A Close during the slide-out only waits: nothing is called until the movement ends, and
        // the second Close adds nothing. Then the callback, onClose and slidOut run in that order,
        // the fade ends at 0 and the screen is destroyed.
        Host.Play(1);
        screen.onClose += s => calls.Add("onClose");
        screen.Close(() => calls.Add("callback"));
        Host.Play(0.25f);
        screen.Close(() => calls.Add("callback"));
        Assert.Empty(calls);
        Assert.InRange(screen.transform.position.y, -49, -1);

        SpriteRenderer fade = screen.fadeLayer;
        Host.Play(0.25f);
        Assert.Equal(new[] { "callback", "onClose", "slidOut" }, calls);
        Assert.Equal(-50, screen.transform.position.y);
        Assert.Equal(0, fade.color.a);
        Assert.True(screen == null);
    }

    [Fact]
    public void AnAdPauseBlocksInputOnceUntilItEnds()
    {
        // Creating the manager subscribes it to ad pauses. Two pause signals build a single
        // blocker at -20, and ending the pause removes it.
        ScreenManager.sharedManager();

        Chartboost.SimulatePause(true);
        Host.Step();
        Chartboost.SimulatePause(true);
        Host.Step();
        Screen blocker = UnityEngine.Object.FindObjectOfType<Screen>();
        Assert.Single(Prefabs.made);
        Assert.Equal(-20, blocker.transform.position.z);

        Chartboost.SimulatePause(false);
        Host.Step();
        Assert.True(blocker == null);
    }
}
