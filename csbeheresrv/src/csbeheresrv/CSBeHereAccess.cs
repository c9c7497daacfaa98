/*
 * Serves the remote operations that client apps call: it identifies the caller through
 * IdentityProvider, reads and writes presence, vacations, activities, authentications and door
 * permissions through CsbehereDbContext, and drives door controllers through
 * LantavexCommunication. Most operations branch on the caller type: a normal user is resolved to a
 * person row by matching loggedinnick against persons.nick, a superuser or terminal gets neutral
 * or empty results or is refused, and any other type throws. The class has no fields, and
 * operations that use the database open their own short-lived context, so calls share only static
 * services such as Licence, NetworkSimulation and LantavexCommunication. Several public operations
 * are built from others: OpenDoor goes through OpenLantavexDoor, EditPassPresence may call
 * DeletePassPresence before NewPassPresence, and the block-presence variants all go through two
 * private helpers that save and then check for overlapping vacations.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using Lantavex.Base;
using Lantavex.Entity;
using csbeheresrv.Licensing;
using csbeheresrv.OfflineAuthorization;
using csbeheresrv.Scheduling;
using JalnoTro;
using MilaLio;
using MilaLio.Utils;
using Csbehere.Utils;

namespace csbeheresrv
{
    /// <summary>
    /// Implements three service contracts with a single set of methods. Because the class has no
    /// instance state, each call depends only on its arguments, the caller identity and the
    /// database.
    /// </summary>
    public class CSBeHereAccess : ICSBeHereAccess, ICSBeHereBaseAccess, ICSBeHereJSONAccess
    {
        #region IServerAccess Members

        public void DoWork()
        {
        }

        /// <summary>
        /// Reports the caller's most recent authentication. The four out values are all null when
        /// the caller is a superuser or terminal, or when the person has no matching record.
        /// </summary>
        public void GetLastOperation(out DateTime? time, out string area, out string activity, out string activitysvgicon)
        {
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();
            
            IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
            if (loggedinnormaluser != null)
            {
                using (var dbctx = new CsbehereDbContext())
                {
                    // Records with a deletedwtcid are skipped. Area and activity are loaded
                    // eagerly so that the following lines can read their names and image.
                    // FirstOrDefault yields null when nothing matches, and the ?. operators below
                    // then turn every output into null.
                    var rec = dbctx.authentications.Include(a => a.area).Include(a => a.activity).
                        Where(a => a.deletedwtcid == null && a.person.nick == loggedinnormaluser.loggedinnick).OrderByDescending(a => a.requesttime).FirstOrDefault();
                    // ToUniversalTime treats a value whose Kind is Unspecified as local time, so
                    // the stored local time is shifted to UTC before it is returned.
                    time = rec?.requesttime.ToUniversalTime();
                    area = rec?.area?.name;
                    activity = rec?.activity?.name;
                    // The null test is needed because Convert.ToBase64String throws on a null
                    // array. A missing icon therefore comes back as null and not as an exception.
                    activitysvgicon = rec?.activity?.svgimage == null ? null : Convert.ToBase64String(rec?.activity?.svgimage);
                }
            }
            else if (loggedinuser is IdentityProvider.SuperUser || loggedinuser is IdentityProvider.Terminal)
            {
                // A superuser or terminal has no person row and so has no history, but every out
                // parameter must still be assigned before the method returns.
                time = null;
                area = null;
                activity = null;
                activitysvgicon = null;
            }
            else
                throw new Exception("Unsupported logged in user type");
        }

        /// <summary>
        /// The licence check runs before any connection data is revealed. The result is the raw
        /// provider connection string with the Entity Framework metadata removed.
        /// </summary>
        public string GetSqlConnectionString()
        {
            CheckLicence();

            // GlobalConnectionString is parsed as an entity connection string. When it has no
            // Name, the provider string is embedded directly and is returned as is.
            var ecsb = new System.Data.Entity.Core.EntityClient.EntityConnectionStringBuilder(CsbehereDbContext.GlobalConnectionString);
            if (ecsb.Name == "")
                return ecsb.ProviderConnectionString;

            // When Name is set, the entity string only refers to a named entry in the
            // configuration file, so that entry is parsed in turn to reach its provider string.
            return new System.Data.Entity.Core.EntityClient.EntityConnectionStringBuilder(ConfigurationManager.ConnectionStrings[ecsb.Name].ConnectionString).ProviderConnectionString;
        }

        /// <summary>
        /// Does nothing while the licence is valid. Otherwise it throws a typed fault that carries
        /// the customer and licence ids, so the client can show the message together with those
        /// ids.
        /// </summary>
        static void CheckLicence()
        {
            if (!Licence.IsValid)
            {
                var fault = new CsBeHereLicensingFault("");
                using (var dbctx = new CsbehereDbContext())
                {
                    // Single requires the globals table to hold exactly one row; with none or
                    // several rows it throws instead of building the fault.
                    var glob = dbctx.csbehereglobals.Single();
                    fault.CustomerID = glob.cid;
                    fault.LicenceID = glob.lid;
                }
                // Each failure state gets its own user-facing message. Present and NoConnection
                // set no message of their own, but the fault is still thrown after the switch.
                switch (Licence.State)
                {
                    case LicenceState.Corrupted:
                        fault.Message = "Soubor licence je poškozený.";
                        break;
                    case LicenceState.Expired:
                        fault.Message = "Platnost licence vypršela.";
                        break;
                    case LicenceState.NeverActivated:
                        fault.Message = "Licence není aktivována.";
                        break;
                    case LicenceState.Unknown:
                        fault.Message = "Nepodařilo se navázat spojení s licenčním serverem a zálohu souboru se nepodařilo nálézt.";
                        break;
                    case LicenceState.Present:
                        break;
                    case LicenceState.NoConnection:
                        break;
                }
                // The same message is used for the fault detail and for the fault reason text.
                throw new FaultException<CsBeHereLicensingFault>(fault, fault.Message);
            }
        }

        /// <summary>
        /// Evaluates and records a pass through a software device for the calling person. The
        /// attempt is written whether access was granted or not, and the decision is returned. A
        /// superuser or terminal gets false and nothing is written.
        /// </summary>
        public bool TryPassSWDevice(int authentdeviceid, AuthType authtype)
        {
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

            IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
            if (loggedinnormaluser != null)
            {
                bool canaccess = false;
                using (var dbctx = new CsbehereDbContext())
                {
                    // Single throws for an unknown device id. A device of any other technology is
                    // rejected before the person is looked up.
                    if (dbctx.authentdevices.Single(ad => ad.authentdeviceid == authentdeviceid).devicetechid != DeviceTechId.SW)
                        throw new ArgumentException("authentdevice is not a SW device!");
                    var person = dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick);
                    // canaccessnow decides access for this device and person at the current
                    // moment.
                    canaccess = dbctx.canaccessnow(authentdeviceid, person.personid);
                    // Stores the attempt together with its outcome and sends notifications. This
                    // happens inside the same using block, so the context is still open while the
                    // record is written.
                    AuthenticationMethods.WriteSWAccessAndNotify(
                        dbctx, authentdeviceid, authtype, person.personid, DateTime.Now, DateTime.Now, canaccess, true, true);
                }
                return canaccess;
            }
            else if (loggedinuser is IdentityProvider.SuperUser || loggedinuser is IdentityProvider.Terminal)
                return false;
            else
                throw new Exception("Unsupported logged in user type");
        }

        /// <summary>
        /// Lists the software devices assigned to the caller. The list is empty for superusers, for
        /// terminals and for persons whose roles do not grant swaccess_mobile.
        /// </summary>
        public List<SWDevice> GetSWDevices()
        {
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

            IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
            if (loggedinnormaluser != null)
            {
                using (var dbctx = new CsbehereDbContext())
                {
                    var person = dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick);
                    // A single role with swaccess_mobile is enough to enable the list. The
                    // projection pulls the device name, its target area and the area colour into
                    // each SWDevice.
                    return person.person_allroles.Any(par => par.swaccess_mobile) ? 
                        dbctx.personswdevices
                        .Where(psd => psd.personid == person.personid)
                        .Select(psd => new SWDevice { name = psd.authentdevice.name, authentdeviceid = psd.authentdevice.authentdeviceid, areacolor = psd.authentdevice.toarea.color, areaid = psd.authentdevice.toareaid })
                        .ToList()
                        : new List<SWDevice>();
                }
            }
            else if (loggedinuser is IdentityProvider.SuperUser || loggedinuser is IdentityProvider.Terminal)
                return new List<SWDevice>();
            else
                throw new Exception("Unsupported logged in user type");
        }

        /// <summary>
        /// Returns two separate balances for the caller: the month up to yesterday, and today so
        /// far. Both are zero for a superuser or terminal.
        /// </summary>
        public void GetBilance(out TimeSpan previousdays, out TimeSpan today)
        {
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

            IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
            if (loggedinnormaluser != null)
            {
                using (var dbctx = new CsbehereDbContext())
                {
                    var personid = dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick).personid;
                    // The range runs from the first of this month up to yesterday. For example, on
                    // 15 March it covers 1 to 14 March, and today is left out because it is
                    // computed on its own below.
                    previousdays = PresenceUtils.computepersonbalance(dbctx, DateTime.Today.StartOfMonth(), DateTime.Today.AddDays(-1), personid, null);
                    // Combined presence is computed for the window from today's midnight to
                    // tomorrow's midnight, for this one person only.
                    var presence = PresenceUtils.computecombinedpresence(new PresenceComputer(dbctx, DateTime.Today, DateTime.Today.AddDays(1), new[] { personid} ));
                    // The length of each presence interval comes from getlength called with
                    // today's date, and all intervals of all result entries are added together.
                    today = presence.Sum(p => p.presence.Sum(p2 => p2.getlength(DateTime.Today)));
                }
            }
            else if (loggedinuser is IdentityProvider.SuperUser || loggedinuser is IdentityProvider.Terminal)
            {
                previousdays = TimeSpan.Zero;
                today = TimeSpan.Zero;
            }
            else
                throw new Exception("Unsupported logged in user type");
        }

        /// <summary>
        /// Returns the caller's address from the WCF remote-endpoint message property. The result
        /// is null when the current message has no such property or when it is not a
        /// RemoteEndpointMessageProperty.
        /// </summary>
        public IPAddress GetIpAddress()
        {
            if (OperationContext.Current.IncomingMessageProperties.ContainsKey(RemoteEndpointMessageProperty.Name))
            {
                var endpoint = OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
                if (endpoint != null)
                {
                    return IPAddress.Parse(endpoint.Address);
                }
            }
            return null;
        }

        /// <summary>
        /// Opens a door on a controller identified by its serial bytes and returns the opening time
        /// that was actually used. A timeout of 0 means default: the caller's favourite openTime
        /// for this controller, or 2000 when there is none. For example, with 0 passed and a
        /// favourite of 3500, the door opens with 3500 and 3500 is returned.
        /// </summary>
        public ushort OpenLantavexDoor(byte[] controllerbytes, ushort timeout)
        {
            int controllerid;
            // The controller is looked up by its serial number first, so an unknown serial fails
            // before the caller is even checked.
            using (var ctx = new CsbehereDbContext())
                controllerid = ctx.controllers.SingleOrDefault(c => c.serialnr == controllerbytes)?.controllerid ?? throw new InvalidOperationException("controller not found");

            // Stays null for a superuser, and the door-open record is then written without a
            // person.
            int? personid;
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

            IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
            if (loggedinnormaluser != null)
            {
                using (var dbctx = new CsbehereDbContext())
                {
                    personid = dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick).personid;
                    // A normal user needs at least one role with canOpenDoor for this exact
                    // controller. Otherwise an AccessDeniedFault is thrown and the controller is
                    // never contacted.
                    if (!dbctx.person_allroles.Any(r => r.personid == personid
                        && r.role.rolecontrollers.Any(rc => rc.canOpenDoor && rc.controllerid == controllerid)))
                        throw new FaultException<AccessDeniedFault>(new AccessDeniedFault(), "Access denied: person does not have any role allowing remote control of this unit");
                    if (timeout == 0)
                        timeout = (ushort)(dbctx.personcontrollerfavourites.SingleOrDefault(p => p.personid == personid && p.controllerid == controllerid)?.openTime ?? 2000);

                }
            }
            else if (loggedinuser is IdentityProvider.SuperUser)
            {
                // A superuser skips the role check, and the default timeout of 2000 is used when 0
                // is passed.
                personid = null;
                if (timeout == 0)
                    timeout = 2000;
            }
            else
                throw new FaultException<InvalidUserFault>(new InvalidUserFault(), $"Unsupported logged in user type {IdentityProvider.GetLoggedInUserInfo()}");

            // A controller that is not connected gets the extra fault code NCY, so clients can
            // tell it apart from other communication errors, which all map to the same fault type
            // with no code.
            try
            {
                LantavexCommunication.OpenDoor(controllerbytes, timeout);
            }
            catch (ControllerNotConnectedException ex)
            {
                throw new FaultException<ControllerCommunicationFault>(new ControllerCommunicationFault(ex, controllerbytes, nameof(LantavexCommunication.OpenDoor)), ex.Message, new FaultCode("NCY"));
            }
            catch (Exception ex)
            {
                throw new FaultException<ControllerCommunicationFault>(new ControllerCommunicationFault(ex, controllerbytes, nameof(LantavexCommunication.OpenDoor)), ex.Message);
            }
            // This is reached only after OpenDoor returned without error, because both catch
            // blocks throw. A failed opening therefore leaves no door-open record.
            using (var dbctx = new CsbehereDbContext())
                AuthenticationMethods.WriteSWDoorOpenAndNotify(
                        dbctx, controllerid, personid, DateTime.Now, DateTime.Now, true, true, true);
            return timeout;
        }

        /// <summary>
        /// Reads the controller's public data bytes. Any failure is rethrown as a
        /// ControllerCommunicationFault that carries the controller bytes and this operation's
        /// name.
        /// </summary>
        public byte[] GetPublicData(byte[] controller)
        {
            try
            {
                return LantavexCommunication.GetPublicDataBytes(controller);
            }
            catch (Exception ex)
            {
                throw new FaultException<ControllerCommunicationFault>(new ControllerCommunicationFault(ex, controller, nameof(GetPublicData)), ex.Message);
            }
        }

        /// <summary>
        /// Writes the public data bytes to the controller, and wraps failures the same way
        /// GetPublicData does.
        /// </summary>
        public void SetPublicData(byte[] controller, byte[] pubData)
        {
            try
            {
                LantavexCommunication.SetPublicDataBytes(controller, pubData);
            }
            catch (Exception ex)
            {
                throw new FaultException<ControllerCommunicationFault>(new ControllerCommunicationFault(ex, controller, nameof(SetPublicData)), ex.Message);
            }
        }

        /// <summary>
        /// These licence operations pass straight through to the static Licence state shared by the
        /// whole service.
        /// </summary>
        public DateTime? LicenseValidTo()
        {
            return Licence.ValidTo;
        }

        public void RefreshLicence()
        {
            Licence.Refresh();
        }

        public List<string> GetAddins()
        {
            return Licence.Addins;
        }

        /// <summary>
        /// Turns a database controller id into live ControllerInfo. It fails with
        /// ApplicationException when the id is not in the database or when no controller with that
        /// serial number can be reached after retries.
        /// </summary>
        private ControllerInfo GetControllerInfo(int controllerid)
        {
            using (var dbctx = new CsbehereDbContext())
            {
                var cont = dbctx.controllers.Find(controllerid) ?? throw new ApplicationException($"The controller {controllerid} is unknown.");

                // The controller is matched by the stored serial number. The message shows that
                // serial as hyphen-separated hex through BitConverter.ToString.
                if (!LantavexCommunication.TryGetControllerInfo_WithRetry(cont.serialnr, out ControllerInfo info))
                    throw new ApplicationException($"Controller {controllerid}, {BitConverter.ToString(cont.serialnr)} not found?!");
                return info;
            }
        }

        /// <summary>
        /// Pushes offline authorizations to a controller. A true result from
        /// ForControllerSynchronized maps to Success and false maps to DeviceReset. Every
        /// exception, including a lookup failure in GetControllerInfo, becomes a
        /// ControllerOfflineAuthorizationFault carrying the controller id.
        /// </summary>
        public ArduinoUploadResult UploadOfflineAuthorization(int controllerid, bool onlyifdifferent)
        {
            try
            {
                return Authorizations.ForControllerSynchronized(GetControllerInfo(controllerid), onlyifdifferent) ? ArduinoUploadResult.Success : ArduinoUploadResult.DeviceReset;
            }
            catch (Exception ex)
            {
                throw new FaultException<ControllerOfflineAuthorizationFault>(new ControllerOfflineAuthorizationFault(controllerid), ex.Message);
            }
        }

        /// <summary>
        /// Pulls the authentication logs stored on the controller. Errors are wrapped the same way
        /// as in UploadOfflineAuthorization.
        /// </summary>
        public void DownloadAuthLogsFromDevice(int controllerid)
        {
            try
            {
                Authorizations.FromControllerSynchronized(GetControllerInfo(controllerid));
            }
            catch (Exception ex)
            {
                throw new FaultException<ControllerOfflineAuthorizationFault>(new ControllerOfflineAuthorizationFault(controllerid), ex.Message);
            }
        }

        /// <summary>
        /// Copies the currently known controllers into an array, so the caller gets a fixed
        /// snapshot.
        /// </summary>
        public ControllerInfo[] GetConnectedControllers()
        {
            return LantavexCommunication.GetAllControllersInfos().ToArray();
        }

        /// <summary>
        /// Starts the external DbRestorer tool for a backup file, passing the service name, the SQL
        /// connection string, the path, the backup position (default 1) and the calling person's
        /// id. Only normal users may call it. The restorer must exist in a Restorer folder under
        /// the service's base directory.
        /// </summary>
        public void RestoreDB(string backupPath, int position = 1)
        {
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();
            if (!(loggedinuser is IdentityProvider.NormalUser loggedinnormaluser))
                throw new Exception("function not available for nonstandard users!");

            string restorer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Restorer\\DbRestorer.exe");
            if (!File.Exists(restorer))
                throw new Exception("Nelze obnovit DB, nebyla nalezena aplikace pro obnovení " + restorer);

            using (CsbehereDbContext dbctx = new CsbehereDbContext())
            {
                person person = dbctx.persons.Single(pers => pers.nick == loggedinnormaluser.loggedinnick);
                // cmd /C start runs the restorer as a separate process. The first quoted argument,
                // dbrestorer, is the window title; without it, start would take the quoted
                // restorer path as the title. Double quotes inside the connection string and the
                // path are doubled before they are wrapped in quotes.
                var process = new System.Diagnostics.Process()
                {
                    StartInfo = new System.Diagnostics.ProcessStartInfo()
                    {
                        FileName = "cmd.exe",
                        Arguments = string.Format(
                                "/C start \"dbrestorer\" \"{0}\" -restore \"{1}\" \"{2}\" \"{3}\" {4} {5}",
                                restorer,
                                CSBeHereService.Instance.ServiceName,
                                CsbehereDbContext.SqlConnectionString.Replace("\"", "\"\""),
                                backupPath?.Replace("\"", "\"\""),
                                position,
                                person.personid
                                ),
                        CreateNoWindow = true
                    }
                };

                using (process)
                {
                    if (!process.Start())
                        throw new Exception("could not start cmd.exe!");

                    // start returns as soon as it has launched the restorer, so this waits only
                    // for cmd.exe and not for the restore itself. A non-zero exit code means cmd
                    // could not launch it.
                    if (!process.WaitForExit(int.MaxValue))
                        throw new Exception("cmd.exe did not exit!");

                    if (process.ExitCode != 0)
                        throw new Exception("cmd.exe could not launch DbRestorer!");
                }
            }
        }

        /// <summary>
        /// Runs a database backup through DBUtils. Both out values it produces are discarded.
        /// </summary>
        public void BackupDB()
        {
            DBUtils.BackupDB(CsbehereDbContext.SqlConnectionString, out string _1, out string _2);
        }

        /// <summary>
        /// Lists every backup set of the current database that SQL Server's msdb history knows
        /// about, one DbBackupInfo per set found in each backup file. A file that cannot be read
        /// appears as a single entry with IsFaulted set and the error text in BackupDescription.
        /// </summary>
        public DbBackupInfo[] GetAllBackups()
        {
            using (CsbehereDbContext ctx = new CsbehereDbContext())
            {
                // Selects the physical file names of all media families that hold at least one
                // backup set of DB_NAME(), which is the database this context is connected to.
                string[] filenames = ctx.Database.SqlQuery<string>(
                    @"select physical_device_name from msdb.dbo.backupmediafamily m where exists(select * from msdb.dbo.backupset s where s.media_set_id = m.media_set_id and s.database_name = DB_NAME())"
                    ).ToArray();
                var list = new List<DbBackupInfo>();
                foreach (string file in filenames)
                {
                    IEnumerable<DbBackupInfo> restoreheaders;
                    try
                    {
                        // The file name is passed as parameter @p0. A file can hold sets for
                        // several databases, so only headers whose DatabaseName matches the
                        // current database are kept, and each of them is tagged with its file
                        // path.
                        restoreheaders = ctx.Database.SqlQuery<DbBackupInfo>("RESTORE HEADERONLY FROM DISK = @p0 WITH NOUNLOAD", file)
                            .Where(bi => bi.DatabaseName == ctx.Database.Connection.Database)
                            .Select(bi => { bi.FullPath = file; return bi; })
                            .ToList();
                    }
                    catch (Exception ex)
                    {
                        list.Add(new DbBackupInfo()
                        {
                            FullPath = file,
                            BackupDescription = ex.Message,
                            IsFaulted = true
                        });
                        // Moves on to the next file, so one bad file does not stop the whole list.
                        continue;
                    }
                    list.AddRange(restoreheaders);
                }

                return list.ToArray();
            }
        }

        /// <summary>
        /// These get and set calls reach the shared NetworkSimulation singleton, so a change
        /// affects the whole service and not only the current caller.
        /// </summary>
        public SimulationSettings GetSimulatedNetworkConditions()
        {
            return NetworkSimulation.Instance.CurrentSettings;
        }

        public void SimulateNetworkConditions(SimulationSettings settings)
        {
            NetworkSimulation.Instance.SetSimulationMode(settings);
        }

        /// <summary>
        /// Reads or writes licence client properties through the static Licence class.
        /// </summary>
        public LicenceClientProperties GetLicenceProperties()
        {
            return csbeheresrv.Licensing.Licence.GetLicenceProperties();
        }

        public void SetLicenceProperties(LicenceClientProperties properties)
        {
            csbeheresrv.Licensing.Licence.SetLicenceProperties(properties);
        }

        /// <summary>
        /// Decides and records a pass through a terminal button for a person key. The new
        /// authentication id is returned through an out parameter. The caller's identity is not
        /// consulted; only the key and the button decide.
        /// </summary>
        public bool TryPassTerminalButton(int terminalbuttonid, int personkeyid, out int authenticationid)
        {
            // Taken before any database work, so the stored request time is when the call arrived.
            // The second time passed to the record writer is taken later.
            DateTime timeOfRequestedAccess = DateTime.Now;
            bool accessallowed;
            using (var dbctx = new CsbehereDbContext())
            {
                // Single throws for an unknown key id. A key that is not assigned to any person is
                // always denied, but the attempt is still recorded.
                var pk = dbctx.personkeys.Single(p => p.personkeyid == personkeyid);
                if (!pk.personid.HasValue)
                    accessallowed = false;
                else
                    accessallowed = dbctx.canaccessnow_terminal(terminalbuttonid, pk.personid.Value);
                authenticationid = AuthenticationMethods.WriteTerminalAccessAndNotify(dbctx, terminalbuttonid, personkeyid, timeOfRequestedAccess, DateTime.Now, accessallowed, true).authenticationid;
            }
            return accessallowed;
        }

        /// <summary>
        /// Lists the doors the caller may open, each with its opening time. For a normal user the
        /// list depends on person.appdooropenmode. A superuser sees all controllers with 2000, and
        /// a terminal is refused.
        /// </summary>
        public DoorInfo[] GetOpenableDoors()
        {
            using (var dbctx = new CsbehereDbContext())
            {
                IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

                IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
                if (loggedinnormaluser != null)
                {
                    var person = dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick);
                    // A controller qualifies when any of the person's roles has canOpenDoor for
                    // it. Sorting by name happens before filtering, which leaves the order
                    // unchanged.
                    var controllers = dbctx.controllers.OrderBy(c => c.name)
                        .Where(c => dbctx.person_allroles.Any(r => r.personid == person.personid
                            && r.role.rolecontrollers.Any(rc => rc.canOpenDoor && rc.controllerid == c.controllerid)));
                    var controllerinfos = controllers
                        .Select(c => new { c, pcf = c.personcontrollerfavourites.FirstOrDefault(pcf => pcf.personid == person.personid) });
                    switch (person.appdooropenmode)
                    {
                        case AppDoorOpenMode.AllAccessible:
                            return controllerinfos
                                .Select(c => new DoorInfo { controllerid = c.c.controllerid, name = c.c.name, opentime = c.pcf == null ? (int)person.mobileappdooropentime : c.pcf.openTime })
                                .ToArray();
                        case AppDoorOpenMode.ManuallyDefinedFavourites:
                            // In ManuallyDefinedFavourites mode, permitted doors without a
                            // favourite entry are left out.
                            return controllerinfos
                                .Where(ci => ci.pcf != null)
                                .Select(c => new DoorInfo { controllerid = c.c.controllerid, name = c.c.name, opentime = c.pcf.openTime })
                                .ToArray();
                        default:
                            throw new InvalidOperationException("AppDoorOpenMode unsupported");
                    }
                }
                else if (loggedinuser is IdentityProvider.SuperUser)
                    return dbctx.controllers.OrderBy(c => c.name)
                        .Select(c => new DoorInfo { controllerid = c.controllerid, name = c.name, opentime = 2000 }).ToArray();
                else if (loggedinuser is IdentityProvider.Terminal)
                    throw new InvalidOperationException("Access denied: open door not supported from anonymous terminal");
                else
                    throw new Exception("Unsupported logged in user type");
            }
        }

        /// <summary>
        /// Opens a door by database id. Passing 0 makes OpenLantavexDoor apply the default timeout,
        /// and the permission check and logging happen there.
        /// </summary>
        public void OpenDoor(int controllerid)
        {
            using (var dbctx = new CsbehereDbContext())
                OpenLantavexDoor(dbctx.controllers.Single(c => c.controllerid == controllerid).serialnr, 0);
        }

        /// <summary>
        /// Lists authentication devices the caller may open from the app. Only persons with at
        /// least one role flagged swdooropening get devices. A superuser gets an empty list and a
        /// terminal is refused.
        /// </summary>
        public AuthDeviceInfo[] GetPassableAuthDevices()
        {
            using (var dbctx = new CsbehereDbContext())
            {
                IEnumerable<authentdevice> authdevices;
                short dooropentime;
                IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

                IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
                if (loggedinnormaluser != null)
                {
                    // Roles and their rolecontrollers are loaded together with the person, because
                    // the device filter below walks those collections for every device.
                    var person = dbctx.persons.Include(par => par.person_allroles).Include(par => par.person_allroles.Select(pr => pr.role.rolecontrollers)).Single(p => p.nick == loggedinnormaluser.loggedinnick);
                    if (person.person_allroles.Any(pr => pr.swdooropening))
                    {
                        // GetAccessibleDevices is given the person's role ids, and its grouping
                        // keys are the devices. Only Lantavex devices whose controller some role
                        // allows to open are kept.
                        authdevices = dbctx.GetAccessibleDevices(
                            person.person_allroles.Select(par => par.roleid).ToArray()
                            )
                            .Select(d => d.Key)
                            .Where(d => d.devicetechid == DeviceTechId.Lantavex && person.person_allroles.Any(par => par.role.rolecontrollers.Any(rc => rc.controllerid == d.controllerid && rc.canOpenDoor)));
                    }
                    else
                        authdevices = Enumerable.Empty<authentdevice>();
                    dooropentime = person.mobileappdooropentime;
                }
                else if (loggedinuser is IdentityProvider.SuperUser)
                {
                    authdevices = Enumerable.Empty<authentdevice>();
                    dooropentime = 0;
                }
                else if (loggedinuser is IdentityProvider.Terminal)
                    throw new InvalidOperationException("Access denied: open door not supported from anonymous terminal");
                else
                    throw new Exception("Unsupported logged in user type");

                // The sort and projection run while the context is still open. ToArray forces the
                // work here, before the using block disposes the context.
                return authdevices
                    .OrderBy(ad => ad.name)
                    .Select(ad => new AuthDeviceInfo { authentdeviceid = ad.authentdeviceid, name = ad.name, mobileappdooropentime = dooropentime }).ToArray();
            }
        }

        /// <summary>
        /// Opens the controller behind a Lantavex authentication device for the calling person, and
        /// records the attempt with AuthType.opendoorclick. Access needs canaccessnow to succeed
        /// and at least one role with swdooropening. Only normal users are accepted.
        /// </summary>
        public bool TryPassAuthDevice(int authentdeviceid)
        {
            using (var dbctx = new CsbehereDbContext())
            {
                var d = dbctx.authentdevices.Single(ad => ad.authentdeviceid == authentdeviceid);
                // The device must be a Lantavex device with a controller. These checks run before
                // the caller type is tested.
                if (d.devicetechid != DeviceTechId.Lantavex)
                    throw new ArgumentException("not an lantavex device");
                if (!d.controllerid.HasValue)
                    throw new ArgumentException("no controller specified?!");

                IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

                IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
                if (loggedinnormaluser != null)
                {
                    var person = dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick);
                    var canaccess = dbctx.canaccessnow(authentdeviceid, person.personid) && person.person_allroles.Any(pr => pr.swdooropening);
                    if (canaccess)
                    {
                        // The door is driven only when access is granted, using the person's
                        // mobileappdooropentime. A communication failure throws before anything is
                        // written, so a failed opening leaves no record.
                        try
                        {
                            LantavexCommunication.OpenDoor(d.controller.serialnr, (ushort)person.mobileappdooropentime);
                        }
                        catch (Exception ex)
                        {
                            throw new FaultException<ControllerCommunicationFault>(new ControllerCommunicationFault(ex, d.controller.serialnr, nameof(LantavexCommunication.OpenDoor)), ex.Message);
                        }
                    }

                    // Both granted and denied attempts are recorded, and canaccess is stored as
                    // the outcome.
                    AuthenticationMethods.WriteSWAccessAndNotify(
                        dbctx, authentdeviceid, AuthType.opendoorclick, person.personid, DateTime.Now, DateTime.Now, canaccess, true, true);
                    return canaccess;
                }
                else
                    throw new FaultException<InvalidUserFault>(new InvalidUserFault(), $"Unsupported logged in user type {IdentityProvider.GetLoggedInUserInfo()}");
            }
        }

        /// <summary>
        /// Finds the caller's earliest effective authentication since midnight. Both outputs are
        /// null when there is none, or when the caller is a superuser or terminal.
        /// </summary>
        public void GetFirstActivityOfToday(out DateTime? starttime, out int? activityid)
        {
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

            IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
            if (loggedinnormaluser != null)
            {
                using (var dbctx = new CsbehereDbContext())
                {
                    var curruser = dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick);
                    var eff = dbctx.effauthentications.Where(a => a.personid == curruser.personid && a.requesttime >= DateTime.Today).OrderBy(a => a.requesttime).FirstOrDefault();
                    starttime = eff?.requesttime;
                    activityid = eff?.activityid;
                }
            }
            else if (loggedinuser is IdentityProvider.SuperUser || loggedinuser is IdentityProvider.Terminal)
            {
                starttime = null;
                activityid = null;
            }
            else
                throw new Exception("Unsupported logged in user type");
        }

        /// <summary>
        /// Returns true only inside a web operation context whose incoming HTTP method is OPTIONS.
        /// Outside a web context it returns false.
        /// </summary>
        public bool HandleHttpOptionsRequest()
        {
            if (WebOperationContext.Current != null && WebOperationContext.Current.IncomingRequest.Method == "OPTIONS")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds an unexecuted query of the activities the caller may use: those linked to the
        /// person through person_allactivities, or every activity for a superuser or terminal. The
        /// query must be enumerated while dbctx is still alive, which each caller does inside its
        /// own using block.
        /// </summary>
        private IQueryable<activity> allowedactivities(CsbehereDbContext dbctx)
        {
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

            IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
            if (loggedinnormaluser != null)
            {
                var curruser = dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick);
                return dbctx.person_allactivities.Where(pa => pa.personid == curruser.personid).Select(pa => pa.activity);
            }
            else if (loggedinuser is IdentityProvider.SuperUser || loggedinuser is IdentityProvider.Terminal)
                return dbctx.activities;
            else
                throw new Exception("Unsupported logged in user type");
        }

        public ActivityInfo[] MobileAppActivities()
        {
            // Only activities with an app ordering and an SVG image are listed, sorted by
            // appordering. AsEnumerable moves the projection into memory because LINQ to Entities
            // cannot translate Convert.ToBase64String. The image filter guarantees that the
            // conversion never sees null.
            using (var dbctx = new CsbehereDbContext())
                return allowedactivities(dbctx).Where(a => a.appordering != null && a.svgimage != null).OrderBy(a => a.appordering.Value).AsEnumerable()
                    .Select(a => new ActivityInfo { activityid = a.activityid, caption = a.name, svgicon = Convert.ToBase64String(a.svgimage) }).ToArray();
        }

        /// <summary>
        /// Returns the caller's presence intervals, plus the distinct activities they use, for the
        /// whole days from through to. Other callers get the ActivityList exactly as it was
        /// constructed, with nothing filled in.
        /// </summary>
        public ActivityList MyActivities(DateTime from, DateTime to)
        {
            var ret = new ActivityList();
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

            IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
            if (loggedinnormaluser != null)
            {
                using (var dbctx = new CsbehereDbContext())
                {
                    // The end date is made inclusive by computing up to midnight after it. For
                    // example, from 1 March to 3 March computes the window from 1 March 00:00 to 4
                    // March 00:00.
                    var onepresencelist = PresenceUtils.computecombinedpresence_all(new PresenceComputer(dbctx, from, to.AddDays(1), new[] { dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick).personid }))
                            .SelectMany(p => p.presence).Where(p => p.activity != null);
                    var activities = onepresencelist.Select(p => p.activity).Distinct();
                    ret.UsedActivities = activities.Select(a => new UsedActivity { activityid = a.activityid, caption = a.name, svgicon = a.svgimage == null ? null : Convert.ToBase64String(a.svgimage) }).ToArray();
                    // Each item carries both the raw and the processed bounds, and the items are
                    // ordered by the processed start.
                    ret.Presence = onepresencelist.OrderBy(p => p.from).Select(p =>
                        new PresenceItem
                        {
                            activityid = p.activity.activityid,
                            rawfrom = p.rawfrom,
                            rawto = p.rawto,
                            processedfrom = p.from,
                            processedto = p.to,
                            vacationid = p.vacationid,
                            holidayid = p.holidayid,
                            note = p.note,
                            areaid = p.areaid
                        }).ToArray();
                }
            }
            return ret;
        }

        /// <summary>
        /// Sums the caller's presence time per activity over the same inclusive day range as
        /// MyActivities, using getlength with from as its reference date. Unlike most operations
        /// here, every non-normal caller type, including unrecognised ones, gets an empty array
        /// instead of an exception.
        /// </summary>
        public ActivitySum[] MyActivitySums(DateTime from, DateTime to)
        {
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

            IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
            if (loggedinnormaluser != null)
            {
                using (var dbctx = new CsbehereDbContext())
                {
                    return PresenceUtils.computecombinedpresence_all(new PresenceComputer(dbctx, from, to.AddDays(1), new[] { dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick).personid }))
                        .SelectMany(p => p.presence).Where(p => p.activity != null).GroupBy(p => p.activity).Select(g => new ActivitySum { activityid = g.Key.activityid, caption = g.Key.name, svgicon = g.Key.svgimage == null ? null : Convert.ToBase64String(g.Key.svgimage), sum = g.Sum(p => p.getlength(from)) })
                        .ToArray();
                }
            }
            return new ActivitySum[0];
        }

        /// <summary>
        /// Activities flagged passpresence. Filtering, ordering and projection all run in the
        /// database, because no conversion is needed.
        /// </summary>
        public ActivityIdAndCaption[] AllowedPassActivities()
        {
            using (var dbctx = new CsbehereDbContext())
                return allowedactivities(dbctx).Where(a => a.passpresence).OrderBy(a => a.name).Select(a => new ActivityIdAndCaption { activityid = a.activityid, caption = a.name }).ToArray();
        }

        /// <summary>
        /// The same as AllowedPassActivities, but for activities flagged blockpresence.
        /// </summary>
        public ActivityIdAndCaption[] AllowedBlockActivities()
        {
            using (var dbctx = new CsbehereDbContext())
                return allowedactivities(dbctx).Where(a => a.blockpresence).OrderBy(a => a.name).Select(a => new ActivityIdAndCaption { activityid = a.activityid, caption = a.name }).ToArray();
        }

        /// <summary>
        /// Applies the same caller rules as allowedactivities, but also returns each activity's
        /// icon.
        /// </summary>
        public ActivityInfo[] PassAppActivities()
        {
            using (var dbctx = new CsbehereDbContext())
            {
                // Because the variable is typed IEnumerable, the Where and Select below run in
                // memory after all allowed activities are loaded. This lets Convert.ToBase64String
                // be used in the projection.
                IEnumerable<activity> allowedacts;
                IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

                IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
                if (loggedinnormaluser != null)
                {
                    var curruser = dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick);
                    allowedacts = dbctx.person_allactivities.Where(pa => pa.personid == curruser.personid).Select(pa => pa.activity);
                }
                else if (loggedinuser is IdentityProvider.SuperUser || loggedinuser is IdentityProvider.Terminal)
                    allowedacts = dbctx.activities;
                else
                    throw new Exception("Unsupported logged in user type");

                return allowedacts.Where(a => a.passpresence).OrderBy(a => a.name).Select(a => new ActivityInfo { activityid = a.activityid, caption = a.name, svgicon = a.svgimage == null ? null : Convert.ToBase64String(a.svgimage) }).ToArray();
            }
        }

        /// <summary>
        /// Picks the person's duty that overlaps the range, where a null todate means open-ended.
        /// Single throws if none or more than one duty overlaps. For example, duties running 1 Jan
        /// to 30 Jun and from 1 Jul onward both overlap a range from 28 Jun to 2 Jul, so that range
        /// is rejected.
        /// </summary>
        private personduty getpersonduty(person curruser, DateTime datefrom, DateTime dateto)
        {
            return curruser.personduties.Where(pd => pd.fromdate <= dateto && (pd.todate == null || pd.todate >= datefrom)).Single();
        }

        /// <summary>
        /// Copies the block-presence fields onto a vacation without saving it. Callers pass times 0
        /// and 0.5 for a first half-day, 0.5 and 1 for a second half-day, and 0 and 1 for a
        /// multi-day block.
        /// </summary>
        private void internalsetblockpresence(vacation v, int activityid, DateTime datefrom, decimal timefrom, DateTime dateto, decimal timeto, string note)
        {
            v.activityid = activityid;
            v.datefrom = datefrom;
            v.dateto = dateto;
            v.timefrom = timefrom;
            v.timeto = timeto;
            v.note = note;
        }

        /// <summary>
        /// Creates a vacation for the calling normal user, attached to the duty that covers the
        /// dates, and returns its new id.
        /// </summary>
        private int internalnewblockpresence(int activityid, DateTime datefrom, decimal timefrom, DateTime dateto, decimal timeto, string note)
        {
            using (var dbctx = new CsbehereDbContext())
            {
                IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();
                if (!(loggedinuser is IdentityProvider.NormalUser loggedinnormaluser))
                    throw new ApplicationException("Unsupported logged in user type");

                var curruser = dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick);
                var vac = new vacation() { createdat = DateTime.Now, createdbyperson = curruser, personduty = getpersonduty(curruser, datefrom, dateto) };
                internalsetblockpresence(vac, activityid, datefrom, timefrom, dateto, timeto, note);
                dbctx.vacations.Add(vac);
                // The insert is saved first so that VacationsOverlap can see it in the database.
                // If an overlap is found, the fault leaves the block before Commit, so the insert
                // is not committed.
                using (var transaction = dbctx.BeginTransaction())
                {
                    dbctx.SaveChanges();
                    if (curruser.VacationsOverlap(dbctx))
                        throw new FaultException<VacationOverlapFault>(new VacationOverlapFault(), "Změny se nepodařilo uložit - nelze vložit překrývající se dovolené.");
                    transaction.Commit();
                }
                // The id is filled in by SaveChanges, so it is read only after the commit.
                return vac.vacationid;
            }
        }

        /// <summary>
        /// Returns true only when the caller is a normal user and the vacation exists and belongs
        /// to that user's person through its duty. For someone else's vacation, vac is set but the
        /// result is false, and callers throw on false.
        /// </summary>
        private bool TryGetMyVacation(CsbehereDbContext dbctx, int vacationid, out vacation vac)
        {
            if (IdentityProvider.GetLoggedInUserInfo() is IdentityProvider.NormalUser loggedinnormaluser)
            {
                vac = dbctx.vacations.SingleOrDefault(v => v.vacationid == vacationid);
                if (vac == null)
                    return false;
                return vac.personduty.person.nick == loggedinnormaluser.loggedinnick;
            }
            vac = null;
            return false;
        }

        /// <summary>
        /// Updates one of the caller's own vacations, using the same save-then-check-overlap
        /// transaction as internalnewblockpresence.
        /// </summary>
        private void internaleditmyblockpresence(int vacationid, int activityid, DateTime datefrom, decimal timefrom, DateTime dateto, decimal timeto, string note)
        {
            using (var dbctx = new CsbehereDbContext())
            {
                if (!TryGetMyVacation(dbctx, vacationid, out vacation vac))
                    throw new ArgumentException(string.Format("Vacation {0} is not your vacation!", vacationid));
                internalsetblockpresence(vac, activityid, datefrom, timefrom, dateto, timeto, note);
                using (var transaction = dbctx.BeginTransaction())
                {
                    dbctx.SaveChanges();
                    if (vac.personduty.person.VacationsOverlap(dbctx))
                        throw new FaultException<VacationOverlapFault>(new VacationOverlapFault(), "Změny se nepodařilo uložit - nelze vložit překrývající se dovolené.");
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Half-day and multi-day creation variants. Each only chooses the day span and times
        /// before delegating to internalnewblockpresence.
        /// </summary>
        public int NewBlockPresence_FirstHalfDay(int activityid, DateTime date, string note)
        {
            return internalnewblockpresence(
                activityid, date, 0m,
                date, 0.5m, note);
        }

        public int NewBlockPresence_SecondHalfDay(int activityid, DateTime date, string note)
        {
            return internalnewblockpresence(activityid, date, 0.5m,
                date, 1m, note);
        }

        public int NewBlockPresence_MoreDays(int activityid, DateTime fromdate, DateTime todate, string note)
        {
            return internalnewblockpresence(activityid, fromdate, 0m,
                todate, 1m, note);
        }

        /// <summary>
        /// Removes one of the caller's own vacations through RemoveVacation and saves. No overlap
        /// check is made on removal.
        /// </summary>
        public void DeleteBlockPresence(int vacationid)
        {
            using (var dbctx = new CsbehereDbContext())
            {
                if (!TryGetMyVacation(dbctx, vacationid, out vacation vac))
                    throw new ArgumentException(string.Format("Vacation {0} is not your vacation!", vacationid));

                dbctx.RemoveVacation(vac, vac.personduty.personid);
                dbctx.SaveChanges();
            }
        }

        /// <summary>
        /// Writes a presence change for the calling normal user through setpresence, whose result
        /// is returned. The person id is passed twice, and the duty is chosen for the dates the
        /// change covers.
        /// </summary>
        private int InternalSetPresence(WorkTimeChangeType changetype, int? activityid, DateTime fromdatetime, DateTime? todatetime, string note, int? areaid)
        {
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

            IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
            if (loggedinnormaluser != null)
            {
                person curruser;
                using (var dbctx = new CsbehereDbContext())
                {
                    curruser = dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick);
                    return dbctx.setpresence(
                        curruser.personid,
                        curruser.personid,
                        getpersonduty(curruser, fromdatetime.Date, (todatetime ?? DateTime.Today).Date).persondutyid,
                        areaid,
                        activityid,
                        fromdatetime,
                        todatetime,
                        (short)changetype, note);
                }
            }
            else
                throw new ApplicationException("Unsupported logged in user type");
        }

        /// <summary>
        /// A manual edit that sets the activity, note and area for the interval.
        /// </summary>
        public int NewPassPresence(int activityid, DateTime fromdatetime, DateTime? todatetime, string note, int? areaid)
        {
            return InternalSetPresence(WorkTimeChangeType.manualEdit, activityid, fromdatetime, todatetime, note, areaid);
        }

        /// <summary>
        /// A manual delete of the interval, with no activity, an empty note and no area.
        /// </summary>
        public int DeletePassPresence(DateTime fromdatetime, DateTime? todatetime)
        {
            return InternalSetPresence(WorkTimeChangeType.manualDelete, null, fromdatetime, todatetime, "", null);
        }

        /// <summary>
        /// Writes the new interval. The old one is deleted first when the new one does not fully
        /// cover it: it starts later, it is closed where the old one was open, or it ends earlier.
        /// For example, old 8:00 to 16:00 and new 9:00 to 16:00 deletes the old interval first,
        /// while new 7:00 to 17:00 does not.
        /// </summary>
        public int EditPassPresence(DateTime oldfromdatetime, DateTime? oldtodatetime, int activityid, DateTime newfromdatetime, DateTime? newtodatetime, string note, int? areaid)
        {
            if (newfromdatetime > oldfromdatetime || (newtodatetime != null && oldtodatetime == null) || (newtodatetime != null && oldtodatetime != null && newtodatetime.Value < oldtodatetime.Value))
                DeletePassPresence(oldfromdatetime, oldtodatetime);

            return NewPassPresence(activityid, newfromdatetime, newtodatetime, note, areaid);
        }

        /// <summary>
        /// Returns the stored fields of one of the caller's own vacations. Any other vacation id
        /// throws ArgumentException.
        /// </summary>
        public VacationInfo VacationInfo(int vacationid)
        {
            using (var dbctx = new CsbehereDbContext())
            {
                if (!TryGetMyVacation(dbctx, vacationid, out vacation vac))
                    throw new ArgumentException(string.Format("Vacation {0} is not your vacation!", vacationid));
                return new VacationInfo()
                {
                    datefrom = vac.datefrom,
                    dateto = vac.dateto,
                    timefrom = vac.timefrom,
                    timeto = vac.timeto,
                    activityid = vac.activityid,
                    note = vac.note
                };
            }
        }

        /// <summary>
        /// Edit variants that set the same day spans and times as the matching creation variants,
        /// then delegate to internaleditmyblockpresence.
        /// </summary>
        public void EditBlockPresence_FirstHalfDay(int vacationid, int activityid, DateTime date, string note)
        {
            internaleditmyblockpresence(vacationid, activityid,
                date, 0m,
                date, 0.5m, note);
        }

        public void EditBlockPresence_SecondHalfDay(int vacationid, int activityid, DateTime date, string note)
        {
            internaleditmyblockpresence(vacationid, activityid, date, 0.5m,
                date, 1m, note);
        }

        public void EditBlockPresence_MoreDays(int vacationid, int activityid, DateTime fromdate, DateTime todate, string note)
        {
            internaleditmyblockpresence(vacationid, activityid, fromdate, 0m,
                todate, 1m, note);
        }

        /// <summary>
        /// Returns each visible person's team, group, and the activity and area of their latest
        /// effective authentication. A normal user sees the persons listed for them in
        /// visiblepersons; a superuser or terminal sees everyone.
        /// </summary>
        public PersonState[] PersonStates()
        {
            using (var dbctx = new CsbehereDbContext())
            {
                IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();
                IQueryable<person> allowedpersons;
                switch (loggedinuser)
                {
                    case IdentityProvider.NormalUser nu:
                        // Master persons without a nick are excluded before the comparison with
                        // the caller's nick.
                        allowedpersons = dbctx.visiblepersons.Where(vp => vp.masterperson.nick != null && vp.masterperson.nick == nu.loggedinnick).Select(vp => vp.relatedperson);
                        break;
                    case IdentityProvider.SuperUser _:
                    case IdentityProvider.Terminal _:
                        allowedpersons = dbctx.persons;
                        break;
                    default:
                        throw new Exception("Unsupported logged in user type");
                }

                var p1 = allowedpersons.Select(p => new
                {
                    p,
                    lastauth = p.effauthentications.OrderByDescending(a => a.requesttime).FirstOrDefault()
                });
                // The projection runs in the database. The cast to DateTime? lets persons with no
                // authentication materialise with a null start instead of failing.
                return p1.Select(p => new
                {
                    p.p.firstname,
                    p.p.lastname,
                    p.p.teamid,
                    teamname = p.p.team.name,
                    activityname = p.lastauth.activity.name,
                    activityimage = p.lastauth.activity.svgimage,
                    activitystart = (DateTime?)p.lastauth.requesttime,
                    areaname = p.lastauth.area.name,
                    persongroupid = p.p.persongroupid,
                    persongroupname = p.p.persongroup.name
                }).AsEnumerable().Select(p => new PersonState
                {
                    firstname = p.firstname,
                    lastname = p.lastname,
                    teamid = p.teamid,
                    teamname = p.teamname,
                    activitycaption = p.activityname,
                    activitysvgicon = p.activityimage == null ? null : Convert.ToBase64String(p.activityimage),
                    activitystart = p.activitystart,
                    area = p.areaname,
                    persongroupid = p.persongroupid,
                    persongroupname = p.persongroupname
                }).ToArray();
            }
        }

        /// <summary>
        /// Sets the password of the calling normal user through person.SetPassword and saves it.
        /// Superusers and terminals are refused.
        /// </summary>
        public void SetPassword(string password)
        {
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

            IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
            if (loggedinnormaluser != null)
            {
                using (var dbctx = new CsbehereDbContext())
                {
                    var person = dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick);
                    person.SetPassword(password);
                    dbctx.SaveChanges();
                }
            }
            else if (loggedinuser is IdentityProvider.SuperUser || loggedinuser is IdentityProvider.Terminal)
                throw new InvalidOperationException("superuser/terminal cannot set password!");
            else
                throw new Exception("Unsupported logged in user type");
        }

        /// <summary>
        /// Reads the caller's caneditownpresence flag. A superuser always gets false, and a
        /// terminal throws.
        /// </summary>
        public bool CanEditOwnPresence()
        {
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

            IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
            if (loggedinnormaluser != null)
            {
                using (var dbctx = new CsbehereDbContext())
                    return dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick).caneditownpresence;
            }
            else if (loggedinuser is IdentityProvider.SuperUser)
                return false;
            else if (loggedinuser is IdentityProvider.Terminal)
                throw new InvalidOperationException("terminal has nothing like own presence!");
            else
                throw new Exception("Unsupported logged in user type");
        }

        /// <summary>
        /// Always throws an outer exception that wraps an inner one, so it never returns a value.
        /// </summary>
        public bool SimulateFailure()
        {
            try
            {
                throw new Exception("inner exception");
            }
            catch (Exception ex)
            {
                throw new Exception("outer exception", ex);
            }
        }

        /// <summary>
        /// All areas, ordered by name, with id and caption.
        /// </summary>
        public AreaAndCaption[] Areas()
        {
            using (var dbctx = new CsbehereDbContext())
                return dbctx.areas.OrderBy(a => a.name).Select(a => new AreaAndCaption { areaid = a.areaid, caption = a.name }).ToArray();
        }

        /// <summary>
        /// Returns the caller's total balance and its start date from
        /// PresenceUtils.ComputeTotalSaldo. Both are null for a superuser, and a terminal throws.
        /// </summary>
        public void GetTotalSaldo(out DateTime? startdate, out TimeSpan? totalsaldo)
        {
            IdentityProvider.LoggedUserInfo loggedinuser = IdentityProvider.GetLoggedInUserInfo();

            IdentityProvider.NormalUser loggedinnormaluser = loggedinuser as IdentityProvider.NormalUser;
            if (loggedinnormaluser != null)
            {
                int personid;
                // The context is used only to resolve the person id and is closed before
                // ComputeTotalSaldo, which receives just that id.
                using (var dbctx = new CsbehereDbContext())
                    personid = dbctx.persons.Single(p => p.nick == loggedinnormaluser.loggedinnick).personid;
                var (startd, saldo) = PresenceUtils.ComputeTotalSaldo(personid);
                startdate = startd;
                totalsaldo = saldo;
            }
            else if (loggedinuser is IdentityProvider.SuperUser)
            {
                startdate = null;
                totalsaldo = null;
            }
            else if (loggedinuser is IdentityProvider.Terminal)
                throw new InvalidOperationException("terminal has nothing like own presence!");
            else
                throw new Exception("Unsupported logged in user type");
        }

        #endregion
    }
}
