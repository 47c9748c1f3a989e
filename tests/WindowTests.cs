/*
 * Shows that a ConfirmDialog builds its view from a copy of a prefab, writes its four texts into
 * that copy, forwards UIEvent button clicks to its own subscribers, and destroys the copy on
 * Dispose.
 */
using System;
using BrasaNia;
using UnityEngine;
using Xunit;

public class DialogElements : MonoBehaviour, IConfirmDialogElements
{
	public string Title { get; set; }
	public string Message { get; set; }
	public string ConfirmButtonText { get; set; }
	public string RejectButtonText { get; set; }
}

public class QuitDialog : ConfirmDialog
{
	public QuitDialog(GameObject prefab) : base(prefab, "Quit", "Leave the game?", "Yes", "No") { }

	/// <summary>
	/// Elements are found on the dialog's copy, so the texts land there and not on the prefab.
	/// </summary>
	protected override T Elements<T>() => gameObject.GetComponent<T>();
	public GameObject View => gameObject;
}

public class WindowTests
{
	public static GameObject MakePrefab()
	{
		var prefab = new GameObject("QuitDialogPrf");
		prefab.AddComponent<DialogElements>();
		foreach (var (name, type, value) in new[] { ("Confirm", typeof(DialogsEvents), "ConfirmSelected"), ("Close", typeof(WindowBaseEvents), "CloseSelected") })
		{
			var button = new GameObject(name);
			button.transform.parent = prefab.transform;
			var uiEvent = button.AddComponent<UIEvent>();
			// Each button names its enum by a type-and-assembly string plus a value name, which
			// the dialog maps to its own events.
			uiEvent.EnumType = type.FullName + ", Assembly-CSharp";
			uiEvent.EnumValue = value;
		}
		return prefab;
	}

	[Fact]
	public void DialogShowsItsTextsAndForwardsClicks()
	{
		var prefab = MakePrefab();
		var dialog = new QuitDialog(prefab);
		var copy = dialog.View;
		var elements = copy.GetComponent<DialogElements>();
		Assert.Equal("QuitDialogPrf", copy.name);
		// The copy keeps the prefab's name, with no "(Clone)" suffix, yet it is a separate object.
		Assert.NotSame(prefab, copy);
		Assert.Equal(("Quit", "Leave the game?", "Yes", "No"), (elements.Title, elements.Message, elements.ConfirmButtonText, elements.RejectButtonText));
		Assert.Null(prefab.GetComponent<DialogElements>().Title);

		object confirmedBy = null, closedBy = null;
		dialog.Subscribe(DialogsEvents.ConfirmSelected, (sender, args) => confirmedBy = sender);
		dialog.Subscribe(WindowBaseEvents.CloseSelected, (sender, args) => closedBy = sender);
		var buttons = copy.GetComponentsInChildren<UIEvent>();
		// Children come back in hierarchy order, so index 0 is Confirm and index 1 is Close.
		buttons[0].Raise();
		Assert.Same(dialog, confirmedBy);
		Assert.Null(closedBy);
		buttons[1].Raise();
		Assert.Same(dialog, closedBy);

		confirmedBy = null;
		dialog.Dispose();
		buttons[0].Raise();
		Assert.Null(confirmedBy);
		// Unity's overloaded == makes the destroyed copy equal null, while the prefab survives.
		Assert.True(copy == null);
		Assert.False(prefab == null);
	}
}
