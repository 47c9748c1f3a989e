/*
 * Defines the game's enumerations: result codes for Facebook, invites and purchases, gameplay
 * choices such as shoot direction and protection level, and keys for UI prefabs, sounds and
 * videos. Many members carry a ResourcePath attribute naming an asset path, and some enums carry
 * an Owner attribute naming the state type they belong to. No member has an explicit value, so
 * each value is its position starting at zero, and reordering members changes any stored or cast
 * number.
 */
using BrasaNia;

namespace SelriRo.Game {
	/// <summary>
	/// Success is 0 here, while InviteOperationStatus puts Success last at 3, so a code cannot be
	/// cast from one enum to the other.
	/// </summary>
	public enum AppRequestOperationResult {
		Success,
		Cancelled,
		Error,
	}

	public enum FacebookEvents {
		StartLogin,
		FinishLogin,
		StartLogout,
		FinishLogout,
	}

	public enum FacebookOperationResult {
		Success,
		LoginFailed,
		PermissionDenied,
		FacebookError,
	}

	/// <summary>
	/// The names are Facebook's own permission strings, as GetPermissionStatuses parses them.
	/// </summary>
	public enum FacebookPermission {
		public_profile,
		user_friends,
		publish_actions,
	}

	/// <summary>
	/// None is 0, the value an unassigned field of this type holds.
	/// </summary>
	public enum InvisibleModeType {
		None,
		Regular,
		Defeat,
	}

	public enum InvisionMenuTypes {
		[ResourcePath("Prefabs/GUI/InvisionMenu/InvisionMenuPrf")]
		Menu,
	}

	public enum InviteOperationStatus {
		CancelledByUser,
		PermissionDenied,
		Error,
		Success,
	}

	/// <summary>
	/// The Owner attribute binds these prefab keys to LeaderboardState; the same pattern appears on
	/// the other state-owned enums below.
	/// </summary>
	[Owner(typeof(LeaderboardState))]
	public enum LeaderBoardTypes {
		[ResourcePath("Prefabs/GUI/Leaderboard/LeaderBoardMenuPrf")]
		Menu,
		[ResourcePath("Prefabs/GUI/Leaderboard/LeaderBoardSlotPrf")]
		Slot,
	}

	public enum LevelSelectionTypes {
		[ResourcePath("Prefabs/Miscellaneous/LevelSelectionDecorationPrf")]
		Decoration,
		[ResourcePath("Prefabs/Miscellaneous/LevelSelectionSwipeZonePrf")]
		SwipeZone,
		[ResourcePath("Prefabs/GUI/LevelSelection/LevelSelectionMenuPrf")]
		Menu,
		[ResourcePath("Prefabs/Miscellaneous/PlanetsSlotsPrf")]
		PlanetsSlots,
		/// <summary>
		/// This path carries a $ marker, so unlike its neighbours it is not one literal asset path;
		/// keep the marker when renaming the prefab.
		/// </summary>
		[ResourcePath("Prefabs/PlanetsMedium/PlanetMedium$Prf")]
		Planet,
	}

	public enum MainMenuBaseTypes {
		[ResourcePath("Prefabs/GUI/MainMenu/MainMenuPrf")]
		MainMenuPopup,
	}

	[Owner(typeof(MainMenuState))]
	public enum MainMenuTypes {
		[ResourcePath("Prefabs/GUI/Secondary/PvpInfoPrf")]
		PvpInfoAlert,
		/// <summary>
		/// Points at the same prefab as MainMenuBaseTypes.MainMenuPopup, so moving that asset means
		/// editing both attributes.
		/// </summary>
		[ResourcePath("Prefabs/GUI/MainMenu/MainMenuPrf")]
		MainMenuPopup,
		[ResourcePath("Prefabs/GUI/MainMenu/PvPButtonRestrictionsPrf")]
		PvPButtonRestrictions,
		[ResourcePath("Prefabs/GUI/MainMenu/DebugSettingsButtonPrf")]
		DebugSettingsButton,
	}

	public enum MoneyStoreTypes {
		[ResourcePath("Prefabs/GUI/MoneyStore/MoneyStoreSlotPrf")]
		Slot,
	}

