/*
 * Runs one scheduled timer: it works out when its DateTimeConfig should next fire, registers that
 * time with a shared TimerKernel, and forwards each callback that arrives through NotifyEvent to
 * an ITimerEvent receiver. Start moves the timer from Initial to Run, Pause and Start switch it
 * between Run and Stop, Wait means no further firing is due, and Delete sets Disable, which no
 * method leaves. UpdateRepeatable works out the time that follows a firing, and
 * CreateFirstExecuteTime works out the first time when the interval is replaced. State changes
 * hold stateLock, while receiver callbacks hold notifyLock instead.
 */
namespace Ralmevex.Valronia.Biz.Scheduler {
	using System;
	using Ralmevex.Valronia.Biz.Common.Scheduler;
	using Ralmevex.Valronia.Biz.Common.SystemMonitor;
	using Ralmevex.Valronia.Biz.Common.Setting;

	// <summary>
	// インターバルタイマ
	// </summary>
	public class TimerImpl : ITimer {
		// <summary>
		// 時刻を通知するタイマカーネル
		// </summary>
		private readonly TimerKernel sender;

		// <summary>
		// イベントを通知するオブジェクト
		// </summary>
		private readonly ITimerEvent receiver;

		// <summary>
		// 時間間隔
		// </summary>
		private volatile DateTimeConfig interval;

		// <summary>
		// 現在の状態
		// </summary>
		private volatile TimerState state;

		// <summary>
		// 前回の通知時刻
		// </summary>
		private DateTime lastTime;

		// <summary>
		// このタイマが一時停止を開始した時刻
		// </summary>
		private DateTime pauseStart;

		// <summary>
		// 状態専用ロックオブジェクト
		// </summary>
		private volatile object stateLock = new object();

		// <summary>
		// コールバック用ロックオブジェクト
		// </summary>
		private volatile object notifyLock = new object();

		// <summary>
		// 初期化
		// </summary>
		public TimerImpl(TimerKernel kernel, ITimerEvent receiver, AbstractDateTimeConfig interval) {
			if (kernel == null) {
				throw new GaiaException("kernel", GaiaError.LogicError, GaiaLevel.Fatal);
			}
			if (receiver == null) {
				throw new GaiaException("receiver", GaiaError.LogicError, GaiaLevel.Fatal);
			}
			if (interval == null) {
				throw new GaiaException("interval", GaiaError.LogicError, GaiaLevel.Fatal);
			}

			DateTimeConfig copiedTime;
			try {
				// Only the concrete DateTimeConfig is accepted; any other AbstractDateTimeConfig
				// type fails this cast and is reported as a LogicError.
				copiedTime = (DateTimeConfig)interval;
			} catch (InvalidCastException e) {
				throw new GaiaException("invalid class(interval)", e, GaiaError.LogicError, GaiaLevel.Fatal);
			}

			this.sender = kernel;
			this.receiver = receiver;
			// state is not set here, so it keeps its default value, Initial, and the first Start
			// takes the Initial branch.
			this.interval = (DateTimeConfig)copiedTime.Clone();
		}

		// <summary>
		// 実行を開始する
		// </summary>
		public void Start() {
			DateTime now;
			TimeSpan pauseTime;

			try {
				lock (stateLock) {
					switch (state) {
					// On a first start the due time comes straight from the config's
					// NextExecuteTime, with no adjustment for the current time.
					case TimerState.Initial:
						lastTime = interval.NextExecuteTime;
						try {
							sender.Register(this, lastTime);
						} catch (GaiaException e) {
							throw new GaiaException("Register() error", e, GaiaError.UnexpectedError, GaiaLevel.Fatal);
						}

						state = TimerState.Run;
						break;

					// Resuming shifts the saved due time by the length of the pause, so the
					// remaining wait is kept: paused at 10:00 with lastTime 10:30 and resumed at
					// 10:05, the timer is registered again for 10:35.
					case TimerState.Stop:
						now = DateTime.Now;
						// If the clock now reads earlier than pauseStart, the shift is zero
						// instead of negative.
						if (now < pauseStart) {
							pauseTime = new TimeSpan(0);
						} else {
							pauseTime = now - pauseStart;
						}

						lastTime += pauseTime;

						try {
							sender.Register(this, lastTime);
						} catch (GaiaException e) {
							throw new GaiaException("Register() error", e, GaiaError.UnexpectedError, GaiaLevel.Fatal);
						}

						state = TimerState.Run;
						break;

					// Run, Wait and Disable cannot be started this way; a running timer has to be
					// paused first.
					default:
						throw new GaiaException("Invalid state", GaiaError.StateError, GaiaLevel.Fatal);
					}
				}
			} catch (ArgumentOutOfRangeException e) {
				// DateTime arithmetic that goes past DateTime.MaxValue raises
				// ArgumentOutOfRangeException, which is rethrown here as a GaiaException.
				throw new GaiaException("internal error", e, GaiaError.UnexpectedError, GaiaLevel.Fatal);
			}
		}

