namespace SelriRo.Game
{
	/// <summary>
	/// A friend who uses the application, as GetApplicationFriends reads it.
	/// </summary>
	public class ApplicationFriendInfo : FacebookFriendInfo
	{
		#region Properties

		public string ID
		{
			get;
			private set;
		}
		#endregion

		#region Contructor/Destructor
		public ApplicationFriendInfo(string id, string name) : base(name)
		{
			ID = id;
		}
		#endregion
	}
}
