namespace Ralmevex.Valronia.Biz.Common.Scheduler {
	// <summary>
	// インターバルタイマの通知先である利用者が実装するインタフェース
	// </summary>
	public interface ITimerEvent {
		// <summary>
		// 実行スレッドから通知を受けるメソッド
		// </summary>
		void Notify();
	}
}
