/*
 * Drives the main screen of an AR viewer: it switches between the portrait menu canvas and the
 * landscape AR camera with its tracker, and toggles overlays from menu items. Escape first leaves
 * AR mode; otherwise, when no photo gallery is open, it runs the StaticData back callback. Other
 * buttons open configured URLs or mail drafts. The static onReset event is the channel that
 * FloorController and MenuFloor subscribe to in order to clear their floor selection.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class MainController : MonoBehaviour
{
    public GameObject objARCamera;
    public GameObject objTreker;
    public GameObject MainCanvas;
    public GameObject objMenu;
    public GameObject[] ItemActimeImage;
    public GameObject ShowAppartmensNumber;
    public GameObject HightLighApartmens;
    public GameObject FloorPlan;
    public static UnityAction onReset;

    [Space(20)]
    public string txtSupportMail;
    public string txtTrigerPath;
    public string txtMapPath;
    public string txtSunPath;

    /// <summary>
    /// Cached once in Start; CheckGalleries reads their Active flags.
    /// </summary>
    private ShowPhotoGallery[] _ShowGalleries;

    // Use this for initialization
    void Start()
    {
        // FindObjectsOfType returns only active objects, so galleries inactive or created after
        // Start are not included.
        _ShowGalleries = GameObject.FindObjectsOfType<ShowPhotoGallery>();

        for (int i = 0; i < ItemActimeImage.Length; i++)
        {
            ItemActimeImage[i].SetActive(false);

        }

        Screen.orientation = ScreenOrientation.Portrait;
    }


    /// <summary>
    /// Returns false as soon as any cached gallery reports Active, so Escape does not invoke the
    /// back callback while a gallery is open; with none cached it returns true.
    /// </summary>
    private bool CheckGalleries()
    {
        if (_ShowGalleries == null || _ShowGalleries.Length == 0)
            return true;
        foreach (var item in _ShowGalleries)
        {
            if (item.Active)
            {
                Debug.Log(item.name);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Creates the back button from a Resources prefab and zeroes its anchored position under
    /// MainCanvas. It then moves the button under "Menu" if that object exists; SetParent keeps the
    /// world position by default. SetAsLastSibling makes it draw above its siblings.
    /// </summary>
    void AddBackButton()
    {

        // add back button
        GameObject prefab = Resources.Load("BackFromAppButton") as GameObject;
        if (prefab != null)
        {
            GameObject backButton = GameObject.Instantiate(prefab) as GameObject;

            if (backButton != null)
            {

                backButton.transform.SetParent(MainCanvas.transform);
                backButton.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                var menu = GameObject.Find("Menu");
                if (menu)
                {
                    backButton.transform.SetParent(menu.transform);
                }
                backButton.transform.SetAsLastSibling();
            }
            else
                Debug.Log("No back button prefab finded");
        }
    }

    /// <summary>
    /// Enters AR mode; Update treats objARCamera.activeSelf as the sign that AR mode is on, and
    /// OnBack reverses each step.
    /// </summary>
    public void OnStart()
    {
        MainCanvas.SetActive(false);
        objARCamera.SetActive(true);
        objTreker.SetActive(true);
        Screen.orientation = ScreenOrientation.LandscapeLeft;

    }



    public void OnBack()
    {
        MainCanvas.SetActive(true);
        objARCamera.SetActive(false);
        objTreker.SetActive(false);
        Screen.orientation = ScreenOrientation.Portrait;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (objARCamera.activeSelf)
            {
                OnBack();
            }
            else
            {
                if (CheckGalleries())
                {
                    if (StaticData.BackFromAppCallBack != null)
                    {
                        StaticData.BackFromAppCallBack();
                    }
                    else
                        Debug.Log("no back from app callback");
                }
            }
        }
    }

    public void OnMenu() { objMenu.SetActive(true); }
    public void OnCloseMenu() { objMenu.SetActive(false); }

    /// <summary>
    /// Flips the marker image for itemID and syncs an overlay to its new state. Items 0 and 1 drive
    /// their own overlay, while any other ID besides 2 falls through with currentobject still
    /// ShowAppartmensNumber. Item 2 returns early, so the mirroring below does not run for it.
    /// </summary>
    public void OnItemClick(int itemID)
    {
        ItemActimeImage[itemID].SetActive(!ItemActimeImage[itemID].activeSelf);




        GameObject currentobject = ShowAppartmensNumber;
        switch (itemID)
        {

            case 0:
                currentobject = ShowAppartmensNumber;

                break;


            case 1:
                currentobject = HightLighApartmens;

                break;

            case 2:
                // FloorPlan is toggled from its own state, not from the marker image.
                FloorPlan.SetActive(!FloorPlan.activeSelf);
                return;

            default:
                break;
        }


        if (currentobject != null)
        {
            currentobject.SetActive(ItemActimeImage[itemID].activeSelf);
        }



    }


    public void OpenMap() {
        Application.OpenURL(txtMapPath);
    }


    /// <summary>
    /// The date part uses the literal "." separators, but ":" in "HH:mm" is a custom-format
    /// placeholder replaced by the current culture's time separator.
    /// </summary>
    public void OpenSunSet() { Application.OpenURL(txtSunPath + DateTime.Today.ToString("yyyy.MM.dd") + "/" + DateTime.Now.ToString("HH:mm")); }


    public void OnSendMail() { Application.OpenURL("mailto:?subject=norrazo&body=H%C3%A4r%20kan%20du%20ladda%20ner%20triggerbilden%20" + WWW.EscapeURL(txtTrigerPath)); }

    public void OnDownloadTreker() { Application.OpenURL(txtTrigerPath); }

    /// <summary>
    /// txtSupportMail is inserted as is, so it must already be a valid mailto address.
    /// </summary>
    public void OnSupport() { Application.OpenURL("mailto:" + txtSupportMail + "?subject=Support&body=Help%20me!"); }


    public void OnLogoCLick() { Application.OpenURL("http://www.norrazo.example"); }



}
