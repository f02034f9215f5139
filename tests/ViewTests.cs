using UnityEngine;
using Xunit;

public class ViewTests : SceneTest
{
    /// <summary>
    /// Builds a moved touch at horizontal position x with delta (dx, dy). The pinch steps place two
    /// fingers at x = 100 and x = -100, so opposite deltas move them apart or together.
    /// </summary>
    static Touch Moved(float x, float dx, float dy) =>
        new Touch { phase = TouchPhase.Moved, position = new Vector2(x, 0), deltaPosition = new Vector2(dx, dy), deltaTime = 0.1f };

    [Fact]
    public void J30_ModelViewTogglesWingsGearAndHookWithSpritesAndIndicator()
    {
        var model = new GameObject("Model");
        Animation clips = model.AddComponent<Animation>();
        foreach (string clip in MissionsScene.Clips) clips.AddClip(clip, 1f);
        model.AddComponent<AudioSource>();
        InitializeX12Animations animations = model.AddComponent<InitializeX12Animations>();
        Host.Fill(animations);
        X12ModelViewControls view = MissionsScene.Add<X12ModelViewControls>("View");
        view.X12Model = model;
        view.X12Animations = animations;
        // The indicator starts hidden so the later checks can see when it turns on.
        view.GearIndicator.SetActive(false);
        Host.RunFrames(3);

        // Two sweeps cancel out, so the wings end extended, with the extended sprite and the sweep
        // prompt.
        view.SweepWings();
        view.SweepWings();
        Assert.False(view.WingsSwept);
        Assert.Equal((view.WingsExtendedSprite, "TAP TO SWEEP WINGS"), (view.WingsSprite.sprite, view.SweepInstText.text));
        view.ToggleGear();
        view.ToggleHook();
        Assert.True(view.MainGearActive && view.HookActive);
        Assert.Equal((view.GearActiveSprite, view.HookActiveSprite), (view.GearSprite.sprite, view.HookSprite.sprite));
        // The indicator is still off 1.9 s after the gear toggle and on by 2.1 s, so it appears in
        // between.
        Host.RunSeconds(1.9f);
        Assert.False(view.GearIndicator.activeSelf);
        Host.RunSeconds(0.2f);
        Assert.True(view.GearIndicator.activeSelf);
        Assert.False(view.SweepInstTextObj.activeSelf);

        // From the extended state one sweep gives swept wings, and a second hook toggle raises the
        // hook again.
        view.SweepWings();
        view.ToggleHook();
        Assert.True(view.WingsSwept);
        Assert.False(view.HookActive);
        Assert.Equal((view.WingsSweptSprite, "TAP TO EXTEND WINGS"), (view.WingsSprite.sprite, view.SweepInstText.text));
    }

    [Fact]
    public void J31_PinchZoomsWithinBoundsAndOneFingerTurnsUnlessOverUIOrFrozen()
    {
        TouchModelInteraction touch = MissionsScene.Add<TouchModelInteraction>("Touch");
        touch.MaxZoom = 2;
        touch.CurrentZoom = touch.ZoomFactor = 1;
        touch.ZoomSpeed = 0.5f;
        touch.MinPinchSpeed = 10;
        touch.DragSpeed = 2;
        // Two frames of fingers moving apart take zoom from 1 up to the MaxZoom of 2 with scale
        // 1.5; three frames moving together then bring zoom down to 0 with scale 0.5.
        foreach (int times in new[] { 2, 3 })
        {
            for (int i = 0; i < times; i++)
            {
                Host.SetTouches(times == 2 ? new[] { Moved(100, 10, 0), Moved(-100, -10, 0) } : new[] { Moved(100, -10, 0), Moved(-100, 10, 0) });
                Host.RunFrames(1);
            }
            Assert.Equal(times == 2 ? 2f : 0f, touch.CurrentZoom);
            Assert.Equal(times == 2 ? 1.5f : 0.5f, touch.ZoomAxis.transform.localScale.x, 3);
        }

        // A one-finger drag of (3, 4) with DragSpeed 2 turns the vertical axis to 4 × 2 = 8
        // degrees and the horizontal axis to 360 − 3 × 2 = 354.
        Host.SetTouches(Moved(0, 3, 4));
        Host.RunFrames(1);
        Assert.Equal(8f, touch.VerticalAxis.transform.eulerAngles.x, 2);
        Assert.Equal(354f, touch.HorizontalAxis.transform.eulerAngles.y, 2);
        // The over-UI frame and the frozen frame both leave the 8-degree turn unchanged.
        Host.PointerOverUI = true;
        Host.SetTouches(Moved(0, 3, 4));
        Host.RunFrames(1);
        Host.PointerOverUI = false;
        touch.Freeze = true;
        Host.SetTouches(Moved(0, 3, 4));
        Host.RunFrames(1);
        Assert.Equal(8f, touch.VerticalAxis.transform.eulerAngles.x, 2);

        dragUpDown drag = MissionsScene.Add<dragUpDown>("Drag");
        drag.speed = 2;
        // Speed 2 times dy 5 gives 10 degrees, and the frozen second frame adds nothing.
        Host.SetTouches(Moved(0, 0, 5));
        Host.RunFrames(1);
        drag.freeze = true;
        Host.SetTouches(Moved(0, 0, 5));
        Host.RunFrames(1);
        Assert.Equal(10f, drag.transform.eulerAngles.x, 2);
    }

