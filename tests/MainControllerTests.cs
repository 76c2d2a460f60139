/*
 * Tests the scene's main controller: switching between the menu canvas and the AR view, Escape
 * handling, the menu panel, item toggles and the links it opens. Each test calls the controller's
 * public handlers, advances frames with Frames, then checks active states, screen orientation, a
 * callback counter or the text captured by Output. Some tests add a second MainControllerBase
 * component to the same game object to compare a base instance that is wired to the same objects,
 * or left unwired, against the scene's controller.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainControllerTests : SceneTest
{
    /// <summary>
    /// The two states are exclusive: with ar true the canvas is hidden and the camera and tracker
    /// are shown in landscape-left; with ar false each of these is reversed and the screen is
    /// portrait.
    /// </summary>
    void AssertView(bool ar)
    {
        Assert.Equal(!ar, scene.controller.MainCanvas.activeSelf);
        Assert.Equal(ar, scene.controller.objARCamera.activeSelf);
        Assert.Equal(ar, scene.controller.objTreker.activeSelf);
        Assert.Equal(ar ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait, Screen.orientation);
    }

    [Fact]
    public void StartAndBackSwitchBetweenMenuAndArView()
    {
        var controller = scene.controller;
        // Landscape is set before the first frame, so the portrait check that follows shows that
        // one frame puts the screen back in portrait.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Frames(1);
        AssertView(false);
        Assert.All(controller.ItemActimeImage, item => Assert.False(item.activeSelf));
        controller.OnStart();
        AssertView(true);
        controller.OnBack();
        AssertView(false);

        // The added component gets the same canvas, camera and tracker, so the same AssertView
        // checks apply to it.
        var fixedController = controller.gameObject.AddComponent<MainControllerBase>();
        fixedController.MainCanvas = controller.MainCanvas;
        fixedController.objARCamera = controller.objARCamera;
        fixedController.objTreker = controller.objTreker;
        fixedController.OnStart();
        AssertView(true);
        fixedController.OnBack();
        AssertView(false);
    }

    [Fact]
    public void EscapeLeavesArThenTheModuleUnlessAGalleryIsOpen()
    {
        int backs = 0;
        StaticData.BackFromAppCallBack = () => backs++;
        Frames(1);

        scene.controller.OnStart();
        // Leaving AR with Escape returns to the menu without calling the module callback.
        Frames(1, KeyCode.Escape);
        Assert.True(scene.controller.MainCanvas.activeSelf);
        Assert.False(scene.controller.objARCamera.activeSelf);
        Assert.Equal(0, backs);

        scene.photoGallery.ShowGalery();
        // Escape is pressed only on the first of these six frames, and the count stays at 0
        // because a gallery is open; the next Escape reaches the callback.
        Frames(6, KeyCode.Escape);
        Assert.Equal(0, backs);
        Frames(1, KeyCode.Escape);
        Assert.Equal(1, backs);

        StaticData.BackFromAppCallBack = null;
        // With no callback set, Escape writes this message instead.
        Assert.Contains("no back from app callback", Output(() => Frames(1, KeyCode.Escape)));
    }

    [Fact]
    public void MenuOpensAndCloses()
    {
        scene.controller.OnMenu();
        Assert.True(scene.controller.objMenu.activeSelf);
        scene.controller.OnCloseMenu();
        Assert.False(scene.controller.objMenu.activeSelf);
    }

    [Fact]
    public void ItemsMirrorOntoTheirOverlaysAndTheFloorPlanTogglesAlone()
    {
        var controller = scene.controller;
        Frames(1);
        // Item 0 toggles ShowAppartmensNumber, item 1 toggles HightLighApartmens and item 2
        // toggles FloorPlan.
        controller.OnItemClick(0);
        Assert.True(controller.ItemActimeImage[0].activeSelf);
        Assert.True(controller.ShowAppartmensNumber.activeSelf);
        controller.OnItemClick(0);
        Assert.False(controller.ShowAppartmensNumber.activeSelf);
        controller.OnItemClick(1);
        Assert.True(controller.HightLighApartmens.activeSelf);
        // Turning on the floor plan leaves the other two as they were: item 0's overlay is off and
        // item 1's is on.
        controller.OnItemClick(2);
        Assert.True(controller.ItemActimeImage[2].activeSelf);
        Assert.True(controller.FloorPlan.activeSelf);
        Assert.False(controller.ShowAppartmensNumber.activeSelf);
        Assert.True(controller.HightLighApartmens.activeSelf);
        controller.OnItemClick(2);
        Assert.False(controller.FloorPlan.activeSelf);
    }

    [Fact]
    public void LinksOpenFromFieldsAndFixedAddresses()
    {
        var controller = scene.controller;
        // The space in the path checks encoding: in the expected body it becomes "+", while the
        // other characters are percent-encoded.
        controller.txtTrigerPath = "https://files.example/trigger image.jpg";
        var fixedController = controller.gameObject.AddComponent<MainControllerBase>();
        var lines = Output(() =>
        {
            controller.OpenSunSet();
            controller.OnSendMail();
            fixedController.OnSendMail();
            fixedController.OnDownloadTreker();
            fixedController.OnSupport();
            fixedController.OnLogoCLick();
        }).Split(Environment.NewLine);

        // The link is txtSunPath, then today's date as yyyy.MM.dd, a slash and a hh:mm time, so
        // only its shape is checked.
        Assert.StartsWith("OpenURL " + controller.txtSunPath + DateTime.Today.ToString("yyyy.MM.dd") + "/", lines[0]);
        Assert.Matches(@"/\d\d:\d\d$", lines[0]);
        // These lines follow the call order; the unwired base instance uses its built-in
        // addresses, and its mail body ends with an encoded CR LF.
        Assert.Equal(new[]
        {
            "OpenURL mailto:?subject=norrazo&body=H%C3%A4r%20kan%20du%20ladda%20ner%20triggerbilden%20https%3A%2F%2Ffiles.example%2Ftrigger+image.jpg",
            "OpenURL mailto:?subject=norrazo&body=H%C3%A4r%20kan%20du%20ladda%20ner%20triggerbilden%20https%3A%2F%2Fwww.norrazo.example%2Ftrigger%0D%0A",
            "OpenURL https://www.norrazo.example/trigger",
            "OpenURL mailto:info@norrazo.example?subject=Support&body=Help%20me!",
            "OpenURL http://www.norrazo.example",
        }, lines.Skip(1).Take(5));
    }
}
