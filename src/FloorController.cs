/*
 * Shows floors according to the floor picked in MenuFloor or cleared by a reset: each event stores
 * the index and SetFloors rebuilds visibility, first showing every floor with its number and
 * highlight, then hiding the chosen floor and all later ones.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class FloorController : MonoBehaviour
{

    public GameObject[] Floors;
    public GameObject[] Numbers;
    public GameObject[] HightLight;


    int CurrentFloor = -1;



    void OnEnable()
    {
        MenuFloor.onSelect += OnClick;
        MainController.onReset += OnReset;

        SetFloors();
    }

    void OnDisable()
    {
        MenuFloor.onSelect -= OnClick;
        MainController.onReset -= OnReset;

    }

    void OnClick(int id)
    {

        CurrentFloor = id;
        SetFloors();
    }

    void OnReset()
    {
        CurrentFloor = -1;
        SetFloors();
    }

    void SetFloors()
    {
        for (int i = 0; i < Floors.Length; i++)
        {
            Floors[i].SetActive(true);
            // Numbers and HightLight may be empty, but when filled they are indexed like Floors
            // and need at least as many entries.
            if (Numbers.Length > 0)
                Numbers[i].SetActive(true);
            if (HightLight.Length > 0)
                HightLight[i].SetActive(true);
        }

        if (CurrentFloor >= 0)
        {

            // With five floors and CurrentFloor 2, floors 0 and 1 stay shown and floors 2 to 4 are
            // hidden.
            for (int i = CurrentFloor; i < Floors.Length; i++)
            {
                Floors[i].SetActive(false);
                if (Numbers.Length > 0)
                    Numbers[i].SetActive(false);

                if (HightLight.Length > 0)
                    HightLight[i].SetActive(false);
            }

        }
    }




}
