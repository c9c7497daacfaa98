using Lantavex.Base;

namespace Installer.ViewModel {
	/// <summary>
	/// The web application step: where and under which pool the web app is set up in IIS.
	/// </summary>
	class WebAppVM : VMBase {
		private bool _install = true;
		private string _physicalPath = @"C:\inetpub\wwwroot\csbehere";
		private string _virtualAppPath = "/csbehere";
		private string _appPool = "csbehere";
		private bool _createShortcut = true;

		public bool Install { get => _install; set => SetProperty(ref _install, value); }
		public string PhysicalPath { get => _physicalPath; set => SetProperty(ref _physicalPath, value); }
		public string VirtualAppPath { get => _virtualAppPath; set => SetProperty(ref _virtualAppPath, value); }
		public string AppPool { get => _appPool; set => SetProperty(ref _appPool, value); }
		public bool CreateShortcut { get => _createShortcut; set => SetProperty(ref _createShortcut, value); }
	}
}
