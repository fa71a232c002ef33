/*
 * Hands out a route's waypoints one at a time, bouncing between the ends or looping when circular,
 * and draws the route in the editor. Restart resets the index and direction fields that GetPoint's
 * iterator also uses.
 */
using System.Collections.Generic;
using UnityEngine;

public class Path : MonoBehaviour
{
    public bool circular;
    public Transform[] points;
    private int index;
    private int direction = 1;

    public IEnumerator<Transform> GetPoint()
    {
        if (points == null || points.Length < 1) { yield break; }

        direction = 1;
        index = 0;

        while (true)
        {
            yield return points[index];

            // With three points the non-circular order is 0,1,2,1,0,1,…. When circular, index
            // becomes -1 so adding 1 gives 0 (0,1,2,0,…). A single point gets direction 0 and
            // repeats.
            if (index <= 0) {direction = points.Length > 1 ? 1 : 0; }
            else if (index >= points.Length - 1 && !circular) { direction = -1; }
            else if (index >= points.Length - 1 && circular) { direction = 1; index = - 1; }

            index += direction;
        }
    }

    public Vector3 Restart()
    {
        index = 0;
        direction = 1;
        return points[0].position;
    }

    public void OnDrawGizmos()
    {
        if (points == null || points.Length <= 1) { return; }

        var numberOfPoints = points.Length;

        for (int i = 1; i < numberOfPoints; i++)
        {
            Gizmos.DrawLine(points[i - 1].position, points[i].position);
        }

        if (circular) { Gizmos.DrawLine(points[0].position, points[numberOfPoints - 1].position); }
    }
}
