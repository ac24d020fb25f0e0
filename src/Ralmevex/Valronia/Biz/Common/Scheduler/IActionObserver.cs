namespace Ralmevex.Valronia.Biz.Common.Scheduler {
	using System;
	using Ralmevex.Valronia.Biz.Common.SystemMonitor;

	// <summary>
	// 「IAction」の通知先である利用者が実装するインタフェース
	// </summary>
	public interface IActionObserver {
		// <summary>
		// 実行スレッドから通知を受けるメソッド
		// </summary>
		void Notify(IAction action, GaiaException result, DateTime executeTime);
	}
}