		// <summary>
		// 実行を一時停止する
		// </summary>
		public void Pause() {
			lock (stateLock) {
				// Only a running timer can pause. The kernel registration is removed before
				// pauseStart is recorded, so a failed unregister leaves the state at Run.
				if (state == TimerState.Run) {
					try {
						sender.Unregister(this);
					} catch (GaiaException e) {
						throw new GaiaException("unregister error", e, GaiaError.UnexpectedError, GaiaLevel.Fatal);
					}

					pauseStart = DateTime.Now;
					state = TimerState.Stop;

				} else {
					throw new GaiaException("Invalid state", GaiaError.StateError, GaiaLevel.Fatal);
				}
			}
		}

		// <summary>
		// 再始動させる
		// </summary>
		public void Restart() {
			// Pause throws unless the timer is in Run, so Restart works only on a running timer.
			// Setting Initial makes Start read NextExecuteTime again instead of adding the pause
			// length.
			Pause();
			state = TimerState.Initial;
			Start();
		}

		// <summary>
		// 一時停止状態の現在位置をリセットする
		// </summary>
		public void Reset() {
			lock (stateLock) {
				// Moving pauseStart to now discards the time already spent paused, so the next
				// Start shifts lastTime only by the pause that comes after this call.
				if (state == TimerState.Stop) {
					pauseStart = DateTime.Now;
				} else {
					throw new GaiaException("Invalid state", GaiaError.StateError, GaiaLevel.Fatal);
				}
			}
		}

		// <summary>
		// インターバルを更新する
		// </summary>
		public void UpdateInterval(AbstractDateTimeConfig newInterval) {
			if (newInterval == null) {
				throw new GaiaException("interval", GaiaError.LogicError, GaiaLevel.Fatal);
			}

			DateTimeConfig copiedTime;
			try {
				copiedTime = (DateTimeConfig)newInterval;
				lock (stateLock) {
					// Any state except Disable is accepted, and the timer always ends in Run, so
					// updating the interval also resumes a timer that was in Stop or Wait.
					if (state == TimerState.Disable) {
						throw new GaiaException("Invalid state", GaiaError.StateError, GaiaLevel.Fatal);
					}

					try {
						sender.Unregister(this);

						interval = (DateTimeConfig)copiedTime.Clone();
						// The due time is computed again from the new config by
						// CreateFirstExecuteTime, not taken from its NextExecuteTime.
						lastTime = CreateFirstExecuteTime(interval);

						sender.Register(this, lastTime);
						state = TimerState.Run;
					} catch (GaiaException e) {
						throw new GaiaException("update failed", e, GaiaError.UnexpectedError, GaiaLevel.Fatal);
					}
				}
			} catch (InvalidCastException e) {
				// A newInterval that is not a DateTimeConfig is reported here as a StateError,
				// while the constructor reports the same case as a LogicError.
				throw new GaiaException("(DateTimeConfig)interval", e, GaiaError.StateError, GaiaLevel.Fatal);
			}
		}

		// <summary>
		// 通知先のインターフェースを取り出す
		// </summary>
		public ITimerEvent GetReceiverEvent() {
			return receiver;
		}

		// <summary>
		// 時間間隔情報のコピーを取り出す
		// </summary>
		public AbstractDateTimeConfig CopyInterval() {
			return (AbstractDateTimeConfig)interval.Clone();
		}

		// <summary>
		// このタイマを削除する
		// </summary>
		public void Delete() {
			lock (stateLock) {
				// Deleting a timer that is already in Disable throws, so Delete can succeed only
				// once.
				if (state == TimerState.Disable) {
					throw new GaiaException("Invalid state", GaiaError.StateError, GaiaLevel.Fatal);
				}

				try {
					sender.Unregister(this);
					state = TimerState.Disable;
				} catch (GaiaException e) {
					throw new GaiaException("unregister error", e, GaiaError.UnexpectedError, GaiaLevel.Fatal);
				}
			}
		}

