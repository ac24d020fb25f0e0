/*
 * Queues notifications about executed actions for their observers and delivers one of them per
 * ExecuteQueue call, in arrival order. Each entry is split across four parallel queues that are
 * filled and emptied together under QueueLock, so the nth item of each queue belongs to the same
 * notification. Add raises EventRequest for every entry, and ExecuteQueue lowers it only after it
 * finds the queues empty.
 */
namespace Ralmevex.Valronia.Biz.Scheduler {
	using System;
	using System.Collections.Generic;
	using Ralmevex.Valronia.Biz.Common.Scheduler;
	using Ralmevex.Valronia.Biz.Common.SystemMonitor;

	// <summary>
	// スケジュール実行結果の通知イベントキュー
	// </summary>
	public class ActionObserverQueue : AbstractEventQueue {
		// <summary>
		// 設定情報群
		// </summary>
		private volatile Queue<IActionObserver> targetObservers = new Queue<IActionObserver>();
		private volatile Queue<IAction> targetActions = new Queue<IAction>();
		private volatile Queue<GaiaException> targetResults = new Queue<GaiaException>();
		private volatile Queue<DateTime> targetDates = new Queue<DateTime>();

		// <summary>
		// 追加
		// </summary>
		public void Add(IActionObserver target, IAction source, GaiaException result, DateTime executeTime) {
			// Nulls are rejected here, so an entry taken from the queues is never partly null.
			if (target == null) {
				throw new GaiaException("target is null", GaiaError.LogicError, GaiaLevel.Fatal);
			}
			if (source == null) {
				throw new GaiaException("source is null", GaiaError.LogicError, GaiaLevel.Fatal);
			}
			if (result == null) {
				throw new GaiaException("result is null", GaiaError.LogicError, GaiaLevel.Fatal);
			}

			lock (QueueLock) {
				targetObservers.Enqueue(target);
				targetActions.Enqueue(source);
				targetResults.Enqueue(result);
				targetDates.Enqueue(executeTime);

				EventRequest.Set();
			}
		}

		// <summary>
		// キューを開放
		// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				targetObservers.Clear();
				targetActions.Clear();
				targetResults.Clear();
				targetDates.Clear();
			}
			base.Dispose(disposing);
		}

		// <summary>
		// キュー内の内容から通知対象を取り出して通知
		// </summary>
		protected override void ExecuteQueue() {
			IActionObserver observer = null;
			IAction action = null;
			GaiaException result = null;
			DateTime executeTime = DateTime.Now;

			// Dequeuing from all four queues in one locked step keeps them aligned.
			lock (QueueLock) {
				if (targetObservers.Count > 0) {
					observer = targetObservers.Dequeue();
					action = targetActions.Dequeue();
					result = targetResults.Dequeue();
					executeTime = targetDates.Dequeue();
				} else {
					EventRequest.Reset();
				}
			}

			if (observer != null && action != null && result != null) {
				// Notify runs after the lock is released, so a slow observer does not block Add.
				// The starting value of executeTime is never passed on, because observer stays
				// null whenever nothing was dequeued.
				observer.Notify(action, result, executeTime);
			}
		}
	}
}
