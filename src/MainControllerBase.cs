/*
 * Switches between the menu canvas and the AR camera with its tracker, like MainController, but
 * with fixed mail and link targets instead of inspector strings. It has no Escape handling.
 */
using UnityEngine;

public class MainControllerBase : MonoBehaviour
{
    public GameObject objARCamera;
    public GameObject objTreker;
    public GameObject MainCanvas;




    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// OnStart and OnBack each set the same three objects and the orientation, in reverse.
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

    /// <summary>
    /// The mail body is already percent-encoded, including the trigger link.
    /// </summary>
    public void OnSendMail() { Application.OpenURL("mailto:?subject=norrazo&body=H%C3%A4r%20kan%20du%20ladda%20ner%20triggerbilden%20https%3A%2F%2Fwww.norrazo.example%2Ftrigger%0D%0A"); }
    public void OnDownloadTreker() { Application.OpenURL("https://www.norrazo.example/trigger"); }
    public void OnSupport() { Application.OpenURL("mailto:info@norrazo.example?subject=Support&body=Help%20me!"); }
    public void OnLogoCLick() { Application.OpenURL("http://www.norrazo.example"); }



}
