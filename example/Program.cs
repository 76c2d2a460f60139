/*
 * Runs a scripted session against ModuleScene and prints, after each step, only the summary lines
 * that differ from those of the step before. StaticData receives the project and the back callback
 * before the scene is built. The optional dataset is copied to persistentDataPath under the
 * project id with an .xml extension, overwriting any earlier copy. Each Step calls its action,
 * advances the engine, and then rebuilds a fixed list of text lines describing pages, gallery,
 * view, ImageTarget parent, floors, overlays and the last screenshot.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The start: plays the hosting app's part (the project, its dataset, the back action) and Unity's (the
/// scene and its frames), then one short session as a user would, printing what each step changed.
/// Arguments: the project JSON, then optionally the dataset XML.
/// </summary>
public static class Program
{
    static ModuleScene scene;
    /// <summary>
    /// The previous step's summary lines; it starts empty, so the first step prints every line.
    /// </summary>
    static string[] last = new string[0];

    public static void Main(string[] args)
    {
        StaticData.CurrentAppInfo = AppInfo.CreateAppInfoFromjson(File.ReadAllText(args[0]));
        StaticData.BackFromAppCallBack = () => Console.WriteLine("the module went back to the hosting app");
        if (args.Length > 1)
            File.Copy(args[1], Application.persistentDataPath + "/" + StaticData.CurrentAppInfo.id + ".xml", true);
        Console.WriteLine("project " + StaticData.CurrentAppInfo.name + ", persistentDataPath " + Application.persistentDataPath);
        scene = new ModuleScene();
        // One PointerEventData with zero delta is reused for the press, the release and the drag
        // start and end.
        var touch = new PointerEventData();

        Step("first frames", () => { });
        Step("swipe", () =>
        {
            // Press at x 600, let one frame pass, then hold at 400: a leftward move of 200 while
            // pressed, seen over the step's frames.
            Input.mousePosition = new Vector3(600, 900, 0);
            scene.swipe.OnPointerDown(touch);
            Engine.Frame(0.05f);
            Input.mousePosition = new Vector3(400, 900, 0);
        });
        Step("ShowDownload", () =>
        {
            // The release comes before ShowDownload, so the swipe held during the previous step is
            // over first.
            scene.swipe.OnPointerUp(touch);
            scene.swipe.ShowDownload();
        });
        Step("open the photo gallery", () => scene.photoGallery.ShowGalery());
        // The action does nothing; Escape is down only in the first of the step's frames.
        Step("Escape", () => { }, KeyCode.Escape);
        Step("Start", () => scene.controller.OnStart());
        Step("menu, items 0, 1 and 2", () =>
        {
            scene.controller.OnMenu();
            scene.controller.OnItemClick(0);
            scene.controller.OnItemClick(1);
            scene.controller.OnItemClick(2);
        });
        Step("drag the floor selector down 110 and let go", () =>
        {
            scene.floorMenu.OnBeginDrag(touch);
            // A single drag of 110 downward; the step's frames after OnEndDrag give any settling
            // movement time to finish.
            scene.floorMenu.OnDrag(new PointerEventData { delta = new Vector2(0, -110) });
            scene.floorMenu.OnEndDrag(touch);
        });
        Step("MainController.onReset", () => MainController.onReset());
        Step("screenshot", () => scene.screenshotButton.onClick.Invoke());
        Step("map, sun path and mail", () =>
        {
            scene.controller.OpenMap();
            scene.controller.OpenSunSet();
            scene.controller.OnSendMail();
        });
        Step("Escape", () => { }, KeyCode.Escape);
        Step("Escape", () => { }, KeyCode.Escape);
    }

    /// <summary>
    /// Does the step, runs a second of frames, the keys down in the first, and prints what changed.
    /// </summary>
    static void Step(string name, Action action, params KeyCode[] keysDown)
    {
        action();
        Engine.Frame(0.05f, keysDown);
        // The first frame plus these 19, at 0.05 s each, make the second of frames.
        for (int i = 1; i < 20; i++)
            Engine.Frame(0.05f);

        var c = scene.controller;
        // The file a screenshot would have for the current count: persistentDataPath, then the
        // product name folder, then screenshot_n.jpg.
        var shot = Path.Combine(Application.persistentDataPath, Application.productName, "screenshot_" + PlayerPrefs.GetInt("ScreenCount") + ".jpg");
        var now = new[]
        {
            "pages at " + scene.swipe.Pages.anchoredPosition.x,
            "gallery " + (scene.photoGallery.Gallery.gameObject.activeSelf ? "shown" : "hidden"),
            (c.objARCamera.activeSelf ? "AR view " : "menu view ") + Screen.orientation,
            "ImageTarget under " + (scene.imageTarget.transform.parent == null ? "the scene" : scene.imageTarget.transform.parent.name),
            "floors shown " + scene.floors.Floors.Count(f => f.activeSelf),
            "shown: " + string.Join(" ", new[] { c.objMenu, c.ShowAppartmensNumber, c.HightLighApartmens, c.FloorPlan }.Where(o => o.activeSelf).Select(o => o.name)),
            "screenshot " + (File.Exists(shot) ? shot : "none"),
        };
        // Except works as a set difference, so a line equal to any line of the last step counts as
        // unchanged and duplicate lines print once.
        var changed = now.Except(last).ToArray();
        Console.WriteLine("> " + name + ": " + (changed.Length > 0 ? string.Join(", ", changed) : "no change"));
        last = now;
    }
}
