namespace Ralmevex.Valronia.Biz.Common.Scheduler {
	using System;

	// <summary>
	// スケジュールに実行させる処理を実装するインタフェース
	// </summary>
	public interface IExecute {
		// <summary>
		// 初期化する
		// </summary>
		void Initialize();

		// <summary>
		// 解放する
		// </summary>
		void Release();

		// <summary>
		// データを返す
		// </summary>
		object GetData();

		// <summary>
		// 処理を実行する
		// </summary>
		void Execute(AbstractActionEvent actionEvent, DateTime executeTime);
	}
}
