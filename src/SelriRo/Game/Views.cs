namespace SelriRo.Game
{
	// The views that the interfaces name.
	public class PlanetSlot { }
	public class GameLevelProgressView { }
	public class MissionSavedFacebookFriendsBar { }
}
