/*
 * Exercises the BrasaNia tool helpers: loading prefabs through enum resource paths, parsing
 * command-line flags, MD5, XML and compression round trips, attribute and type lookups, and Unity
 * hierarchy walks. SavedScore is a plain record used for the XML round trips, and its UIEvent
 * attribute gives the type scan one more type to find.
 */
using System;
using System.IO;
using System.Linq;
using BrasaNia;
using BrasaNia.Tools;
using SelriRo.Game;
using UnityEngine;
using Xunit;

[UIEvent(UIEventCategory.Navigation)]
public class SavedScore
{
	public string Name;
	public int Score;
}

public class ToolsTests
{
	[Fact]
	public void ResourcesContainerLoadsByResourcePath()
	{
		var container = new ResourcesContainer<GameObject>();
		// The path on Planet holds a "$" that this function fills, so each colour variant loads as
		// its own entry.
		Func<string, string> red = path => path.Replace("$", "Red");

		Assert.Equal("LeaderBoardMenuPrf", container.Add(LeaderBoardTypes.Menu).name);
		Assert.Equal("PlanetMediumRedPrf", container.Add(LevelSelectionTypes.Planet, red).name);
		Assert.Equal("PlanetMediumBluePrf", container.Add(LevelSelectionTypes.Planet, path => path.Replace("$", "Blue")).name);
		// The indexer finds the entry by the same key and path function, returning the Red asset
		// rather than the Blue.
		Assert.Equal("PlanetMediumRedPrf", container[LevelSelectionTypes.Planet, red].name);
		// Adding a key twice throws, as does adding an enum value that has no
		// ResourcePathAttribute.
		Assert.Throws<ArgumentException>(() => container.Add(LeaderBoardTypes.Menu));
		Assert.Throws<ArgumentException>(() => container.Add(InvisibleModeType.Regular));

		container.Remove(LevelSelectionTypes.Planet, red);
		Assert.Equal(new[] { "LeaderBoardMenuPrf", "PlanetMediumBluePrf" }, container.Select(asset => asset.name));
		container.Clear();
		Assert.Empty(container);
	}

	[Fact]
	public void ArgumentsReadEveryFlagForm()
	{
		var arguments = new Arguments(new[] { "-level", "3", "--mode=pvp", "/name:\"Sam Ro\"", "-debug", "--level=9", "-fast", "-path", "C:\\Games" });

		// The later "--level=9" does not overwrite the first value.
		Assert.Equal("3", arguments["level"]);
		// Keys match regardless of case. The "-", "--" and "/" prefixes and the "=" and ":"
		// separators all work, and quotes around a value are dropped.
		Assert.Equal("pvp", arguments["MODE"]);
		Assert.Equal("Sam Ro", arguments["name"]);
		// A flag followed directly by another flag reads as "true".
		Assert.Equal("true", arguments["debug"]);
		Assert.Equal("true", arguments["fast"]);
		Assert.Equal("C:\\Games", arguments["path"]);
		Assert.Null(arguments["missing"]);
	}

	[Fact]
	public void HashesXmlAndCompression()
	{
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Manager.GetMd5Hash("abc"));
		// GetMd5Hash returns lower-case hex, while verification ignores the case of the digits.
		Assert.True(MD5Manager.VerifyMd5Hash("abc", "900150983CD24FB0D6963F7D28E17F72"));
		Assert.False(MD5Manager.VerifyMd5Hash("abd", "900150983cd24fb0d6963f7d28e17f72"));

		var score = new SavedScore { Name = "Sam", Score = 42 };
		var fromText = XML.Deserialize<SavedScore>(XML.Serialize(score));
		Assert.Equal(("Sam", 42), (fromText.Name, fromText.Score));
		var path = Path.GetTempFileName();
		XML.SerializeToFile(score, path);
		var fromFile = XML.DeserializeFromFile<SavedScore>(path);
		File.Delete(path);
		Assert.Equal(("Sam", 42), (fromFile.Name, fromFile.Score));