	public enum NameSelectionTypes {
		[ResourcePath("Prefabs/GUI/NameSelection/NameSelectionPopupPrf")]
		Popup,
	}

	public enum NpcStrength {
		Weak,
		Medium,
		Strong,
	}

	public enum PopupSize {
		Small,
		Large,
		ExtraLarge,
	}

	public enum ProtectionType {
		Basic,
		Medium,
		High,
	}

	[Owner(typeof(PurchaseConfirmationState))]
	public enum PurchaseConfirmationTypes {
		[ResourcePath("Prefabs/GUI/Secondary/PurchaseConfirmationPrf")]
		Popup,
	}

	public enum PurchasePriceType {
		Unibucks,
		Currium,
		Dollar,
	}

	/// <summary>
	/// None is 0 and marks no target; the ten members after it follow in declaration order.
	/// </summary>
	public enum PurchaseTarget {
		None,
		Weapon,
		TierReload,
		Health,
		Unibucks,
		SlowBonus,
		KillAllBonus,
		ReloadGunBonus,
		InvisionMode,
		ProtectionShield,
		Resurrection,
	}

	public enum PvPLevelSelectionSlotPosition {
		Left,
		Middle,
		Right,
	}

	[Owner(typeof(PvPLevelSelectionState))]
	public enum PvPLevelSelectionTypes {
		[ResourcePath("Prefabs/GUI/PvPLevelSelection/PvPLevelSelectionMenuPrf")]
		Menu,
		[ResourcePath("Prefabs/Miscellaneous/PvPLevelSelectionPlanetsHoldersPrf")]
		PlanetsHolders,
	}

	public enum PvPStartTypes {
		/// <summary>
		/// The $ marker sits inside the file name itself, between PvPStartCountdown and Prf.
		/// </summary>
		[ResourcePath("Prefabs/GUI/PvPStartCountdown$Prf")]
		PvPStartCountdown,
	}

	[Owner(typeof(PvpInfoState))]
	public enum PvpInfoTypes {
		[ResourcePath("Prefabs/GUI/PvpInfo/PvpInfoMenuPrf")]
		Menu,
		[ResourcePath("Prefabs/GUI/PvpInfo/PvpInfoSlotPrf")]
		Slot,
	}

	public enum ScreenResolution {
		SD,
		HD,
	}

	/// <summary>
	/// Member names often differ from the sound file names, for example SlotChanged uses
	/// weapon_select and GunLoaded uses reloading_one, so search by path when tracing a sound.
	/// </summary>
	public enum SharedAudioResourcesType {
		[ResourcePath("Sounds/main_theme_loop")]
		MainTheme,
		[ResourcePath("Sounds/back")]
		Back,
		[ResourcePath("Sounds/next")]
		Next,
		[ResourcePath("Sounds/weapon_select")]
		SlotChanged,
		[ResourcePath("Sounds/start")]
		StartPressed,
		[ResourcePath("Sounds/username_confirm")]
		NameConfirm,
		[ResourcePath("Sounds/username_deny")]
		NameDeny,
		[ResourcePath("Sounds/gateway_open")]
		GatewayOpen,
		[ResourcePath("Sounds/shield_protect")]
		ShieldProtect,
		[ResourcePath("Sounds/user_hit")]
		UserHit,
		[ResourcePath("Sounds/salvo")]
		Salvo,
		[ResourcePath("Sounds/impulse_reload")]
		BonusReload,
		[ResourcePath("Sounds/time_slow")]
		TimeSlow,
		[ResourcePath("Sounds/open")]
		DoorOpenStart,
		[ResourcePath("Sounds/close")]
		DoorCloseStart,
		/// <summary>
		/// Laser is the only path with two markers, $ and &amp;, while GladiatorDeath, GatewayCut
		/// and Smoke carry one $ each.
		/// </summary>
		[ResourcePath("Sounds/laser_$_&")]
		Laser,
		[ResourcePath("Sounds/gladiator_death_$")]
		GladiatorDeath,
		[ResourcePath("Sounds/droid_death_armed")]
		DroidDeath,
		[ResourcePath("Sounds/droid_death_unarmed")]
		ComradeDeath,
		[ResourcePath("Sounds/chest_hit")]
		ChestHit,
		[ResourcePath("Sounds/ship_outro_move")]
		ShipOutroMove,
		[ResourcePath("Sounds/ship_outro_explode")]
		ShipOutroExplode,
		[ResourcePath("Sounds/currium_bonus")]
		CurriumBonus,
		[ResourcePath("Sounds/reloading_one")]
		GunLoaded,
		[ResourcePath("Sounds/invision")]
		Invision,
		[ResourcePath("Sounds/ship_docking")]
		ShipDocking,
		[ResourcePath("Sounds/alarm")]
		Alarm,
		[ResourcePath("Sounds/gateway_cut_$")]
		GatewayCut,
		[ResourcePath("Sounds/smoke_$")]
		Smoke,
	}

