/*
 * Decides whether the service is licensed and keeps the result in static state. Reading State
 * calls ResolveLicence, which asks the licensing server for a signed licence and stores it with
 * the add-in list in the database, or falls back to the stored copy if that fails. Verify then
 * checks an RSA signature over the machine UUID, SQL instance and database names, expiry and
 * add-in hash, using keys from embedded certificates. An Active state is rechecked after
 * checkInterval, any other state on every read, and Refresh forces the next read to recheck. The
 * static constructor also accepts server certificates matching the embedded ones for HTTPS calls
 * in the whole process.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Lantavex.Base;
using JalnoTro;
using csbeheresrv.LantavexLicensingSrv;
using MilaLio;
using MilaLio.Logging;
using Extensions = System.Data.Entity.QueryableExtensions;

namespace csbeheresrv.Licensing
{
    /// <summary>
    /// Helper class for licensing and license validation
    /// </summary>
    internal static class Licence
    {
        /// <summary>
        /// Gets a value indicating whether licence is valid
        /// </summary>
        public static bool IsValid => State == LicenceState.Active;

        /// <summary>
        /// Gets a date to which is the licence valid. Null if IsValid = false
        /// </summary>
        public static DateTime? ValidTo => IsValid ? _validTill : (DateTime?) null;

		/// <summary>
		/// Maixmal time between licensce checks. Increases load on internet connection and licensing server
		/// so not too small
		/// </summary>
		private static TimeSpan checkInterval = new TimeSpan(0, 8, 2, 0);

        /// <summary>
        /// Add-in names from the last resolve, taken from the server reply or from the addins table
        /// when the server cannot be reached; their hash is part of the signed data.
        /// </summary>
        public static List<string> Addins { get; private set; } = new List<string>();

        /// <summary>
        /// Time after which an Active state is resolved again; MinValue forces a check on the next
        /// State read, which Refresh relies on.
        /// </summary>
        private static DateTime _nextCheck = DateTime.MinValue;
        /// <summary>
        /// Set by Verify only after the signature passes, and set for expired licences too, so
        /// ValidTo hides it unless IsValid.
        /// </summary>
        private static DateTime _validTill = DateTime.MinValue;
        private static X509Certificate2[] _certs;
        private static ClientInfoDTO _clientInfo;


        /// <summary>
        /// Starts Unknown, so the first State read always resolves; ResolveLicence sets Present or
        /// NotPresent, and Verify turns Present into Active, Corrupted, Expired or NeverActivated.
        /// </summary>
        private static LicenceState _state = LicenceState.Unknown;

        /// <summary>
        /// Internal representation of license infomration
        /// </summary>
        internal static LicenceDTO LicenceDTO { get; private set; } = null;

		private static X509Certificate2[] Certificates
        {
            get
            {
                // Loaded once from embedded resources; a missing resource throws before the
                // assignment, leaving _certs null so the next access tries again.
                if (_certs == null)

                    _certs = new[] { "csbeheresrv.Licensing.Licensing.cer", "csbeheresrv.Licensing.behere.dorlero.cz.cer" }.Select(cr =>
                    {
                        using (Stream certStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(cr))
                        {
                            if (certStream == null)
                                throw new ApplicationException("certificate " + cr + " not found in resources!");

                            // The buffer is sized to the whole resource and filled by a single
                            // Read call.
                            byte[] certData = new byte[certStream.Length];
                            certStream.Read(certData, 0, (int)certStream.Length);
                            return new X509Certificate2(certData);
                        }
                    }).ToArray();
                return _certs;
            }
        }

        private static ClientInfoDTO ClientInfo
        {
            get
            {
                // Built on first use and kept for the life of the process: machine UUID from WMI
                // plus the server and database names reported by SQL Server itself, which bind the
                // licence to this machine and database.
                if (_clientInfo == null)
                {
                    // hwid
                    string hwid = getIdentifier();
                    // get SQL srv name and database
                    string sqlServerName;
                    string databaseName;
                    using (SqlConnection con = new SqlConnection(CsbehereDbContext.SqlConnectionString))
                    {
                        con.Open();
                        SqlCommand dcmd = new SqlCommand("select @@servername, db_name()", con);
                        using (SqlDataReader rdr = dcmd.ExecuteReader())
                        {
                            if (rdr.Read())
                            {
                                sqlServerName = rdr.GetString(0);
                                databaseName = rdr.GetString(1);
                            }
                            else
                            {
                                throw new ApplicationException("sql returned no data?!");
                            }
                        }
                    }
                    _clientInfo = new ClientInfoDTO
                    {
                        HWID = hwid,
                        InstanceName = sqlServerName,
                        DatabaseName = databaseName
                    };
                }
                return _clientInfo;
            }
        }

        public static string InstanceName => ClientInfo.InstanceName;

        public static string DatabaseName => ClientInfo.DatabaseName;

        static Licence()
        {
            // Process-wide TLS check: a server certificate passes if the normal checks found no
            // errors, or if its hash equals that of an embedded certificate, so a server
            // presenting one of those exact certificates is accepted.
            ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, error) =>
                error == SslPolicyErrors.None ||
                (cert != null && Certificates.Any(c => c.GetCertHashString() == cert.GetCertHashString()));
        }

        /// <summary>
        /// A new client per call; every caller disposes it with using.
        /// </summary>
        private static LicensingClient GetLicensingClient()
        {
            return new LicensingClient();
        }

        /// <summary>
        /// Obtain licensing information either from licensing server or from local cache if already obtained.
        /// </summary>
        /// <returns>Licence DTO with licence state and cid, lid and licence itself</returns>
        private static LicenceDTO ResolveLicence()
        {
            LicenceDTO result = null;
            using (var context = new CsbehereDbContext())
            {
                // Single requires exactly one global row and throws otherwise; it sits outside the
                // try, so that failure does not fall back to the cache.
                var gconf = context.csbehereglobals.Single();
                try
                {
                    using (var licclient = GetLicensingClient())
                    {
                        // Sends the machine UUID and SQL names; a failure here or while saving
                        // below falls through to the cached path in the catch.
                        result = licclient.License(ClientInfo);
                        Addins = result.Addins.ToList();
                    }

                    // Load brings all addin rows into the context so clearing Local marks each for
                    // deletion; SaveChanges then replaces the table with the server's list.
                    Extensions.Load(context.addins);
                    context.addins.Local.Clear();
                    foreach (var addin in Addins.Select(s => new addin() { name = s }))
                        context.addins.Local.Add(addin);

                    // Blob, customer ID and licence ID are cached in the global row for use when
                    // the server cannot be reached.
                    gconf.l = result.LicenceData;
                    gconf.cid = result.CustomerID;
                    gconf.lid = result.LicenceID;
                    context.SaveChanges();
					ExceptionLogging.SetLicenseId(result.LicenceID);
				}
                catch (Exception ex)
                {
                    // Cached path: the DTO is rebuilt from the stored row and add-in table; null
                    // IDs become 0 here, while the state check below still sees them as null.
                    Addins = context.addins.Select(a => a.name).ToList();
                    result = new LicenceDTO()
                    {
                        CustomerID = gconf.cid ?? 0,
                        LicenceID = gconf.lid ?? 0,
                        LicenceData = gconf.l,
                        Addins = Addins.ToArray()
                    };
					EventLogWriter.WriteError("Could not connect to licensing server: " + ex.Message + ", reading cached licence.");
				}

                // Present only means both IDs are stored; whether the licence is genuine is left
                // to Verify.
                _state = (gconf.cid != null && gconf.lid != null) ? LicenceState.Present : LicenceState.NotPresent;
            }

            return result;
        }

        /// <summary>
        /// Verifies provided licence.
        /// </summary>
        /// <param name="licence">Licence DTO</param>
        /// <returns>Verification state</returns>
        private static LicenceState Verify(LicenceDTO licence)
        {

            // Every embedded certificate must yield an RSA key; the signature passes if any one
            // key verifies it.
            var publicKeys = Certificates.Select(c => c.GetRSAPublicKey()).ToList();
            if (publicKeys.Any(csp => csp == null))
                throw new ApplicationException("Some certificate not found in executable resources");

			// you have to cast the signature verifier to proper type to have verify functionality
			var signatureVerifiers = publicKeys.Cast<RSA>();

			SHA1Managed sha1 = new SHA1Managed();
            UnicodeEncoding encoding = new UnicodeEncoding();
            // UTF-16 bytes of the machine UUID, the first part of the signed data.
            byte[] hwid = encoding.GetBytes(ClientInfo.HWID);

            // Expected layout is 8 expiry bytes followed by a 256-byte signature, 264 bytes in
            // all; a missing blob or any other length is Corrupted before any crypto runs.
            if (licence?.LicenceData == null ||
                licence.LicenceData.Length != 0x100 + 8)
                return LicenceState.Corrupted;

            // Hash of the add-in names, so a changed add-in list makes the signature fail.
            int hash = ListHashCode(licence.Addins);

            byte[] signature;
            ArrayExtensions.Split(licence.LicenceData, 8, out byte[] valid, out signature);
            // Signed bytes in order: UUID in UTF-16, the 8 expiry bytes, instance and database
            // names in UTF-32, then the 4-byte add-in hash in machine byte order; the signer must
            // build exactly these bytes.
            var licence_data = ArrayExtensions.Concat<byte>(new[]
                {
                    hwid, valid,
                    Encoding.UTF32.GetBytes(ClientInfo.InstanceName), Encoding.UTF32.GetBytes(ClientInfo.DatabaseName),
                    BitConverter.GetBytes(hash)
                });

			// SHA-1 digest with PKCS#1 v1.5 padding; if no key verifies it the licence is
			// Corrupted.
			if (!signatureVerifiers.Any(csp => csp.VerifyHash(sha1.ComputeHash(licence_data), signature, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1)))
				return LicenceState.Corrupted;

            // Expiry is a DateTime.ToBinary value, compared against local time.
            _validTill = DateTime.FromBinary(BitConverter.ToInt64(valid, 0));
            if (_validTill < DateTime.Now)
            {
                // An expiry of exactly DateTime.MinValue reports NeverActivated; any other past
                // date reports Expired.
                return _validTill == DateTime.MinValue ? LicenceState.NeverActivated : LicenceState.Expired;
            }

            return LicenceState.Active;
        }

        private static string getIdentifier()
        {
            // Reads the SMBIOS system UUID through WMI; First throws if WMI returns no object.
            ManagementObjectSearcher uuidSearcher =
                new ManagementObjectSearcher("select UUID from Win32_ComputerSystemProduct");
            ManagementObject uuidObject = uuidSearcher.Get().OfType<ManagementObject>().First();

            return uuidObject["UUID"].ToString();
        }

        /// <summary>
        /// Multiplies individual strings and creates a hash from it.
        /// Hashes of individual strings with up to three occurences are
        /// correctly rotated / shifted bellow 32 bits to create more distinct
        /// groups of hashes.
        /// </summary>
        /// <param name="source">Source collection of strings</param>
        /// <returns>Computed hash</returns>
        private static int ListHashCode(IEnumerable<string> source)
        {
            int hash = 0;
            int temp;
            int count = 0;
            Dictionary<string, int> occurences = new Dictionary<string, int>();
            // Names are lowercased with the invariant culture, so names that differ only in case
            // hash alike; a null name throws.
            var sourceLowerCase = source.Select(s => s.ToLowerInvariant());
            foreach (var addin in sourceLowerCase)
            {
                temp = Hashing.PersistableHashString(addin);
                // On a miss out count yields 0 and 0 is stored; on a hit it yields the stored
                // value before increment, so the shift is 0 for a name's first and second
                // occurrence, 1 for the third and 2 for the fourth.
                if (occurences.TryGetValue(addin, out count))
                    occurences[addin] = count + 1;
                else
                    occurences.Add(addin, count);
                // C# masks an int shift count to five bits, so with count 0 the right shift is
                // also by 0 and the term is temp*37; for names a, a, a the sum is temp*37 twice
                // plus ((temp<<1)|(temp>>31))*37, where >> is arithmetic. Addition makes the
                // result independent of order, an empty list gives 0, and overflow wraps in an
                // unchecked context.
                hash += ((temp << count) | (temp >> (32 - count))) * 37;
            }
            return hash;
        }

        /// <summary>
        /// Clears the timer and then reads IsValid, which goes through State, so the licence is
        /// resolved and verified now rather than at the next scheduled check.
        /// </summary>
        internal static void Refresh()
        {
            _nextCheck = DateTime.MinValue;
			var state = IsValid;
        }

        internal static LicenceClientProperties GetLicenceProperties()
        {
            try
            {
                using (var licclient = GetLicensingClient())
                {
                    // The server returns the external ID and passes the note back through out; any
                    // failure is logged and rethrown to the caller.
                    var extid = licclient.GetClientProperties(ClientInfo, out var note);
                    return new LicenceClientProperties() { ExternalID = extid, Note = note};
                }
            }
            catch (Exception ex)
            {
                EventLogWriter.WriteError("Could not connect to licensing server: " + ex.Message + ", syncing client properties failed.");
                throw;
            }
        }

        internal static void SetLicenceProperties(LicenceClientProperties properties)
        {
            try
            {
                using (var licclient = GetLicensingClient())
                {
                    // Pushes both properties to the server for this machine and database; failures
                    // are logged and rethrown.
                    licclient.UpdateClientProperties(ClientInfo, properties.ExternalID, properties.Note);
                }
            }
            catch (Exception ex)
            {
                EventLogWriter.WriteError("Could not connect to licensing server: " + ex.Message + ", syncing client properties failed.");
                throw;
            }
        }

        /// <summary>
        /// Gets current license state. If the state is Actice, checks it usually every (8 hours 2 min).
        /// Otherwise license check is performed every time for immediate reaction to adding valid key.
        /// </summary>
        public static LicenceState State
        {
            get
            {
                // An Active state is reused until _nextCheck; any other state triggers a full
                // resolve on every read, so a newly entered key takes effect at once.
                if (_state != LicenceState.Active || DateTime.Now > _nextCheck)
                {
                    LicenceDTO = ResolveLicence();
                    // NotPresent is returned as is; only Present gets the signature and expiry
                    // checks.
                    if (_state == LicenceState.Present)
                    {
                        _state = Verify(LicenceDTO);
                    }

                    // The next check is scheduled even when the state is not Active, but the
                    // condition above ignores it in that case.
                    _nextCheck = DateTime.Now + checkInterval;
                    // Reports this assembly's product version after every resolve; failures are
                    // only logged and never change the state.
                    using (var licclient = GetLicensingClient())
                    {
                        try
                        {
                            licclient.NotifyProgramVersion(ClientInfo, FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion);
                        }
                        catch (System.ServiceModel.ActionNotSupportedException)
                        {
                            EventLogWriter.WriteInfo("License server old, does not support storing version information");
                        }
                        catch (Exception ex)
                        {
                            // If can't connect to the server, ignore.
                            EventLogWriter.WriteError("Could not connect to licensing server: " + ex.Message + ", storing version failed.");
                        }
                    }
                }

                return _state;
            }
        }
    }
}
