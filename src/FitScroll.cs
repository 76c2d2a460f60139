using System.Linq;
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Sizes this scroll content to the summed height of its children minus the visible parent height.
/// </summary>
public class FitScroll : MonoBehaviour
{
    public Canvas thisCanvas;
    public RectTransform ParentBox;
    private RectTransform thisRect;

    void Start()
    {
        float height = 0;

        // sum the heights of all child elements
        for (int i = 0; i < transform.childCount; i++)
        {

            var rt = transform.GetChild(i) as RectTransform;
            height += rt.sizeDelta.y;

        }

        // resize the scroll to fit the parent size
        thisRect = transform as RectTransform;

        Vector2 val = thisRect.sizeDelta;
        // Converts the parent's anchored screen share into canvas units; for example a 1920 px
        // screen, anchorMax.y 0.5 and scaleFactor 2 gives 480.
        val.y = height - (Screen.height * ParentBox.anchorMax.y / thisCanvas.scaleFactor);
        // An extra 50 units of slack at the bottom of the scroll.
        val.y += 50;
        thisRect.sizeDelta = val;

    }

}
