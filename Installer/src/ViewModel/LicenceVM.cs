/*
 * LicenceVMMock supplies fixed sample data for the licence page. LicenceTabVM asks the licensing
 * web service for a licence for this machine and database, shows the result as text and stores the
 * licence bytes in the database. ClientInfo is built once, from the WMI hardware UUID and the
 * instance and database names supplied by IDbInfo. QueryLicenceAsync does all of this on a worker
 * thread, with IsProcessing set for its whole duration.
 */
using csbeheresrv.LantavexLicensingSrv;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Lantavex.Base;
using Lantavex.UI.Generic;
using Installer.Installers;
using Installer.Resources;

namespace Installer.ViewModel {
	internal class LicenceVMMock {
		/// <summary>
		/// The expiry is 30 days ahead, so the sample shows a valid licence.
		/// </summary>
		private DateTime _date => DateTime.Now.AddDays(30);
		public string RetrievalResult => Constants.Licence_retrievingResNew;
		public string LicenceText {
			get {
				LicenceDTO licence = new LicenceDTO();
				licence.Addins = new string[] { "Debug", "BrarerexAddin", "MivezoTheme", "Skola" };
				licence.CustomerID = 2375;
				licence.LicenceID = 2698;
				return LicenceTabVM.LicenceDTOToString(licence, _date);
			}
		}
		public bool IsProcessing => false;
		public bool IsLicenceActive => false;
	}

	class LicenceTabVM : VMBase {
		private RelayCommand<object> _RetryCommand;

		/// <summary>
		/// Created on first access; each execution starts a new query and discards the returned
		/// task.
		/// </summary>
		public RelayCommand<object> RetryCommand => _RetryCommand ?? (_RetryCommand =
			new RelayCommand<object>(arg => { QueryLicenceAsync(); }));

		private string _licenceText;
		private string _retrievalResult;
		private bool _isProcessing;
		/// <summary>
		/// Null until a query has finished.
		/// </summary>
		private bool? _isLicenceActive;
		private ClientInfoDTO _clientInfo;
		private IDbInfo _dbInfo;

		public string LicenceText { get => _licenceText; set => SetProperty(ref _licenceText, value); }
		public string RetrievalResult { get => _retrievalResult; set => SetProperty(ref _retrievalResult, value); }
		public bool IsProcessing { get => _isProcessing; set => SetProperty(ref _isProcessing, value); }
		public bool? IsLicenceActive { get => _isLicenceActive; set => SetProperty(ref _isLicenceActive, value); }

		/// <summary>
		/// If GetInstanceName throws, the exception leaves the getter before _clientInfo is
		/// assigned, so a retry builds it again.
		/// </summary>
		private ClientInfoDTO ClientInfo {
			get {
				if (_clientInfo == null) {
					_clientInfo = new ClientInfoDTO() {
						HWID = getIdentifier(),
						InstanceName = _dbInfo.GetInstanceName(),
						DatabaseName = _dbInfo.GetDbName()
					};
				}
				return _clientInfo;
			}
		}

		public LicenceTabVM(IDbInfo dbInfo) {
			// The callback is added to the process-wide ServicePointManager and accepts a server
			// certificate only when there are no SSL policy errors.
			ServicePointManager.ServerCertificateValidationCallback +=
		(sender, cert, chain, error) => { return error == SslPolicyErrors.None; };
			_dbInfo = dbInfo ?? throw new ArgumentNullException(nameof(dbInfo));
		}

		#region licence stuff

		/// <summary>
		/// Uses the UUID of the first Win32_ComputerSystemProduct, and First throws if WMI returns
		/// none.
		/// </summary>
		private static string getIdentifier() {
			ManagementObjectSearcher searcher =
				new ManagementObjectSearcher("select UUID from Win32_ComputerSystemProduct");

			return (from ManagementObject queryObj in searcher.Get()
					select queryObj["UUID"]).First().ToString();
		}

		/// <summary>
		/// The expiry line uses Append, so the validity text follows it on the same line. For an
		/// expiry 10.4 days away, the rounded day count gives 10.
		/// </summary>
		internal static string LicenceDTOToString(LicenceDTO licence, DateTime parsedDate) {
			var sb = new StringBuilder();
			var isValid = parsedDate >= DateTime.Now;

			sb.AppendLine(Constants.Licence_customerIdLbl.Replace("$id", licence.CustomerID + ""));
			sb.AppendLine(Constants.Licence_licenceIdLbl.Replace("$id", licence.LicenceID + ""));
			sb.Append(Constants.Licence_validToLbl.Replace("$date", parsedDate.Date.ToShortDateString()));
			sb.AppendLine(!isValid ? Constants.Licence_validToInvalidLbl : Constants.Licence_validLenLbl.Replace("$days", Math.Round((parsedDate - DateTime.Now).TotalDays) + ""));
			sb.AppendLine(Constants.Licence_addinsLbl.Replace("$addinList", String.Join(", ", licence.Addins)));
			return sb.ToString();
		}
		#endregion

		public Task QueryLicenceAsync() => Task.Run(() => {
			IsProcessing = true;

			try {
				LicenceDTO licence = null;
				// Cleared first, so earlier text is not shown while the request runs.
				LicenceText = null;

				using (var client = new LicensingClient("BasicHttpsBinding_ILicensing", CSServiceInstaller.licenseurl)) {
					licence = client.CreateLicenceFor(1, ClientInfo);
					// The first 8 bytes of LicenceData, read as an Int64 in the machine's byte
					// order, are turned into the expiry by DateTime.FromBinary.
					var date = DateTime.FromBinary(BitConverter.ToInt64(licence.LicenceData.Take(8).ToArray(), 0));

					RetrievalResult = licence.IsNew ? Constants.Licence_retrievingResNew : Constants.Licence_retrievingResOld;
					IsLicenceActive = (date >= DateTime.Now);
					LicenceText = LicenceDTOToString(licence, date);
				}

				// Runs only after the service call succeeded, and writes the licence bytes and
				// both IDs into csbehereglobals.
				using (var conn = new SqlConnection(_dbInfo.ConnectionStringBuilder.ConnectionString)) {
					conn.Open();
					using (var cmd = new SqlCommand(@"UPDATE csbehereglobals SET l = @bin, lid = @lid, cid = @cid", conn)) {
						cmd.Parameters.Add(new SqlParameter("@bin", licence.LicenceData));
						cmd.Parameters.Add(new SqlParameter("@lid", licence.LicenceID));
						cmd.Parameters.Add(new SqlParameter("@cid", licence.CustomerID));

						cmd.ExecuteNonQuery();
					}
				}

			}
			catch (Exception e) {
				// Reached by a failure in the service call, the date decoding or the database
				// update, so a licence already shown is replaced by the error message.
				RetrievalResult = Constants.Licence_retrievingResErr;
				LicenceText = e.Message;
				IsLicenceActive = false;
				return;
			}
			finally {
				// Runs even after the return in the catch block, so the processing flag is always
				// cleared.
				IsProcessing = false;
			}
		});

	}
}
