/*
 * Drives SDKFacebookManager against the FB stub and checks what each call reports and what it
 * writes into FB.Graph. xUnit makes a new instance for each test, and the constructor logs out and
 * resets the graph to user "100" with all three permissions granted. Each test then fills further
 * paths and reads results from locals right after each call, which works only because the stub
 * answers synchronously and coroutines finish inside StartCoroutine. The class is also its own
 * IAchievments and IFeed, so it passes itself as the achievement and feed data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook;
using SelriRo.Game;
using UnityEngine;
using Xunit;

public class FacebookTests : IAchievments, IFeed
{
	readonly SDKFacebookManager _manager = new SDKFacebookManager();
	/// <summary>
	/// The order matches the statuses list that Permissions builds, so assertions can zip expected
	/// values against it.
	/// </summary>
	static readonly FacebookPermission[] All = { FacebookPermission.public_profile, FacebookPermission.user_friends, FacebookPermission.publish_actions };

	public FacebookTests()
	{
		// FB keeps its token in static state, which outlives each test instance, so it must be
		// cleared first.
		FB.Logout();
		FB.Graph.Clear();
		FB.Graph["/me"] = """{"id": "100", "name": "Sam Ro"}""";
		FB.Graph["/me/permissions"] = Permissions("granted", "granted", "granted");
	}

	/// <summary>
	/// Statuses are given in the order public_profile, user_friends, publish_actions, as "granted"
	/// or "declined".
	/// </summary>
	static string Permissions(string publicProfile, string userFriends, string publishActions) =>
		$$"""{"data": [{"permission": "public_profile", "status": "{{publicProfile}}"}, {"permission": "user_friends", "status": "{{userFriends}}"}, {"permission": "publish_actions", "status": "{{publishActions}}"}]}""";

	/// <summary>
	/// Returns the flag set in the callback. If Login answered later, this would always return
	/// false.
	/// </summary>
	bool LogIn()
	{
		var loggedIn = false;
		_manager.Login(success => loggedIn = success);
		return loggedIn;
	}

	[Fact]
	public void InitializeLoginAndLogout()
	{
		var initialized = false;
		_manager.Initialize(() => initialized = true);
		Assert.True(initialized && _manager.IsInitialized);

		var events = new List<FacebookEvents>();
		// The delegates are kept in a dictionary so Unsubscribe gets the very instances that were
		// subscribed.
		var handlers = Enum.GetValues<FacebookEvents>().ToDictionary(e => e, e => (EventHandler)((sender, args) => events.Add(e)));
		foreach (var pair in handlers)
			_manager.Subscribe(pair.Key, pair.Value);

		Assert.True(LogIn());
		Assert.True(_manager.IsLoggedIn);
		Assert.Equal("100", _manager.UserID);
		bool? loggedOut = null;
		_manager.Logout(success => loggedOut = success);
		Assert.True(loggedOut);
		Assert.False(_manager.IsLoggedIn);
		// After logout, UserID is expected to be "" rather than null.
		Assert.Equal("", _manager.UserID);
		Assert.Equal(new[] { FacebookEvents.StartLogin, FacebookEvents.FinishLogin, FacebookEvents.StartLogout, FacebookEvents.FinishLogout }, events);

		foreach (var pair in handlers)
			_manager.Unsubscribe(pair.Key, pair.Value);
		events.Clear();
		// With "/me" gone the stub's Login fails. The empty event list then also proves that the
		// handlers were really removed.
		FB.Graph.Remove("/me");
		Assert.False(LogIn());
		Assert.False(_manager.IsLoggedIn);
		Assert.Empty(events);
	}

	[Fact]
	public void PermissionStatusesAndPreparation()
	{
		LogIn();
		// email lies outside All, and user_friends is declined while publish_actions is missing.
		// Only public_profile should read true, so the expected row is true, false, false.
		FB.Graph["/me/permissions"] = """{"data": [{"permission": "public_profile", "status": "granted"}, {"permission": "user_friends", "status": "declined"}, {"permission": "email", "status": "granted"}]}""";
		IDictionary<FacebookPermission, bool> statuses = null;
		_manager.GetPermissionStatuses((success, result) => statuses = result);
		Assert.Equal(new[] { true, false, false }, All.Select(p => statuses[p]));

		var results = new List<FacebookOperationResult>();
		// The calls run in order: one declined permission gives PermissionDenied, all granted
		// gives Success, and the missing path makes the stub answer an error, giving
		// FacebookError. With the user logged out and "/me" gone, login fails and gives
		// LoginFailed.
		_manager.PreparePermissions(results.Add);
		FB.Graph["/me/permissions"] = Permissions("granted", "granted", "granted");
		_manager.PreparePermissions(results.Add);
		FB.Graph.Remove("/me/permissions");
		_manager.PreparePermissions(results.Add);
		FB.Logout();
		FB.Graph.Remove("/me");
		_manager.PreparePermissions(new[] { FacebookPermission.public_profile }, results.Add);
		Assert.Equal(new[] { FacebookOperationResult.PermissionDenied, FacebookOperationResult.Success, FacebookOperationResult.FacebookError, FacebookOperationResult.LoginFailed }, results);

		var operation = new SDKFacebookPreparePermissionsOperation(_manager);
		operation.Start(All, results.Add);
		// A second Start on an operation that is already in use is expected to throw.
		Assert.Throws<OperationCanceledException>(() => operation.Start(All, results.Add));
	}

	[Fact]
	public void FriendsAndTheirPictures()
	{
		LogIn();
		FB.Graph["/me/friends"] = """{"data": [{"id": "7", "name": "Ann"}, {"id": "8", "name": "Bob"}]}""";
		FB.Graph["/7/picture"] = """{"data": {"is_silhouette": false, "url": "https://pictures/7", "width": 50, "height": 60}}""";
		// This answer lacks is_silhouette. The test expects the call to fail and to pass a default
		// picture.
		FB.Graph["/8/picture"] = """{"data": {"url": "https://pictures/8", "width": 50, "height": 60}}""";
		FB.Graph["/me/taggable_friends"] = """{"data": [{"id": "t7", "name": "Ann", "picture": {"data": {"is_silhouette": true, "url": "https://pictures/7", "width": 64, "height": 64}}}, {"id": "t8", "name": "Bob", "picture": {"data": {"is_silhouette": false, "url": "https://pictures/8", "width": 64, "height": 64}}}]}""";

		IEnumerable<ApplicationFriendInfo> friends = null;
		_manager.GetApplicationFriends((success, result) => friends = result);
		Assert.Equal(new[] { "7:Ann", "8:Bob" }, friends.Select(f => f.ID + ":" + f.Name));

		var pictures = new List<(bool, FacebookFriendPictureInfo)>();
		_manager.GetApplicationFriendPictureInfo("7", 50, 60, (success, info) => pictures.Add((success, info)));
		_manager.GetApplicationFriendPictureInfo("8", 50, 60, (success, info) => pictures.Add((success, info)));
		// Tuple equality reaches FacebookFriendPictureInfo.Equals, which compares field by field.
		Assert.Equal((true, new FacebookFriendPictureInfo("https://pictures/7", 50, 60, false)), pictures[0]);
		Assert.Equal((false, default(FacebookFriendPictureInfo)), pictures[1]);

		IEnumerable<TaggableFriendInfo> taggable = null;
		_manager.GetTaggableFriends(64, (success, result) => taggable = result);
		Assert.Equal(new[] { "t7:Ann:True", "t8:Bob:False" }, taggable.Select(f => f.TaggableID + ":" + f.Name + ":" + f.PictureInfo.IsSilhouette));

		// Blanking Bob's taggable id is expected to fail the whole call with a null list, not just
		// drop one friend.
		FB.Graph["/me/taggable_friends"] = FB.Graph["/me/taggable_friends"].Replace("\"t8\"", "\"\"");
		var failed = false;
		_manager.GetTaggableFriends(64, (success, result) => failed = !success && result == null);
		Assert.True(failed);
	}

	[Fact]
	public void UserInfoAndPhoto()
	{
		LogIn();
		var path = Path.GetTempFileName();
		// A PNG's signature and the start of its IHDR chunk: 40 by 30 pixels.
		File.WriteAllBytes(path, new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 40, 0, 0, 0, 30, 8, 6, 0, 0, 0 });
		FB.Graph["/me/picture"] = $$$"""{"data": {"url": "{{{new Uri(path).AbsoluteUri}}}"}}""";

		Texture2D photo = null;
		_manager.GetUserPhoto(40, (success, texture) => photo = texture);
		// The file can be deleted straight away, as the stub has read it before GetUserPhoto
		// returned.
		File.Delete(path);
		Assert.Equal((40, 30), (photo.width, photo.height));

		IFacebookUserInfo info = null;
		_manager.GetUserInfo((success, result) => info = result);
		Assert.Equal("Sam Ro", info.Name);
	}

	public Dictionary<string, string> AchievmentsData => new Dictionary<string, string> { { "achievement", "https://game/first-win" } };
	/// <summary>
	/// A null ToId makes the stub's Feed store the post under "/me/feed".
	/// </summary>
	public string ToId => null;
	public string Link => "https://game";
	public string LinkName => "Play";
	public string LinkCaption => "Caption";
	public string LinkDescription => "Description";
	public string Picture => "https://game/picture.png";
	public string MediaSource => null;
	public string ActionName => null;
	public string ActionLink => null;
	public string Reference => "share";
	public Dictionary<string, string[]> Properties => null;

	[Fact]
	public void ScoresAchievementsAndFeedReachTheGraph()
	{
		var results = new List<bool>();
		LogIn();
		_manager.SendScores(1500, results.Add);
		_manager.SendAchivements(this, results.Add);
		_manager.SendFeed(this, results.Add);
		FB.Logout();
		// After logout the stub answers every API call with its not-logged-in error, so this last
		// call must report false.
		_manager.SendScores(1600, results.Add);

		Assert.Equal(new[] { true, true, true, false }, results);
		// The score is a string because the stub's POST serializes the form data as a Dictionary
		// of strings.
		Assert.Equal("""{"score":"1500"}""", FB.Graph["/me/scores"]);
		Assert.Equal("""{"achievement":"https://game/first-win"}""", FB.Graph["/me/achievements"]);
		Assert.Contains("\"link\":\"https://game\"", FB.Graph["/me/feed"]);
	}

	[Fact]
	public void VideoIsUploadedAndTaggedInOrder()
	{
		LogIn();
		var path = Path.GetTempFileName();
		File.WriteAllBytes(path, new byte[1234]);
		var results = new List<bool>();
		_manager.SendVideo(path, "fatality.mov", "Fatality & Friends", "Watch", new[] { "t8", "t7" }, results.Add, progress => { }, 0.5f);
		// The platform is static, so it is set back right after the call that should fail on
		// iPhone.
		Application.platform = RuntimePlatform.IPhonePlayer;
		_manager.SendVideo(path, "fatality.mov", "Fatality", "Watch", new[] { "t8" }, results.Add, progress => { }, 0.5f);
		Application.platform = RuntimePlatform.LinuxPlayer;
		FB.Logout();
		_manager.SendVideo(path, "fatality.mov", "Fatality", "Watch", new[] { "t8" }, results.Add, progress => { }, 0.5f);
		File.Delete(path);

		Assert.Equal(new[] { true, false, false }, results);
		// Single proves that only the first upload stored a video. Its tags keep the given order,
		// t8 then t7.
		var video = FB.Graph.Single(pair => pair.Value.Contains("fatality.mov")).Value;
		Assert.Contains("\"title\":\"Fatality \\u0026 Friends\"", video);
		Assert.Contains("\"file_size\":1234", video);
		Assert.Contains("\"tags\":[\"t8\",\"t7\"]", video);
	}

	[Fact]
	public void AppRequestSucceedsIsCancelledOrFails()
	{
		var results = new List<string>();
		// A null friends list adds only the result name, which gives "Cancelled" and "Error" in
		// the expected list.
		Action<AppRequestOperationResult, IEnumerable<string>> callback = (result, friends) => results.Add(result + (friends == null ? "" : ":" + string.Join(",", friends)));
		LogIn();
		_manager.SendAppRequst(new[] { "7", "8" }, callback);
		_manager.SendAppRequst(null, callback);
		FB.Logout();
		_manager.SendAppRequst(new[] { "7" }, callback);

		Assert.Equal(new[] { "Success:7,8", "Cancelled", "Error" }, results);
	}
}
