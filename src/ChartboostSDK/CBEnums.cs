namespace ChartboostSDK {
	public enum CBStatusBarBehavior {
		Ignore,
		RespectButtons,
		Respect,
	}

	/// <summary>
	/// Different game levels that you can choose to pass to the Chartboost SDK.
	/// </summary>
	public enum CBLevelType {
		
		/// <summary>
		/// Numbering starts at 1, so default(CBLevelType) matches no named member.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA = 2,
		CHARACTER_LEVEL = 3,
		OTHER_SEQUENTIAL = 4,
		OTHER_NONSEQUENTIAL = 5,
	}

	/// <summary>
	/// The different scenarios that can go wrong when an ad is clicked.
	/// </summary>
	public enum CBClickError {
		/// <summary>
		/// The first member is 0, so an unset CBClickError reads as UriInvalid.
		/// </summary>
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
