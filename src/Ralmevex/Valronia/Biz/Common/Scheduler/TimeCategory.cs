namespace Ralmevex.Valronia.Biz.Common.Scheduler {
	// <summary>
	// 通知時刻の指定方法
	// DateTime	: 日付を指定する
	// TimeSpan	: インターバルを指定する
	// Both		: 指定した日付に時間を指定する
	// </summary>
	public enum TimeCategory {
		/// <summary>
		/// Interval kind; TimerImpl repeats it by Day or Month.
		/// </summary>
		TimeSpan,
		DateTime,
		Both,
	}
}