		Assert.Equal("text", StringCompressor.DecompressString(StringCompressor.CompressString("text")));
	}

	[Fact]
	public void CommonExtensionsFindAttributesAndTypes()
	{
		Assert.Equal("Prefabs/GUI/Leaderboard/LeaderBoardSlotPrf", LeaderBoardTypes.Slot.GetAttributeOfType<ResourcePathAttribute>().Path);
		Assert.Null(InvisibleModeType.Regular.GetAttributeOfType<ResourcePathAttribute>());
		// Attributes are read from enum values and from types alike, and a missing attribute gives
		// null rather than an exception.
		Assert.Equal(typeof(LeaderboardState), typeof(LeaderBoardTypes).GetAttributeOfType<OwnerAttribute>().Owner);
		Assert.Equal(UIEventCategory.Dialogs, typeof(DialogsEvents).GetAttributeOfType<UIEventAttribute>().Category);
		Assert.Null(typeof(LeaderBoardTypes).GetAttributeOfType<UIEventAttribute>());
		Assert.Equal(new[] { typeof(DialogsEvents), typeof(SavedScore), typeof(WindowBaseEvents) },
			CommonExtensions.GetTypesWith<UIEventAttribute>().OrderBy(t => t.Name));
		Assert.Equal(typeof(StateMachine), AppDomain.CurrentDomain.GetType("BrasaNia.StateMachine"));
		// The lookup needs the namespace-qualified name, and the bare class name finds nothing.
		Assert.Null(AppDomain.CurrentDomain.GetType("StateMachine"));

		// The part matched by the wildcard is returned, whether or not any text comes before it.
		Assert.Equal("cat", "img_cat.png".CropByPattern("img_*.png", '*'));
		Assert.Equal("cat", "cat.png".CropByPattern("*.png", '*'));
		// In C# -3 % 2 is -1, so these checks pin down how negative numbers are handled.
		Assert.True((-3).IsOdd());
		Assert.False((-4).IsOdd());
	}

	[Fact]
	public void UnityExtensionsWalkTheHierarchy()
	{
		var root = new GameObject("Root(Clone)");
		var child = new GameObject("Child");
		var grandchild = new GameObject("Grandchild");
		var sibling = new GameObject("Sibling");
		child.transform.parent = root.transform;
		grandchild.transform.parent = child.transform;
		sibling.transform.parent = root.transform;
		var rootCamera = root.AddComponent<Camera>();
		var childCamera = child.AddComponent<Camera>();
		var siblingCamera = sibling.AddComponent<Camera>();

		// Children are visited depth first, each subtree before the next sibling.
		Assert.Equal(new[] { root, child, grandchild, sibling }, root.GetSelfAndChildrenRecursively());
		Assert.Equal(new[] { rootCamera, childCamera, siblingCamera }, root.GetComponentsRecursively<Camera>());
		Assert.Equal(new[] { childCamera }, child.GetComponentsRecursively<Camera>());
		Assert.Same(childCamera, grandchild.transform.GetComponentInParentRecursive<Camera>());
		Assert.Same(rootCamera, child.transform.GetComponentInParentRecursive<Camera>());
		// Without the flag the search starts at the parent and skips the transform's own camera;
		// passing true includes it.
		Assert.Same(childCamera, child.transform.GetComponentInParentRecursive<Camera>(true));
		Assert.Null(root.transform.GetComponentInParentRecursive<Camera>());
		// Results run from the nearest ancestor outward.
		Assert.Equal(new[] { childCamera, rootCamera }, grandchild.transform.GetComponentsInParentRecursive<Camera>());
		Assert.Equal(new[] { childCamera, rootCamera }, child.transform.GetComponentsInParentRecursive<Camera>(true));

		root.transform.position = new Vector3(0, 0, 0);
		child.transform.position = new Vector3(2, 4, 6);
		// The centre is the mean of the positions: ((0+2)/2, (0+4)/2, (0+6)/2) = (1,2,3).
		Assert.Equal(new Vector3(1, 2, 3), new[] { root.transform, child.transform }.CenterPoint());

		var texture = new Texture2D(2, 3);
		// One colour fills every pixel, and it is checked at (1,2), the last column and row of the
		// 2x3 texture.
		texture.SetPixels(new Color(1, 0, 0, 1));
		Assert.Equal(new Color(1, 0, 0, 1), texture.GetPixel(1, 2));

		root.RemoveClonePrefixFromName();
		Assert.Equal("Root", root.name);
	}
}
