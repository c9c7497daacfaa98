/*
 * Backs an about dialog, showing version, server, licence and add-in details, and loads the
 * customer's external ID and note from the licence server in the background. The constructor
 * starts that load at once, and turning on IsSecretMode starts it again. SecretModeLoading lets
 * only one load run at a time. SecretModeLoaded and the two customer fields report the outcome to
 * bindings, and a faulted load is logged rather than thrown.
 */
using MilaLio.Logging;
using CalteTo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Csbehere.Dialogs
{
    public class AboutVM : Lantavex.Base.VMBase
    {

        public string Verze { get; set; }
        public string Server { get; set; }
        public string Database { get; set; }
        public int DBVersion { get; set; }
        public int? CustomerID { get; set; }
        public int? LicenceID { get; set; }
        public DateTime? LicenceValidTo { get; set; }

        public System.Windows.Media.Imaging.BitmapSource WarningIcon { get; set; }
        public IEnumerable<AddInAccess.AddinInfo> Addins { get; set; }

        private string _customerExternalID;
        public string CustomerExternalID
        {
            get
            {
                return _customerExternalID;
            }
            set
            {
                SetProperty(ref _customerExternalID, value, nameof(CustomerExternalID));
            }
        }

        /// <summary>
        /// Reads the add-in store again on every get and raises no change notification, so a
        /// binding sees the value from when it first read it.
        /// </summary>
        public bool IsMIVEZO
        {
            get
            {
                return AddInAccess.AddinStore.Addins.Any(a => a.Name == "MivezoTheme");
            }
        }

        private string _customerNote;
        public string CustomerNote
        {
            get
            {
                return _customerNote;
            }
            set
            {
                SetProperty(ref _customerNote, value, nameof(CustomerNote));
            }
        }

        private bool _secretModeLoading;
        public bool SecretModeLoading
        {
            get
            {
                return _secretModeLoading;
            }
            set
            {
                SetProperty(ref _secretModeLoading, value, nameof(SecretModeLoading));
            }
        }

        private bool _secretModeLoaded;
        public bool SecretModeLoaded
        {
            get
            {
                return _secretModeLoaded;
            }
            set
            {
                SetProperty(ref _secretModeLoaded, value, nameof(SecretModeLoaded));
            }
        }

        private bool _secretMode;
        public bool IsSecretMode
        {
            get
            {
                return _secretMode;
            }
            set
            {
                // A load starts only when the value really changes to true, so setting true twice
                // does not query the server twice.
                if (SetProperty(ref _secretMode, value, nameof(IsSecretMode)))
                {
                    if(value == true)
                    {
                        // The continuation runs only on a fault and passes the exception to the
                        // logger.
                        LoadSecret().ContinueWith(
                            t => ExceptionLogging.LogHandledException(t.Exception, true)
                            , TaskContinuationOptions.OnlyOnFaulted);
                    }
                }
            }
        }
        public AboutVM()
        {
            LoadSecret().ContinueWith(
                t => ExceptionLogging.LogHandledException(t.Exception, true),
                TaskContinuationOptions.OnlyOnFaulted
                );
        }

        /// <summary>
        /// The check and the set of SecretModeLoading happen before the first await, on the
        /// caller's thread, so a second call made while a load is running returns at once.
        /// </summary>
        private async Task LoadSecret()
        {
            if (SecretModeLoading)
            {
                return;
            }
            SecretModeLoading = true;
            try
            {
                // The server call runs on a thread-pool thread, so CustomerExternalID and
                // CustomerNote raise their change notifications from that thread.
                await Task.Run(() =>
                {
                    ServerAccess.InvokeNoThrow(
                        (cbha) =>
                        {
                            var result = cbha.GetLicenceProperties();
                            CustomerExternalID = result.ExternalID;
                            CustomerNote = result.Note;
                        }
                        );
                    SecretModeLoaded = true;
                });
            }
            catch(Exception ex)
            {
                // On a failure, both customer fields get placeholder text and the loaded flag is
                // cleared.
                SecretModeLoaded = false;
                CustomerExternalID = "<nelze kontaktovat licencni server>";
                CustomerNote = "<nelze kontaktovat licencni server>";
            }
            finally
            {
                // Runs on success and failure alike, so a later IsSecretMode toggle can start a
                // new load.
                SecretModeLoading = false;
            }
        }
    }
}
