using System;
using System.Net;
using System.Security;
using System.Security.Principal;
using Lantavex.Base;

namespace Installer.ViewModel {
	/// <summary>
	/// The Windows account the service runs under and that administers the installation.
	/// </summary>
	class WinAccountVM : VMBase {
		private string _adminAccountName = "csbehere";
		private SecureString _password1;
		private SecureString _password2;
		private string _selectedUserGroup;

		public string AdminAccountName {
			get => _adminAccountName;
			set { if (SetProperty(ref _adminAccountName, value)) RaisePropertyChanged(nameof(AdminAccountFullName)); }
		}

		/// <summary>The account as the service and the certificate step name it: COMPUTER\name.</summary>
		public string AdminAccountFullName => Environment.MachineName + "\\" + AdminAccountName;

		public SecureString Password1 { get => _password1; set => SetProperty(ref _password1, value); }
		public SecureString Password2 { get => _password2; set => SetProperty(ref _password2, value); }

		/// <summary>The password in plain text, as the account, SQL and service steps pass it on.</summary>
		public string Password => new NetworkCredential(string.Empty, Password1).Password;

		/// <summary>The local Administrators group, under its name in this Windows language.</summary>
		public string SelectedUserGroup {
			get {
				if (_selectedUserGroup == null) {
					var account = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null).Translate(typeof(NTAccount)).Value;
					_selectedUserGroup = account.Substring(account.IndexOf('\\') + 1);
				}
				return _selectedUserGroup;
			}
			set => SetProperty(ref _selectedUserGroup, value);
		}

		/// <summary>Null when the account tab is filled in correctly, else what is wrong.</summary>
		public string Error {
			get {
				if (string.IsNullOrWhiteSpace(AdminAccountName))
					return "jméno účtu";
				if (Password1 == null || Password1.Length == 0)
					return "heslo";
				if (Password != new NetworkCredential(string.Empty, Password2).Password)
					return "hesla se liší";
				return null;
			}
		}
	}
}
