// Plays Unity's part for the game's code: builds in code what Unity's editor and scenes would hold,
// and prints what the project's own code computes.
using System;
using System.Collections.Generic;
using System.Linq;
using BrasaNia;
using Facebook;
using SelriRo.Game;
using UnityEngine;

class LobbyState : UnityState
{
	protected override void Awake(StateParams stateParams) { new LobbyMusic(this); }
}

class LobbyMusic : UnityStateChild<LobbyState>
{
	public LobbyMusic(LobbyState state) : base(state) { }
	protected override void Activate() { Console.WriteLine("  LobbyMusic activated"); }
	protected override void Destroy() { Console.WriteLine("  LobbyMusic destroyed"); }
}

/// <summary>
/// This is the component that the prefab carries. QuitDialog reaches it through GetComponent on its
/// gameObject, so title, message and button texts land in these four properties.
/// </summary>
class Elements : MonoBehaviour, IConfirmDialogElements
{
	public string Title { get; set; }
	public string Message { get; set; }
	public string ConfirmButtonText { get; set; }
	public string RejectButtonText { get; set; }
}

class QuitDialog : ConfirmDialog
{
	public QuitDialog(GameObject prefab) : base(prefab, "Quit", "Leave the game?", "Yes", "No") { }
	/// <summary>
	/// Elements are read from the dialog's own gameObject, so the prefab must carry a component
	/// that implements T.
	/// </summary>
	protected override T Elements<T>() { return gameObject.GetComponent<T>(); }
	public GameObject View { get { return gameObject; } }
}

static class Program
{
	static void Main()
	{
		Console.WriteLine("StateMachine:");
		var machine = new StateMachine();
		// Every StateMachineEvents value gets a subscriber. Each lambda captures the foreach
		// variable of its own iteration, so each line prints the event that fired.
		foreach (StateMachineEvents e in Enum.GetValues(typeof(StateMachineEvents)))
			machine.Subscribe(e, (sender, args) => Console.WriteLine("  " + e + " " + ((StateMachineEventArgs)args).CurrentState.GetType().Name));
		machine.Push<LobbyState>();
		machine.Pop();

		Console.WriteLine("ConfirmDialog:");
		var prefab = new GameObject("QuitDialogPrf");
		prefab.AddComponent<Elements>();
		var button = new GameObject("ConfirmButton");
		// The button is made a child so that GetComponentsInChildren below finds its UIEvent.
		button.transform.parent = prefab.transform;
		var click = button.AddComponent<UIEvent>();
		// The event is named by strings, an assembly-qualified enum type and a member name, the
		// way a scene stores it.
		click.EnumType = "BrasaNia.DialogsEvents, Assembly-CSharp";
		click.EnumValue = "ConfirmSelected";
		var dialog = new QuitDialog(prefab);
		var view = dialog.View;
		var elements = view.GetComponent<Elements>();
		Console.WriteLine("  " + view.name + ": " + elements.Title + " / " + elements.Message + " [" + elements.ConfirmButtonText + "] [" + elements.RejectButtonText + "]");
		dialog.Subscribe(DialogsEvents.ConfirmSelected, (sender, args) => Console.WriteLine("  ConfirmSelected from " + sender.GetType().Name));
		// The root holds no UIEvent and its own components come first, so index 0 is the button's.
		view.GetComponentsInChildren<UIEvent>()[0].Raise();
		dialog.Dispose();
		// This == is Unity's overload, under which a destroyed object reads as null.
		Console.WriteLine("  disposed, view destroyed: " + (view == null));

		Console.WriteLine("ResourcesContainer:");
		var resources = new ResourcesContainer<GameObject>();
		Console.WriteLine("  LeaderBoardTypes.Menu: " + resources.Add(LeaderBoardTypes.Menu).name);

		Console.WriteLine("Facebook:");
		// The stub answers every Facebook call from FB.Graph, so these paths must be filled before
		// the manager is used.
		FB.Graph["/me"] = "{\"id\": \"100\", \"name\": \"Sam Ro\"}";
		FB.Graph["/me/permissions"] = "{\"data\": [{\"permission\": \"public_profile\", \"status\": \"granted\"}, {\"permission\": \"user_friends\", \"status\": \"granted\"}, {\"permission\": \"publish_actions\", \"status\": \"granted\"}]}";
		FB.Graph["/me/friends"] = "{\"data\": [{\"id\": \"7\", \"name\": \"Ann\"}, {\"id\": \"8\", \"name\": \"Bob\"}]}";
		var facebook = FacebookManager.Instance;
		facebook.Initialize(() => Console.WriteLine("  Initialize: initialized " + facebook.IsInitialized));
		facebook.PreparePermissions(result => Console.WriteLine("  PreparePermissions: " + result + ", user " + facebook.UserID));
		facebook.GetApplicationFriends((success, friends) => Console.WriteLine("  GetApplicationFriends: " + success + ", " + string.Join(", ", friends.Select(f => f.Name + " (" + f.ID + ")"))));
		facebook.SendScores(1500, success => Console.WriteLine("  SendScores: " + success + ", the graph holds " + FB.Graph["/me/scores"]));
		facebook.Logout(success => Console.WriteLine("  Logout: " + success + ", logged in " + facebook.IsLoggedIn));

		Console.WriteLine("GeometryHelper:");
		var camera = new GameObject("Camera").AddComponent<Camera>();
		// The boxes span x -2.5..3.5 and y -1.5..1.5, so together they enclose a box centred at
		// (0.5, 0, 0) with size (6, 3, 1). At 768 / (2 * 5) = 76.8 pixels per unit, x -2.5 maps to
		// 320 and x 3.5 to 780.8.
		camera.transform.position = new Vector3(0, 0, -10);
		var renderers = new List<Renderer>();
		foreach (var center in new[] { new Vector3(-2, 1, 0), new Vector3(3, -1, 0) })
		{
			var renderer = new GameObject("Box").AddComponent<Renderer>();
			renderer.bounds = new Bounds(center, new Vector3(1, 1, 1));
			renderers.Add(renderer);
		}
		var bounds = GeometryHelper.GetRendererBounds(renderers);
		var rect = GeometryHelper.GetScreenRect(GeometryHelper.GetWorldPoints(bounds), camera);
		Console.WriteLine("  bounds center " + bounds.center + ", size " + bounds.size);
		Console.WriteLine("  screen rect x {0:0.#}..{1:0.#}, y {2:0.#}..{3:0.#} on {4}x{5}", rect.xMin, rect.xMax, rect.yMin, rect.yMax, Screen.width, Screen.height);
	}
}
