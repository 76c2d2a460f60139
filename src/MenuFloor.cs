/*
 * Drives a vertical floor picker by dragging. The handle moves in steps of one Selector height, up
 * to maxFloor steps. When the drag ends it rounds to the nearest step, animates there and reports
 * the floor as maxFloor minus that step. A reset moves it back to Selector's position without
 * raising onSelect.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MenuFloor : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public RectTransform Selector;
   
    RectTransform thisRect;

    Vector2 position;
    float size;

    int maxFloor = 12;

    public static UnityAction<int> onSelect;

    void Start()
    {
        thisRect = transform as RectTransform;
        thisRect.anchoredPosition = Selector.anchoredPosition;
        position = thisRect.anchoredPosition;
        size = Selector.sizeDelta.y;
    }

    void OnEnable()
    {
        MainController.onReset += OnReset;
    }

    void OnDisable()
    {
        MainController.onReset -= OnReset;
    }
    void OnReset()
    {

        thisRect.anchoredPosition = Selector.anchoredPosition;
    }

    public void OnDrag(PointerEventData eventData)
    {

        Vector2 val = thisRect.anchoredPosition;

        val.y += eventData.delta.y;
		val.y = Mathf.Clamp (val.y, 0, size*maxFloor);

        thisRect.anchoredPosition = val;

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Vector2 newPos = thisRect.anchoredPosition;
        // With size 40 and y 130, num is 3; the handle snaps to 120 and onSelect receives 9. At
        // the top, y 480, it receives 0.
        int num =  Mathf.RoundToInt(newPos.y / size);
        StartCoroutine(SnapTo(num));

	   
            // The floor is reported at once, before SnapTo finishes.
            if (onSelect != null)
                onSelect(maxFloor-num);
          
    }

    IEnumerator SnapTo(int number)
    {
        Vector2 start = thisRect.anchoredPosition;
        Vector2 finish = start;
        finish.y = number * size;

        float time = 0;

        // time rises by five per second, so the linear slide from the fixed start takes about a
        // fifth of a second.
        while (time<1)
        {
            thisRect.anchoredPosition = Vector2.Lerp(start, finish, time);
            time += Time.deltaTime * 5;
            yield return null;
        }

        thisRect.anchoredPosition = finish;
       
    }
}
