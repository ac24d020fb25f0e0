namespace Ralmevex.Valronia.Biz.Common.Scheduler {
	using System;
	using System.Collections.Generic;

	// <summary>
	// スケジュールの設定情報を保持するインターフェース
	// </summary>
	public interface IActionConfig
	{
		// <summary>
		// アクション名を返す
		// </summary>
		string ActionName { get; }

		// <summary>
		// アクションタイプ情報を返す
		// </summary>
		string ActionType { get; }

		// <summary>
		// 使用モジュールの実行日時情報（年月日時分秒）を返す
		// </summary>
		DateTime LastExecuteDate { get; }
		
		// <summary>
		// 動作状況情報を返す
		// </summary>
		bool IsAlive { get; }

		// <summary>
		// スケジュール情報を返す
		// </summary>
		AbstractDateTimeConfig DateTimeConfig { get; }

		// <summary>
		// 追加情報を返す
		// </summary>
		Dictionary<string, string> ActionInfo { get; }
		/// <summary>
		/// Holds list-valued extra info, alongside the single-valued ActionInfo.
		/// </summary>
		Dictionary<string, List<string>> ActionInfoL { get; }

		// <summary>
		// 使用クラスを返す
		// </summary>
		IExecuteInfo ExecuteClass { get; }
	}
}
