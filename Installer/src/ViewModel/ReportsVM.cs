using Lantavex.Base;

namespace Installer.ViewModel {
	/// <summary>
	/// The reports step: the report server and the folder of the shared data source.
	/// </summary>
	class ReportsVM : VMBase {
		private bool _install = true;
		private string _serverURL = "http://localhost/reportserver";
		private string _dataSourcesPath = "/Data Sources";

		public bool Install { get => _install; set => SetProperty(ref _install, value); }
		public string ServerURL { get => _serverURL; set => SetProperty(ref _serverURL, value); }
		public string DataSourcesPath { get => _dataSourcesPath; set => SetProperty(ref _dataSourcesPath, value); }
	}
}
