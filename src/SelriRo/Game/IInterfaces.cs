/*
 * Declares the contracts the game codes against for video playback, logging, Facebook access,
 * fatality video capture, feed posts, ordered UI panels, the planets wheel and battle result
 * windows. The Facebook and video operations report their outcome through callbacks rather than
 * return values, mostly with a bool success flag first and any data second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SelriRo.Game {
	/// <summary>
	/// LoadVideo reports success through its bool callback, and Play signals the end of playback
	/// through onVideoFinished.
	/// </summary>
	public interface IVideoTexturePlayer {
		void Initialize();

		void LoadVideo(string videoPath, Action<bool> callback);
		void Play(Action onVideoFinished);
		void Stop();

		void Destroy();
	}

    public interface IAchievments {
		Dictionary<string, string> AchievmentsData { get; }
    }

	public interface IDebugManager {
		void Log(object message);
		void Log(object message, Object context);
		void LogWarning(object message);
		void LogWarning(object message, Object context);
		void LogError(object message);
		void LogError(object message, Object context);
		void LogException(Exception e);
		void LogException(Exception e, Object context);
	}

	public interface IFacebookManager {
		bool IsInitialized { get; }
		bool IsLoggedIn { get; }
		string UserID { get; }

		void Initialize(Action OnInitialized);
		void Login(Action<bool> callback);
		void Login(IEnumerable<FacebookPermission> permissions, Action<bool> callback);
		void Logout(Action<bool> onLoggedOut);
		/// <summary>
		/// Both overloads answer with a success flag and a map from each FacebookPermission to a
		/// bool status.
		/// </summary>
		void GetPermissionStatuses(IEnumerable<FacebookPermission> permissionsToRequest, Action<bool, IDictionary<FacebookPermission, bool>> callback);
		void GetPermissionStatuses(Action<bool, IDictionary<FacebookPermission, bool>> callback);
		void GetApplicationFriends(Action<bool, IEnumerable<ApplicationFriendInfo>> callback);
		void GetApplicationFriendPictureInfo(string friendID, int desiredWidth, int desiredHeight, Action<bool, FacebookFriendPictureInfo> callback);
		void GetTaggableFriends(int desiredAvatarSize, Action<bool, IEnumerable<TaggableFriendInfo>> callback);
		void GetUserPhoto(int photoHeight, Action<bool, Texture2D> callback);
		void GetUserInfo(Action<bool, IFacebookUserInfo> callback);
		void SendScores(int scores, Action<bool> callback);
		void SendAchivements(IAchievments achievments, Action<bool> callback);
		void SendFeed(IFeed feed, Action<bool> callback);
		/// <summary>
		/// Besides the final bool result, this call takes a float progress callback and a frequency
		/// value for it.
		/// </summary>
		void SendVideo(string filePath, string fileName, string title, string description, IEnumerable<string> friendsTags, Action<bool> callback, Action<float> progressCallback, float progressFrequency);
		void SendAppRequst(IEnumerable<string> friendsToRequest, Action<AppRequestOperationResult, IEnumerable<string>> callback);
		void PreparePermissions(Action<FacebookOperationResult> callback);
		void PreparePermissions(IEnumerable<FacebookPermission> permissions, Action<FacebookOperationResult> callback);
		/// <summary>
		/// Handlers are registered per FacebookEvents value with an optional priority that defaults
		/// to 0; Unsubscribe takes the same event and handler pair.
		/// </summary>
		void Subscribe(FacebookEvents eventType, EventHandler handler, int priority = 0);
		void Unsubscribe(FacebookEvents eventType, EventHandler handler);
	}

	public interface IFacebookUserInfo {
		string Name { get; }
	}

	public interface IFatalityVideoManager {
		void CheckIfRecordingIsSupported(Action<bool> callback);
		void DownloadGifVideo(string gifID, Action<bool> callback);
		string GetRawGifVideoLocalPathByGifID(string gifID);
		/// <summary>
		/// StartRecording takes VideoTypes through params, so a single call may name several video
		/// types at once.
		/// </summary>
		void StartRecording(params VideoTypes[] videoTypes);
		/// <summary>
		/// onRecordingEnded defaults to null, so callers may stop without a completion callback.
		/// </summary>
		void StopRecording(Action onRecordingEnded = null);
		void PreviewVideo();
		/// <summary>
		/// videoTypeToAdd comes before the params array because a params parameter must be last.
		/// </summary>
		void MergeVideos(Action<bool> callback, VideoTypes videoTypeToAdd, params VideoTypes[] mergedVideoTypes);
		void MergeSnapshotVideoWithFatality(Action<bool> callback);
		void MergeFatalityVideoWithOutro(Action<bool> callback, params VideoTypes[] fatalityVideoTypes);
		string GetVideoPathToUpload();
		void CleanVideos();
	}

	public interface IFeed {
		string ToId { get; }
		string Link { get; }
		string LinkName { get; }
		string LinkCaption { get; }
		string LinkDescription { get; }
		string Picture { get; }
		string MediaSource { get; }
		string ActionName { get; }
		string ActionLink { get; }
		string Reference { get; }
		/// <summary>
		/// Properties maps each key to an array of strings, unlike the single-string members above.
		/// </summary>
		Dictionary<string, string[]> Properties { get; }
	}

	internal interface IWindowWithProgressBar {
		GameLevelProgressView ProgressBar { get; }
	}

	internal interface IWindowWithSavedBar {
		MissionSavedFacebookFriendsBar SavedBar { get; }
	}

	/// <summary>
	/// Completion is signalled through the OnAnimationFinished event rather than a callback
	/// argument to Start.
	/// </summary>
	public interface IAnimationProcess {
		event Action OnAnimationFinished;
		void Initialize();
		void Start();
		void Destroy();
	}

	public interface IInterpolated {
		string Text { get; set; }
	}

	public interface IOrderedPanel {
		UIPanel Panel { get; }
		int StartDepth { get; set; }
		int LastDepth { get; }
	}

	public interface IPlanetsWheel {
		bool IsMoving { get; }
		void TurnRight();
		void TurnLeft();
	}

	/// <summary>
	/// Extends IDisposable, so each planet can be released with Dispose or a using block.
	/// </summary>
	public interface IWheelPlanet : IDisposable {
		Transform Transform { get; }
		int Index { get; }
		bool IsMoving { get; }
		PlanetSlot TargetSlot { get; }
		/// <summary>
		/// MoveToSlot takes a target PlanetSlot and a duration, and TargetSlot and IsMoving expose
		/// that movement to readers.
		/// </summary>
		void MoveToSlot(PlanetSlot slot, float duration);
	}

	public interface IBattleResultWindow {
		void Initialize(GameObject prefab, bool instantiate);
		void SetEarnedExperience(int earned);
		void SetBonusUnibucks(int earned);
		void SetBonusExperience(int earned);
		void SetBonusScore(int earned);
		void Destroy();
	}

	/// <summary>
	/// Kept apart from IBattleResultWindow, so only windows that implement it accept a currium
	/// bonus together with its visibility flag.
	/// </summary>
	public interface IBattleResultWindowWithCurriumBonus {
		void SetBonusCurrium(int earned, bool visibility);
	}
}
