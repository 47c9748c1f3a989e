using System;
using System.Collections.Generic;
using Facebook;
using BrasaNia;

namespace SelriRo.Game
{
	/// <summary>
	/// Logs in asking for the given permissions, between StartLogin and FinishLogin on the
	/// manager's dispatcher.
	/// </summary>
	public class SDKFacebookLoginOperation
	{
		#region Member variables

		private EventManager _eventDispatcher;
		private SDKFacebookManager _manager;
		#endregion

		#region Contructor/Destructor
		public SDKFacebookLoginOperation(EventManager eventDispatcher, SDKFacebookManager manager)
		{
			_eventDispatcher = eventDispatcher;
			_manager = manager;
		}
		#endregion

		#region Public

		public void Start(IEnumerable<FacebookPermission> permissions, Action<bool> callback)
		{
			DebugManager.Instance.Log("Facebook start login");
			_eventDispatcher.Raise(FacebookEvents.StartLogin, null, null);

			// The scope is the permissions' names, comma separated.
			string scope = string.Join(",", permissions);

			FB.Login(scope, (FBResult result) =>
			{
				bool success = string.IsNullOrEmpty(result.Error) && _manager.IsLoggedIn;
				if (!success)
				{
					DebugManager.Instance.LogWarning("Facebook login failed: " + result.Error);
				}

				callback(success);

				_eventDispatcher.Raise(FacebookEvents.FinishLogin, null, null);
			});
		}
		#endregion
	}
}