	public enum ShieldStoreTypes {
		[ResourcePath("Prefabs/GUI/ShieldStore/ShieldStoreSlotPrf")]
		Slot,
		/// <summary>
		/// The texture folder is fixed to HD, and the file name is the $ marker.
		/// </summary>
		[ResourcePath("Textures/ShieldsIcons/HD/$")]
		IconTexture,
	}

	/// <summary>
	/// Seven directions valued 0 to 6 with Center at 3, so MaxLeft lies 3 below Center and MaxRight
	/// 3 above it.
	/// </summary>
	public enum ShootDirection {
		MaxLeft,
		Left,
		CenterLeft,
		Center,
		CenterRight,
		Right,
		MaxRight,
	}

	public enum SliderStatus {
		Off,
		On,
	}

	public enum StatusEffectMessageColor {
		Orange,
		Red,
		Green,
	}

	public enum StatusMessageState {
		None,
		Idle,
		MoveUp,
	}

	public enum TipsTypes {
		[ResourcePath("Prefabs/GUI/TipsHelperPrf")]
		TipsPanel,
	}

	public enum TutorialLevelSelectionTypes {
		[ResourcePath("Prefabs/GUI/LevelSelection/TutorialLevelSelectionPrf")]
		HelpItems,
	}

	[Owner(typeof(TutorialMainMenuState))]
	public enum TutorialMainMenuTypes {
		[ResourcePath("Prefabs/GUI/MainMenu/TutorialMainMenuPrf")]
		HelpIcons,
	}

	public enum TutorialPassedTypes {
		[ResourcePath("Prefabs/GUI/TutorialPassed/TutorialPassedWindowPrf")]
		TutorialPassedWindow,
	}

	public enum TutorialTips {
		InvisionAndProtectionTips,
		PvPHistoryTips,
		PvPStartTips,
		GameLevelBonusButtonsTips,
		GameLevelBonusProgressTip,
		GameLevelSavedBarTip,
		PvPMenuTips,
		WavePassed,
		FatalityVictoryPreviewTip,
		FatalityVictoryShareTip,
		BetTip,
	}

	/// <summary>
	/// Each VideoType attribute gives a base name and the .mov extension; FatalitySnapshot uses the
	/// name Snapshot, so a member name is not always the name in its attribute.
	/// </summary>
	public enum VideoTypes {
		[VideoType("Fatality", ".mov")]
		Fatality,
		[VideoType("Gif", ".mov")]
		Gif,
		[VideoType("Intro", ".mov")]
		Intro,
		[VideoType("Outro", ".mov")]
		Outro,
		[VideoType("ShipFatality", ".mov")]
		ShipFatality,
		[VideoType("FatalityVictory", ".mov")]
		FatalityVictory,
		[VideoType("Snapshot", ".mov")]
		FatalitySnapshot,
		[VideoType("OutroVideo", ".mov")]
		OutroVideo,
	}

	/// <summary>
	/// Zero to Five take the values 0 to 5, so each member's number equals the word in its name.
	/// </summary>
	public enum WeaponSoundType {
		Zero,
		One,
		Two,
		Three,
		Four,
		Five,
	}

	public enum WeaponStoreTypes {
		[ResourcePath("Prefabs/GUI/WeaponStore/WeaponStoreSlotPrf")]
		Slot,
	}
}
