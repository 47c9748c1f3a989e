/*
 * Checks that GeometryHelper merges renderer bounds into one enclosing box, lists that box's eight
 * corners, and projects points through a camera into a screen rectangle that stays on the screen.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GeometryHelperTests
{
	static Renderer MakeRenderer(Vector3 center, Vector3 size)
	{
		var renderer = new GameObject("Box").AddComponent<Renderer>();
		renderer.bounds = new Bounds(center, size);
		return renderer;
	}

	[Fact]
	public void RendererBoundsEncloseEveryRenderer()
	{
		// An empty list gives a zero-sized box at the origin, not an error.
		var none = GeometryHelper.GetRendererBounds(new List<Renderer>());
		Assert.Equal((Vector3.zero, Vector3.zero), (none.center, none.size));

		var bounds = GeometryHelper.GetRendererBounds(new List<Renderer>
		{
			MakeRenderer(new Vector3(5, 5, 5), new Vector3(2, 2, 2)),
			MakeRenderer(new Vector3(9, 5, 5), new Vector3(2, 4, 2)),
		});
		// Box one spans (4,4,4) to (6,6,6) and box two spans (8,3,4) to (10,7,6), so the union
		// runs from (4,3,4) to (10,7,6): centre (7,5,5), size (6,4,2).
		Assert.Equal((new Vector3(7, 5, 5), new Vector3(6, 4, 2)), (bounds.center, bounds.size));

		var corners = GeometryHelper.GetWorldPoints(bounds);
		Assert.Equal(8, corners.Length);
		// The first corner is the box maximum and the last is its minimum.
		Assert.Equal(new Vector3(10, 7, 6), corners[0]);
		Assert.Equal(new Vector3(4, 3, 4), corners[7]);
	}

	[Fact]
	public void ScreenRectIsClampedToTheScreen()
	{
		Screen.SetResolution(800, 600, false);
		var camera = new GameObject("Camera").AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);

		// 60 pixels a unit around the screen's centre (400, 300).
		var rect = GeometryHelper.GetScreenRect(new[] { new Vector3(-1, -1, 0), new Vector3(2, 1, 5) }, camera);
		Assert.Equal((340f, 521f, 240f, 361f), (rect.xMin, rect.xMax, rect.yMin, rect.yMax));

		var clamped = GeometryHelper.GetScreenRect(new[] { new Vector2(-10, 0), new Vector2(0, 10) }, camera);
		// Points off the screen are clamped, as the expected xMin of 1 and yMax of 599 on a
		// 600-pixel screen show.
		Assert.Equal((1f, 401f, 300f, 599f), (clamped.xMin, clamped.xMax, clamped.yMin, clamped.yMax));
	}
}