		// <summary>
		// 次のインターバルを計算する
		// </summary>
		public void UpdateRepeatable() {
			try {
				lock (stateLock) {
					if (state == TimerState.Disable) {
						// 無効になっている場合は何もしない
						return;
					}
					// A config that does not repeat is not registered again; in Wait, NotifyEvent
					// still passes callbacks through.
					if (!interval.Repeatable) {
						state = TimerState.Wait;
						return;
					}

					// baseInterval refers to the same object as interval, so setting
					// NextExecuteTime at the end changes the timer's own config.
					DateTimeConfig baseInterval = interval;
					DateTime wakeupTime = default(DateTime);

					// Absolute intervals step forward from the previous due time until the result
					// is later than now, which skips missed runs: lastTime Jan 1 09:00, Interval
					// 7, IntervalType Day and now Jan 20 give Jan 8, then Jan 15, then Jan 22
					// 09:00.
					if (interval.TimerBase == BaseTime.Absolute && interval.TimerType == TimeCategory.TimeSpan) {
						if (baseInterval.IntervalType.Equals("Day")) {
							wakeupTime = lastTime.AddDays(baseInterval.Interval);
							while (DateTime.Compare(wakeupTime, DateTime.Now) <= 0) {
								wakeupTime = wakeupTime.AddDays(baseInterval.Interval);
							}
						} else if (baseInterval.IntervalType.Equals("Month")) {
							wakeupTime = lastTime.AddMonths(baseInterval.Interval);
							while (DateTime.Compare(wakeupTime, DateTime.Now) <= 0) {
								wakeupTime = wakeupTime.AddMonths(baseInterval.Interval);
							}
						} else {
							// Any other IntervalType throws, and the catch below then sets Wait,
							// so the timer fires no more.
							throw new GaiaException("unsupported interval", GaiaError.UnexpectedError, GaiaLevel.Error);
						}

					} else if (baseInterval.TimerBase == BaseTime.Absolute && baseInterval.TimerType == TimeCategory.DateTime && baseInterval.Repeatable) {
						// 日付指定で繰り返しありの場合は翌月
						wakeupTime = lastTime.AddMonths(1);
						// A repeating absolute date moves on one whole month at a time until it is
						// later than now, so missed months are skipped.
						while (DateTime.Compare(wakeupTime, DateTime.Now) <= 0) {
							wakeupTime = wakeupTime.AddMonths(1);
						}

					} else if (interval.TimerBase == BaseTime.Relative) { // 相対指定
						if (interval.TimerType == TimeCategory.TimeSpan
						 || interval.TimerType == TimeCategory.Both) {
							// A relative ExecuteTime shorter than one second is treated as not
							// repeating, and the timer goes to Wait.
							if (interval.ExecuteTime.CompareTo(new TimeSpan(0, 0, 0, 1)) < 0) {
								state = TimerState.Wait;
								return;
							}
							
							// Relative timers count from now, not from the previous due time, so
							// any delay before this call shifts every later run.
							lastTime = DateTime.Now;
							wakeupTime = lastTime.Add(interval.ExecuteTime);
							while (DateTime.Compare(wakeupTime, DateTime.Now) <= 0) {
								wakeupTime = wakeupTime.AddDays(baseInterval.Interval);
							}

						} else {
							state = TimerState.Wait;
							return;
						}

					} else {
						// Absolute Both lands here and is not scheduled again.
						state = TimerState.Wait;
						return;
					}

					// --------------
					// 次の時刻を通知
					// --------------
					sender.Register(this, wakeupTime);
					// lastTime and NextExecuteTime change only after Register succeeds; if
					// Register throws, both keep their old values.
					lastTime = wakeupTime;
					baseInterval.NextExecuteTime = wakeupTime;
				}
			} catch (GaiaException e) {
				// Errors are logged instead of rethrown, and they leave the timer in Wait.
				state = TimerState.Wait;
				SchedulerLog.Logging(e);
			}
		}

		// <summary>
		// 並列処理の設定を返す
		// </summary>
		public bool IsParallelism() {
			return interval.Parallelism;
		}

