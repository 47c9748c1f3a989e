/*
 * Carries one picture's URL, pixel size and silhouette flag, all set only by the four-argument
 * constructor. That constructor chains to this() so the struct's backing fields are assigned
 * before the properties are set. Both operators defer to Equals, which with GetHashCode falls back
 * to ValueType's field-by-field versions.
 */
namespace SelriRo.Game
{
	/// <summary>
	/// A value: two pictures with the same fields are equal, and the default one has none set.
	/// </summary>
	public struct FacebookFriendPictureInfo
	{
		#region Properties

		public string URL
		{
			get;
			private set;
		}
		public int Width
		{
			get;
			private set;
		}
		public int Height
		{
			get;
			private set;
		}
		public bool IsSilhouette
		{
			get;
			private set;
		}
		#endregion

		#region Contructor/Destructor
		public FacebookFriendPictureInfo(string url, int width, int height, bool isSilhouette) : this()
		{
			URL = url;
			Width = width;
			Height = height;
			IsSilhouette = isSilhouette;
		}
		#endregion

		#region Equality
		public static bool operator ==(FacebookFriendPictureInfo left, FacebookFriendPictureInfo right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(FacebookFriendPictureInfo left, FacebookFriendPictureInfo right)
		{
			return !left.Equals(right);
		}
		public override bool Equals(object obj)
		{
			return base.Equals(obj);
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion
	}
}
