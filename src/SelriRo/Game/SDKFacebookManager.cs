/*
 * Implements IFacebookManager on top of the Facebook Unity SDK, covering login, logout, permission
 * checks, friend and picture queries, scores, feed posts, app requests and video uploads. Most
 * methods send one Graph API call through FB.API and parse the JSON reply with SimpleJSON. The
 * parsed data goes to the caller's callback together with a success flag; an error string on the
 * result, or any exception while parsing, becomes a failure callback with null or default data.
 * Login and permission preparation are handed to separate operation objects that call back into
 * this manager. Video upload and tagging bypass FB.API and post through WWW inside coroutines
 * started on Coroutiner, so their callbacks run on Unity's main thread. A private EventManager
 * carries logout start and finish events to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Facebook;
using SelriRo.Tools;
using BrasaNia;

namespace SelriRo.Game
{
	public class SDKFacebookManager : IFacebookManager
	{
		#region Member variables
		
		/// <summary>
		/// Dispatcher behind Subscribe and Unsubscribe; Logout raises StartLogout and FinishLogout
		/// on it, and each login operation is given it too.
		/// </summary>
		private EventManager _eventDispatcher = new EventManager();	
		#endregion
	
		#region Contructor/Destructor
		
		public SDKFacebookManager()
		{

		}
		#endregion

		#region IFacebookManager implementation
		
		public void Initialize(Action OnInitialized)
		{
			// The caller's action is wrapped in a lambda, so a null OnInitialized fails only when
			// the SDK finishes initializing, not here.
			FB.Init(() => { OnInitialized(); }, null);
		}
		
		public bool IsInitialized
		{
			get
			{
				return FB.IsInitialized;
			}
		}
		
		public bool IsLoggedIn
		{
			get
			{
				return FB.IsLoggedIn;
			}
		}
		
		public string UserID
		{
			get
			{
				// Never returns null: before login, or when the SDK has no ID, callers get an
				// empty string.
				return FB.UserId ?? string.Empty;
			}
		}
		
		public void Login(Action<bool> callback)
		{
			Login(AllFacebookPermissions, callback);
		}
		
		public void Login(IEnumerable<FacebookPermission> permissions, Action<bool> callback)
		{
			// A new operation object is made for every call, so overlapping logins don't share
			// state.
			SDKFacebookLoginOperation loginOp = new SDKFacebookLoginOperation(_eventDispatcher, this);			
			loginOp.Start(permissions, callback);
		}
		
		public void Logout(Action<bool> onLoggedOut)
		{
			DebugManager.Instance.Log("Facebook start logout");
			
			// StartLogout is raised before FB.Logout, so subscribers see it while the session
			// still exists; FinishLogout follows later from LogOutRoutine.
			_eventDispatcher.Raise(FacebookEvents.StartLogout, null, null);

			FB.Logout();

			// FB.Logout may not update the logged-in flag at once, so completion is detected by
			// polling in a coroutine rather than reported here.
			Coroutiner.Instance.StartCoroutine(() =>  LogOutRoutine(onLoggedOut));
		}

		public void GetPermissionStatuses(Action<bool, IDictionary<FacebookPermission, bool>> callback)
		{
			GetPermissionStatuses(AllFacebookPermissions, callback);
		}

		public void GetPermissionStatuses(IEnumerable<FacebookPermission> permissionsToRequest, 
			Action<bool, IDictionary<FacebookPermission, bool>> callback)
		{ 
			// Runs when the /me/permissions reply arrives; any error string short-circuits to
			// callback(false, null).
			FacebookDelegate requestCallback = (FBResult result) =>			
			{
				if (!string.IsNullOrEmpty(result.Error))
				{					
					callback(false, null);
					return;
				}

				try
				{
					Dictionary<FacebookPermission, bool> permissionsStatuses = new Dictionary<FacebookPermission, bool>();
					DebugManager.Instance.Log("FB permissions statuses : " + Environment.NewLine + result.Text);
					JSONArray rawPermissions = JSON.Parse(result.Text)["data"].AsArray;

					// Every requested permission starts as false, so the dictionary always has a
					// key for each one, even if the reply omits it. Callers such as the
					// prepare-permissions operation index it without checking.
					foreach (FacebookPermission permission in permissionsToRequest)
						permissionsStatuses[permission] = false;

					// Example: with A and B requested and a reply listing A as granted and B as
					// declined, the result is {A: true, B: false}. An entry for C, which was not
					// requested, is parsed but ignored.
					foreach (JSONNode rawPermission in rawPermissions.Childs)
					{
						try
						{
							string permissionString = rawPermission["permission"].Value;
							// Enum.Parse is case-sensitive and throws on names with no matching
							// enum member. The inner catch logs that and skips just that entry, so
							// one unknown permission doesn't fail the whole call.
							FacebookPermission permission = (FacebookPermission)Enum.Parse(typeof(FacebookPermission), permissionString);

							if (permissionsToRequest.Contains(permission))
							{
								string statusString = rawPermission["status"].Value;
								// Only the exact string "granted" counts; any other status leaves
								// the permission false.
								bool status = (statusString == "granted"); 
							
								permissionsStatuses[permission] = status;
							}
						}
						catch (Exception ex)
						{
							DebugManager.Instance.LogWarning(ex.Message);
						}
					}

					callback(true, permissionsStatuses);	
				}
				catch (Exception ex)
				{
					DebugManager.Instance.LogWarning(ex.Message);
					callback(false, null);
				}
			};

			FB.API("/me/permissions", HttpMethod.GET, requestCallback);
		}

		public void GetApplicationFriends(Action<bool, IEnumerable<ApplicationFriendInfo>> callback)
		{
			FacebookDelegate requestCallback = (FBResult result) =>
			{
				if (!string.IsNullOrEmpty(result.Error))
				{					
					callback(false, null);
					return;
				}

				try
				{
					List<ApplicationFriendInfo> friendsInfo = new List<ApplicationFriendInfo>();
					// Each element of the data array must have id and name, which become one
					// ApplicationFriendInfo in reply order.
					JSONArray friendsArray = JSON.Parse(result.Text)["data"].AsArray;

					for(int i = 0; i < friendsArray.Count; i++)
					{
						string id = friendsArray[i]["id"].Value;
						string name = friendsArray[i]["name"].Value;

						ApplicationFriendInfo friendInfo = new ApplicationFriendInfo(id, name);

						friendsInfo.Add(friendInfo);
					}

					callback(true, friendsInfo);
				}
				catch (Exception ex)
				{
					DebugManager.Instance.LogError(ex.Message);
					callback(false, null);
				}
			};

			FB.API("/me/friends", HttpMethod.GET, requestCallback);
		}
		
		public void GetUserPhoto(int photoSize, Action<bool, Texture2D> callback)
		{
			FacebookDelegate infoRequestCallback = (FBResult result) =>
			{
				if (!string.IsNullOrEmpty(result.Error))
				{					
					callback(false, null);
					return;
				}

				try
				{
					// With redirect=0 the picture endpoint answers with JSON describing the image
					// instead of the image itself. data.url is then downloaded as a second,
					// asynchronous step.
					JSONNode photoInfo = JSON.Parse(result.Text)["data"];					
					string photoURL = photoInfo["url"].Value;
					
					Action<bool, Texture2D> textureDownloadCallback = delegate(bool textureDownloadedSuccess, Texture2D downloadedTexture)
					{
						if (textureDownloadedSuccess)
						{
							callback(true, downloadedTexture);
						}
						else
						{
							callback(false, null);
						}
					};
					
					// The outer callback fires only from this download callback on the success
					// path, so a bad URL reports failure after the download attempt, not here.
					GameTools.DownloadImage(photoURL, textureDownloadCallback);
				}
				catch (Exception ex)
				{
					DebugManager.Instance.LogError(ex.Message);
					callback(false, null);
				}
			};
			
			// The one size fills both dimensions, e.g. 128 gives
			// "/me/picture?redirect=0&height=128&width=128".
			string requestURL = string.Format("/me/picture?redirect=0&height={0}&width={0}", photoSize);
			FB.API(requestURL, HttpMethod.GET, infoRequestCallback);
		}

		public void GetApplicationFriendPictureInfo(string friendID, int desiredWidth, int desiredHeight,
			Action<bool, FacebookFriendPictureInfo> callback)
		{
			FacebookDelegate requestCallback = (FBResult result) => 
			{
				if (!string.IsNullOrEmpty(result.Error))
				{					
					callback(false, default(FacebookFriendPictureInfo));
					return;
				}

				try
				{
					// bool.Parse accepts only "true" or "false" (any case), so a missing
					// is_silhouette throws and lands in the catch, which reports failure with a
					// default picture info.
					bool isSilhouette = bool.Parse(JSON.Parse(result.Text)["data"]["is_silhouette"].Value);
					string urlString = JSON.Parse(result.Text)["data"]["url"].Value;
					int width = JSON.Parse(result.Text)["data"]["width"].AsInt;
					int height = JSON.Parse(result.Text)["data"]["height"].AsInt;
					
					var friendPictureInfo = new FacebookFriendPictureInfo(urlString, width, height, isSilhouette);
					
					callback(true, friendPictureInfo);
				}
				catch (Exception ex)
				{
					DebugManager.Instance.LogError(ex.Message);
					callback(false, default(FacebookFriendPictureInfo));
				}
				
			};
			
			// Unlike GetUserPhoto, width and height are given separately, e.g. friend "42" at
			// 50x60 gives "/42/picture?redirect=0&width=50&height=60".
			string requestURL = string.Format("/{0}/picture?redirect=0&width={1}&height={2}", friendID, desiredWidth, desiredHeight);
			FB.API(requestURL, HttpMethod.GET, requestCallback);
		}
		
		public void GetTaggableFriends(int desiredAvatarSize, Action<bool, IEnumerable<TaggableFriendInfo>> callback)
		{
			FacebookDelegate requestCallback = (FBResult result) => 
			{
				if (!string.IsNullOrEmpty(result.Error))
				{					
					DebugManager.Instance.LogError(result.Error);
					callback(false, null);
					return;
				}

				try
				{
					List<TaggableFriendInfo> friends = new List<TaggableFriendInfo>();
					JSONArray rawFriends = JSON.Parse(result.Text)["data"].AsArray;;

					// Each friend's picture is read from the nested picture.data node that the
					// fields expansion in the request URL asks for.
					for(int i = 0; i < rawFriends.Count; i++)
					{
						string taggableID = rawFriends[i]["id"].Value;
						string name = rawFriends[i]["name"].Value;
						bool isSilhouette = rawFriends[i]["picture"]["data"]["is_silhouette"].AsBool;
						string urlString = rawFriends[i]["picture"]["data"]["url"].Value;
						int width = rawFriends[i]["picture"]["data"]["width"].AsInt;
						int height = rawFriends[i]["picture"]["data"]["height"].AsInt;
						
						var picInfo = new FacebookFriendPictureInfo(urlString, width, height, isSilhouette);						
						// The TaggableFriendInfo constructor throws on an empty id or a default
						// picture. Because the catch wraps the whole loop, one such friend fails
						// the entire result rather than being skipped.
						var taggableFriend = new TaggableFriendInfo(taggableID, name, picInfo);						

						friends.Add(taggableFriend);						
					}
					
					callback(true, friends);
				}
				catch (Exception ex)
				{
					DebugManager.Instance.LogError(ex.Message);
					callback(false, null);
				}
			};
			
			
			// The size is inserted twice through the shared {0}, e.g. 64 gives
			// "fields=name,picture.width(64).height(64)".
			string requestURL = string.Format("/me/taggable_friends?" + 
				"fields=name,picture.width({0}).height({0})", desiredAvatarSize);
			FB.API(requestURL, HttpMethod.GET, requestCallback);
		}
		
		public void GetUserInfo(Action<bool, IFacebookUserInfo> callback)
		{
			FacebookDelegate requestCallback = (FBResult result) => 
			{
				bool requestSuccess = string.IsNullOrEmpty(result.Error);
				if (requestSuccess)
				{
					try
					{
						JSONNode rawInfo = JSON.Parse(result.Text);
						// Only the name field is read from the reply; see SDKFacebookUserInfo.
						SDKFacebookUserInfo userInfo = new SDKFacebookUserInfo(rawInfo);
						callback(true, userInfo);	
					}
					catch(Exception ex)
					{
						DebugManager.Instance.LogError(ex.Message);
						callback(false, null);					
					}
				}
				else
				{
					DebugManager.Instance.LogError(result.Error);
					callback(false, null);		
				}
			};

			FB.API("/me", HttpMethod.GET, requestCallback);	
		}
		
		public void SendScores(int scores, Action<bool> callback)
		{
			FacebookDelegate requestCallback = (FBResult result) =>
			{
				callback(string.IsNullOrEmpty(result.Error));
			};

			// The score is posted as a string form field named score.
			Dictionary<string, string> scoresData = new Dictionary<string, string>()
			{{"score", scores.ToString()}};

			FB.API("/me/scores", HttpMethod.POST, requestCallback, scoresData);
		}
		
		public void SendAchivements(IAchievments achievments, Action<bool> callback)
		{			
			FacebookDelegate requestCallback = (FBResult result) =>
			{
				callback(string.IsNullOrEmpty(result.Error));				
			};
			
			// The achievements object supplies the POST parameters as they are; this method adds
			// nothing to them.
			FB.API("/me/achievements", HttpMethod.POST, requestCallback, achievments.AchievmentsData);
		}

		public void SendFeed(IFeed feed, Action<bool> callback)
		{
			FacebookDelegate requestCallback = (FBResult result) =>
			{
				callback(string.IsNullOrEmpty(result.Error));
			};

			// Each feed property is passed by name to FB.Feed; success means only that the result
			// carried no error string.
			FB.Feed(toId: feed.ToId,
				link: feed.Link,
				linkName: feed.LinkName,
				linkCaption: feed.LinkCaption,
				linkDescription: feed.LinkDescription,
				picture: feed.Picture,
				mediaSource: feed.MediaSource,
				actionName: feed.ActionName,
				actionLink: feed.ActionLink,
				reference: feed.Reference,
				properties: feed.Properties,
				callback: requestCallback);
		}	
			
		public void SendVideo(string filePath, string fileName, string title, string description, 
			IEnumerable<string> friendsTags, Action<bool> callback, 
			Action<float> progressCallback, float progressFrequency)
		{
			// The upload bypasses FB.API and posts straight to the video host, so the access token
			// is passed in the query string. The title and description are escaped for it.
			string requestURL = string.Format("https://graph-video.facebook.com/me/videos" + 
				"?title={0}&description={1}&access_token={2}", Uri.EscapeDataString(title), Uri.EscapeDataString(description), FB.AccessToken);

			//Call from main thread.
			Action<bool, string> convertedCallback = (bool success, string responce) =>
			{
				// success here means the HTTP transfer finished without a WWW error. The body is
				// then checked for an error payload and for an id.
				if (success)
				{
					try
					{
						DebugManager.Instance.Log(responce);

						// The match is case-insensitive and anywhere in the body, so any reply
						// mentioning "error" counts as a failed upload.
						if (responce.ToLower().Contains("error"))
						{
							DebugManager.Instance.LogError(responce);
							callback(false);
						}
						else
						{
							// If the body is not a JSON object, the cast in ParseVideoID throws
							// and the catch below reports failure.
							string videoID = ParseVideoID(responce);

							if (string.IsNullOrEmpty(videoID))
							{
								DebugManager.Instance.LogError("Uploaded video id is empty");
								callback(false);
							}
							else
							{
								// Tagging chains further requests; the caller's callback is
								// invoked only when the chain ends. A null friendsTags throws
								// ArgumentNullException inside AddVideoTags, which the catch turns
								// into callback(false).
								AddVideoTags(videoID, friendsTags, callback);
							}								
						}
					}
					catch (Exception ex)
					{
						DebugManager.Instance.LogError(ex.Message);
						callback(false);
					}
				}
				else
				{
					DebugManager.Instance.LogError(responce);
					callback(false);
				}
			};			

			// No upload is made on the iPhone, so the caller is told it failed.
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				callback(false);
				return;
			}

			WWWForm form = new WWWForm();
			// ReadAllBytes runs synchronously and is not inside any try here, so a missing file
			// throws straight to the caller instead of reaching callback.
			form.AddBinaryData("file", File.ReadAllBytes(filePath), fileName, "multipart/form-data");
			
			// The progress overload is used, so progressCallback must be non-null: it is invoked
			// on every polling step.
			SendPostRequest(requestURL, form, (success, responce) => convertedCallback(success, responce), progressCallback, progressFrequency);			
		}

		public void SendAppRequst(IEnumerable<string> friendsToRequest,
			Action<AppRequestOperationResult, IEnumerable<string>> callback)
		{
			FacebookDelegate requestCallback = (FBResult result) =>
			{
				if (!string.IsNullOrEmpty(result.Error))
				{					
					DebugManager.Instance.LogError(result.Error);
					callback(AppRequestOperationResult.Error, null);
					return;
				}

				try
				{
					// The reply is read twice, with MiniJSON for key checks and SimpleJSON for the
					// "to" array. If the text is not a JSON object, the cast yields null,
					// ContainsKey throws, and the catch reports Error.
					var deserializedResponse = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
					// Both spellings are checked: a "cancelled" key in the parsed object, or
					// "canceled" anywhere in the raw text.
					if (deserializedResponse.ContainsKey("cancelled") || 
						result.Text.Contains("canceled"))
					{
						callback(AppRequestOperationResult.Cancelled, null);
						return;
					}
					
					if (deserializedResponse.ContainsKey("request"))
					{
						List<string> friendsToInvite = new List<string>();
						// Each element of "to" is an invited user ID, returned to the caller as a
						// string array.
						JSONArray friendsArray = JSON.Parse(result.Text)["to"].AsArray;;
						
						for(int i = 0; i < friendsArray.Count; i++)
						{
							friendsToInvite.Add(friendsArray[i].Value);						
						}

						callback(AppRequestOperationResult.Success, friendsToInvite.ToArray());						
					}
					else
					{
						DebugManager.Instance.LogError(result.Text);
						callback(AppRequestOperationResult.Error, null);						
					}	
				}
				catch (Exception ex)
				{
					DebugManager.Instance.LogError(ex.Message);
					callback(AppRequestOperationResult.Error, null);
				}
			};

			// The app_non_users filter restricts the request dialog to friends who don't use the
			// app yet.
			List<object> filters = new List<object>() {"app_non_users"};

			FB.AppRequest(message: "Join Crime Space and challenge me!", 
				to: (friendsToRequest != null ? friendsToRequest.ToArray() : null), 
				filters: filters, excludeIds: null, maxRecipients: null, data: string.Empty, 
				title: "Join Crime Space and challenge me!", callback: requestCallback);
		}
		
		public void PreparePermissions(Action<FacebookOperationResult> callback)
		{
			PreparePermissions(AllFacebookPermissions, callback);
		}

		public void PreparePermissions(IEnumerable<FacebookPermission> permissions, Action<FacebookOperationResult> callback)
		{			
			// Each call gets its own operation because the operation accepts only one Start.
			SDKFacebookPreparePermissionsOperation facebookOperation = 
				new SDKFacebookPreparePermissionsOperation(this);			

			facebookOperation.Start(permissions, callback);
		}

		#region Events subscribe/unsubscribe

		public void Subscribe(FacebookEvents eventType, EventHandler handler, int priority = 0)
		{
			_eventDispatcher.Subscribe(eventType, handler, priority);						
		}
		
		public void Unsubscribe(FacebookEvents eventType, EventHandler handler)
		{
			_eventDispatcher.Unsubscribe(eventType, handler);			
		}

		#endregion

		private IEnumerable<FacebookPermission> AllFacebookPermissions
		{
			// Builds a new array of every FacebookPermission value on each access; it is the
			// default set for the parameterless overloads.
			get { return (FacebookPermission[])Enum.GetValues(typeof(FacebookPermission));}
		}

		#endregion

		#region Private

		private IEnumerator LogOutRoutine(Action<bool> onLoggedOut)
		{
			// Polls once per frame for up to 15 seconds of accumulated frame time, stopping early
			// once the logged-in flag clears.
			float timeout = 15;
			float counter = 0;
			while ((counter < timeout) && FacebookManager.Instance.IsLoggedIn) 
			{
				yield return null;
				counter += Time.deltaTime;
			}

			DebugManager.Instance.Log("Facebook logged out");

			// After a timeout the callback gets false, because the flag is still set; FinishLogout
			// is raised after the callback either way.
			if (onLoggedOut != null)
				onLoggedOut(!FacebookManager.Instance.IsLoggedIn);
			
			_eventDispatcher.Raise(FacebookEvents.FinishLogout, null, null);
		}

		private string ParseVideoID(string videoUploadResponce)
		{
			// The cast assumes a top-level JSON object; any other shape throws to the caller.
			Dictionary<string, object> responceJSON = (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(videoUploadResponce);
			object idValue;
			responceJSON.TryGetValue(key: "id", value: out idValue);

			// Returns null, not an empty string, when there is no id key; SendVideo treats both as
			// failure.
			return idValue != null ? idValue.ToString() : null;
		}

		private void AddVideoTags(string videoID, IEnumerable<string> friendsTags, Action<bool> callback)
		{
			if (videoID == null || friendsTags == null || callback == null)
			{
				throw new ArgumentNullException();
			}

			// The tags are copied into a queue, so they are sent one at a time in the given order,
			// each after the previous reply.
			Queue<string> tagsQueue = new Queue<string>(friendsTags);
			
			Action<bool> onTagAdded = null;
			Action checkTagsLeft = null;
			
			// A failed tag stops the chain, leaving the remaining tags unsent, and still reports
			// true to the caller.
			onTagAdded = (bool success) =>
			{
				if (success)
				{
					checkTagsLeft();
				}
				else
				{				
					callback(true);
				}
			};
			
			// Sends the next queued tag, or ends with callback(true) once the queue is empty; an
			// empty tag list therefore succeeds at once.
			checkTagsLeft = () =>
			{
				if (tagsQueue.Any())
				{
					AddVideoTag(videoID, tagsQueue.Dequeue(), onTagAdded);					
				}
				else
				{				
					callback(true);
				}
			};
			
			// Both lambdas are declared as null first so each can refer to the other; this call
			// starts the chain.
			checkTagsLeft();
		}
		
		private void AddVideoTag(string videoID, string friendTag, Action<bool> callback)
		{
			WWWForm form = new WWWForm();
			// All request data travels in the query string; the form holds only a fixed test
			// field.
			form.AddField("test", "test");

			string requestURL = string.Format("https://graph-video.facebook.com/{0}/tags?access_token={1}" + 
				"&tag_uid={2}", videoID, FB.AccessToken, friendTag);

			RequestCallback requestCallback = (bool success, string responce) =>
			{
				if (success)
				{
					try
					{
						DebugManager.Instance.Log(responce);					
						
						// As with the upload, any reply containing "error" in any case counts as
						// failure; it is logged only as a warning.
						if (responce.ToLower().Contains("error"))
						{
							DebugManager.Instance.LogWarning(responce);
							callback(false);
						}
						else
						{					
							callback(true);
						}
					}
					catch(Exception ex)
					{
						DebugManager.Instance.LogWarning(ex.Message);
						callback(false);
					}
				}
				else
				{
					DebugManager.Instance.LogWarning(responce);
					callback(false);
				}
			};

			SendPostRequest(requestURL, form, requestCallback);
		}

		/// <summary>
		/// On success the string is the response body; on failure it is the WWW error text.
		/// </summary>
		private delegate void RequestCallback(bool success, string responce);
		//Call requestCallback from main thread.
		private void SendGetRequest(string url, RequestCallback callback)
		{
			// Work is deferred to a coroutine, so the callback always runs later on the main
			// thread, never before this method returns.
			Coroutiner.Instance.StartCoroutine(() => SendGetRequestRoutine(url, callback));
		}

		private IEnumerator SendGetRequestRoutine(string url, RequestCallback callback)
		{
			using(var w = new WWW(url))
			{
				yield return w;
				// An empty or null WWW error means success; the HTTP status code is not checked
				// separately.
				bool success = string.IsNullOrEmpty(w.error);
				if (success)
				{
					callback(true, w.text);
				}
				else
				{
					callback(false, w.error);
				}
			}
		}

		//Call requestCallback from main thread.
		private void SendPostRequest(string url, WWWForm form, RequestCallback callback)
		{
			Coroutiner.Instance.StartCoroutine(() => SendPostRequestRoutine(url, form, callback));
		}
		
		private IEnumerator SendPostRequestRoutine(string url, WWWForm form, RequestCallback callback)
		{
			// Passing a form makes WWW send a POST; the using block disposes it after the callback
			// returns.
			using(var w = new WWW(url, form))
			{
				yield return w;
				bool success = string.IsNullOrEmpty(w.error);
				if (success)
				{
					callback(true, w.text);
				}
				else
				{
					callback(false, w.error);
				}
			}
		}

		//Call requestCallback from main thread.
		private void SendPostRequest(string url, WWWForm form, RequestCallback callback, 
			Action<float> progressCallback, float progressFrequency)
		{
			Coroutiner.Instance.StartCoroutine(() => SendPostRequestRoutine(url, form, callback, progressCallback, 
				progressFrequency));
		}
		
		private IEnumerator SendPostRequestRoutine(string url, WWWForm form, RequestCallback callback, 
			Action<float> progressCallback, float progressFrequency)
		{
			using(var w = new WWW(url, form))
			{
				// Progress is sampled before each wait, e.g. a frequency of 0.5 gives about two
				// reports a second. The loop exits as soon as the request is done, so a final
				// report of 1 is not guaranteed.
				while(!w.isDone)
				{
					progressCallback(w.uploadProgress);
					yield return new WaitForSeconds(progressFrequency);
				}

				bool success = string.IsNullOrEmpty(w.error);
				if (success)
				{
					callback(true, w.text);
				}
				else
				{
					callback(false, w.error);
				}
			}
		}
		#endregion
	}
}
