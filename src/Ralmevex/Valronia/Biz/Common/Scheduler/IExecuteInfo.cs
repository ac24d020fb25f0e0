/*
 * Extends IExecute so that a task to be scheduled also carries an action type string and two sets
 * of extra settings, one mapping keys to single strings and one mapping keys to string lists, each
 * with a getter and a setter.
 */
namespace Ralmevex.Valronia.Biz.Common.Scheduler {
	using System.Collections.Generic;

	using Ralmevex.Valronia.Biz.Common.SystemMonitor;

	// <summary>
	/// スケジュールに実行させる処理を実装するインタフェース
	// </summary>
	public interface IExecuteInfo : IExecute
	{
		// <summary>
		// アクションタイプ情報を返す
		// </summary>
		string GetActionType();
		void SetActionType(string actionType);

		// <summary>
		// 追加情報を返す
		// 追加情報が増えたら型をここで制御する
		// </summary>
		Dictionary<string, string> GetActionInfo();
		void SetActionInfo(Dictionary<string, string> actionInfo);
		Dictionary<string, List<string>> GetActionInfoL();
		void SetActionInfoL(Dictionary<string, List<string>> actionInfo);
	}

}
