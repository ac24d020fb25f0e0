namespace Ralmevex.Valronia.Biz.Common.Scheduler {
	// <summary>
	// 登録されたアクションの実行情報を保持するインタフェース
	// </summary>
	public interface IAction {
		// <summary>
		// アクション名を返す
		// </summary>
		string ActionName { get; }

		// <summary>
		// 削除可能かどうかを返す
		// </summary>
		bool Deletable { get; }

		// <summary>
		// スケジュール情報
		// </summary>
		AbstractDateTimeConfig Schedule { get; set; }

		// <summary>
		// 付加データ
		// </summary>
		object Data { get; set; }

		// <summary>
		// オブザーバを登録する
		// </summary>
		void AttachObserver(IActionObserver observer);

		// <summary>
		// オブザーバを登録を解除する
		// </summary>
		void DetachObserver(IActionObserver observer);
	}
}
