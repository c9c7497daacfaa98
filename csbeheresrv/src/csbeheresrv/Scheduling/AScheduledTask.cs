using System;
using System.Threading;

namespace csbeheresrv.Scheduling {
	/// <summary>
	/// Base class for scheduling tasks.<br/>
	/// Ideally, all scheduling tasks should descend from it.
	/// </summary>
	abstract class AScheduledTask {
		/// <summary>
		/// Minimum timer delay and the tolerance window: a run is due when nextExecution lies
		/// within 15 s of now in either direction.
		/// </summary>
		protected static readonly TimeSpan epsilon = TimeSpan.FromSeconds(15);
		private          Timer             timer;
		private          DateTime?         nextExecution;
		protected        TimeSpan          executionPeriod;
		protected TimeSpan ExecutionPeriod {
			get { return executionPeriod; }
			set {
				// Clearing nextExecution makes the schedule be recomputed from the startTime
				// anchor with the new period; TryStart does nothing if the timer already exists.
				nextExecution   = null;
				executionPeriod = value;
				TryStart();
			}
		}
		/// <summary>
		/// The task executed in each period.
		/// </summary>
		/// <param name="executionStartedAt"></param>
		protected abstract void ScheduledTask(DateTime executionStartedAt);
		/// <summary>
		///   Used for initial checks.<br />
		///   If this method fails (returns <see langword="false" /> or throws),<br />
		///   the task will not start.
		/// </summary>
		protected virtual bool Init() {
			return true;
		}
		internal AScheduledTask(TimeSpan executionPeriod)
				: this(executionPeriod, new TimeSpan(0, 30, 0)) { }
		private TimeSpan startTime = new TimeSpan(0, 30, 0);
		internal AScheduledTask(TimeSpan executionPeriod, TimeSpan startTime) // use this for execution at defined time
		{
			this.startTime          = startTime;
			this.executionPeriod = executionPeriod;
		}
		
		/// <summary>
		/// Pauses execution of scheduled task
		/// </summary>
		internal void Pause() => timer.Change(-1, -1);
		internal void Resume() {
			// Anchors at yesterday's startTime, then steps by the period into the future; e.g.
			// startTime 00:30, period 1 h, now 10:10 gives 10:30.
			nextExecution = nextExecution ?? DateTime.Now.AddDays(-1).Date.Add(startTime);
			while (nextExecution - DateTime.Now < TimeSpan.Zero) nextExecution += executionPeriod;
			var ms = Math.Max(epsilon.TotalMilliseconds,
			                  (nextExecution - DateTime.Now).Value.TotalMilliseconds);
			var spawn = TimeSpan.FromMilliseconds(ms);

			// One-shot timer (period -1); every run reschedules itself.
			timer.Change((int)spawn.TotalMilliseconds, -1);
			Console.WriteLine($"resumed, {spawn} till next {GetType().Name}");
		}

		/// <summary>
		///   Starts the timer, if it is not running yet.
		/// </summary>
		internal bool TryStart() {
			if (timer != null) return false;

			try
			{
				if (!Init()) return false;

				// The first firing comes after epsilon, and its handler computes the real
				// schedule.
				if(timer == null) timer = new Timer(o => TryExecuteInternal(), null, (long)epsilon.TotalMilliseconds, -1);

				return true;
			} catch(Exception e) {
				EventLogWriter.WriteException(e, "Cannot start scheduling task, initializer threw an Exception: \n");
				MilaLio.Logging.ExceptionLogging.LogHandledException(e, true);
			}
			return false;
		}
		private void TryExecuteInternal() {
			//execute the task, if it is due
			var now = DateTime.Now;

			//if the task has no deadline set, start from yesterday
			if(!nextExecution.HasValue){
				// Stepping stops at most epsilon behind now, so a slot that was missed by less
				// than epsilon still counts as due.
				nextExecution = now.AddDays(-1).Date.Add(startTime);
				//set it to new date till it does not ends in negative interval
				while(nextExecution - now < -epsilon) nextExecution += executionPeriod;
			}
			//if the execution is due now, execute it
			if((nextExecution - now)?.Duration() < epsilon) {
				// Exceptions are logged and swallowed so the timer keeps rescheduling.
				try {
					ScheduledTask(now);
				} catch(Exception e) {
					EventLogWriter.WriteException(e, "Executing scheduled " + GetType().Name + " threw an Exception: \n");
					MilaLio.Logging.ExceptionLogging.LogHandledException(e, true);
				}
			}
			//change nextExecution time
			while(nextExecution - DateTime.Now < TimeSpan.Zero) nextExecution += executionPeriod;

			// Waiting at least epsilon keeps a run still inside the window from repeating at once.
			var ms = Math.Max(epsilon.TotalMilliseconds, (nextExecution - DateTime.Now).Value.TotalMilliseconds);
			var spawn = TimeSpan.FromMilliseconds(ms);
			Console.WriteLine($"waiting {spawn} till next {GetType().Name}");
			timer.Change((int)spawn.TotalMilliseconds, -1);
		}

	}
}
