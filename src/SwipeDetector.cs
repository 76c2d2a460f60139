/*
 * Pages a three-screen strip by swipe or button. Pointer down starts tracking and Update turns a
 * large horizontal step into a page change. Next stores the target page and sets InProcess, and
 * later frames ease Pages toward that page's position. No new swipe is read until the ease
 * finishes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using DG.Tweening;

public class SwipeDetector : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public RectTransform[] Markes;
    public RectTransform ActiveMarker;


    public RectTransform Pages;
    bool swipe;


    bool InProcess;
    Vector3 previous;
    int CurrentPage;
    /// <summary>
    /// Page positions, 1280 apart; page 1 is centered at start.
    /// </summary>
    Vector2[] Positions;

    void Start()
    {
        CurrentPage = 1;

        Positions = new Vector2[3];

        Positions[0] = new Vector2(-1280, 0);
        Positions[1] = new Vector2(0, 0);
        Positions[2] = new Vector2(1280, 0);

        SetActiveMarker(CurrentPage);

    }

    /// <summary>
    /// Moves ActiveMarker to the marker with that index; with an index beyond Markes nothing moves.
    /// </summary>
    void SetActiveMarker(int index)
    {
        for (int i = 0; i < Markes.Length; i++)
        {
            if (i == index)
            {
                ActiveMarker.anchoredPosition = Markes[i].anchoredPosition;
            }
        }
    }

    public void ShowInfo()
    {
        Next(0);
        SetActiveMarker(CurrentPage);
    }


    public void ShowDownload()
    {
        Next(2);
        SetActiveMarker(CurrentPage);
    }

    /// <summary>
    /// Requests for the current page are ignored, so no animation restarts.
    /// </summary>
    void Next(int next)
    {
        if (next != CurrentPage)
        {
            CurrentPage = next;
            SetActiveMarker(CurrentPage);
            InProcess = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (swipe && InProcess == false)
        {

            float off = previous.x - Input.mousePosition.x;
            int next = CurrentPage;

            // Swiping more than 50 px to the left moves to the lower page index; the position is
            // re-based every frame while the pointer is held.
            if (off > 50)
            {
                next--;
            }
            else if (off < -50)
            {
                next++;
            }

            // Keeps the index within the three Positions entries; swiping past an end changes
            // nothing.
            next = Mathf.Clamp(next, 0, 2);

            Next(next);

        }

        previous = Input.mousePosition;

        if (InProcess)
        {
            // Lerp by deltaTime*8 each frame covers a fraction of the remaining gap, so motion
            // slows near the end; within 5 px it snaps exactly and unlocks swiping.
            Pages.anchoredPosition = Vector2.Lerp(Pages.anchoredPosition, Positions[CurrentPage], Time.deltaTime * 8);

            if (Mathf.Abs(Pages.anchoredPosition.x - Positions[CurrentPage].x) < 5)
            {
                Pages.anchoredPosition = Positions[CurrentPage];
                InProcess = false;
            }

        }


    }



    /// <summary>
    /// previous is reset so the first frame does not compare against a stale position.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        swipe = true;
        previous = Input.mousePosition;

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        swipe = false;
    }



}
