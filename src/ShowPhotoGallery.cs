/*
 * Slides a gallery panel in from x 1200 and back out with DOTween. Active is set as soon as either
 * move begins, and MainController reads it to block leaving the app.
 */
using UnityEngine;

using DG.Tweening;

public class ShowPhotoGallery : MonoBehaviour
{

    public RectTransform Gallery;
    [HideInInspector]
    public bool Active = false;
    // Use this for initialization
    void Start()
    {

    }

    public void ShowGalery()
    {
        Gallery.anchoredPosition = new Vector2(1200, 0);
        Gallery.gameObject.SetActive(true);

        Gallery.DOAnchorPos(new Vector2(0, 0), 0.5f);

        Active = true;

    }

    public void HideGallery()
    {
        // The panel is deactivated only once the slide-out completes.
        Gallery.DOAnchorPos(new Vector2(1200, 0), 0.5f).OnComplete(()=>Gallery.gameObject.SetActive(false));
        Active = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && Gallery.gameObject.activeSelf)
        {
            HideGallery();
        }
    }
}
