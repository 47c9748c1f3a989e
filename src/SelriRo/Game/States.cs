using BrasaNia;

namespace SelriRo.Game
{
	// The game's states that own resources (see the Owner attributes on the resource enums).
	public class LeaderboardState : UnityState { }
	public class MainMenuState : UnityState { }
	public class PurchaseConfirmationState : UnityState { }
	public class PvPLevelSelectionState : UnityState { }
	public class PvpInfoState : UnityState { }
	public class TutorialMainMenuState : UnityState { }
	public class SettingsState : UnityState { }
}
