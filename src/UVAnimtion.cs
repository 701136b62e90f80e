/*
 * Scrolls the main texture of this object's material each frame, adding speed × Direction × frame
 * time to the offset on each axis; Direction −1 reverses and 0 stops it.
 */
using UnityEngine;

public class UVAnimtion : MonoBehaviour
{
    public float SpeedX = 0.0f;
    public float SpeedY;
    public float Direction;
    Material material;
    float deltX = 0.0f;
    float deltY = 0.0f;

    void Start()
    {
        material = GetComponent<Renderer>().material;
    }
    void Update()
    {
        if (material)
        {
            deltX += SpeedX * Time.deltaTime * Direction;
            deltY += SpeedY * Time.deltaTime * Direction;
            material.SetTextureOffset("_MainTex", new Vector2(deltX, deltY));
        }
    }
}
