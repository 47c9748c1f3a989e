/*
 * Ensures a set of Facebook permissions is granted. It logs in first if needed, reads the
 * permission statuses, asks again through Login for any that were denied, then reads the statuses
 * once more. The result is reported through one callback as Success, LoginFailed, PermissionDenied
 * or FacebookError. The steps run as a chain of manager callbacks that share the stored
 * permissions and callback. An instance runs once only: _callback is never cleared, so a second
 * Start throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelriRo.Game
{    
	public class SDKFacebookPreparePermissionsOperation
    {
        #region Member variables

        private Action<FacebookOperationResult> _callback;
        private SDKFacebookManager _manager;
		private IEnumerable<FacebookPermission> _permissions;
        
		#endregion

        #region Contructor/Destructor
        public SDKFacebookPreparePermissionsOperation(SDKFacebookManager manager)
        {
            if (manager == null)
            {
                throw new ArgumentNullException();
            }

            _manager = manager;
        }
		#endregion

		#region Public

        public void Start(IEnumerable<FacebookPermission> permissions, Action<FacebookOperationResult> callback)
        {
            if (permissions == null || callback == null)
            {
                throw new ArgumentNullException();
            }

            // _callback doubles as the in-progress flag and is never reset, so a finished
            // operation also rejects a second Start.
            if (_callback != null)
                throw new OperationCanceledException("Operation allready in progress");

			_permissions = permissions;
            _callback = callback;

            // With an active session, the login step is skipped and the flow goes straight to
            // reading statuses.
            if (_manager.IsLoggedIn)
            {
                OnLoggedIn(true);
            }
            else
            {
				_manager.Login(permissions, OnLoggedIn);
            }
        }
		
		#endregion

		#region Private

        private void OnLoggedIn(bool loginSuccess)
        {
            if (loginSuccess)
			{                    
                _manager.GetPermissionStatuses(_permissions, OnPermissionsStatusesReceived);
			}
			else
			{
				_callback(FacebookOperationResult.LoginFailed);                
			}
		}

        private void OnPermissionsStatusesReceived(bool permissionStatusesReceivedSuccess, IDictionary<FacebookPermission, bool> statuses)
		{
			if (permissionStatusesReceivedSuccess)
			{            
				// Indexing without a key check depends on GetPermissionStatuses seeding every
				// requested permission with false. The query is lazy and is evaluated by Any and
				// again inside Login.
				IEnumerable<FacebookPermission> deniedFacebookPermissions = from permission in _permissions
				where !statuses[permission]
				select permission;                
				
				if (deniedFacebookPermissions.Any())                
				{                  
					// Only the denied subset is requested again, e.g. requesting A and B with B
					// denied re-logs in for B alone.
					_manager.Login(deniedFacebookPermissions, OnPermissionsRerequested);
				}
				else
				{
                    _callback(FacebookOperationResult.Success);	
				}
			}
			else
			{
                _callback(FacebookOperationResult.FacebookError);
			}
		}

        private void OnPermissionsRerequested(bool permissionsReRequestedSuccess)
		{
			if (permissionsReRequestedSuccess)
			{                            
                // Statuses are read again for the full original set, not just the re-requested
                // ones.
                _manager.GetPermissionStatuses(_permissions, OnStatusesReRequested);
			}
			else
			{
                _callback(FacebookOperationResult.PermissionDenied);
			}
		}

        private void OnStatusesReRequested(bool statusesReRequestedSuccess, IDictionary<FacebookPermission, bool> reRequestedPemissionsStatuses)
		{			
			if (statusesReRequestedSuccess)
			{								
				// A single permission that is still false in the full set gives PermissionDenied,
				// even if the re-request login itself succeeded.
				if (reRequestedPemissionsStatuses.Values.Any(val => val == false))
				{									
                    _callback(FacebookOperationResult.PermissionDenied);	
				}
				else
				{					
                    _callback(FacebookOperationResult.Success);	
				}
			}
			else
			{
                _callback(FacebookOperationResult.FacebookError);
			}
		}
        #endregion
    }
}
