namespace Ralmevex.Valronia.Biz.Common.Scheduler {
	// <summary>
	// BaseTime : 基準時刻
	// Relative : 相対時刻
	// Absolute : 絶対時刻
	// </summary>
	public enum BaseTime {
		/// <summary>
		/// Relative schedules count from now on each run.
		/// </summary>
		Relative,
		Absolute,
	}
}