    [Fact]
    public void J32_TourStepsThroughItsStopsWithPansTextsAndButtons()
    {
        ExploreAmbition tour = MissionsScene.Add<ExploreAmbition>("Tour");
        // Eight stops with a text and location each; the nine clips are the intro, one pan per
        // later stop and the pan back to the start.
        tour.Text = new GameObject[8];
        tour.Locations = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            tour.Text[i] = MissionsScene.Add<RectTransform>("Text" + i).gameObject;
            tour.Locations[i] = new GameObject("Stop" + i);
        }
        tour.TouchInterface = MissionsScene.Add<TouchModelInteraction>("Touch");
        Animation pans = tour.AnimationAxis.AddComponent<Animation>();
        foreach (string clip in new[] { "PanIntro", "PanToQuarterdeck", "PanToReadyRoom", "PanToJIC", "PanToJOC", "PanToHangarBays", "PanToMessDeck", "PanToBerthing", "PanToStart" })
            pans.AddClip(clip, 1f);
        Host.RunFrames(1);
        Assert.True(pans["PanIntro"].enabled);
        Assert.False(tour.PreviousButton.activeSelf);

        tour.Next();
        Assert.True(tour.TouchInterface.Freeze && pans["PanToQuarterdeck"].enabled && tour.PreviousButton.activeSelf && tour.Text[1].activeSelf);
        Assert.False(tour.Locations[0].activeSelf);
        Assert.Equal(tour.Text[1].transform, tour.ScrollArea.content);
        for (int i = 0; i < 7; i++) tour.Next();
        Assert.Equal(7, tour.Index);
        Assert.False(tour.NextButton.activeSelf);

        // Stepping back from the last stop plays that stop's pan in reverse, speed -1, from time
        // 1, the end of its one-second clip.
        tour.Previous();
        Assert.Equal((6, -1f, 1f), (tour.Index, pans["PanToBerthing"].speed, pans["PanToBerthing"].time));
        Assert.True(tour.NextButton.activeSelf && tour.Locations[6].activeSelf);

        // After ResetView, Previous returns to stop 0 by reversing PanToStart, which unfreezes
        // touch and shows the first text again.
        tour.ResetView();
        tour.Previous();
        Assert.Equal((0, -1f), (tour.Index, pans["PanToStart"].speed));
        Assert.False(tour.TouchInterface.Freeze || tour.PreviousButton.activeSelf || tour.Text[6].activeSelf);
        Assert.Equal(tour.Text[0].transform, tour.ScrollArea.content);
    }

    [Fact]
    public void J33_TouchScrollMovesTwiceTheDragOutsideItsDeadZoneWhileDragging()
    {
        TouchScrollUI scroll = MissionsScene.Add<TouchScrollUI>("Content");
        scroll.gameObject.AddComponent<RectTransform>();
        // The first 5 comes before dragging is switched on and is ignored. The moves of 2 and -2
        // fall in the dead zone. Only the last 5 moves the content, doubled to 10.
        foreach (float dy in new[] { 5f, 2f, -2f, 5f })
        {
            Host.SetTouches(Moved(0, 0, dy));
            Host.RunFrames(1);
            scroll.setDragging(true);
        }
        Assert.Equal(10f, scroll.transform.position.y);
    }
}