		// <summary>
		// コールバック用関数
		// </summary>
		public void NotifyEvent() {
			// notifyLock keeps callbacks for this timer from overlapping without holding
			// stateLock. Callbacks that arrive in Initial, Stop or Disable are dropped. Only a
			// GaiaException from the receiver is caught and logged; any other exception reaches
			// the caller.
			lock (notifyLock) {
				if (state == TimerState.Run || state == TimerState.Wait) {
					try {
						receiver.Notify();
					} catch (GaiaException e) {
						SchedulerLog.Logging(e);
					}
				}
			}
		}

		// <summary>
		// 現在時刻から絶対時間のインターバルに設定された指定時刻を計算する
		// インターバルが日付情報(YYYYMMDD:hh:mm:ss)の場合は不適切
		// </summary>
		private static DateTime CalculateAbsoluteTime(DateTimeConfig baseTimeConfig) {
			// The time of day is compared to the second, ignoring milliseconds, and
			// ExecuteTime.Days is used as a day of the month, with 0 meaning every day. Example:
			// on the 15th at 10:00, an ExecuteTime of 20.08:00:00 gives the 20th at 08:00 of this
			// month, and Days 0 with 08:00 gives 08:00 tomorrow.
			DateTime now = DateTime.Now;
			TimeSpan executeTime = baseTimeConfig.ExecuteTime;
								
			// Relative configs get the current time unchanged.
			if (BaseTime.Relative == baseTimeConfig.TimerBase) {
				return now;     // 固定レートは対象外
			}

			int compareResult;

			try {
				TimeSpan calculateNow = new TimeSpan(now.Hour, now.Minute, now.Second);
				TimeSpan calculateExecute = new TimeSpan(executeTime.Hours, executeTime.Minutes, executeTime.Seconds);
				compareResult = calculateExecute.CompareTo(calculateNow);

				DateTime wakeupTime;
				if (0 == executeTime.Days) {
					// 日付が指定されなかったので次のタイミングを計算する
					wakeupTime = (0 < compareResult)
					           ? new DateTime(now.Year, now.Month, now.Day, executeTime.Hours, executeTime.Minutes, executeTime.Seconds)
					           : new DateTime(now.Year, now.Month, now.Day, executeTime.Hours, executeTime.Minutes, executeTime.Seconds).AddDays(1);
				} else {
					// On the specified day itself, a time that has already passed moves to the
					// same day of the next month.
					if (now.Day == executeTime.Days) {
						// 指定日が今日の場合
						wakeupTime = (0 < compareResult)
						           ? new DateTime(now.Year, now.Month, now.Day, executeTime.Hours, executeTime.Minutes, executeTime.Seconds)
						           : new DateTime(now.Year, now.Month, executeTime.Days, executeTime.Hours, executeTime.Minutes, executeTime.Seconds).AddMonths(1);
					} else if (now.Day < executeTime.Days) {
						// 今月の指定日時
						int wantDay = DateTime.DaysInMonth(now.Year, now.Month);
						// A day beyond the length of the month is clamped to its last day: 31 in a
						// 30-day month gives the 30th.
						wakeupTime = (wantDay > executeTime.Days)
						           ? new DateTime(now.Year, now.Month, executeTime.Days, executeTime.Hours, executeTime.Minutes, executeTime.Seconds)      // 指定日が月の日数の範囲内の時
						           : new DateTime(now.Year, now.Month, wantDay, executeTime.Hours, executeTime.Minutes, executeTime.Seconds);                  // 範囲外は月末
					} else {
						// 次月の指定日時設定
						wakeupTime = new DateTime(now.Year, now.Month, executeTime.Days, executeTime.Hours, executeTime.Minutes, executeTime.Seconds).AddMonths(1);
					}
				}
				return wakeupTime;

			} catch (ArgumentOutOfRangeException e) {
				// ArgumentOutOfRangeException has to be caught before ArgumentException, from
				// which it derives; both become a Fatal GaiaException, for example when a date is
				// built with a day the current month lacks.
				throw new GaiaException("invalid date/time", e, GaiaError.UnexpectedError, GaiaLevel.Fatal);
			} catch (ArgumentException e) {
				throw new GaiaException("invalid date/time", e, GaiaError.UnexpectedError, GaiaLevel.Fatal);
			}
		}

