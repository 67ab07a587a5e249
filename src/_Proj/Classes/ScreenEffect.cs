/*
 * Flashes a gray tint on the mesh material, fades it, and deactivates the object once the set time
 * runs out.
 */
using UnityEngine;

public class ScreenEffect : MonoBehaviour
{

    public float	time		= 0.5f;
    float currentTime = 0.0f;
    
    MeshRenderer meshRend;
    Color color;


    void Start ()
    {
        meshRend = GetComponent<MeshRenderer>();

    }

    public void OnEffect()
    {

        currentTime = time;
        meshRend.material.SetColor("_TintColor", Color.gray);

        color = Color.gray;

    }

    void Update ()
    {
        if (null == meshRend || currentTime < 0)
        {
            gameObject.SetActiveRecursively(false);
            return;
        }

        currentTime -= Time.deltaTime;

        // Every channel drops by 1/time per second, so gray's 0.5 color reaches 0 at half the
        // time, while alpha reaches 0 at the end.
        color -= Color.white * Time.deltaTime / time;
        meshRend.material.SetColor("_TintColor", color);

    }
}
