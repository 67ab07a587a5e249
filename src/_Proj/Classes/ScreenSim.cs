/*
 * Draws editor gizmos over the world bound from Global.Bound: a faint outline, plus seven lines
 * along each axis that split it into eighths, with the center lines colored.
 */
using UnityEngine;

public class ScreenSim : MonoBehaviour {

    public Camera screenCam;
    public Vector2 padSize;

    public WorldBound screenBound;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.2f);

        Bounds worldBound = Global.Bound.GetBound();

        // The outline sits at y -0.1, just below the grid lines drawn at y 0.
        Gizmos.DrawLine(new Vector3(worldBound.min.x, -0.1f, worldBound.min.z), new Vector3(worldBound.min.x, -0.1f, worldBound.max.z));
        Gizmos.DrawLine(new Vector3(worldBound.max.x, -0.1f, worldBound.min.z), new Vector3(worldBound.max.x, -0.1f, worldBound.max.z));
        Gizmos.DrawLine(new Vector3(worldBound.min.x, -0.1f, worldBound.min.z), new Vector3(worldBound.max.x, -0.1f, worldBound.min.z));
        Gizmos.DrawLine(new Vector3(worldBound.min.x, -0.1f, worldBound.max.z), new Vector3(worldBound.max.x, -0.1f, worldBound.max.z));

        for (int i = 1; i < 8;i++ )
        {
            // (i + 1) % 2 is 1 for odd i, so odd lines get alpha 0.4 and even ones 0.2.
            Gizmos.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.2f + 0.2f * ((i + 1) % 2));
            // The middle line, i = 4 at half the width, is red for the x divisions; its alpha
            // stays 0.2 because 4 is even.
            if(i == 4)
            {
                Gizmos.color = new Color(Color.red.r, Color.red.g, Color.red.b, 0.2f + 0.2f * ((i + 1) % 2));
            }

            // Each line sits at min.x plus i eighths of the width, e.g. i = 2 with min.x -4 and a
            // size of 8 gives x -2.
            Gizmos.DrawLine(new Vector3(worldBound.min.x + (i * worldBound.size.x / 8), 0, worldBound.min.z), new Vector3(worldBound.min.x + (i * worldBound.size.x / 8), 0, worldBound.max.z));

        }
        for (int i = 1; i < 8; i++)
        {
            Gizmos.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.2f + 0.2f * ((i + 1) % 2));
            if (i == 4)
            {
                // The z midline is green.
                Gizmos.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0.2f + 0.2f * ((i + 1) % 2));
            }
            Gizmos.DrawLine(new Vector3(worldBound.min.x, 0, worldBound.min.z + (i * worldBound.size.z / 8)), new Vector3(worldBound.max.x, 0, worldBound.min.z + (i * worldBound.size.z / 8)));
        }
    }

}
