/*
 * Takes numbered screenshots from a button. The counter is kept in PlayerPrefs under "ScreenCount"
 * and starts at 0 when absent. Each click increments and saves it, then runs a coroutine. The
 * coroutine hides the UI canvas group and waits for the frame end. It then calls ScreenshotManager
 * with "screenshot_" plus the counter, and shows the UI again a frame later.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using System.Collections;

using UnityEngine.UI;


public class TakeScreenShot : MonoBehaviour
{
    public CanvasGroup thisCanvas;

    int ScreenID;

    private Button thisBut;


    // Use this for initialization
    void Start()
    {

        ScreenID = PlayerPrefs.GetInt("ScreenCount");
        thisBut = GetComponent<Button>();
        thisBut.onClick.AddListener(TakeScreen);


    }



    void TakeScreen()
    {
        print(Application.persistentDataPath);
        ScreenID++;
        PlayerPrefs.SetInt("ScreenCount", ScreenID);
        Debug.Log(" SCREEN\t" + "Norrazo_0" + ScreenID + ".png");
        StartCoroutine(ScreenshotEncode());
    }



    // create screen from current view

    IEnumerator ScreenshotEncode()
    {
        thisCanvas.alpha = 0;
        // Waiting for the frame end ensures the frame being saved has been rendered with the UI
        // hidden.
        yield return new WaitForEndOfFrame();

        ScreenshotManager.SaveScreenshot("screenshot_" + ScreenID, Application.productName, "jpg", default(Rect));
        yield return new WaitForEndOfFrame();
        thisCanvas.alpha = 1;

    }
}