		// <summary>
		// 起動時刻の日付情報を生成する
		// </summary>
		public static DateTime CreateFirstExecuteTime(DateTimeConfig baseTime) {
			// The first due time depends on the kind of config. A one-shot absolute date is
			// returned as it stands, even if it has already passed. A repeating absolute interval
			// starts at ExecuteDate and steps by Interval. A repeating relative config is now plus
			// ExecuteTime. A repeating absolute date falls on the day after the cut-off day. Every
			// other combination throws a Fatal error.
			DateTime returnDate;
			DateTime now = DateTime.Now;
			if (baseTime.TimerBase == BaseTime.Absolute && baseTime.TimerType == TimeCategory.DateTime && !baseTime.Repeatable) {
				// 絶対時間 日付 繰り返しなし
				returnDate = baseTime.ExecuteDate;
			} else if (baseTime.TimerBase == BaseTime.Absolute && baseTime.TimerType == TimeCategory.TimeSpan && baseTime.Repeatable) {
				// 絶対時間 間隔 繰り返しあり
				if (now <= baseTime.ExecuteDate) {
					// An ExecuteDate that is still ahead of now, or equal to it, is used
					// unchanged.
					returnDate = baseTime.ExecuteDate;
				} else if (baseTime.IntervalType.Equals("Day")) {
					returnDate = baseTime.ExecuteDate;
					// The do-while always steps at least once: a start of Jan 1 with Interval 1,
					// IntervalType Month and now Mar 10 gives Feb 1, then Mar 1, then Apr 1.
					do {
						returnDate = returnDate.AddDays(baseTime.Interval);
					} while (returnDate <= now);
				} else if (baseTime.IntervalType.Equals("Month")) {
					returnDate = baseTime.ExecuteDate;
					do {
						returnDate = returnDate.AddMonths(baseTime.Interval);
					} while (returnDate <= now);
				} else {
					throw new GaiaException("unsupported interval", GaiaError.UnexpectedError, GaiaLevel.Error);
				}
			} else if (baseTime.TimerBase == BaseTime.Relative && baseTime.Repeatable) {
				// 相対 繰り返しあり
				returnDate = now.Add(baseTime.ExecuteTime);
			} else if (baseTime.TimerBase == BaseTime.Absolute && baseTime.TimerType == TimeCategory.DateTime && baseTime.Repeatable) {
				// 絶対時間 日付 繰り返しあり
				DateTime cutOffDate = CalculateCutOffDate();
				// The cut-off is this month's; if it has already passed, the run moves to the day
				// after next month's cut-off. With CutOffDay 20, the result on the 10th is the
				// 21st of this month, and on the 25th it is the 21st of next month.
				if(cutOffDate.Day < DateTime.Now.Day) {
					DateTime wkMonth = cutOffDate.AddMonths(1);
					returnDate = wkMonth.AddDays(1);
				} else {
					returnDate = CalculateCutOffDate().AddDays(1);
				}
			} else {
				throw new GaiaException("unsupported interval", GaiaError.UnexpectedError, GaiaLevel.Fatal);
			}
			return returnDate;
		}

		// <summary>
		// 初回起動判定月日を算出する
		// </summary>
		private static int[] leapYear = {31,29,31,30,31,30,31,31,30,31,30,31};
		/// <summary>
		/// These tables give the days per month in leap and common years, indexed by Month - 1.
		/// </summary>
		private static int[] averageYear = {31,28,31,30,31,30,31,31,30,31,30,31};
		private static DateTime CalculateCutOffDate() {
			DateTime now = DateTime.Now;
			DateTime wkNow = new DateTime(now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);

			// CutOffDay comes from the system settings and defaults to 31 when the setting is
			// null; a value that is not a number makes int.Parse throw FormatException.
			int day = int.Parse(SettingFactory.GetInstance().GetComponent().GetSystemSetting("CutOffDay") ?? "31");
			int wkDay = day;

			// Gregorian leap rule: divisible by 4 but not by 100, or divisible by 400. A day
			// beyond the current month's length is clamped, so CutOffDay 31 in a leap February
			// gives the 29th.
			if (wkNow.Year%4==0 && wkNow.Year%100!=0 || wkNow.Year%400==0) {
				if (day > leapYear[wkNow.Month-1]) {
					wkDay = leapYear[wkNow.Month-1];
				} 
			} else {
				if (day > averageYear[wkNow.Month-1]) {
					wkDay = averageYear[wkNow.Month-1];
				} 
			}
			// The result is midnight of the clamped day in the current month.
			return new DateTime(wkNow.Year, wkNow.Month, wkDay, 0, 0, 0);
		}
	}
}
