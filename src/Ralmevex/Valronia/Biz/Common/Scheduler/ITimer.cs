namespace Ralmevex.Valronia.Biz.Common.Scheduler {
	// <summary>
	// インターバルタイマ
	// </summary>
	public interface ITimer {
		// <summary>
		// 実行を開始する
		// </summary>
		void Start();

		// <summary>
		// 実行を一時停止する
		// </summary>
		void Pause();

		// <summary>
		// 再始動させる
		// </summary>		
		void Restart();


		// <summary>
		// 一時停止状態の現在位置をリセットする
		// </summary>
		void Reset();

		// <summary>
		// インターバルを更新する
		// </summary>
		void UpdateInterval(AbstractDateTimeConfig newInterval);

		// <summary>
		// 時間間隔情報のコピーを取り出す
		// </summary>
		AbstractDateTimeConfig CopyInterval();
	}
}
