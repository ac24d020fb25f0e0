namespace Ralmevex.Valronia.Biz.Common.Scheduler {
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using Ralmevex.Valronia.Biz.Common.SystemMonitor;
	using Ralmevex.Valronia.Biz.Scheduler;

	// <summary>
	// スケジュール機能の実装クラスが実装するインタフェース
	// </summary>
	public interface IScheduler {
		// <summary>
		// 定期メンテナンスで利用するIActionオブジェクトのリスト（読み込み専用）
		// </summary>
		ReadOnlyCollection<ActionConfig> DefaultActionList { get; }

		// <summary>
		// 新規IAction実装オブジェクトを生成する
		// </summary>
		IAction CreateAction(IExecute execute);

		// <summary>
		// 新規AbstracTimeConfig実装オブジェクトを生成する
		// </summary>
		AbstractDateTimeConfig CreateSchedule();


		// *********************** スケジューラインスタンス内での操作  

		// <summary>
		// スケジュール名に対応するActionオブジェクトへの参照を返す
		// </summary>
		IAction GetAction(string actionName);

		// <summary>
		// Actionオブジェクトを追加する
		// </summary>
		void AddAction(IAction action);

		// <summary>
		// Actionオブジェクトを削除する
		// </summary>
		void DeleteAction(string actionName);

		// <summary>
		// Actionオブジェクトへのスケジュール処理を一時停止する
		// </summary>
		void SuspendAction(string actionName);

		// <summary>
		// Actionオブジェクトへのスケジュール処理を再開する
		// </summary>
		void ResumeAction(string actionName);

		// <summary>
		// Actionオブジェクトの処理を実行する
		// </summary>
		GaiaException ExecuteAction(string actionName, AbstractActionEvent actionEvent);


		// *********************** 上記メソッドを組み合わせたインタフェース
		// <summary>
		/// Actionオブジェクトにスケジュールを登録する
		/// </summary>
		void Register(string actionName, bool deletable, AbstractDateTimeConfig schedule);
		/// <summary>
		/// Takes no action name.
		/// </summary>
		void Register(IExecuteInfo executeClass, bool deletable, AbstractDateTimeConfig schedule, bool isalive);
		/// <summary>
		/// Full form taking the name, the execute class, deletable, schedule and isalive together.
		/// </summary>
		void Register(string actionName, IExecuteInfo executeClass, bool deletable, AbstractDateTimeConfig schedule, bool isalive);


		/// <summary>
		/// Actionオブジェクトを削除する
		/// </summary>
		void Unregister(string actionName);

		/// <summary>
		/// Actionオブジェクトにスケジュールを運用開始する
		/// </summary>
		void SetSchedule(string actionName, AbstractDateTimeConfig schedule);

		/// <summary>
		/// Actionオブジェクトにスケジュールを停止する
		/// </summary>
		void DropSchedule(string actionName);

		/// <summary>
		/// Actionオブジェクトを更新する
		/// </summary>
		void UpdateAction(string actionName, IExecuteInfo executeClass, bool deletable, AbstractDateTimeConfig schedule);
		/// <summary>
		/// Same as the four-argument form with isAlive given too.
		/// </summary>
		void UpdateAction(string actionName, IExecuteInfo executeClass, bool deletable, AbstractDateTimeConfig schedule, bool isAlive);

		/// <summary>
		/// Actionオブジェクトの設定情報を返す
		/// </summary>
		IActionConfig GetActionConfig(string actionName);

		// <summary>
		// 特定のアクションタイプのActionオブジェクトの設定情報リストを返す
		// </summary>
		List<IActionConfig> GetActionConfigByType(string actionType);
		
		/// <summary>
		/// Actionオブジェクトの実行情報を更新する
		/// </summary>
		void UpdateLastTime(string actionName);

		// <summary>
		// 再始動する
		// </summary>
		void Restart();

	}
}
