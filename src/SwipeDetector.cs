using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using DG.Tweening;

/// <summary>
/// Three horizontal pages at 1280-unit spacing, switched by swipe or by buttons.
/// </summary>
public class SwipeDetector : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public RectTransform[] Markes;
    public RectTransform ActiveMarker;


    public RectTransform Pages;
    bool swipe;


    bool InProcess;
    Vector3 previos;
    int CurrenPage;
    Vector2[] Positions;

    void Start()
    {
        // Starts on the middle page, whose offset is 0.
        CurrenPage = 1;

        Positions = new Vector2[3];

        Positions[0] = new Vector2(-1280, 0);
        Positions[1] = new Vector2(0, 0);
        Positions[2] = new Vector2(1280, 0);

        SetActiveMarker(CurrenPage);

    }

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
        SetActiveMarker(CurrenPage);
    }


    public void ShowDownload()
    {
        Next(2);
        SetActiveMarker(CurrenPage);
    }

    void Next(int next)
    {
        if (next != CurrenPage)
        {
            CurrenPage = next;
            SetActiveMarker(CurrenPage);
            InProcess = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (swipe && InProcess == false)
        {

            float off = previos.x - Input.mousePosition.x;
            int next = CurrenPage;

            // Swiping more than 50 px to the right moves to the lower page index; the position is
            // re-based every frame while the pointer is held.
            if (off > 50)
            {
                next--;
            }
            else if (off < -50)
            {
                next++;
            }

            // Clamps to the three entries of Positions.
            next = Mathf.Clamp(next, 0, 2);

            Next(next);

        }

        previos = Input.mousePosition;

        if (InProcess)
        {
            // An exponential ease; it stops and snaps once within 5 units, because the lerp never
            // reaches the target exactly.
            Pages.anchoredPosition = Vector2.Lerp(Pages.anchoredPosition, Positions[CurrenPage], Time.deltaTime * 8);

            if (Mathf.Abs(Pages.anchoredPosition.x - Positions[CurrenPage].x) < 5)
            {
                Pages.anchoredPosition = Positions[CurrenPage];
                InProcess = false;
            }

        }


    }



    public void OnPointerDown(PointerEventData eventData)
    {
        swipe = true;
        previos = Input.mousePosition;

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        swipe = false;
    }



}
