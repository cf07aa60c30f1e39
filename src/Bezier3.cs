/*
 * Stores the three points of a quadratic Bezier curve, and GetPoint blends a, b and c with the
 * weights (1-t)², 2t(1-t) and t².
 */
using UnityEngine;

public class Bezier3
{
    public Vector3 a;
    public Vector3 b;
    public Vector3 c;

    public Bezier3(Vector3 a, Vector3 b, Vector3 c)
    {
        this.a = a;
        this.b = b;
        this.c = c;
    }

    public virtual Vector3 GetPoint(float t)
    {

        var u = 1 - t;
        var tt = t * t;
        var uu = u * u;
        // At t = 0.5 the weights are 0.25, 0.5 and 0.25, so b counts twice as much as either end.
        var ut2 = 2 * t * u;

        return new Vector3
        (
        a.x * uu + b.x * ut2 + c.x * tt,
        a.y * uu + b.y * ut2 + c.y * tt,
        a.z * uu + b.z * ut2 + c.z * tt
        );
    }

}
