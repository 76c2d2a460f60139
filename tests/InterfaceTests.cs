/*
 * Exercises the interface behaviours of ModuleScene by calling their handlers directly and
 * advancing a counted number of frames. It then checks positions, visibility, alpha, PlayerPrefs
 * and files. Assertions placed between Frames calls pin down what a call changes at once and what
 * it changes only over later frames.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class InterfaceTests : SceneTest
{
    [Fact]
    public void FloorSelectorDragsSnapsAndSelectsWhatFloorsHide()
    {
        scene.controller.OnStart();
        Frames(1);
        var menu = scene.floorMenu;
        var position = (RectTransform)menu.transform;

        menu.OnDrag(new PointerEventData { delta = new Vector2(0, 100) });
        // Dragging up stops at 480, the top, and a very large drag down stops at 0.
        Assert.Equal(480, position.anchoredPosition.y);
        menu.OnDrag(new PointerEventData { delta = new Vector2(0, -10000) });
        Assert.Equal(0, position.anchoredPosition.y);
        menu.OnDrag(new PointerEventData { delta = new Vector2(0, 410) });
        menu.OnEndDrag(new PointerEventData());
        Frames(2);
        // From 0, a drag of 410 ends near 400, and the end of the drag settles it on 400. That
        // leaves floors and highlights 0 and 1 shown and 2 and 3 hidden.
        Assert.Equal(400, position.anchoredPosition.y);
        Assert.Equal(new[] { true, true, false, false }, scene.floors.Floors.Select(f => f.activeSelf));
        Assert.Equal(new[] { true, true, false, false }, scene.floors.HightLight.Select(f => f.activeSelf));

        MainController.onReset();
        Assert.All(scene.floors.Floors.Concat(scene.floors.HightLight), f => Assert.True(f.activeSelf));
        Assert.Equal(480, position.anchoredPosition.y);
    }

    [Fact]
    public void ScrollContentFitsItsChildrenOnTheParentsShareOfTheScreen()
    {
        Frames(1);
        // Three 300-high rows give 900. Subtract 1920 × 0.5 (the scroll view's anchorMax share)
        // divided by the scale factor 2, which is 480, then add 50: 470.
        Assert.Equal(3 * 300 - 1920 * 0.5f / 2 + 50, scene.scrollContent.sizeDelta.y);
    }

    [Fact]
    public void GallerySlidesInAndOutAndEscapeClosesIt()
    {
        var show = scene.photoGallery;
        show.ShowGalery();
        Assert.True(show.Gallery.gameObject.activeSelf);
        Assert.True(show.Active);
        // ShowGalery activates the gallery at x 1200, off to the side, and within six frames it
        // slides to 0.
        Assert.Equal(1200, show.Gallery.anchoredPosition.x);
        Frames(6);
        Assert.Equal(0, show.Gallery.anchoredPosition.x);

        show.HideGallery();
        Assert.False(show.Active);
        // HideGallery leaves the gallery active while it slides back; it is deactivated once it
        // reaches 1200.
        Assert.True(show.Gallery.gameObject.activeSelf);
        Frames(6);
        Assert.Equal(1200, show.Gallery.anchoredPosition.x);
        Assert.False(show.Gallery.gameObject.activeSelf);

        show.ShowGalery();
        // Escape, down only in the first of the seven frames, closes the gallery just as
        // HideGallery does.
        Frames(7, KeyCode.Escape);
        Assert.False(show.Active);
        Assert.False(show.Gallery.gameObject.activeSelf);
    }

    [Fact]
    public void SwipesAndButtonsChangeThePageAndMarker()
    {
        var swipe = scene.swipe;
        Frames(1);
        Assert.Equal(0, swipe.ActiveMarker.anchoredPosition.x);

        void MoveTo(float x, float markerX, float pagesX)
        {
            Input.mousePosition = new Vector3(x, 0, 0);
            Frames(10);
            Assert.Equal(markerX, swipe.ActiveMarker.anchoredPosition.x);
            Assert.Equal(pagesX, swipe.Pages.anchoredPosition.x);
        }

        Input.mousePosition = new Vector3(500, 0, 0);
        swipe.OnPointerDown(new PointerEventData());
        // Pressed at 500, moving 40 right changes nothing, and moving 100 left turns to the next
        // page (marker −100, pages −1280). Going further stays there, and coming back to 500
        // returns to the first page. After the release, mouse moves no longer change the page.
        MoveTo(540, 0, 0);
        MoveTo(400, -100, -1280);
        MoveTo(300, -100, -1280);
        Input.mousePosition = new Vector3(400, 0, 0);
        Frames(1);
        MoveTo(500, 0, 0);
        swipe.OnPointerUp(new PointerEventData());
        MoveTo(0, 0, 0);

        swipe.ShowDownload();
        // ShowDownload moves the marker to 100 at once, while the pages slide to 1280 over the
        // following frames.
        Assert.Equal(100, swipe.ActiveMarker.anchoredPosition.x);
        Frames(10);
        Assert.Equal(1280, swipe.Pages.anchoredPosition.x);
        swipe.ShowInfo();
        MoveTo(0, -100, -1280);
    }

    [Fact]
    public void ScreenshotCountsOnHidesTheInterfaceAndSavesTheFile()
    {
        scene.controller.OnStart();
        Frames(1);
        // The saved file is named after the count following the click, one past the stored value.
        int count = PlayerPrefs.GetInt("ScreenCount") + 1;
        var file = Path.Combine(Application.persistentDataPath, "Norrazo", "screenshot_" + count + ".jpg");

        scene.screenshotButton.onClick.Invoke();
        Assert.Equal(count, PlayerPrefs.GetInt("ScreenCount"));
        Assert.Equal(0, scene.arInterface.alpha);
        Frames(1);
        Assert.True(File.Exists(file));
        // The interface stays hidden through the frame that writes the file and is shown again one
        // frame later.
        Assert.Equal(0, scene.arInterface.alpha);
        Frames(1);
        Assert.Equal(1, scene.arInterface.alpha);
        File.Delete(file);
    }

    [Fact]
    public void WaterScrollsAtHalfAUnitASecond()
    {
        scene.controller.OnStart();
        Frames(4);
        // Compared to four decimal places, because the offset comes from adding float steps.
        Assert.Equal(0.2f, scene.water.material.mainTextureOffset.x, 4);
    }
}
