/*
 * Builds in code the object hierarchy that the module's behaviours run in, and keeps references to
 * the parts that Program and the tests drive or inspect. The constructor creates every object
 * through Make. Make records each parentless object in roots, parents the others, and only then
 * applies the active flag. Row makes numbered siblings, and Rect reads a transform as a
 * RectTransform. A behaviour added to an object that is active in the hierarchy wakes at once in
 * the stub engine. One added under an inactive object waits until that object or an ancestor is
 * activated.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// The module's scene built in code: every component of src, each public field filled as the scene
/// fills it. The portrait menu canvas is active; the AR camera with its interface and ImageTarget with
/// the building wait for Start.
/// </summary>
public class ModuleScene
{
    /// <summary>
    /// Parentless objects in creation order; the dataset test adds the dynamically made targets to
    /// this list too.
    /// </summary>
    public readonly List<GameObject> roots = new List<GameObject>();
    public readonly MainController controller;
    public readonly GameObject imageTarget;
    public readonly FloorController floors;
    public readonly Renderer water;
    public readonly MenuFloor floorMenu;
    public readonly SwipeDetector swipe;
    public readonly ShowPhotoGallery photoGallery;
    public readonly RectTransform scrollContent;
    public readonly Button screenshotButton;
    public readonly CanvasGroup arInterface;

    public ModuleScene()
    {
        controller = Make("Main", null).AddComponent<MainController>();
        controller.MainCanvas = Make("Canvas", null);
        var canvas = controller.MainCanvas.AddComponent<Canvas>();
        // The scroll-fit test divides the scroll view's share of the 1920-high screen by this
        // factor: 1920 × 0.5 / 2 = 480.
        canvas.scaleFactor = 2;
        controller.txtSupportMail = "support@norrazo.example";
        controller.txtTrigerPath = "https://www.norrazo.example/trigger";
        controller.txtMapPath = "https://www.norrazo.example/map";
        controller.txtSunPath = "https://www.norrazo.example/sun/";
        // Inactive at first, so ActivateTargetDinamic gets no Awake or OnEnable until the camera
        // object is activated.
        controller.objARCamera = Make("ARCamera", null, false);
        controller.objARCamera.AddComponent<ActivateTargetDinamic>();
        // One object serves as both the scene's ImageTarget and the controller's tracker; with its
        // RectTransform it carries the three components the dataset test counts.
        imageTarget = controller.objTreker = Make("ImageTarget", null, false);
        imageTarget.AddComponent<TrackableBehaviour>();
        imageTarget.AddComponent<DefaultTrackableEventHandler>();

        // Building is active but sits under the inactive ImageTarget, so FloorController and Water
        // stay dormant until ImageTarget is activated.
        var building = Make("Building", imageTarget);
        controller.ShowAppartmensNumber = Make("ApartmentNumbers", building, false);
        controller.HightLighApartmens = Make("Highlights", building, false);
        controller.FloorPlan = Make("FloorPlan", building, false);
        floors = building.AddComponent<FloorController>();
        // Floors, numbers and highlights are four each, named with the same indexes 0 to 3, so
        // index i of one list matches index i of the others.
        floors.Floors = Row("Floor", building, 4);
        floors.Numbers = Row("Numbers", controller.ShowAppartmensNumber, 4);
        floors.HightLight = Row("Highlight", controller.HightLighApartmens, 4);
        var waterSurface = Make("Water", building);
        water = waterSurface.AddComponent<Renderer>();
        waterSurface.AddComponent<Water>();

        // The AR interface is a child of the AR camera, so it is live only while the camera object
        // is active.
        var arCanvas = Make("ARInterface", controller.objARCamera);
        arInterface = arCanvas.AddComponent<CanvasGroup>();
        controller.objMenu = Make("Menu", arCanvas, false);
        // Three menu items, Item0 to Item2, which OnItemClick indexes 0 to 2 in Program's session.
        controller.ItemActimeImage = Row("Item", controller.objMenu, 3);
        floorMenu = Make("FloorMenu", arCanvas).AddComponent<MenuFloor>();
        floorMenu.Selector = Rect(Make("Selector", arCanvas));
        floorMenu.Selector.anchoredPosition = new Vector2(0, 480);
        floorMenu.Selector.sizeDelta = new Vector2(120, 40);
        var shotButton = Make("ScreenshotButton", arCanvas);
        screenshotButton = shotButton.AddComponent<Button>();
        // TakeScreenShot gets this interface's CanvasGroup; the screenshot test sees its alpha
        // fall to 0 and come back.
        shotButton.AddComponent<TakeScreenShot>().thisCanvas = arInterface;

        var swipeArea = Make("SwipeArea", controller.MainCanvas);
        swipe = swipeArea.AddComponent<SwipeDetector>();
        // Three markers, then placed at x = 100·i − 100, which gives −100, 0 and 100.
        swipe.Markes = Row("Marker", swipeArea, 3).Select(Rect).ToArray();
        for (int i = 0; i < 3; i++)
            swipe.Markes[i].anchoredPosition = new Vector2(100 * i - 100, 0);
        swipe.ActiveMarker = Rect(Make("ActiveMarker", swipeArea));
        swipe.Pages = Rect(Make("Pages", swipeArea));
        var scrollView = Make("ScrollView", swipe.Pages.gameObject);
        // anchorMax y of 0.5 is the half of the screen that the fit test uses as the parent's
        // share.
        Rect(scrollView).anchorMax = new Vector2(1, 0.5f);
        scrollContent = Rect(Make("Content", scrollView));
        // Three rows of height 300 give 900 of content for FitScroll to fit.
        foreach (var row in Row("Row", scrollContent.gameObject, 3))
            Rect(row).sizeDelta = new Vector2(600, 300);
        var fit = scrollContent.gameObject.AddComponent<FitScroll>();
        fit.thisCanvas = canvas;
        fit.ParentBox = Rect(scrollView);

        photoGallery = Make("PhotoGalleryButton", controller.MainCanvas).AddComponent<ShowPhotoGallery>();
        // The gallery starts inactive; ShowGalery activates it, as the gallery test checks.
        photoGallery.Gallery = Rect(Make("PhotoGallery", controller.MainCanvas, false));
    }

    /// <summary>
    /// The active flag is applied after parenting, so components added later wake according to the
    /// object's final place in the hierarchy.
    /// </summary>
    GameObject Make(string name, GameObject parent, bool active = true)
    {
        var made = new GameObject(name);
        if (parent == null)
            roots.Add(made);
        else
            made.transform.SetParent(parent.transform);
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Makes count active children named name0, name1 and so on, in index order.
    /// </summary>
    GameObject[] Row(string name, GameObject parent, int count)
    {
        return Enumerable.Range(0, count).Select(i => Make(name + i, parent)).ToArray();
    }

    /// <summary>
    /// The cast holds because the stub engine gives every GameObject a RectTransform as its
    /// transform.
    /// </summary>
    static RectTransform Rect(GameObject owner)
    {
        return (RectTransform)owner.transform;
    }
}
