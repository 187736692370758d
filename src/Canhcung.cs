/*
 * Each frame draws a three-point line from tagetdich through taget to taget2.
 */
using UnityEngine;

public class Canhcung : MonoBehaviour {
    public LineRenderer lineRenderer;
    public Color c1 = Color.yellow;
    public Color c2 = Color.red;
    public int lengthOfLineRenderer = 3;
    Vector3[] points;
    public GameObject taget;
    public GameObject taget2;
    public GameObject tagetdich;
    // Use this for initialization
    void Start () {
        lineRenderer.SetWidth(0.04f, 0.04f);
        lineRenderer.SetVertexCount(lengthOfLineRenderer);
        // Update writes indices 0 to 2, so lengthOfLineRenderer must be at least 3.
        points = new Vector3[lengthOfLineRenderer];
    }
	
	// Update is called once per frame
	void Update () {
        points[0] = tagetdich.transform.position;
        points[1] = taget.transform.position;
        points[2] = taget2.transform.position;
        lineRenderer.SetPositions(points);
    }
}
