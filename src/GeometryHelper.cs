/*
 * Builds bounding boxes for Unity objects, in world space and on screen. Renderer bounds can be
 * merged into one box, expanded into its eight corners, and projected through a camera to a screen
 * rectangle. Both GetScreenRect overloads project their points and share BuildScreenRect for the
 * min/max reduction and clamping.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GeometryHelper
{
    /// <summary>Calculate a bounding box that includes all Renderers.</summary>
    public static Bounds GetRendererBounds(List<Renderer> renderers)
    {
        // An empty list gives a zero-size box at the origin instead of throwing.
        if (renderers.Count == 0)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }

        // Seeding with the first renderer's bounds keeps the origin out of the result, which a
        // zero Bounds seed would force in.
        var bounds = renderers[0].bounds;
        for (var i = 1; i < renderers.Count; i++)
        {
            bounds.Encapsulate(renderers[i].bounds);
        }
        return bounds;
    }

    private static Rect BuildScreenRect(Vector2[] screenPoints)
    {
        // An empty array makes Min throw, so both GetScreenRect overloads need at least one point.
        var minX = screenPoints.Min(point => point.x);
        var maxX = screenPoints.Max(point => point.x);
        var minY = screenPoints.Min(point => point.y);
        var maxY = screenPoints.Max(point => point.y);
        // The +1 keeps a single point from giving zero size: x from 10 to 10 gives width 1.
        var rect = new Rect(minX, minY, maxX - minX + 1, maxY - minY + 1);
        // Each edge is clamped to [1, size-1]. On a 1920-wide screen, xMax 2500 becomes 1919, and
        // a box fully off one side collapses to zero width.
        rect.xMin = Mathf.Clamp(rect.xMin, 1, Screen.width - 1);
        rect.xMax = Mathf.Clamp(rect.xMax, 1, Screen.width - 1);
        rect.yMin = Mathf.Clamp(rect.yMin, 1, Screen.height - 1);
        rect.yMax = Mathf.Clamp(rect.yMax, 1, Screen.height - 1);
        return rect;
    }

    /// <summary>Calculate a 2D bounding box for the given 3D <paramref name="worldPoints"/>.</summary>
    public static Rect GetScreenRect(Vector3[] worldPoints, Camera camera)
    {
        var screenPoints = new Vector2[worldPoints.Length];
        for (var i = 0; i < worldPoints.Length; ++i)
        {
            // The Vector3 result is narrowed to Vector2, so depth is dropped and points behind the
            // camera are not told apart.
            screenPoints[i] = camera.WorldToScreenPoint(worldPoints[i]);
        }
        return BuildScreenRect(screenPoints);
    }

    /// <summary>Calculate a 2D bounding box for the given 2D <paramref name="worldPoints"/>.</summary>
    public static Rect GetScreenRect(Vector2[] worldPoints, Camera camera)
    {
        var screenPoints = new Vector2[worldPoints.Length];
        for (var i = 0; i < worldPoints.Length; ++i)
        {
            // Each Vector2 widens to a Vector3 with z = 0 before projection.
            screenPoints[i] = camera.WorldToScreenPoint(worldPoints[i]);
        }
        return BuildScreenRect(screenPoints);
    }

    /// <summary>Return the Vector3 points for each of the 8 corners of the given Bounds.</summary>
    public static Vector3[] GetWorldPoints(Bounds bounds)
    {
        var worldPoints = new Vector3[8]; // Bounds/Box has 8 corners.

        var center = bounds.center;
        var extents = bounds.extents;
        var right = center.x + extents.x;
        var left = center.x - extents.x;
        var top = center.y + extents.y;
        var bottom = center.y - extents.y;
        var front = center.z + extents.z;
        var back = center.z - extents.z;

        // Indices 0–3 are the front face (max z) and 4–7 the back. Each face runs right-top,
        // left-top, right-bottom, left-bottom.
        worldPoints[0] = new Vector3(right, top,    front);
        worldPoints[1] = new Vector3(left,  top,    front);
        worldPoints[2] = new Vector3(right, bottom, front);
        worldPoints[3] = new Vector3(left,  bottom, front);
        worldPoints[4] = new Vector3(right, top,    back);
        worldPoints[5] = new Vector3(left,  top,    back);
        worldPoints[6] = new Vector3(right, bottom, back);
        worldPoints[7] = new Vector3(left,  bottom, back);

        return worldPoints;
    }
}
