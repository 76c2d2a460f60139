/*
 * Scrolls the material's texture horizontally by 0.5 units per second to animate water.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    Renderer render;
    Vector2 offset;
    float step;

    void Awake()
    {
        render = GetComponent<Renderer>();
    }

    void Update()
    {
        step += Time.deltaTime * 0.5f;
        offset.x = step;
        render.material.mainTextureOffset = offset;
    }
}
