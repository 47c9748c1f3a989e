/*
 * Holds a friend's name, set once by the constructor and read-only afterwards.
 */
namespace SelriRo.Game
{
	public class FacebookFriendInfo
	{
		#region Properties

		public string Name
		{
			get;
			private set;
		}
		#endregion

		#region Contructor/Destructor
		public FacebookFriendInfo(string name)
		{
			Name = name;
		}
		#endregion
	}
}
