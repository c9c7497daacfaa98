/*
 * A singleton scheduled task that simulates connectivity. AlwaysOn keeps IsConnected true, Cyclic
 * flips it on each timer run, and other modes leave it false with the timer paused.
 */
using MilaLio;
using System;

namespace csbeheresrv.Scheduling {
	class NetworkSimulation : AScheduledTask {
		private static  NetworkSimulation _instance;
		public static NetworkSimulation Instance {
			get { return _instance ?? (_instance = new NetworkSimulation()); }
			set { _instance = value; }
		}
		internal SimulationSettings CurrentSettings { get; private set; } = new SimulationSettings{Type = SimulationSettings.SimulationType.AlwaysOn};

		private bool _isConnected = true;
		public bool IsConnected { get => _isConnected; private set => _isConnected = value; }

		/// <summary>
		/// Starts the timer and pauses it at once, so nothing runs until a cyclic mode is set.
		/// </summary>
		private NetworkSimulation() : base(TimeSpan.FromHours(1)) {
			TryStart();
			Pause();
		}

		internal SimulationSettings SetSimulationMode(SimulationSettings settings) {
			var ret         = CurrentSettings;
			CurrentSettings = settings;
			IsConnected = CurrentSettings.Type == SimulationSettings.SimulationType.AlwaysOn;
			if(CurrentSettings.Type == SimulationSettings.SimulationType.Cyclic) {
				// The property setter clears the pending due time, so Resume recomputes it with
				// the off period.
				ExecutionPeriod = CurrentSettings.OffTime;
				Resume();
			} else Pause();
			return ret;
		}

		protected override void ScheduledTask(DateTime executionStartedAt) {
			if(CurrentSettings.Type == SimulationSettings.SimulationType.Cyclic) {
				IsConnected = !IsConnected;
				// Sets the field, not the property, so the pending due time is kept and the next
				// step uses this period.
				executionPeriod = IsConnected ? CurrentSettings.OnTime : CurrentSettings.OffTime;
			}
		}
	}
}
