// Stand-in for GoKit's GoSpline, part of a plain stand-in for the GoKit tweening library: a path of
// straight segments through the points, each segment taking an equal share of the way.
using UnityEngine;

public class GoSpline
{
    private readonly Vector3[] points;

    public GoSpline(Vector3[] points, bool useStraightLines)
    {
        this.points = points;
    }

    internal Vector3 getPointOnPath(float t)
    {
        float position = t * (points.Length - 1);
        int segment = (int)position;
        if (segment >= points.Length - 1)
        {
            return points[points.Length - 1];
        }
        return Vector3.Lerp(points[segment], points[segment + 1], position - segment);
    }
}
