/*
 * Declares analytics event categories, from match results to tutorial progress, and three short
 * labels.
 */
#region Enums

namespace SelriRo.Game {
	public enum GoogleAnalyticsCategory {
		PvpResult,
		MissionResult,
		SpentCur,
		IAP,
		FBFatalityShare,
		FBFatalityStart,
		FBFatalityPreview,
		TutorialProgress,
	}

	public enum GoogleAnalyticsLabel {
		LV, PRLV, PVP
	}
}

#endregion
