namespace SelriRo.Game
{
	public static class FacebookManager
	{
		/// <summary>
		/// The game's one Facebook service.
		/// </summary>
		public static readonly IFacebookManager Instance = new SDKFacebookManager();
	}
}
