/*
 * Queues timers to be notified and, on each ExecuteQueue call, takes one out in arrival order and
 * calls its NotifyEvent. Add raises EventRequest under QueueLock, and the request is reset only
 * when a call finds the queue empty.
 */
namespace Ralmevex.Valronia.Biz.Scheduler {
	using System.Collections.Generic;
	using Ralmevex.Valronia.Biz.Common.Scheduler;
	using Ralmevex.Valronia.Biz.Common.SystemMonitor;

	// <summary>
	// スケジュール実行タイマのイベントキュー
	// </summary>
	public class TimerEventQueue : AbstractEventQueue {
		// <summary>
		// 設定情報群
		// </summary>
		private volatile Queue<TimerImpl> targetTimers = new Queue<TimerImpl>();

		// <summary>
		// 追加
		// </summary>
		public void Add(TimerImpl target) {
			// 引数チェック
			if (target == null) {
				throw new GaiaException("target is null", GaiaError.LogicError, GaiaLevel.Fatal);
			}

			lock (QueueLock) {
				targetTimers.Enqueue(target);
				EventRequest.Set();
			}
		}

		// <summary>
		// キューを開放
		// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				targetTimers.Clear();
			}
			base.Dispose(disposing);
		}

		// <summary>
		// キュー内の内容から通知対象を取り出して通知
		// </summary>
		protected override void ExecuteQueue() {
			TimerImpl timer = null;

			lock (QueueLock) {
				if (targetTimers.Count > 0) {
					timer = targetTimers.Dequeue();
				} else {
					EventRequest.Reset();
				}
			}

			// NotifyEvent runs after the lock is released, so adding more timers is not held up
			// while a receiver callback runs.
			if (timer != null) {
				timer.NotifyEvent();
			}
		}
	}
}
