/*
 * Wraps a parsed /me reply, keeping only the user's name from its name field.
 */
using SimpleJSON;

namespace SelriRo.Game
{
	public class SDKFacebookUserInfo : IFacebookUserInfo
	{
		#region Contructor/Destructor
		public SDKFacebookUserInfo(JSONNode rawInfo)
		{			
			Name = rawInfo["name"].Value;
		}		
		#endregion

		#region IFacebookUserInfo implementation

		public string Name 
		{ 
			get; 
		    private set;
		}
		#endregion
	}
}
