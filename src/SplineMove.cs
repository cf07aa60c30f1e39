/*
 * Builds a quadratic Bezier arc from a start point up over to a target and can show it as a row of
 * spheres. Start resolves both ends from transforms or the serialized positions, builds the curve
 * and spawns the spheres only when displayPreview is set. Update rebuilds the curve when the start
 * transform or the target moves and, while the preview is on, lays the spheres along it.
 * ShowPreview and HidePreview switch that display on and off, and hidden spheres are parked far
 * away rather than destroyed.
 */
using UnityEngine;


public class SplineMove : MonoBehaviour
{
    public Transform start;
    public Vector3 startPos;

    public Transform target;
    public Vector3 targetPos;
    public int SpheresCount;
    private Vector3 targetLastPosition;

    private Vector3 center;
    public Bezier3 curve;

    private float timer;

    private bool isPreviewEnabled;

    public GameObject spherePrefab;

    public bool displayPreview;

    private GameObject[] spheres;

    void Start()
    {
        // Scenes at build index 5 or later use 40 spheres, whatever the inspector holds.
        if (Application.loadedLevel >= 5) SpheresCount = 40;

        if (start != null)
        {
            startPos = start.position;
        }
        else if (startPos == Vector3.zero)
        {
            startPos = transform.position;
        }

        if (target != null) targetPos = target.position;


        changeBezier();

        if (!displayPreview)
        {
            isPreviewEnabled = false;
        }
        else
        {
            spheres = new GameObject[SpheresCount];
            for (int i = 0; i < SpheresCount; i++)
            {
                // Spheres wait at (-9999,-9999,-9999), far outside the scene, until they are
                // placed.
                spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
            }
        }

        if (target != null)
        {
            targetLastPosition = target.position;
        }
        else
        {
            targetLastPosition = targetPos;
        }
    }



    void Update()
    {
        if (target != null)
            targetPos = target.position;
        if (start != null)
            if (start.position != startPos) { startPos = start.position; changeBezier(); }

        // targetLastPosition is refreshed only inside the preview branch, so with the preview off
        // a moved target rebuilds the curve on every later frame.
        if (targetPos != targetLastPosition)
        {

            changeBezier();
        }

        if (isPreviewEnabled == true)
        {
            // Spheres follow the arc every frame while the preview is on.
            for (int i = 0; i < spheres.Length; i++)
            {
                // Samples t = i / spheres.Length, so with 40 spheres sphere 20 sits at t 0.5 and
                // the last at 0.975, and none lands exactly on the target.
                spheres[i].transform.position = curve.GetPoint((i * 0.1f) / (spheres.Length / 10f));
            }

            if (target != null)
            {
                targetLastPosition = target.position;
            }
            else
            {
                targetLastPosition = targetPos;
            }
        }
    }

    void changeBezier()
    {
        // The control point is the midpoint between the start and the target, raised by half
        // their distance. From the origin to (10,0,0) that gives (5,5,0).
        Vector3 a = targetPos - startPos;

        Vector3 b = Vector3.MoveTowards(startPos, targetPos, a.magnitude / 2);
        center = b + Vector3.up * (a.magnitude / 2);

        curve = new Bezier3(startPos, center, targetPos);
    }

    /// <summary>
    /// Spawns the spheres on first use if Start did not, then turns the preview on, and the next
    /// Update places them.
    /// </summary>
    public void ShowPreview()
    {
        if (spheres == null)
        {
            spheres = new GameObject[SpheresCount];
            for (int i = 0; i < SpheresCount; i++)
            {
                spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
            }
        }
        isPreviewEnabled = true;
    }

    /// <summary>
    /// Parks every sphere instead of destroying it so ShowPreview can reuse them, which needs the
    /// spheres to exist already, from Start with displayPreview or an earlier ShowPreview.
    /// </summary>
    public void HidePreview()
    {
        isPreviewEnabled = false;
        for (int i = 0; i < spheres.Length; i++)
        {
            spheres[i].transform.position = new Vector3(-9999, -9999, -9999);
        }
    }

}
