/*
 * Entity Framework 6 context over a model defined by EDMX metadata. It exposes the entity sets,
 * wraps the model's store functions and procedures, and adds typed helpers for access checks,
 * access and signal logging, presence authorization and keyed global settings. Raw procedure
 * wrappers take caller-owned ObjectParameter outputs; the typed overloads create those outputs and
 * read them back as ints or tuples. Saving goes through an overridden SaveChanges that validates,
 * snapshots the changes and, when vacations are deleted, brackets the save with a person context
 * set by SetLoggedPerson. It then notifies listeners, or records the changes in the notification
 * transaction registered through BeginDbContextTransaction.
 */
namespace JalnoTro
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure;
    using System.Linq;
    using Lantavex.Base;
    
    public class CsbehereDbContext : DbContext, Lantavex.Entity.IDBContextWithEntityNotifications
    {
        /// <summary>
        /// SetLoggedPerson sets these two fields together, and nothing clears them.
        /// LoggedPersonValid records whether a deleter was given at all, which is needed because
        /// LoggedPersonId may itself be null. NeedLoggedPerson reads the flag, and both save paths
        /// pass the id to setupcontext_person.
        /// </summary>
        private bool LoggedPersonValid;
        /// <summary>
        /// Passed to setupcontext_person before a save that deletes vacations. A null value reaches
        /// the procedure as SQL NULL.
        /// </summary>
        private int? LoggedPersonId;

        /// <summary>
        /// GlobalConnectionString is read once, at construction. Changing it, directly or through
        /// SqlConnectionString, affects only contexts created afterwards. With the default "name="
        /// form, EF looks the real string up in the configuration file.
        /// </summary>
        public CsbehereDbContext()
            : base(GlobalConnectionString)
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model is defined by the EDMX metadata that the connection string points to.
            // Throwing here stops EF from building a code-first model.
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// Every set is virtual, so a derived class can override it. Queries built on these sets
        /// run only when enumerated, and the entities they return are tracked by this context. The
        /// Local lookups in the indexers and in GetMyComputerSettings depend on that tracking.
        /// </summary>
        public virtual DbSet<authentdevice> authentdevices { get; set; }
        public virtual DbSet<csbehereglobal> csbehereglobals { get; set; }
        public virtual DbSet<manualworktime> manualworktimes { get; set; }
        public virtual DbSet<rolemoduleaccess> rolemoduleaccesses { get; set; }
        public virtual DbSet<role> roles { get; set; }
        public virtual DbSet<terminal> terminals { get; set; }
        public virtual DbSet<zone> zones { get; set; }
        public virtual DbSet<personkey> personkeys { get; set; }
        public virtual DbSet<serviceevent> serviceevents { get; set; }
        public virtual DbSet<rolerole> roleroles { get; set; }
        public virtual DbSet<relatedperson> relatedpersons { get; set; }
        public virtual DbSet<visibleperson> visiblepersons { get; set; }
        public virtual DbSet<advancedschedule> advancedschedules { get; set; }
        public virtual DbSet<advancedscheduleweek> advancedscheduleweeks { get; set; }
        public virtual DbSet<shift> shifts { get; set; }
        public virtual DbSet<team> teams { get; set; }
        public virtual DbSet<personmodulefavourite> personmodulefavourites { get; set; }
        public virtual DbSet<rolearea> roleareas { get; set; }
        public virtual DbSet<activity> activities { get; set; }
        public virtual DbSet<area> areas { get; set; }
        public virtual DbSet<worktimerounding> worktimeroundings { get; set; }
        public virtual DbSet<vacation> vacations { get; set; }
        public virtual DbSet<weekschedule> weekschedules { get; set; }
        public virtual DbSet<person> persons { get; set; }
        public virtual DbSet<personstate> personstates { get; set; }
        public virtual DbSet<person_allroles> person_allroles { get; set; }
        public virtual DbSet<persondutyschedule> persondutyschedules { get; set; }
        public virtual DbSet<holiday> holidays { get; set; }
        public virtual DbSet<personduty> personduties { get; set; }
        public virtual DbSet<authentication> authentications { get; set; }
        public virtual DbSet<worktimechange> worktimechanges { get; set; }
        public virtual DbSet<activityxform> activityxforms { get; set; }
        public virtual DbSet<persongridsort> persongridsorts { get; set; }
        public virtual DbSet<persongroup> persongroups { get; set; }
        public virtual DbSet<personmail> personmails { get; set; }
        public virtual DbSet<smtpsetting> smtpsettings { get; set; }
        public virtual DbSet<personmaillog_shiftbegin> personmaillog_shiftbegin { get; set; }
        public virtual DbSet<personmaillog> personmaillogs { get; set; }
        public virtual DbSet<vacationinfo> vacationinfoes { get; set; }
        public virtual DbSet<person_module_accesses> person_module_accesses { get; set; }
        public virtual DbSet<overlappingvacation> overlappingvacations { get; set; }
        public virtual DbSet<innerexceptionlog> innerexceptionlogs { get; set; }
        public virtual DbSet<rolecontrolaccess> rolecontrolaccesses { get; set; }
        public virtual DbSet<freeblockcat> freeblockcats { get; set; }
        public virtual DbSet<freedayblock> freedayblocks { get; set; }
        public virtual DbSet<roledevice> roledevices { get; set; }
        public virtual DbSet<rolenoarea> rolenoareas { get; set; }
        public virtual DbSet<authentdevactivity> authentdevactivities { get; set; }
        public virtual DbSet<devgroupactivity> devgroupactivities { get; set; }
        public virtual DbSet<person_allactivities> person_allactivities { get; set; }
        public virtual DbSet<exceptionlog> exceptionlogs { get; set; }
        public virtual DbSet<persongridoption> persongridoptions { get; set; }
        public virtual DbSet<controller> controllers { get; set; }
        public virtual DbSet<controllerwakeup> controllerwakeups { get; set; }
        public virtual DbSet<addin> addins { get; set; }
        public virtual DbSet<corruptedchipreading> corruptedchipreadings { get; set; }
        public virtual DbSet<discardedhwmessage> discardedhwmessages { get; set; }
        public virtual DbSet<rolecontroller> rolecontrollers { get; set; }
        public virtual DbSet<personcontrollerfavourite> personcontrollerfavourites { get; set; }
        public virtual DbSet<authenticationexport> authenticationexports { get; set; }
        public virtual DbSet<persongroupalias> persongroupaliases { get; set; }
        public virtual DbSet<controllerdoorstate> controllerdoorstates { get; set; }
        public virtual DbSet<devicegroup> devicegroups { get; set; }
        public virtual DbSet<controllerlog> controllerlogs { get; set; }
        public virtual DbSet<personalternatenr> personalternatenrs { get; set; }
        public virtual DbSet<executioninfo> executioninfoes { get; set; }
        public virtual DbSet<scheduledjob> scheduledjobs { get; set; }
        public virtual DbSet<effauthentication> effauthentications { get; set; }
        public virtual DbSet<discardedsdentry> discardedsdentries { get; set; }
        public virtual DbSet<persongridwidth> persongridwidths { get; set; }
        public virtual DbSet<computersetting> computersettings { get; set; }
        public virtual DbSet<personkeyassignmenthistory> personkeyassignmenthistories { get; set; }
        public virtual DbSet<thirdpartyaccess> thirdpartyaccesses { get; set; }
        public virtual DbSet<globalbit> globalbits { get; set; }
        public virtual DbSet<globalteam> globalteams { get; set; }
        public virtual DbSet<globalstring> globalstrings { get; set; }
        public virtual DbSet<globalint> globalints { get; set; }
        public virtual DbSet<globalpersongroup> globalpersongroups { get; set; }
        public virtual DbSet<teamalias> teamaliases { get; set; }
        public virtual DbSet<personcheckbox> personcheckboxes { get; set; }
        public virtual DbSet<personint> personints { get; set; }
        public virtual DbSet<terminal_buttons> terminal_buttons { get; set; }
        public virtual DbSet<terminalbuttonactivity> terminalbuttonactivities { get; set; }
        public virtual DbSet<personsettingsset> personsettingssets { get; set; }
        public virtual DbSet<personsettingsarea> personsettingsareas { get; set; }
        public virtual DbSet<personsettingscontroller> personsettingscontrollers { get; set; }
        public virtual DbSet<personsettingspersongroup> personsettingspersongroups { get; set; }
        public virtual DbSet<personsettingsperson> personsettingspersons { get; set; }
        public virtual DbSet<personsettingsteam> personsettingsteams { get; set; }
        public virtual DbSet<personsettingszone> personsettingszones { get; set; }
        public virtual DbSet<personsettingsterminal> personsettingsterminals { get; set; }
        public virtual DbSet<personsettingsauthentdevice> personsettingsauthentdevices { get; set; }
        public virtual DbSet<district> districts { get; set; }
        public virtual DbSet<freedayimportmapping> freedayimportmappings { get; set; }
        public virtual DbSet<freedayimportmappings_district> freedayimportmappings_district { get; set; }
        public virtual DbSet<externalfreedayblock> externalfreedayblocks { get; set; }
        public virtual DbSet<externalholiday> externalholidays { get; set; }
        public virtual DbSet<wiegand26codes> wiegand26codes { get; set; }
        public virtual DbSet<persondutytemplate> persondutytemplates { get; set; }
        public virtual DbSet<globalemail> globalemails { get; set; }
        public virtual DbSet<persondutymonthworksum> persondutymonthworksums { get; set; }
        public virtual DbSet<wiegandbutton> wiegandbuttons { get; set; }
        public virtual DbSet<terminalbuttonprevactivity> terminalbuttonprevactivities { get; set; }
        public virtual DbSet<relocationrule> relocationrules { get; set; }
        public virtual DbSet<roleterminalbutton> roleterminalbuttons { get; set; }
        public virtual DbSet<activitycategory> activitycategories { get; set; }
        public virtual DbSet<personstdactivity> personstdactivities { get; set; }
        public virtual DbSet<dooropening> dooropenings { get; set; }
        public virtual DbSet<presenceauthorization> presenceauthorizations { get; set; }
        public virtual DbSet<personswdevice> personswdevices { get; set; }
        public virtual DbSet<signal> signals { get; set; }
        public virtual DbSet<personmaillog_blockpresence> personmaillog_blockpresence { get; set; }
        public virtual DbSet<vacationnotification> vacationnotifications { get; set; }
        public virtual DbSet<nextactivitycheck_shiftend> nextactivitycheck_shiftend { get; set; }
        public virtual DbSet<udpdata_received> udpdata_received { get; set; }
        public virtual DbSet<udpdata_sent> udpdata_sent { get; set; }
    
        /// <summary>
        /// DbFunction ties this method to the model's composable function. The returned IQueryable
        /// can therefore be filtered further, and the filter is translated into the same SQL;
        /// computepersonshiftsreal relies on this. Nothing runs until the query is enumerated.
        /// </summary>
        [DbFunction("CsbehereDbContext", "computepersonshifts")]
        public virtual IQueryable<computepersonshifts_Result> computepersonshifts(Nullable<System.DateTime> from, Nullable<System.DateTime> to)
        {
            // A null argument becomes a parameter that carries only its type, and EF sends it as
            // SQL NULL. Every wrapper below uses this pattern. Reference types such as string and
            // byte[] are tested against null instead of HasValue.
            var fromParameter = from.HasValue ?
                new ObjectParameter("from", from) :
                new ObjectParameter("from", typeof(System.DateTime));
    
            var toParameter = to.HasValue ?
                new ObjectParameter("to", to) :
                new ObjectParameter("to", typeof(System.DateTime));
    
            // The Entity SQL text names the function by container and function name. The @from and
            // @to placeholders bind by name to the two ObjectParameters built above.
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<computepersonshifts_Result>("[CsbehereDbContext].[computepersonshifts](@from, @to)", fromParameter, toParameter);
        }
    
        [DbFunction("CsbehereDbContext", "totalpresence")]
        public virtual IQueryable<totalpresence_Result> totalpresence(Nullable<System.DateTime> from, Nullable<System.DateTime> toplusday)
        {
            var fromParameter = from.HasValue ?
                new ObjectParameter("from", from) :
                new ObjectParameter("from", typeof(System.DateTime));
    
            var toplusdayParameter = toplusday.HasValue ?
                new ObjectParameter("toplusday", toplusday) :
                new ObjectParameter("toplusday", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<totalpresence_Result>("[CsbehereDbContext].[totalpresence](@from, @toplusday)", fromParameter, toplusdayParameter);
        }
    
        [DbFunction("CsbehereDbContext", "computeblockpresence")]
        public virtual IQueryable<computeblockpresence_Result> computeblockpresence(Nullable<System.DateTime> from, Nullable<System.DateTime> to)
        {
            var fromParameter = from.HasValue ?
                new ObjectParameter("from", from) :
                new ObjectParameter("from", typeof(System.DateTime));
    
            var toParameter = to.HasValue ?
                new ObjectParameter("to", to) :
                new ObjectParameter("to", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<computeblockpresence_Result>("[CsbehereDbContext].[computeblockpresence](@from, @to)", fromParameter, toParameter);
        }
    
        /// <summary>
        /// Runs the deletepresence procedure through ExecuteFunction and returns the row count the
        /// provider reports. wtcid is an output parameter supplied by the caller. After the call
        /// its Value holds what the procedure wrote, or DBNull. The void overload further down
        /// creates this parameter and discards it.
        /// </summary>
        public virtual int deletepresence(Nullable<int> deletedbypersonid, Nullable<int> authenticationid, Nullable<short> changetype, ObjectParameter wtcid)
        {
            var deletedbypersonidParameter = deletedbypersonid.HasValue ?
                new ObjectParameter("deletedbypersonid", deletedbypersonid) :
                new ObjectParameter("deletedbypersonid", typeof(int));
    
            var authenticationidParameter = authenticationid.HasValue ?
                new ObjectParameter("authenticationid", authenticationid) :
                new ObjectParameter("authenticationid", typeof(int));
    
            var changetypeParameter = changetype.HasValue ?
                new ObjectParameter("changetype", changetype) :
                new ObjectParameter("changetype", typeof(short));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("deletepresence", deletedbypersonidParameter, authenticationidParameter, changetypeParameter, wtcid);
        }
    
        [DbFunction("CsbehereDbContext", "computeshiftinstances")]
        public virtual IQueryable<computeshiftinstances_Result> computeshiftinstances(Nullable<System.DateTime> from, Nullable<System.DateTime> to)
        {
            var fromParameter = from.HasValue ?
                new ObjectParameter("from", from) :
                new ObjectParameter("from", typeof(System.DateTime));
    
            var toParameter = to.HasValue ?
                new ObjectParameter("to", to) :
                new ObjectParameter("to", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<computeshiftinstances_Result>("[CsbehereDbContext].[computeshiftinstances](@from, @to)", fromParameter, toParameter);
        }
    
        [DbFunction("CsbehereDbContext", "missingpeople_shiftbegin_bytime")]
        public virtual IQueryable<missingpeople_shiftbegin_bytime_Result> missingpeople_shiftbegin_bytime(Nullable<System.DateTime> time)
        {
            var timeParameter = time.HasValue ?
                new ObjectParameter("time", time) :
                new ObjectParameter("time", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<missingpeople_shiftbegin_bytime_Result>("[CsbehereDbContext].[missingpeople_shiftbegin_bytime](@time)", timeParameter);
        }
    
        /// <summary>
        /// Unlike the other composable functions, this one returns rows typed as the authentication
        /// entity, not a separate result class.
        /// </summary>
        [DbFunction("CsbehereDbContext", "computeauthentications")]
        public virtual IQueryable<authentication> computeauthentications(Nullable<System.DateTime> from, Nullable<System.DateTime> to)
        {
            var fromParameter = from.HasValue ?
                new ObjectParameter("from", from) :
                new ObjectParameter("from", typeof(System.DateTime));
    
            var toParameter = to.HasValue ?
                new ObjectParameter("to", to) :
                new ObjectParameter("to", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<authentication>("[CsbehereDbContext].[computeauthentications](@from, @to)", fromParameter, toParameter);
        }
    
        /// <summary>
        /// Returns a one-column result set of nullable doubles. vacationlength_days reduces it with
        /// Single().Value, which requires exactly one row and a non-null value in it. The Entity
        /// SQL text is split into two literals, which concatenate into a single statement.
        /// </summary>
        [DbFunction("CsbehereDbContext", "vacationlengthtab")]
        public virtual IQueryable<Nullable<double>> vacationlengthtab(Nullable<int> persondutyid, Nullable<System.DateTime> datefrom, Nullable<System.DateTime> dateto, Nullable<decimal> timefrom, Nullable<decimal> timeto)
        {
            var persondutyidParameter = persondutyid.HasValue ?
                new ObjectParameter("persondutyid", persondutyid) :
                new ObjectParameter("persondutyid", typeof(int));
    
            var datefromParameter = datefrom.HasValue ?
                new ObjectParameter("datefrom", datefrom) :
                new ObjectParameter("datefrom", typeof(System.DateTime));
    
            var datetoParameter = dateto.HasValue ?
                new ObjectParameter("dateto", dateto) :
                new ObjectParameter("dateto", typeof(System.DateTime));
    
            var timefromParameter = timefrom.HasValue ?
                new ObjectParameter("timefrom", timefrom) :
                new ObjectParameter("timefrom", typeof(decimal));
    
            var timetoParameter = timeto.HasValue ?
                new ObjectParameter("timeto", timeto) :
                new ObjectParameter("timeto", typeof(decimal));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<Nullable<double>>("[CsbehereDbContext].[vacationlengthtab](@persondutyid, @datefrom, @dateto, @timefrom" +
                    ", @timeto)", persondutyidParameter, datefromParameter, datetoParameter, timefromParameter, timetoParameter);
        }
    
        /// <summary>
        /// Passes fifteen arguments to the editpresence procedure, and any of them that is null
        /// reaches it as SQL NULL. The int returned is the provider's row count, because this
        /// import has no output parameter.
        /// </summary>
        public virtual int editpresence(Nullable<int> createdbypersonid, Nullable<int> personid, Nullable<int> persondutyid, Nullable<int> areaid, Nullable<int> activityid, Nullable<int> fromauthenticationid, Nullable<bool> fromcurrent, Nullable<System.DateTime> fromtime, Nullable<int> toauthenticationid, Nullable<bool> tocurrent, Nullable<System.DateTime> totime, Nullable<short> changetype, Nullable<int> prevauthid, string innerauths, string note)
        {
            var createdbypersonidParameter = createdbypersonid.HasValue ?
                new ObjectParameter("createdbypersonid", createdbypersonid) :
                new ObjectParameter("createdbypersonid", typeof(int));
    
            var personidParameter = personid.HasValue ?
                new ObjectParameter("personid", personid) :
                new ObjectParameter("personid", typeof(int));
    
            var persondutyidParameter = persondutyid.HasValue ?
                new ObjectParameter("persondutyid", persondutyid) :
                new ObjectParameter("persondutyid", typeof(int));
    
            var areaidParameter = areaid.HasValue ?
                new ObjectParameter("areaid", areaid) :
                new ObjectParameter("areaid", typeof(int));
    
            var activityidParameter = activityid.HasValue ?
                new ObjectParameter("activityid", activityid) :
                new ObjectParameter("activityid", typeof(int));
    
            var fromauthenticationidParameter = fromauthenticationid.HasValue ?
                new ObjectParameter("fromauthenticationid", fromauthenticationid) :
                new ObjectParameter("fromauthenticationid", typeof(int));
    
            var fromcurrentParameter = fromcurrent.HasValue ?
                new ObjectParameter("fromcurrent", fromcurrent) :
                new ObjectParameter("fromcurrent", typeof(bool));
    
            var fromtimeParameter = fromtime.HasValue ?
                new ObjectParameter("fromtime", fromtime) :
                new ObjectParameter("fromtime", typeof(System.DateTime));
    
            var toauthenticationidParameter = toauthenticationid.HasValue ?
                new ObjectParameter("toauthenticationid", toauthenticationid) :
                new ObjectParameter("toauthenticationid", typeof(int));
    
            var tocurrentParameter = tocurrent.HasValue ?
                new ObjectParameter("tocurrent", tocurrent) :
                new ObjectParameter("tocurrent", typeof(bool));
    
            var totimeParameter = totime.HasValue ?
                new ObjectParameter("totime", totime) :
                new ObjectParameter("totime", typeof(System.DateTime));
    
            var changetypeParameter = changetype.HasValue ?
                new ObjectParameter("changetype", changetype) :
                new ObjectParameter("changetype", typeof(short));
    
            var prevauthidParameter = prevauthid.HasValue ?
                new ObjectParameter("prevauthid", prevauthid) :
                new ObjectParameter("prevauthid", typeof(int));
    
            // Strings are tested against null rather than with HasValue. An empty string is a real
            // value and passes through as is, while null becomes a typed NULL parameter.
            var innerauthsParameter = innerauths != null ?
                new ObjectParameter("innerauths", innerauths) :
                new ObjectParameter("innerauths", typeof(string));
    
            var noteParameter = note != null ?
                new ObjectParameter("note", note) :
                new ObjectParameter("note", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("editpresence", createdbypersonidParameter, personidParameter, persondutyidParameter, areaidParameter, activityidParameter, fromauthenticationidParameter, fromcurrentParameter, fromtimeParameter, toauthenticationidParameter, tocurrentParameter, totimeParameter, changetypeParameter, prevauthidParameter, innerauthsParameter, noteParameter);
        }
    
        [DbFunction("CsbehereDbContext", "deviceaccessoverview")]
        public virtual IQueryable<deviceaccessoverview_Result> deviceaccessoverview(Nullable<System.DateTime> time)
        {
            var timeParameter = time.HasValue ?
                new ObjectParameter("time", time) :
                new ObjectParameter("time", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<deviceaccessoverview_Result>("[CsbehereDbContext].[deviceaccessoverview](@time)", timeParameter);
        }
    
        /// <summary>
        /// The only argument is an output parameter supplied by the caller. The procedure fills its
        /// Value during ExecuteFunction.
        /// </summary>
        public virtual int logoutall(ObjectParameter nexttestafter)
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("logoutall", nexttestafter);
        }
    
        public virtual int writecontrollerwakeup(byte[] controllerserial)
        {
            // A null serial is sent as a typed byte[] NULL. A non-null array is passed as given,
            // with no length check.
            var controllerserialParameter = controllerserial != null ?
                new ObjectParameter("controllerserial", controllerserial) :
                new ObjectParameter("controllerserial", typeof(byte[]));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("writecontrollerwakeup", controllerserialParameter);
        }
    
        [DbFunction("CsbehereDbContext", "computepersondeviceaccess")]
        public virtual IQueryable<computepersondeviceaccess_Result> computepersondeviceaccess(Nullable<System.DateTime> fromdate, Nullable<System.DateTime> todate)
        {
            var fromdateParameter = fromdate.HasValue ?
                new ObjectParameter("fromdate", fromdate) :
                new ObjectParameter("fromdate", typeof(System.DateTime));
    
            var todateParameter = todate.HasValue ?
                new ObjectParameter("todate", todate) :
                new ObjectParameter("todate", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<computepersondeviceaccess_Result>("[CsbehereDbContext].[computepersondeviceaccess](@fromdate, @todate)", fromdateParameter, todateParameter);
        }
    
        /// <summary>
        /// Calls mergepeople with the two person ids. The merge itself happens entirely inside the
        /// procedure, and this wrapper returns only the reported row count.
        /// </summary>
        public virtual int mergepeople(Nullable<int> masterid, Nullable<int> otherid)
        {
            var masteridParameter = masterid.HasValue ?
                new ObjectParameter("masterid", masterid) :
                new ObjectParameter("masterid", typeof(int));
    
            var otheridParameter = otherid.HasValue ?
                new ObjectParameter("otherid", otherid) :
                new ObjectParameter("otherid", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("mergepeople", masteridParameter, otheridParameter);
        }
    
        /// <summary>
        /// This and the other parameterless procedure wrappers run the import as is and return the
        /// reported row count.
        /// </summary>
        public virtual int importexternalfreedayblocks()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("importexternalfreedayblocks");
        }
    
        public virtual int importexternalholidays()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("importexternalholidays");
        }
    
        /// <summary>
        /// Raw wrapper that writes a Wiegand 26 access record. authenticationid and dooropeningid
        /// are output parameters owned by the caller. The typed overload later in the class creates
        /// them, checks the 3-byte length and reads them back with IntFromParam.
        /// </summary>
        public virtual int writewiegand26access(Nullable<short> devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, byte[] wiegand26, Nullable<bool> accepted, Nullable<System.DateTime> requesttime, Nullable<System.DateTime> responsetime, ObjectParameter authenticationid, ObjectParameter dooropeningid, Nullable<float> chipreadmeandt, Nullable<float> chipreadstandarddev)
        {
            var devicetechidParameter = devicetechid.HasValue ?
                new ObjectParameter("devicetechid", devicetechid) :
                new ObjectParameter("devicetechid", typeof(short));
    
            var controllerserialParameter = controllerserial != null ?
                new ObjectParameter("controllerserial", controllerserial) :
                new ObjectParameter("controllerserial", typeof(byte[]));
    
            var keybinarydata1_deviceParameter = keybinarydata1_device != null ?
                new ObjectParameter("keybinarydata1_device", keybinarydata1_device) :
                new ObjectParameter("keybinarydata1_device", typeof(byte[]));
    
            var wiegand26Parameter = wiegand26 != null ?
                new ObjectParameter("wiegand26", wiegand26) :
                new ObjectParameter("wiegand26", typeof(byte[]));
    
            var acceptedParameter = accepted.HasValue ?
                new ObjectParameter("accepted", accepted) :
                new ObjectParameter("accepted", typeof(bool));
    
            var requesttimeParameter = requesttime.HasValue ?
                new ObjectParameter("requesttime", requesttime) :
                new ObjectParameter("requesttime", typeof(System.DateTime));
    
            var responsetimeParameter = responsetime.HasValue ?
                new ObjectParameter("responsetime", responsetime) :
                new ObjectParameter("responsetime", typeof(System.DateTime));
    
            var chipreadmeandtParameter = chipreadmeandt.HasValue ?
                new ObjectParameter("chipreadmeandt", chipreadmeandt) :
                new ObjectParameter("chipreadmeandt", typeof(float));
    
            var chipreadstandarddevParameter = chipreadstandarddev.HasValue ?
                new ObjectParameter("chipreadstandarddev", chipreadstandarddev) :
                new ObjectParameter("chipreadstandarddev", typeof(float));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("writewiegand26access", devicetechidParameter, controllerserialParameter, keybinarydata1_deviceParameter, wiegand26Parameter, acceptedParameter, requesttimeParameter, responsetimeParameter, authenticationid, dooropeningid, chipreadmeandtParameter, chipreadstandarddevParameter);
        }
    
        /// <summary>
        /// Same shape as writewiegand26access, but with a fullem payload and no chip-read
        /// statistics. No length is checked here; the typed overload requires 5 bytes before
        /// calling this.
        /// </summary>
        public virtual int writefullemaccess(Nullable<short> devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, byte[] fullem, Nullable<bool> accepted, Nullable<System.DateTime> requesttime, Nullable<System.DateTime> responsetime, ObjectParameter authenticationid, ObjectParameter dooropeningid)
        {
            var devicetechidParameter = devicetechid.HasValue ?
                new ObjectParameter("devicetechid", devicetechid) :
                new ObjectParameter("devicetechid", typeof(short));
    
            var controllerserialParameter = controllerserial != null ?
                new ObjectParameter("controllerserial", controllerserial) :
                new ObjectParameter("controllerserial", typeof(byte[]));
    
            var keybinarydata1_deviceParameter = keybinarydata1_device != null ?
                new ObjectParameter("keybinarydata1_device", keybinarydata1_device) :
                new ObjectParameter("keybinarydata1_device", typeof(byte[]));
    
            var fullemParameter = fullem != null ?
                new ObjectParameter("fullem", fullem) :
                new ObjectParameter("fullem", typeof(byte[]));
    
            var acceptedParameter = accepted.HasValue ?
                new ObjectParameter("accepted", accepted) :
                new ObjectParameter("accepted", typeof(bool));
    
            var requesttimeParameter = requesttime.HasValue ?
                new ObjectParameter("requesttime", requesttime) :
                new ObjectParameter("requesttime", typeof(System.DateTime));
    
            var responsetimeParameter = responsetime.HasValue ?
                new ObjectParameter("responsetime", responsetime) :
                new ObjectParameter("responsetime", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("writefullemaccess", devicetechidParameter, controllerserialParameter, keybinarydata1_deviceParameter, fullemParameter, acceptedParameter, requesttimeParameter, responsetimeParameter, authenticationid, dooropeningid);
        }
    
        /// <summary>
        /// Records a terminal-button use for a person key. The typed overload reads the single
        /// authenticationid output with Convert.ToInt32.
        /// </summary>
        public virtual int writeterminalaccess(Nullable<int> terminalbuttonid, Nullable<int> personkeyid, Nullable<bool> accepted, Nullable<System.DateTime> requesttime, Nullable<System.DateTime> responsetime, ObjectParameter authenticationid)
        {
            var terminalbuttonidParameter = terminalbuttonid.HasValue ?
                new ObjectParameter("terminalbuttonid", terminalbuttonid) :
                new ObjectParameter("terminalbuttonid", typeof(int));
    
            var personkeyidParameter = personkeyid.HasValue ?
                new ObjectParameter("personkeyid", personkeyid) :
                new ObjectParameter("personkeyid", typeof(int));
    
            var acceptedParameter = accepted.HasValue ?
                new ObjectParameter("accepted", accepted) :
                new ObjectParameter("accepted", typeof(bool));
    
            var requesttimeParameter = requesttime.HasValue ?
                new ObjectParameter("requesttime", requesttime) :
                new ObjectParameter("requesttime", typeof(System.DateTime));
    
            var responsetimeParameter = responsetime.HasValue ?
                new ObjectParameter("responsetime", responsetime) :
                new ObjectParameter("responsetime", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("writeterminalaccess", terminalbuttonidParameter, personkeyidParameter, acceptedParameter, requesttimeParameter, responsetimeParameter, authenticationid);
        }
    
        /// <summary>
        /// The code is a long because the procedure parameter is a bigint. The typed writevisaccess
        /// widens a uint to long, so values above int.MaxValue stay positive.
        /// </summary>
        public virtual int writevisaccess_bigint(Nullable<short> devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, Nullable<long> viscode, Nullable<bool> accepted, Nullable<System.DateTime> requesttime, Nullable<System.DateTime> responsetime, ObjectParameter authenticationid, ObjectParameter dooropeningid)
        {
            var devicetechidParameter = devicetechid.HasValue ?
                new ObjectParameter("devicetechid", devicetechid) :
                new ObjectParameter("devicetechid", typeof(short));
    
            var controllerserialParameter = controllerserial != null ?
                new ObjectParameter("controllerserial", controllerserial) :
                new ObjectParameter("controllerserial", typeof(byte[]));
    
            var keybinarydata1_deviceParameter = keybinarydata1_device != null ?
                new ObjectParameter("keybinarydata1_device", keybinarydata1_device) :
                new ObjectParameter("keybinarydata1_device", typeof(byte[]));
    
            var viscodeParameter = viscode.HasValue ?
                new ObjectParameter("viscode", viscode) :
                new ObjectParameter("viscode", typeof(long));
    
            var acceptedParameter = accepted.HasValue ?
                new ObjectParameter("accepted", accepted) :
                new ObjectParameter("accepted", typeof(bool));
    
            var requesttimeParameter = requesttime.HasValue ?
                new ObjectParameter("requesttime", requesttime) :
                new ObjectParameter("requesttime", typeof(System.DateTime));
    
            var responsetimeParameter = responsetime.HasValue ?
                new ObjectParameter("responsetime", responsetime) :
                new ObjectParameter("responsetime", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("writevisaccess_bigint", devicetechidParameter, controllerserialParameter, keybinarydata1_deviceParameter, viscodeParameter, acceptedParameter, requesttimeParameter, responsetimeParameter, authenticationid, dooropeningid);
        }
    
        public virtual int closeactivitiesatendofshift()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("closeactivitiesatendofshift");
        }
    
        /// <summary>
        /// In this wrapper the chip-read statistics come before the two outputs. Four trailing
        /// arguments tell the procedure whether to also set an activity and an area. The typed
        /// overload passes setactivity and setarea as non-null bools, so on that path they never
        /// arrive as NULL.
        /// </summary>
        public virtual int writefullrfidaccess(Nullable<short> devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, byte[] fullrfid, Nullable<bool> accepted, Nullable<System.DateTime> requesttime, Nullable<System.DateTime> responsetime, Nullable<float> chipreadmeandt, Nullable<float> chipreadstandarddev, ObjectParameter authenticationid, ObjectParameter dooropeningid, Nullable<bool> setactivity, Nullable<int> activityid, Nullable<bool> setarea, Nullable<int> areaid)
        {
            var devicetechidParameter = devicetechid.HasValue ?
                new ObjectParameter("devicetechid", devicetechid) :
                new ObjectParameter("devicetechid", typeof(short));
    
            var controllerserialParameter = controllerserial != null ?
                new ObjectParameter("controllerserial", controllerserial) :
                new ObjectParameter("controllerserial", typeof(byte[]));
    
            var keybinarydata1_deviceParameter = keybinarydata1_device != null ?
                new ObjectParameter("keybinarydata1_device", keybinarydata1_device) :
                new ObjectParameter("keybinarydata1_device", typeof(byte[]));
    
            var fullrfidParameter = fullrfid != null ?
                new ObjectParameter("fullrfid", fullrfid) :
                new ObjectParameter("fullrfid", typeof(byte[]));
    
            var acceptedParameter = accepted.HasValue ?
                new ObjectParameter("accepted", accepted) :
                new ObjectParameter("accepted", typeof(bool));
    
            var requesttimeParameter = requesttime.HasValue ?
                new ObjectParameter("requesttime", requesttime) :
                new ObjectParameter("requesttime", typeof(System.DateTime));
    
            var responsetimeParameter = responsetime.HasValue ?
                new ObjectParameter("responsetime", responsetime) :
                new ObjectParameter("responsetime", typeof(System.DateTime));
    
            var chipreadmeandtParameter = chipreadmeandt.HasValue ?
                new ObjectParameter("chipreadmeandt", chipreadmeandt) :
                new ObjectParameter("chipreadmeandt", typeof(float));
    
            var chipreadstandarddevParameter = chipreadstandarddev.HasValue ?
                new ObjectParameter("chipreadstandarddev", chipreadstandarddev) :
                new ObjectParameter("chipreadstandarddev", typeof(float));
    
            var setactivityParameter = setactivity.HasValue ?
                new ObjectParameter("setactivity", setactivity) :
                new ObjectParameter("setactivity", typeof(bool));
    
            var activityidParameter = activityid.HasValue ?
                new ObjectParameter("activityid", activityid) :
                new ObjectParameter("activityid", typeof(int));
    
            var setareaParameter = setarea.HasValue ?
                new ObjectParameter("setarea", setarea) :
                new ObjectParameter("setarea", typeof(bool));
    
            var areaidParameter = areaid.HasValue ?
                new ObjectParameter("areaid", areaid) :
                new ObjectParameter("areaid", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("writefullrfidaccess", devicetechidParameter, controllerserialParameter, keybinarydata1_deviceParameter, fullrfidParameter, acceptedParameter, requesttimeParameter, responsetimeParameter, chipreadmeandtParameter, chipreadstandarddevParameter, authenticationid, dooropeningid, setactivityParameter, activityidParameter, setareaParameter, areaidParameter);
        }
    
        /// <summary>
        /// daycount goes in and delcnt comes out. The typed overload unboxes delcnt straight to
        /// int.
        /// </summary>
        public virtual int deletejobhistory(Nullable<int> daycount, ObjectParameter delcnt)
        {
            var daycountParameter = daycount.HasValue ?
                new ObjectParameter("daycount", daycount) :
                new ObjectParameter("daycount", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("deletejobhistory", daycountParameter, delcnt);
        }
    
        /// <summary>
        /// Like editpresence, but with only a time range and no authentication references. The
        /// reported row count is returned.
        /// </summary>
        public virtual int setpresence(Nullable<int> createdbypersonid, Nullable<int> personid, Nullable<int> persondutyid, Nullable<int> areaid, Nullable<int> activityid, Nullable<System.DateTime> fromtime, Nullable<System.DateTime> totime, Nullable<short> changetype, string note)
        {
            var createdbypersonidParameter = createdbypersonid.HasValue ?
                new ObjectParameter("createdbypersonid", createdbypersonid) :
                new ObjectParameter("createdbypersonid", typeof(int));
    
            var personidParameter = personid.HasValue ?
                new ObjectParameter("personid", personid) :
                new ObjectParameter("personid", typeof(int));
    
            var persondutyidParameter = persondutyid.HasValue ?
                new ObjectParameter("persondutyid", persondutyid) :
                new ObjectParameter("persondutyid", typeof(int));
    
            var areaidParameter = areaid.HasValue ?
                new ObjectParameter("areaid", areaid) :
                new ObjectParameter("areaid", typeof(int));
    
            var activityidParameter = activityid.HasValue ?
                new ObjectParameter("activityid", activityid) :
                new ObjectParameter("activityid", typeof(int));
    
            var fromtimeParameter = fromtime.HasValue ?
                new ObjectParameter("fromtime", fromtime) :
                new ObjectParameter("fromtime", typeof(System.DateTime));
    
            var totimeParameter = totime.HasValue ?
                new ObjectParameter("totime", totime) :
                new ObjectParameter("totime", typeof(System.DateTime));
    
            var changetypeParameter = changetype.HasValue ?
                new ObjectParameter("changetype", changetype) :
                new ObjectParameter("changetype", typeof(short));
    
            var noteParameter = note != null ?
                new ObjectParameter("note", note) :
                new ObjectParameter("note", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("setpresence", createdbypersonidParameter, personidParameter, persondutyidParameter, areaidParameter, activityidParameter, fromtimeParameter, totimeParameter, changetypeParameter, noteParameter);
        }
    
        [DbFunction("CsbehereDbContext", "vacationlengthtab_hours")]
        public virtual IQueryable<Nullable<double>> vacationlengthtab_hours(Nullable<int> persondutyid, Nullable<System.DateTime> datefrom, Nullable<System.DateTime> dateto, Nullable<decimal> timefrom, Nullable<decimal> timeto)
        {
            var persondutyidParameter = persondutyid.HasValue ?
                new ObjectParameter("persondutyid", persondutyid) :
                new ObjectParameter("persondutyid", typeof(int));
    
            var datefromParameter = datefrom.HasValue ?
                new ObjectParameter("datefrom", datefrom) :
                new ObjectParameter("datefrom", typeof(System.DateTime));
    
            var datetoParameter = dateto.HasValue ?
                new ObjectParameter("dateto", dateto) :
                new ObjectParameter("dateto", typeof(System.DateTime));
    
            var timefromParameter = timefrom.HasValue ?
                new ObjectParameter("timefrom", timefrom) :
                new ObjectParameter("timefrom", typeof(decimal));
    
            var timetoParameter = timeto.HasValue ?
                new ObjectParameter("timeto", timeto) :
                new ObjectParameter("timeto", typeof(decimal));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<Nullable<double>>("[CsbehereDbContext].[vacationlengthtab_hours](@persondutyid, @datefrom, @dateto, @t" +
                    "imefrom, @timeto)", persondutyidParameter, datefromParameter, datetoParameter, timefromParameter, timetoParameter);
        }
    
        /// <summary>
        /// Applies relocation rules as a procedure. relocationruleresult below takes the same three
        /// arguments as a composable query, so both can be called with identical inputs.
        /// </summary>
        public virtual int applyrelocationrules(Nullable<System.DateTime> relocationtime, Nullable<short> priority, Nullable<short> relocationruleid)
        {
            var relocationtimeParameter = relocationtime.HasValue ?
                new ObjectParameter("relocationtime", relocationtime) :
                new ObjectParameter("relocationtime", typeof(System.DateTime));
    
            var priorityParameter = priority.HasValue ?
                new ObjectParameter("priority", priority) :
                new ObjectParameter("priority", typeof(short));
    
            var relocationruleidParameter = relocationruleid.HasValue ?
                new ObjectParameter("relocationruleid", relocationruleid) :
                new ObjectParameter("relocationruleid", typeof(short));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("applyrelocationrules", relocationtimeParameter, priorityParameter, relocationruleidParameter);
        }
    
        [DbFunction("CsbehereDbContext", "relocationruleresult")]
        public virtual IQueryable<relocationruleresult_Result> relocationruleresult(Nullable<System.DateTime> relocationtime, Nullable<short> priority, Nullable<short> relocationruleid)
        {
            var relocationtimeParameter = relocationtime.HasValue ?
                new ObjectParameter("relocationtime", relocationtime) :
                new ObjectParameter("relocationtime", typeof(System.DateTime));
    
            var priorityParameter = priority.HasValue ?
                new ObjectParameter("priority", priority) :
                new ObjectParameter("priority", typeof(short));
    
            var relocationruleidParameter = relocationruleid.HasValue ?
                new ObjectParameter("relocationruleid", relocationruleid) :
                new ObjectParameter("relocationruleid", typeof(short));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<relocationruleresult_Result>("[CsbehereDbContext].[relocationruleresult](@relocationtime, @priority, @relocationr" +
                    "uleid)", relocationtimeParameter, priorityParameter, relocationruleidParameter);
        }
    
        public virtual int EnsureActivityCategory(Nullable<short> actcatid, string name)
        {
            var actcatidParameter = actcatid.HasValue ?
                new ObjectParameter("actcatid", actcatid) :
                new ObjectParameter("actcatid", typeof(short));
    
            var nameParameter = name != null ?
                new ObjectParameter("name", name) :
                new ObjectParameter("name", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("EnsureActivityCategory", actcatidParameter, nameParameter);
        }
    
        /// <summary>
        /// Raw signal wrapper with one output, signalid, which the typed overload reads with
        /// Convert.ToInt32. The Wiegand payload length is checked only in that overload.
        /// </summary>
        public virtual int writewiegand26signal(Nullable<short> devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, byte[] wiegand26, Nullable<System.DateTime> signaltime, Nullable<System.DateTime> responsetime, Nullable<float> chipreadmeandt, Nullable<float> chipreadstandarddev, ObjectParameter signalid)
        {
            var devicetechidParameter = devicetechid.HasValue ?
                new ObjectParameter("devicetechid", devicetechid) :
                new ObjectParameter("devicetechid", typeof(short));
    
            var controllerserialParameter = controllerserial != null ?
                new ObjectParameter("controllerserial", controllerserial) :
                new ObjectParameter("controllerserial", typeof(byte[]));
    
            var keybinarydata1_deviceParameter = keybinarydata1_device != null ?
                new ObjectParameter("keybinarydata1_device", keybinarydata1_device) :
                new ObjectParameter("keybinarydata1_device", typeof(byte[]));
    
            var wiegand26Parameter = wiegand26 != null ?
                new ObjectParameter("wiegand26", wiegand26) :
                new ObjectParameter("wiegand26", typeof(byte[]));
    
            var signaltimeParameter = signaltime.HasValue ?
                new ObjectParameter("signaltime", signaltime) :
                new ObjectParameter("signaltime", typeof(System.DateTime));
    
            var responsetimeParameter = responsetime.HasValue ?
                new ObjectParameter("responsetime", responsetime) :
                new ObjectParameter("responsetime", typeof(System.DateTime));
    
            var chipreadmeandtParameter = chipreadmeandt.HasValue ?
                new ObjectParameter("chipreadmeandt", chipreadmeandt) :
                new ObjectParameter("chipreadmeandt", typeof(float));
    
            var chipreadstandarddevParameter = chipreadstandarddev.HasValue ?
                new ObjectParameter("chipreadstandarddev", chipreadstandarddev) :
                new ObjectParameter("chipreadstandarddev", typeof(float));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("writewiegand26signal", devicetechidParameter, controllerserialParameter, keybinarydata1_deviceParameter, wiegand26Parameter, signaltimeParameter, responsetimeParameter, chipreadmeandtParameter, chipreadstandarddevParameter, signalid);
        }
    
        public virtual int writefullrfidsignal(Nullable<short> devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, byte[] fullrfid, Nullable<System.DateTime> signaltime, Nullable<System.DateTime> responsetime, Nullable<float> chipreadmeandt, Nullable<float> chipreadstandarddev, ObjectParameter signalid)
        {
            var devicetechidParameter = devicetechid.HasValue ?
                new ObjectParameter("devicetechid", devicetechid) :
                new ObjectParameter("devicetechid", typeof(short));
    
            var controllerserialParameter = controllerserial != null ?
                new ObjectParameter("controllerserial", controllerserial) :
                new ObjectParameter("controllerserial", typeof(byte[]));
    
            var keybinarydata1_deviceParameter = keybinarydata1_device != null ?
                new ObjectParameter("keybinarydata1_device", keybinarydata1_device) :
                new ObjectParameter("keybinarydata1_device", typeof(byte[]));
    
            var fullrfidParameter = fullrfid != null ?
                new ObjectParameter("fullrfid", fullrfid) :
                new ObjectParameter("fullrfid", typeof(byte[]));
    
            var signaltimeParameter = signaltime.HasValue ?
                new ObjectParameter("signaltime", signaltime) :
                new ObjectParameter("signaltime", typeof(System.DateTime));
    
            var responsetimeParameter = responsetime.HasValue ?
                new ObjectParameter("responsetime", responsetime) :
                new ObjectParameter("responsetime", typeof(System.DateTime));
    
            var chipreadmeandtParameter = chipreadmeandt.HasValue ?
                new ObjectParameter("chipreadmeandt", chipreadmeandt) :
                new ObjectParameter("chipreadmeandt", typeof(float));
    
            var chipreadstandarddevParameter = chipreadstandarddev.HasValue ?
                new ObjectParameter("chipreadstandarddev", chipreadstandarddev) :
                new ObjectParameter("chipreadstandarddev", typeof(float));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("writefullrfidsignal", devicetechidParameter, controllerserialParameter, keybinarydata1_deviceParameter, fullrfidParameter, signaltimeParameter, responsetimeParameter, chipreadmeandtParameter, chipreadstandarddevParameter, signalid);
        }
    
        /// <summary>
        /// Composable function with three dates. refdate is passed through like the two bounds, and
        /// any null date becomes SQL NULL.
        /// </summary>
        [DbFunction("CsbehereDbContext", "computeadvancedshifts")]
        public virtual IQueryable<computeadvancedshifts_Result> computeadvancedshifts(Nullable<System.DateTime> from, Nullable<System.DateTime> to, Nullable<System.DateTime> refdate)
        {
            var fromParameter = from.HasValue ?
                new ObjectParameter("from", from) :
                new ObjectParameter("from", typeof(System.DateTime));
    
            var toParameter = to.HasValue ?
                new ObjectParameter("to", to) :
                new ObjectParameter("to", typeof(System.DateTime));
    
            var refdateParameter = refdate.HasValue ?
                new ObjectParameter("refdate", refdate) :
                new ObjectParameter("refdate", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<computeadvancedshifts_Result>("[CsbehereDbContext].[computeadvancedshifts](@from, @to, @refdate)", fromParameter, toParameter, refdateParameter);
        }
    
        public virtual int writepersonautoleave(Nullable<int> personid, Nullable<System.DateTime> leavetime)
        {
            var personidParameter = personid.HasValue ?
                new ObjectParameter("personid", personid) :
                new ObjectParameter("personid", typeof(int));
    
            var leavetimeParameter = leavetime.HasValue ?
                new ObjectParameter("leavetime", leavetime) :
                new ObjectParameter("leavetime", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("writepersonautoleave", personidParameter, leavetimeParameter);
        }
    
        /// <summary>
        /// personid is nullable here, and the typed overload keeps it nullable, so a null person
        /// reaches the procedure as SQL NULL.
        /// </summary>
        public virtual int writeswdooropen(Nullable<int> controllerid, Nullable<int> personid, Nullable<bool> accepted, Nullable<System.DateTime> requesttime, Nullable<System.DateTime> responsetime, ObjectParameter dooropeningid)
        {
            var controlleridParameter = controllerid.HasValue ?
                new ObjectParameter("controllerid", controllerid) :
                new ObjectParameter("controllerid", typeof(int));
    
            var personidParameter = personid.HasValue ?
                new ObjectParameter("personid", personid) :
                new ObjectParameter("personid", typeof(int));
    
            var acceptedParameter = accepted.HasValue ?
                new ObjectParameter("accepted", accepted) :
                new ObjectParameter("accepted", typeof(bool));
    
            var requesttimeParameter = requesttime.HasValue ?
                new ObjectParameter("requesttime", requesttime) :
                new ObjectParameter("requesttime", typeof(System.DateTime));
    
            var responsetimeParameter = responsetime.HasValue ?
                new ObjectParameter("responsetime", responsetime) :
                new ObjectParameter("responsetime", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("writeswdooropen", controlleridParameter, personidParameter, acceptedParameter, requesttimeParameter, responsetimeParameter, dooropeningid);
        }
    
        /// <summary>
        /// Single-authorizer import. AuthorizePresence further down runs authorizepresence through
        /// raw SQL with table-valued id lists, not through this import.
        /// </summary>
        public virtual int authorizepresence(Nullable<int> authorizedby, ObjectParameter presauthid)
        {
            var authorizedbyParameter = authorizedby.HasValue ?
                new ObjectParameter("authorizedby", authorizedby) :
                new ObjectParameter("authorizedby", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("authorizepresence", authorizedbyParameter, presauthid);
        }
    
        /// <summary>
        /// The typed overload reads the worktimechangeid output with IntFromParam, so an unset
        /// value becomes null there.
        /// </summary>
        public virtual int deletelastworktimechange(Nullable<int> personid, ObjectParameter worktimechangeid)
        {
            var personidParameter = personid.HasValue ?
                new ObjectParameter("personid", personid) :
                new ObjectParameter("personid", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("deletelastworktimechange", personidParameter, worktimechangeid);
        }
    
        /// <summary>
        /// authtype arrives as a short. The typed overload casts its AuthType enum to short before
        /// calling this.
        /// </summary>
        public virtual int writeswaccess(Nullable<int> authentdeviceid, Nullable<short> authtype, Nullable<int> personid, Nullable<bool> accepted, Nullable<System.DateTime> requesttime, Nullable<System.DateTime> responsetime, ObjectParameter authenticationid, ObjectParameter dooropeningid)
        {
            var authentdeviceidParameter = authentdeviceid.HasValue ?
                new ObjectParameter("authentdeviceid", authentdeviceid) :
                new ObjectParameter("authentdeviceid", typeof(int));
    
            var authtypeParameter = authtype.HasValue ?
                new ObjectParameter("authtype", authtype) :
                new ObjectParameter("authtype", typeof(short));
    
            var personidParameter = personid.HasValue ?
                new ObjectParameter("personid", personid) :
                new ObjectParameter("personid", typeof(int));
    
            var acceptedParameter = accepted.HasValue ?
                new ObjectParameter("accepted", accepted) :
                new ObjectParameter("accepted", typeof(bool));
    
            var requesttimeParameter = requesttime.HasValue ?
                new ObjectParameter("requesttime", requesttime) :
                new ObjectParameter("requesttime", typeof(System.DateTime));
    
            var responsetimeParameter = responsetime.HasValue ?
                new ObjectParameter("responsetime", responsetime) :
                new ObjectParameter("responsetime", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("writeswaccess", authentdeviceidParameter, authtypeParameter, personidParameter, acceptedParameter, requesttimeParameter, responsetimeParameter, authenticationid, dooropeningid);
        }
    
        public virtual int writevissignal_bigint(Nullable<short> devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, Nullable<long> viscode, Nullable<System.DateTime> signaltime, Nullable<System.DateTime> responsetime, ObjectParameter signalid)
        {
            var devicetechidParameter = devicetechid.HasValue ?
                new ObjectParameter("devicetechid", devicetechid) :
                new ObjectParameter("devicetechid", typeof(short));
    
            var controllerserialParameter = controllerserial != null ?
                new ObjectParameter("controllerserial", controllerserial) :
                new ObjectParameter("controllerserial", typeof(byte[]));
    
            var keybinarydata1_deviceParameter = keybinarydata1_device != null ?
                new ObjectParameter("keybinarydata1_device", keybinarydata1_device) :
                new ObjectParameter("keybinarydata1_device", typeof(byte[]));
    
            var viscodeParameter = viscode.HasValue ?
                new ObjectParameter("viscode", viscode) :
                new ObjectParameter("viscode", typeof(long));
    
            var signaltimeParameter = signaltime.HasValue ?
                new ObjectParameter("signaltime", signaltime) :
                new ObjectParameter("signaltime", typeof(System.DateTime));
    
            var responsetimeParameter = responsetime.HasValue ?
                new ObjectParameter("responsetime", responsetime) :
                new ObjectParameter("responsetime", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("writevissignal_bigint", devicetechidParameter, controllerserialParameter, keybinarydata1_deviceParameter, viscodeParameter, signaltimeParameter, responsetimeParameter, signalid);
        }
    
        public virtual int deleteunauthorizedvacations()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("deleteunauthorizedvacations");
        }
    
        /// <summary>
        /// setupcontext_person and setupcontext_unknown bracket the saves that delete vacations.
        /// The first receives LoggedPersonId, and the second runs right after the save. Both run
        /// over this context's connection, so inside SaveChanges they share the transaction opened
        /// there.
        /// </summary>
        public virtual int setupcontext_person(Nullable<int> personid)
        {
            var personidParameter = personid.HasValue ?
                new ObjectParameter("personid", personid) :
                new ObjectParameter("personid", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("setupcontext_person", personidParameter);
        }
    
        public virtual int setupcontext_unknown()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("setupcontext_unknown");
        }
    
        /// <summary>
        /// The three commitvacationnotification variants each take a vacation id and differ only in
        /// the procedure they call. startvacationnotification returns the id to work on through its
        /// output parameter.
        /// </summary>
        public virtual int commitvacationnotification_alreadyauthorized(Nullable<int> vacationid)
        {
            var vacationidParameter = vacationid.HasValue ?
                new ObjectParameter("vacationid", vacationid) :
                new ObjectParameter("vacationid", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("commitvacationnotification_alreadyauthorized", vacationidParameter);
        }
    
        public virtual int commitvacationnotification_finished(Nullable<int> vacationid)
        {
            var vacationidParameter = vacationid.HasValue ?
                new ObjectParameter("vacationid", vacationid) :
                new ObjectParameter("vacationid", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("commitvacationnotification_finished", vacationidParameter);
        }
    
        public virtual int commitvacationnotification_notfound(Nullable<int> vacationid)
        {
            var vacationidParameter = vacationid.HasValue ?
                new ObjectParameter("vacationid", vacationid) :
                new ObjectParameter("vacationid", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("commitvacationnotification_notfound", vacationidParameter);
        }
    
        public virtual int startvacationnotification(ObjectParameter vacationid)
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("startvacationnotification", vacationid);
        }
    
        public virtual int deleteoldudpdata()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("deleteoldudpdata");
        }
    
        /// <summary>
        /// This property is static, so one value is shared by every context in the process. The
        /// parameterless constructor reads it at construction, including inside the static helpers
        /// that open their own context. The SqlConnectionString setter overwrites it with a full
        /// entity connection string.
        /// </summary>
        public static string GlobalConnectionString { get; set; } = "name=CsbehereDbContext";
    
        public static string LocalConnectionString { get; set; } = "name=LocalDbContext";
    
        /// <summary>
        /// GetDataSource and GetDatabase read properties of the underlying connection, whose values
        /// come from the connection string.
        /// </summary>
        public string GetDataSource()
        {
            return Database.Connection.DataSource;
        }
    
        public string GetDatabase()
        {
            return Database.Connection.Database;
        }

        public CanAccessResult canaccessnow_wiegand26(DeviceTechId device_techid, byte[] device_keybinarydata, byte[] wiegand26data)
        {
            // A Wiegand 26 payload must be exactly 3 bytes, and other lengths are rejected before
            // the database is queried.
            if (wiegand26data.Length != 3)
                throw new ArgumentException("wrong length", "wiegand26data");
            // getdate() is evaluated on the database server, so the check uses the server clock
            // rather than this machine's. The arguments bind by position to @p0, @p1 and @p2, and
            // Single throws unless exactly one row comes back. The short result is cast to
            // CanAccessResult without checking that it is a defined member.
            return (CanAccessResult)Database.SqlQuery<short>("select dbo.canaccess_wiegand26(getdate(), @p0, @p1, @p2)",
                device_techid, device_keybinarydata, wiegand26data).Single();
        }

        public CanAccessResult canaccessnow_mivezo(DeviceTechId device_techid, byte[] device_keybinarydata, uint viscode)
        {
            // The uint is widened to long so that values above int.MaxValue keep their sign. For
            // example, 4294967295 reaches SQL as a positive bigint, and SQL casts it to binary(4).
            return (CanAccessResult)Database.SqlQuery<short>("select dbo.canaccess_viscode(getdate(), @p0, @p1, cast(@p2 as binary(4)))",
                device_techid, device_keybinarydata, (long)viscode).Single();
        }

        /// <summary>
        /// Same positional binding as the checks above, but the function returns a bit, read as
        /// bool. canaccessat is the variant that takes the check time from the caller instead of
        /// getdate().
        /// </summary>
        public bool canaccessnow(int authentdeviceid, int personid)
        {
            return Database.SqlQuery<bool>("select dbo.canaccess_pad(getdate(), @p0, @p1)", authentdeviceid, personid).Single();
        }

        public bool canaccessat(DateTime dt, int authentdeviceid, int personid)
        {
            return Database.SqlQuery<bool>("select dbo.canaccess_pad(@p0, @p1, @p2)", dt, authentdeviceid, personid).Single();
        }

        public CanAccessResult canaccessnow_fullem(DeviceTechId device_techid, byte[] device_keybinarydata, byte[] fullem)
        {
            // A full EM payload must be exactly 5 bytes.
            if (fullem.Length != 5)
                throw new ArgumentException("wrong length", "fullem");
            return (CanAccessResult)Database.SqlQuery<short>("select dbo.canaccess_fullem(getdate(), @p0, @p1, @p2)",
                device_techid, device_keybinarydata, fullem).Single();
        }

        /// <summary>
        /// Terminal-button variant of canaccessnow. The function result is read as bool.
        /// </summary>
        public bool canaccessnow_terminal(int terminalbuttonid, int personid)
        {
            return Database.SqlQuery<bool>("select dbo.canaccess_ptb(getdate(), @p0, @p1)", terminalbuttonid, personid).Single();
        }

        /// <summary>
        /// Unlike the Wiegand and EM variants, no payload length is checked before the query, so an
        /// array of any length reaches the function.
        /// </summary>
        public CanAccessResult canaccessnow_fullrfid(DeviceTechId device_techid, byte[] device_keybinarydata, byte[] fullrfiddata)
        {
            return (CanAccessResult)Database.SqlQuery<short>("select dbo.canaccess_fullrfid(getdate(), @p0, @p1, @p2)",
                device_techid, device_keybinarydata, fullrfiddata).Single();
        }

        /// <summary>
        /// An output parameter the procedure left unset comes back as DBNull, which is mapped to
        /// null here.
        /// </summary>
        private int? IntFromParam(ObjectParameter p)
        {
            return Convert.IsDBNull(p.Value) ? (int?)null : (int)p.Value;
        }

        /// <summary>
        /// Typed overload. It checks the 3-byte length, creates the two int outputs, casts
        /// DeviceTechId to short for the raw wrapper and returns (authenticationid, dooropeningid).
        /// Each item is null when the procedure leaves it unset. For example, if only
        /// authenticationid is written, the result is (that id, null).
        /// </summary>
        public (int?, int?) writewiegand26access(DeviceTechId devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, byte[] wiegand26, bool accepted, DateTime? requesttime, DateTime? responsetime, float? meanDt, float? bitStd)
        {
            if (wiegand26.Length != 3)
                throw new ArgumentException("wrong wiegand26 length", "wiegand26");
            // The output parameters are declared with a type and no value. ExecuteFunction fills
            // Value after the procedure runs, and IntFromParam reads it.
            var authenticationidParameter = new ObjectParameter("authenticationid", typeof(int));
            var dooropeningidParameter = new ObjectParameter("dooropeningid", typeof(int));
            writewiegand26access((short)devicetechid, controllerserial, keybinarydata1_device, wiegand26, accepted, requesttime, responsetime, authenticationidParameter, dooropeningidParameter, meanDt, bitStd);
            return (IntFromParam(authenticationidParameter), IntFromParam(dooropeningidParameter));
        }

        /// <summary>
        /// Returns the same (authenticationid, dooropeningid) pair as the Wiegand overload. There
        /// is no length check, because the code is a fixed-size uint.
        /// </summary>
        public (int?, int?) writevisaccess(DeviceTechId devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, uint viscode, bool accepted, DateTime? requesttime, DateTime? responsetime)
        {
            var authenticationidParameter = new ObjectParameter("authenticationid", typeof(int));
            var dooropeningidParameter = new ObjectParameter("dooropeningid", typeof(int));
            // The uint code goes as long for the same reason: the full 0 to 4294967295 range must
            // survive the bigint parameter.
            writevisaccess_bigint((short)devicetechid, controllerserial, keybinarydata1_device, (long)viscode, accepted, requesttime, responsetime, authenticationidParameter, dooropeningidParameter);
            return (IntFromParam(authenticationidParameter), IntFromParam(dooropeningidParameter));
        }

        public int writeterminalaccess(int terminalbuttonid, int personkeyid, bool accepted, DateTime? requesttime, DateTime? responsetime)
        {
            var authenticationidParameter = new ObjectParameter("authenticationid", typeof(int));
            writeterminalaccess(terminalbuttonid, personkeyid, accepted, requesttime, responsetime, authenticationidParameter);
            // The procedure must set authenticationid, because the value is converted directly to
            // an int.
            return Convert.ToInt32(authenticationidParameter.Value);
        }

        /// <summary>
        /// Casts AuthType to short and returns the (authenticationid, dooropeningid) pair, each
        /// null if left unset.
        /// </summary>
        public (int?, int?) writeswaccess(int authentdeviceid, AuthType authtype, int personid, bool accepted, DateTime? requesttime, DateTime? responsetime)
        {
            var authenticationidParameter = new ObjectParameter("authenticationid", typeof(int));
            var dooropeningidParameter = new ObjectParameter("dooropeningid", typeof(int));
            writeswaccess(authentdeviceid, (short)authtype, personid, accepted, requesttime, responsetime, authenticationidParameter, dooropeningidParameter);
            return (IntFromParam(authenticationidParameter), IntFromParam(dooropeningidParameter));
        }

        /// <summary>
        /// Returns the door-opening id through Convert.ToInt32. If the procedure leaves the output
        /// as DBNull, the conversion throws InvalidCastException, so the procedure must write a
        /// value.
        /// </summary>
        public int writeswdooropen(int controllerid, int? personid, bool accepted, DateTime? requesttime, DateTime? responsetime)
        {
            var dooropeningidParameter = new ObjectParameter("dooropeningid", typeof(int));
            writeswdooropen(controllerid, personid, accepted, requesttime, responsetime, dooropeningidParameter);
            return Convert.ToInt32(dooropeningidParameter.Value);
        }

        /// <summary>
        /// Checks the 5-byte EM length before writing, the same rule as canaccessnow_fullem, then
        /// returns the pair of output ids.
        /// </summary>
        public (int?, int?) writefullemaccess(DeviceTechId devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, byte[] fullem, bool accepted, DateTime? requesttime, DateTime? responsetime)
        {
            if (fullem.Length != 5)
                throw new ArgumentException("wrong length", "fullem");
            var authenticationidParameter = new ObjectParameter("authenticationid", typeof(int));
            var dooropeningidParameter = new ObjectParameter("dooropeningid", typeof(int));
            writefullemaccess((short)devicetechid, controllerserial, keybinarydata1_device, fullem, accepted, requesttime, responsetime, authenticationidParameter, dooropeningidParameter);
            return (IntFromParam(authenticationidParameter), IntFromParam(dooropeningidParameter));
        }

        /// <summary>
        /// No payload length is checked here. meanDt, bitStd, setactivity and setarea are
        /// non-nullable in this overload, so they are always sent as real values. activityid and
        /// areaid may still be null.
        /// </summary>
        public (int?, int?) writefullrfidaccess(DeviceTechId devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, byte[] fullrfid, bool accepted, float meanDt, float bitStd, DateTime? requesttime, DateTime? responsetime, bool setactivity, int? activityid, bool setarea, int? areaid)
        {
            var authenticationidParameter = new ObjectParameter("authenticationid", typeof(int));
            var dooropeningidParameter = new ObjectParameter("dooropeningid", typeof(int));
            writefullrfidaccess((short)devicetechid, controllerserial, keybinarydata1_device, fullrfid, accepted, requesttime, responsetime, meanDt, bitStd, authenticationidParameter, dooropeningidParameter, setactivity, activityid, setarea, areaid);
            return (IntFromParam(authenticationidParameter), IntFromParam(dooropeningidParameter));
        }

        /// <summary>
        /// The signal overloads return a single signalid through Convert.ToInt32, so the procedure
        /// must write it. Times and statistics are non-nullable here, so they never reach the
        /// procedure as NULL.
        /// </summary>
        public int writewiegand26signal(DeviceTechId devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, byte[] wiegand26, DateTime signaltime, DateTime responsetime, float chipreadmeandt, float chipreadstandarddev)
        {
            if (wiegand26.Length != 3)
                throw new ArgumentException("wrong wiegand26 length", "wiegand26");
            var signalidParameter = new ObjectParameter("signalid", typeof(int));
            writewiegand26signal((short)devicetechid, controllerserial, keybinarydata1_device, wiegand26, signaltime, responsetime, chipreadmeandt, chipreadstandarddev, signalidParameter);
            return Convert.ToInt32(signalidParameter.Value);
        }

        /// <summary>
        /// The argument named requesttime fills the raw wrapper's signaltime position.
        /// </summary>
        public int writefullrfidsignal(DeviceTechId devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, byte[] fullrfid, DateTime requesttime, DateTime responsetime, float chipreadmeandt, float chipreadstandarddev)
        {
            var signalidParameter = new ObjectParameter("signalid", typeof(int));
            writefullrfidsignal((short)devicetechid, controllerserial, keybinarydata1_device, fullrfid, requesttime, responsetime, chipreadmeandt, chipreadstandarddev, signalidParameter);
            return Convert.ToInt32(signalidParameter.Value);
        }

        /// <summary>
        /// The uint code is widened to long, as in writevisaccess, before it reaches the bigint
        /// procedure parameter.
        /// </summary>
        public int writevissignal(DeviceTechId devicetechid, byte[] controllerserial, byte[] keybinarydata1_device, uint viscode, DateTime requesttime, DateTime responsetime)
        {
            var signalidParameter = new ObjectParameter("signalid", typeof(int));
            writevissignal_bigint((short)devicetechid, controllerserial, keybinarydata1_device, (long)viscode, requesttime, responsetime, signalidParameter);
            return Convert.ToInt32(signalidParameter.Value);
        }

        public void deletepresence(int? deletedbypersonid, int? authenticationid, WorkTimeChangeType changetype)
        {
            // The wtcid output is requested but its value is not read.
            deletepresence(deletedbypersonid, authenticationid, (short)changetype, new ObjectParameter("wtcid", typeof(int)));
        }

        public double vacationlength_days(int? persondutyid, DateTime? datefrom, DateTime? dateto, decimal? timefrom, decimal? timeto)
        {
            // Single throws unless the function returns exactly one row, and .Value throws if that
            // row is null.
            return vacationlengthtab(persondutyid, datefrom, dateto, timefrom, timeto).Single().Value;
        }

        /// <summary>
        /// Same single-row, non-null rule as vacationlength_days, applied to the hours function.
        /// </summary>
        public double vacationlength_hours(int? persondutyid, DateTime? datefrom, DateTime? dateto, decimal? timefrom, decimal? timeto)
        {
            return vacationlengthtab_hours(persondutyid, datefrom, dateto, timefrom, timeto).Single().Value;
        }

        /// <summary>
        /// Adjusts validation for modified entities only. Added and unchanged entries keep the base
        /// result.
        /// </summary>
        protected override System.Data.Entity.Validation.DbEntityValidationResult ValidateEntity(DbEntityEntry entityEntry, IDictionary<object, object> items)
        {
            // For a modified entity, a required reference that was never loaded would otherwise
            // fail validation even though its foreign key is set.
            var result = base.ValidateEntity(entityEntry, items);
            // How the filter below treats each error. An error on a scalar property gets a
            // non-reference member entry, so the as cast yields null, null != false is true and
            // the error is kept. An error on a loaded reference is kept. An error on an unloaded
            // reference has IsLoaded false and is dropped.
            if (result.IsValid || entityEntry.State != EntityState.Modified)
                return result;
            // errors of reference navigations that were never loaded are ignored for modified entities
            return new System.Data.Entity.Validation.DbEntityValidationResult(entityEntry,
                result.ValidationErrors.Where(e => (result.Entry.Member(e.PropertyName) as DbReferenceEntry)?.IsLoaded != false));
        }

        /// <summary>
        /// Local is checked first, so a setting created earlier but not yet saved is reused and not
        /// added twice. When none exists, a default is added, and it is stored on the next
        /// SaveChanges.
        /// </summary>
        public computersetting GetMyComputerSettings()
        {
            // The lookup is keyed by Environment.MachineName. The first search runs in memory over
            // tracked entities, and the second queries the database. Either one throws if two rows
            // share the machine name.
            var setting = computersettings.Local.SingleOrDefault(cs => cs.computername == Environment.MachineName) ??
                computersettings.SingleOrDefault(cs => cs.computername == Environment.MachineName);
            if (setting == null)
            {
                // A new row starts with ChipReaderMode.ClassicAllCOMPorts and an empty port
                // string. Nothing is written until the caller saves.
                setting = new computersetting()
                {
                    computername = Environment.MachineName,
                    chipreadermode = ChipReaderMode.ClassicAllCOMPorts,
                    chipreaderport = ""
                };
                computersettings.Add(setting);
            }
            return setting;
        }

        /// <summary>
        /// Creates the delcnt output, runs the raw wrapper and returns the count the procedure
        /// writes.
        /// </summary>
        public int deletejobhistory(int daycountint)
        {
            var delcntParameter = new ObjectParameter("delcnt", typeof(int));
            deletejobhistory(daycountint, delcntParameter);
            // The procedure must set delcnt, because the value is unboxed directly to an int.
            return (int)delcntParameter.Value;
        }

        public void BackupCurrentDatabase(string backupFile)
        {
            // The database name is wrapped in brackets and any "]" is doubled, so the name stays
            // one quoted identifier in the built SQL. For example, the name a]b becomes [a]]b].
            var databaseName = "[" + Database.Connection.Database.Replace("]", "]]") + "]";
            // SQL Server rejects BACKUP DATABASE inside a user transaction, so EF is told not to
            // open one. "with init" overwrites the backup sets already in the target file. A backup
            // can run longer than the default command timeout, so it runs without one.
            var timeout = Database.CommandTimeout;
            Database.CommandTimeout = 0;
            // backupFile is bound as a parameter, so it needs no quoting; only the bracketed
            // database name is spliced into the text. BACKUP DATABASE writes to disk on the
            // database server, so the path is resolved there, not on this machine.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction,
                "backup database " + databaseName + " to disk = @p0 with init", backupFile);
            Database.CommandTimeout = timeout;
        }
    
        public IQueryable<computepersonshifts_Result> computepersonshiftsreal(DateTime datefrom, DateTime datatoplus1)
        {
            // The start is moved back 3 days so that shifts which began before datefrom but still
            // run into the range are computed. The filter then keeps shifts that overlap the
            // half-open range [datefrom, datatoplus1). For example, a shift from 22:00 on the day
            // before to 06:00 on datefrom is kept.
            return computepersonshifts(datefrom.AddDays(-3), datatoplus1).Where(r => datefrom < r.maxdatetimeto && r.mindatetimefrom < datatoplus1);
        }
    
        /// <summary>
        /// Returns a lazy query of the controllers for which some role of the person in
        /// person_allroles has a rolecontrollers row with canOpenDoor set. A controller reachable
        /// through several roles appears once, because the filter is an Any over controllers, not a
        /// join.
        /// </summary>
        public IQueryable<controller> AllowedControllersForPerson(int personid)
        {
            return controllers.Where(c => person_allroles.Any(r => r.personid == personid && r.role.rolecontrollers.Any(
                rc => (rc.canOpenDoor && rc.controllerid == c.controllerid))));
        }

        /// <summary>
        /// Turns a Mifare UID into a 4-byte MIVEZO code. A 4-byte UID is reversed, for example
        /// {1,2,3,4} becomes {4,3,2,1}. A 7-byte UID keeps bytes 2 through 5, for example
        /// {0,1,2,3,4,5,6} becomes {2,3,4,5}. Any other length throws.
        /// </summary>
        public static byte[] GetMIVEZOCodeFromMifare(byte[] obj)
        {
            switch (obj.Length)
            {
                case 4:
                    // obj.Reverse() resolves to Enumerable.Reverse, so a new array is returned and
                    // the caller's array is left unchanged.
                    return obj.Reverse().ToArray();
                case 7:
                    return obj.Skip(2).Take(4).ToArray();
                default:
                    throw new ArgumentException(string.Format("Nesprávný počet bajtů pro mifare - musí být buď 4 nebo 7, je {0}", obj.Length), "obj");
            }
        }
    
        /// <summary>
        /// Base class for dictionary-style access to an entity set. A subclass supplies the key
        /// predicate, how to build a row for a new key, and how to read and write the value. The
        /// indexer does the lookup, creation and Add. Reading a key with no row passes null to
        /// GetValue, which is why subclasses read through ?.
        /// </summary>
        public abstract class indexeranc <TDBItem, TIndex, TResult> where TDBItem : class, new()
        {
            /// <summary>
            /// Set once by the constructor. Every lookup and Add goes through this context's sets
            /// and tracker.
            /// </summary>
            private CsbehereDbContext dbctx;
    
            /// <summary>
            /// The predicate is used twice per lookup. It is compiled and run in memory over Local,
            /// and it is translated to SQL for the database query. It must therefore work in both
            /// forms.
            /// </summary>
            protected abstract System.Linq.Expressions.Expression<System.Func<TDBItem, bool>> Comparer(TIndex index);
            protected abstract TDBItem ConstructDBItem(TIndex index);
            protected abstract TResult GetValue(TDBItem dbitem);
            protected abstract void SetValue(TDBItem dbitem, TResult value);
    
            /// <summary>
            /// The constructor is internal, so only code in this assembly creates indexers. The
            /// context properties below create one per context.
            /// </summary>
            internal indexeranc(CsbehereDbContext adbctx)
            {
                dbctx = adbctx;
            }
    
            public TResult this[TIndex index]
            {
                get
                {
                    // Local is searched first, so an item added earlier but not yet saved is found
                    // and not added twice. Both lookups use SingleOrDefault and throw if more than
                    // one row matches the key.
                    var dbitem = dbctx.Set<TDBItem>().Local.SingleOrDefault(Comparer(index).Compile()) ??
                        dbctx.Set<TDBItem>().SingleOrDefault(Comparer(index));
                    // dbitem is null when no row matches, and GetValue must handle that case.
                    return GetValue(dbitem);
                }
                set
                {
                    // When no row matches the key, a new row is created and added. It is stored
                    // only on the next SaveChanges.
                    var dbitem = dbctx.Set<TDBItem>().Local.SingleOrDefault(Comparer(index).Compile()) ??
                        dbctx.Set<TDBItem>().SingleOrDefault(Comparer(index));
                    // The new row is added to the set before SetValue runs, so the value is
                    // written onto a tracked entity in the Added state.
                    if (dbitem == null)
                    {
                        dbitem = ConstructDBItem(index);
                        dbctx.Set<TDBItem>().Add(dbitem);
                    }
                    SetValue(dbitem, value);
                }
            }
        }
    
        /// <summary>
        /// Variant for value-type results. The indexer exposes TResult?, so a missing row reads as
        /// null and assigning null deletes the row. indexeranc cannot express either of these for
        /// structs.
        /// </summary>
        public abstract class indexerancstruct <TDBItem, TIndex, TResult> where TDBItem : class, new() where TResult : struct
        {
            private CsbehereDbContext dbctx;
    
            protected abstract System.Linq.Expressions.Expression<System.Func<TDBItem, bool>> Comparer(TIndex index);
            protected abstract TDBItem ConstructDBItem(TIndex index);
            protected abstract TResult GetValue(TDBItem dbitem);
            protected abstract void SetValue(TDBItem dbitem, TResult value);
    
            internal indexerancstruct(CsbehereDbContext adbctx)
            {
                dbctx = adbctx;
            }
    
            /// <summary>
            /// Same Local-then-database search as indexeranc. The setter repeats this expression
            /// inline rather than calling FindItem.
            /// </summary>
            private TDBItem FindItem(TIndex index)
            {
                return (
                    dbctx.Set<TDBItem>().Local.SingleOrDefault(Comparer(index).Compile()) ??
                    dbctx.Set<TDBItem>().SingleOrDefault(Comparer(index))
                );
            }
    
            /// <summary>
            /// Returns null when no row exists for the key. Assigning null removes the row, and
            /// assigning a value creates or updates it.
            /// </summary>
            public TResult? this[TIndex index]
            {
                get
                {
                    var dbitem = FindItem(index);
                    // GetValue is called only for an existing row, so subclasses of this class
                    // need no null check.
                    return (dbitem == null) ? (TResult?)null : GetValue(dbitem);
                }
                set
                {
                    var dbitem = (
                        dbctx.Set<TDBItem>().Local.SingleOrDefault(Comparer(index).Compile()) ??
                        dbctx.Set<TDBItem>().SingleOrDefault(Comparer(index))
                    );
                    // A null value deletes the existing row, and does nothing when there is none.
                    if (value == null)
                    {
                        if (dbitem != null)
                        {
                            dbctx.Set<TDBItem>().Remove(dbitem);
                        }
                    }
                    else
                    {
                        if (dbitem == null) 
                        {
                            dbitem = ConstructDBItem(index);
                            dbctx.Set<TDBItem>().Add(dbitem);
                        }
                        // value.Value cannot throw here, because the null case was handled in the
                        // branch above.
                        SetValue(dbitem, value.Value);
                    }
                }
            }
        }
    
        /// <summary>
        /// Keys are globalstringid values. Reading a key with no row returns null, and assigning a
        /// value creates the row when needed.
        /// </summary>
        public class globalstringsindexer : indexeranc<globalstring, string, string>
        {
            internal globalstringsindexer(CsbehereDbContext adbctx) : base(adbctx) { }
            protected override System.Linq.Expressions.Expression<Func<globalstring, bool>> Comparer(string index)
            {
                return gs => gs.globalstringid == index;
            }
            protected override globalstring ConstructDBItem(string index)
            {
                return new globalstring() { globalstringid = index };
            }
            protected override string GetValue(globalstring dbitem)
            {
                return dbitem?.stringvalue;
            }
            protected override void SetValue(globalstring dbitem, string value)
            {
                dbitem.stringvalue = value;
            }
        }
    
        public globalstringsindexer globalstring
        {
            get 
            {
                // Each indexer is created lazily, once per context, and it reads through this
                // context's sets and tracker.
                if (_globalstringindexer == null) 
                {
                    _globalstringindexer = new globalstringsindexer(this);
                }
                return _globalstringindexer;
            }
        }
        /// <summary>
        /// Cached indexer, created on the first access to globalstring and reused for the lifetime
        /// of this context.
        /// </summary>
        private globalstringsindexer _globalstringindexer;
    
        /// <summary>
        /// The stored value is a team entity. Assigning a team sets the navigation on the key row,
        /// which is written on the next save.
        /// </summary>
        public class globalteamindexer : indexeranc<globalteam, string, team>
        {
            internal globalteamindexer(CsbehereDbContext adbctx) : base(adbctx) { }
            protected override System.Linq.Expressions.Expression<Func<globalteam, bool>> Comparer(string index)
            {
                return gs => gs.globalteamid == index;
            }
            protected override globalteam ConstructDBItem(string index)
            {
                return new globalteam() { globalteamid = index };
            }
            protected override team GetValue(globalteam dbitem)
            {
                return dbitem?.team;
            }
            protected override void SetValue(globalteam dbitem, team value)
            {
                dbitem.team = value;
            }
        }
    
        public globalteamindexer globalteam
        {
            get 
            {
                if (_globalteamindexer == null) 
                {
                    _globalteamindexer = new globalteamindexer(this);
                }
                return _globalteamindexer;
            }
        }
        private globalteamindexer _globalteamindexer;
    
        /// <summary>
        /// Values are bool?, but the setter stores value.Value, so assigning null throws
        /// InvalidOperationException. Reading a key with no row returns null.
        /// </summary>
        public class globalbitindexer : indexeranc<globalbit, string, bool?>
        {
            internal globalbitindexer(CsbehereDbContext adbctx) : base(adbctx) { }
            protected override System.Linq.Expressions.Expression<Func<globalbit, bool>> Comparer(string index)
            {
                return gs => gs.globalbitid == index;
            }
            protected override globalbit ConstructDBItem(string index)
            {
                return new globalbit() { globalbitid = index };
            }
            protected override bool? GetValue(globalbit dbitem)
            {
                return dbitem?.bitvalue;
            }
            protected override void SetValue(globalbit dbitem, bool? value)
            {
                dbitem.bitvalue = value.Value;
            }
        }
    
        public globalbitindexer globalbit
        {
            get 
            {
                if (_globalbitindexer == null) 
                {
                    _globalbitindexer = new globalbitindexer(this);
                }
                return _globalbitindexer;
            }
        }
        private globalbitindexer _globalbitindexer;
    
        /// <summary>
        /// Built on indexerancstruct, so globalint[key] is an int?. It reads null when the key has
        /// no row, and assigning null removes the row.
        /// </summary>
        public class globalintindexer : indexerancstruct<globalint, string, int>
        {
            internal globalintindexer(CsbehereDbContext adbctx) : base(adbctx) { }
            protected override System.Linq.Expressions.Expression<Func<globalint, bool>> Comparer(string index)
            {
                return gs => gs.globalintid == index;
            }
            protected override globalint ConstructDBItem(string index)
            {
                return new globalint() { globalintid = index };
            }
            protected override int GetValue(globalint dbitem)
            {
                return dbitem.intvalue;
            }
            protected override void SetValue(globalint dbitem, int value)
            {
                dbitem.intvalue = value;
            }
        }
    
        public globalintindexer globalint
        {
            get 
            {
                if (_globalintindexer == null) 
                {
                    _globalintindexer = new globalintindexer(this);
                }
                return _globalintindexer;
            }
        }
        private globalintindexer _globalintindexer;
    
        /// <summary>
        /// Same pattern as globalteamindexer, with a persongroup navigation as the value.
        /// </summary>
        public class globalpersongroupindexer : indexeranc<globalpersongroup, string, persongroup>
        {
            internal globalpersongroupindexer(CsbehereDbContext adbctx) : base(adbctx) { }
            protected override System.Linq.Expressions.Expression<Func<globalpersongroup, bool>> Comparer(string index)
            {
                return gs => gs.globalpersongroupid == index;
            }
            protected override globalpersongroup ConstructDBItem(string index)
            {
                return new globalpersongroup() { globalpersongroupid = index };
            }
            protected override persongroup GetValue(globalpersongroup dbitem)
            {
                return dbitem?.persongroup;
            }
            protected override void SetValue(globalpersongroup dbitem, persongroup value)
            {
                dbitem.persongroup = value;
            }
        }
    
        public globalpersongroupindexer globalpersongroup
        {
            get 
            {
                if (_globalpersongroupindexer == null) 
                {
                    _globalpersongroupindexer = new globalpersongroupindexer(this);
                }
                return _globalpersongroupindexer;
            }
        }
        private globalpersongroupindexer _globalpersongroupindexer;
    
        /// <summary>
        /// The getter returns the plain SqlClient connection string. A "name=" connection string is
        /// resolved from the configuration file, and the getter returns null if that name is
        /// missing. The setter wraps the given provider string in the EDMX metadata and stores it
        /// as GlobalConnectionString.
        /// </summary>
        public static string SqlConnectionString
        {
            get 
            {
                // GlobalConnectionString is first parsed as an entity connection string, whether
                // it is in "name=" form or a full string.
                var econnsb = new System.Data.Entity.Core.EntityClient.EntityConnectionStringBuilder(GlobalConnectionString);
    
                // A connection string of the form "name=X" has a non-empty Name, and its real
                // value lives in the configuration file.
                if (econnsb.Name != "") 
                {
                    var connset = System.Configuration.ConfigurationManager.ConnectionStrings[econnsb.Name];
                    if (connset == null) 
                    {
                        return null;
                    }
                    // The configured string is itself an entity connection string, so its provider
                    // part is extracted a second time.
                    return new System.Data.Entity.Core.EntityClient.EntityConnectionStringBuilder(connset.ConnectionString).ProviderConnectionString;
                }
                return econnsb.ProviderConnectionString;
            }
            set
            {
                // For example, assigning "Data Source=srv;Initial Catalog=db" produces the
                // metadata and provider keys followed by provider connection string="Data
                // Source=srv;Initial Catalog=db". The builder quotes the inner string. Contexts
                // created afterwards connect with it.
                GlobalConnectionString = new System.Data.Entity.Core.EntityClient.EntityConnectionStringBuilder(
                        "metadata=res://*/CsbehereDataModel.csdl|res://*/CsbehereDataModel.ssdl|res://*/CsbehereDataModel.msl;provider=System.Data.SqlClient"
                    )
                {
                    ProviderConnectionString = value
                }.ConnectionString;
            }
        }
    
        /// <summary>
        /// One entry per role and device. accesstype holds the int form of the area, device or
        /// no-area access type, depending on which source produced the entry. schedulename is
        /// filled only for the schedule-based types, and masterrolename only for area rules.
        /// </summary>
        public class authentdeviceaccessinfo
        {
            public role r { get; set; }
            public string schedulename { get; set; }
            public int accesstype { get; set; }
            public string masterrolename { get; set; }
        }

        /// <summary>
        /// Row shape for the dbo.t_classtransformdef table parameter. The generic
        /// CreateTableParameter builds its columns from these properties in the order GetProperties
        /// returns them, so that order must match the SQL type.
        /// </summary>
        public class transformclassdef
        {
            public int persongroupid { get; set; }
            public string newpersongroup { get; set; }
            public int? newteamid { get; set; }
        }
    
        /// <summary>
        /// Groups, per authentication device, every access entry given by the chosen roles. These
        /// come from three sources: area rules on the areas the device belongs to, direct device
        /// rules, and the no-area rule, which applies to every device without an area.
        /// </summary>
        public System.Linq.ILookup<authentdevice, authentdeviceaccessinfo> GetAccessibleDevices(int[] roleids)
        {
            // roleids.Contains is translated to an IN list. An empty array matches no roles and
            // yields an empty lookup.
            var thisroles = roles.Where(r => roleids.Contains(r.roleid));
            // Only area-level roles contribute area rules, and rules whose accesstype is NoAccess
            // are dropped.
            var rolesareas = thisroles.Where(r => r.accesscontroltype == AccessControlLevel.Area).SelectMany(r => r.roleareas).Where(ra => ra.accesstype != AreaAccessType.NoAccess);
    
            // Each remaining role-area rule is crossed with every device linked to its area,
            // giving one row per rule and device.
            var areaq = from ra in rolesareas from ad in ra.area.authentdevicetoareas
                        select new
                        {
                            acint = (int)ra.accesstype,
                            ad = ad,
                            r = ra.role,
                            weekschedule = ra.weekschedule,
                            advancedschedule = ra.advancedschedule,
                            masterrolename = ra.roles.FirstOrDefault().name
                        };
    
            // Device-level roles contribute their device rules directly, again skipping NoAccess,
            // and carry no master role name.
            var deviceq = from r in thisroles where r.accesscontroltype == AccessControlLevel.Device
                          from rd in r.roledevices where rd.accesstype != DeviceAccessType.NoAccess
                          select
                              new
                              {
                                  acint = (int)rd.accesstype,
                                  ad = rd.authentdevice,
                                  r = r,
                                  weekschedule = rd.weekschedule,
                                  advancedschedule = rd.advancedschedule,
                                  masterrolename = (string)null
                              };
    
            // Devices with no area. Only these are matched against the no-area rules.
            var noareadevices = authentdevices.Where(ad => ad.toarea == null);
            // The no-area rule of each area-controlled role is crossed with every device whose
            // toarea is null, so each such device gets one entry per role.
            var naq = from rna in thisroles.Where(r => r.accesscontroltype == AccessControlLevel.Area).Select(r => r.rolenoarea).Where(rna => rna != null && rna.accesstype != NoAreaAccessType.NoAccess)
                      from nad in noareadevices
                      select new
                      {
                          acint = (int)rna.accesstype,
                          ad = nad,
                          r = rna.role,
                          weekschedule = rna.weekschedule,
                          advancedschedule = rna.advancedschedule,
                          masterrolename = (string)null
                      };
    
            // Distinct removes identical rows that appear in more than one source before the
            // lookup is built.
            var finalq = areaq.Concat(deviceq).Concat(naq).Distinct();
    
            // ToLookup runs the combined query once and groups the rows by device entity. For rows
            // of every source, schedulename compares acint with AreaAccessType values: Advanced
            // selects the week schedule name, AdvancedSchedule the advanced schedule name, and any
            // other value gives null. Device and no-area rows are matched by their numeric value
            // against these same constants.
            return finalq.ToLookup(
                        r => r.ad,
                        r => new authentdeviceaccessinfo
                        {
                            r = r.r,
                            schedulename = (r.acint == (int)AreaAccessType.Advanced) ? r.weekschedule.name :
                                ((r.acint == (int)AreaAccessType.AdvancedSchedule) ? r.advancedschedule.name : (string)null),
                            accesstype = r.acint,
                            masterrolename = r.masterrolename
                        }
                        );
        }
    
        /// <summary>
        /// Builds a table-valued parameter with a single int column. The column name and typename
        /// must match the SQL table type.
        /// </summary>
        private System.Data.SqlClient.SqlParameter CreateTableParameter(string paramname, string typename, string columnname, IEnumerable<int> values)
        {
            // Builds one row per value, in input order. An empty sequence gives an empty table,
            // which reaches SQL Server as an empty table-valued parameter.
            var table = new System.Data.DataTable();
            table.Columns.Add(columnname, typeof(int));
            foreach (var x in values) 
            {
                table.Rows.Add(x);
            }
            return new System.Data.SqlClient.SqlParameter(paramname, table) { TypeName = typename, SqlDbType = System.Data.SqlDbType.Structured };
        }
    
        /// <summary>
        /// Sends the work-time-change ids and vacation ids as two table-valued lists, together with
        /// the authorizer, and returns the presauthid output. TestAndAuthorizePresences calls this
        /// after its checks. This method performs no checks of its own.
        /// </summary>
        public int AuthorizePresence(int[] worktimechangeids, int[] vacationids, int? authorizer)
        {
            // Duplicate ids are removed before they are sent as table-valued parameters.
            var wtcsparam = CreateTableParameter("@wtcs", "dbo.wtclist", "worktimechangeid", worktimechangeids.Distinct());
            var vacationsparam = CreateTableParameter("@vacations", "dbo.vacationlist", "vacationid", vacationids.Distinct());
            // A null authorizer is sent as DBNull, because SqlParameter does not map a null value
            // to SQL NULL.
            var authorizedbyparam = new System.Data.SqlClient.SqlParameter("@authorizedby", System.Data.SqlDbType.Int) { SqlValue = (Nullable<int>)authorizer ?? (object)DBNull.Value };
            // Declared as an Int output with no value. SqlClient fills Value once
            // ExecuteSqlCommand returns.
            var presauthidparam = new System.Data.SqlClient.SqlParameter("@presauthid", System.Data.SqlDbType.Int) { Direction = System.Data.ParameterDirection.Output };
            Database.ExecuteSqlCommand("exec authorizepresence @wtcs, @vacations, @authorizedby, @presauthid output",
                wtcsparam, vacationsparam, authorizedbyparam, presauthidparam);
            // The procedure must set @presauthid, because the value is unboxed directly to an int.
            return (int)presauthidparam.Value;
        }
    
        /// <summary>
        /// Returns the id the procedure reports, or null when the procedure leaves the output
        /// unset.
        /// </summary>
        public int? deletelastworktimechange(int personid)
        {
            var param = new System.Data.Entity.Core.Objects.ObjectParameter("worktimechangeid", typeof(int));
            this.deletelastworktimechange(personid, param);
            return IntFromParam(param);
        }
    
        /// <summary>
        /// The columns follow the order of typeof(T).GetProperties(), and this order must match the
        /// column order of the SQL table type. Nullable property types become their underlying
        /// type, and a null value is stored as a null cell.
        /// </summary>
        private System.Data.SqlClient.SqlParameter CreateTableParameter<T>(string paramname, string typename, IEnumerable<T> values)
        {
            // Columns and cells are built from the same pinfs array, so the values in each row
            // line up with the columns.
            var pinfs = typeof(T).GetProperties();
            var table = new System.Data.DataTable();
            foreach (var pinf in pinfs) 
            {
                table.Columns.Add(pinf.Name, Nullable.GetUnderlyingType(pinf.PropertyType) ?? pinf.PropertyType);
            }
            foreach (var val in values) 
            {
                table.Rows.Add(pinfs.Select(p => p.GetValue(val)).ToArray());
            }
            return new System.Data.SqlClient.SqlParameter(paramname, table) { TypeName = typename, SqlDbType = System.Data.SqlDbType.Structured };
        }
    
        /// <summary>
        /// Sends all definitions as one table parameter to transformclasses. This context neither
        /// tracks nor saves anything for this call.
        /// </summary>
        public void TransformClasses(IEnumerable<transformclassdef> defs)
        {
            var wtcsparam = CreateTableParameter("@d", "dbo.t_classtransformdef", defs);
            this.Database.ExecuteSqlCommand("exec transformclasses @d", wtcsparam);
        }
    
        public void RemoveVacation(vacation v, int? loggedPersonId)
        {
            // The deleter is recorded before the removal, so the next SaveChanges passes the
            // NeedLoggedPerson check.
            SetLoggedPerson(loggedPersonId);
            vacations.Remove(v);
        }

        /// <summary>
        /// Calling this with null still counts as giving a deleter. A later save then passes NULL
        /// to setupcontext_person.
        /// </summary>
        public void SetLoggedPerson(int? personid)
        {
            LoggedPersonId = personid;
            LoggedPersonValid = true;
        }

        /// <summary>
        /// Returns true when the tracker holds any deleted vacation. In that case SetLoggedPerson
        /// must have been called on this context; otherwise this throws. LoggedPersonValid is never
        /// cleared, so a single call covers every later save on this context.
        /// </summary>
        private bool NeedLoggedPerson()
        {
            if (ChangeTracker.Entries<vacation>().Any(e => e.State == EntityState.Deleted))
            {
                if (!LoggedPersonValid)
                    throw new InvalidOperationException("Attempt to delete vacations without setting deleter!");
                return true;
            }
            return false;
        }
    
        public IQueryable<person> GetVisiblePersons(int? personid)
        {
            // A null person returns every person. Otherwise only persons for whom this id is a
            // master person are returned.
            if (personid != null)
            {
                return persons.Where(
                    p => p.masterpersons.Any(smp => smp.masterpersonid == personid)
                );
            }
            else
            {
                return persons;
            }
        }
    
        /// <summary>
        /// A null person returns every personstate.
        /// </summary>
        public IQueryable<personstate> GetVisiblePeople(int? personid)
        {
            if (personid != null)
            {
                // Follows the visiblepersons rows of the master person to each related person's
                // personstate. The null branch returns every state, unfiltered.
                return visiblepersons.Where(vp => vp.masterpersonid == personid).Select(vp => vp.relatedperson.personstate);
            }
            else
            {
                return personstates;
            }
        }
    
        public IQueryable<personstate> GetAbsentPeople2(int? personid)
        {
            // Returns a query, not a list, and tests ps.activity for null. GetAbsentPeople tests
            // ps.area instead and materializes the result.
            return GetVisiblePeople(personid).Where(ps => ps.activity == null).Include(ps => ps.person).Include(ps => ps.area);
        }
    
        public ICollection<personstate> GetAbsentPeople(int? personid)
        {
            // ToList runs the query immediately, with person and area loaded eagerly by the
            // Include calls.
            return GetVisiblePeople(personid).Where(ps => ps.area == null).Include(ps => ps.person).Include(ps => ps.area).ToList();
        }
    
        public ICollection<personstate> GetPresentPeople(int? personid)
        {
            return GetVisiblePeople(personid).Where(ps => ps.area != null).Include(ps => ps.person).Include(ps => ps.area).ToList();
        }
    
        public IQueryable<relatedperson> GetPersonsWithChangablePassPresence(int masterpersonid)
        {
            // Lists the relations through which masterpersonid may edit the pass presence of the
            // related person. The query stays lazy.
            return relatedpersons.Where(rp => rp.masterpersonid == masterpersonid && rp.relationtype == RelationType.AuthenticationEditing);
        }
    
        private bool CanPersonChangePassPresenceOfOtherPerson(int onepersonid, int otherpersonid)
        {
            // SingleOrDefault throws if two such relations exist for the same pair. One relation
            // gives true, and none gives false.
            return GetPersonsWithChangablePassPresence(onepersonid).SingleOrDefault(rp => rp.relatedpersonid == otherpersonid) != null;
        }
    
        public bool CanPersonChangePassPresenceOfOtherPerson(int? onepersonid, int otherpersonid)
        {
            // A null person means no restriction, so the call always returns true.
            return (onepersonid == null || CanPersonChangePassPresenceOfOtherPerson(onepersonid.Value, otherpersonid));
        }
    
        /// <summary>
        /// Opens and disposes its own context. A null person returns true without touching the
        /// database.
        /// </summary>
        public static bool CanPersonChangePassPresenceOfOtherPerson_Static(int? onepersonid, int otherpersonid)
        {
            if (onepersonid != null) 
            {
                // The temporary context reads GlobalConnectionString as it is at this moment and
                // is disposed before this method returns.
                using (var ctx = new CsbehereDbContext()) 
                {
                    return ctx.CanPersonChangePassPresenceOfOtherPerson(onepersonid.Value, otherpersonid);
                }
            }
            else 
            {
                return true;
            }
        }
    
        public IQueryable<int> GetPersonIdsWithChangableBlockPresence(int masterpersonid)
        {
            return relatedpersons.Where(rp => rp.masterpersonid == masterpersonid && rp.relationtype == RelationType.VacationEditing).Select(rp => rp.relatedpersonid);
        }
    
        public bool CanPersonChangeBlockPresenceOfOtherPerson(int onepersonid, int otherpersonid)
        {
            // Any is translated to an existence check, so duplicate relations do not affect the
            // result, unlike the SingleOrDefault in the pass-presence variant.
            return GetPersonIdsWithChangableBlockPresence(onepersonid).Where(pid => pid == otherpersonid).Any();
        }
    
        public bool CanPersonChangeBlockPresenceOfOtherPerson(int? onepersonid, int otherpersonid)
        {
            // A null person means no restriction, so the call always returns true.
            return (onepersonid == null || CanPersonChangeBlockPresenceOfOtherPerson(onepersonid.Value, otherpersonid));
        }
    
        /// <summary>
        /// Checks everything first, then authorizes. Every requested id must still exist and must
        /// not be authorized already, and the logged person must be allowed to edit each affected
        /// person. A null loggedpersonid skips the permission checks. Returns the number of
        /// distinct existing ids that were authorized.
        /// </summary>
        public int TestAndAuthorizePresences(int[] wtcids, int[] vacationids, int? loggedpersonid)
        {
            // Each array is filled from the rows actually found, or from the input when the input
            // is empty. Both arrays are then passed to AuthorizePresence.
            int[] authwtcids, authvacationids;
            if (wtcids.Any())
            {
                // wtcids.Contains is translated to an IN list, so all requested rows load in a
                // single query.
                var wtcs = worktimechanges.Where(wtc => wtcids.Contains(wtc.worktimechangeid)).ToList();
                // The ids are taken from the loaded rows, so duplicates in the input are counted
                // only once.
                authwtcids = wtcs.Select(wtc => wtc.worktimechangeid).ToArray();
                // For example, input {3,3,7} with only row 3 present gives authwtcids {3} and
                // missing {7}, so the call throws and names 7.
                List<int> missingwtcids = wtcids.Distinct().Except(authwtcids).ToList();
                if (missingwtcids.Any())
                    throw new InvalidOperationException(string.Format("worktimechange to authorize {0} has been in meantime deleted!", missingwtcids.First()));
                // Only the first already-authorized row is reported. Its presauth navigation
                // supplies the time and the authorizer for the message.
                var alreadyauthwtc = wtcs.Where(wtc => wtc.presauthid != null).FirstOrDefault();
                if (alreadyauthwtc != null)
                    throw new InvalidOperationException(string.Format("worktimechange {0} already authorized at {1} by user nr. {2}!",
                        alreadyauthwtc.worktimechangeid, alreadyauthwtc.presauth.authorizedat, alreadyauthwtc.presauth.authorizedby));
                if (loggedpersonid != null)
                {
                    // The permission check runs once per distinct person. Any person missing from
                    // the logged person's editing relations fails the whole call.
                    var persons = wtcs.Select(wtc => wtc.personid.NotNullFK()).Distinct().ToList();
                    List<int> changablepersons = GetPersonsWithChangablePassPresence(loggedpersonid.Value)
                        .Select(p => p.relatedpersonid)
                        .Where(p => persons.Contains(p)).ToList();
                    // Except is a set difference, so a person listed several times is reported
                    // once. The first such id appears in the error.
                    var noneditable = persons.Except(changablepersons);
                    if (noneditable.Any())
                        throw new InvalidOperationException(string.Format("attempt to authorize pass presence of person {0}, which you are not allowed to!", noneditable.First()));
                }
            }
            else
            {
                // An empty input is passed through unchanged, so an empty list reaches the
                // procedure.
                authwtcids = wtcids;
            }
            if (vacationids.Any())
            {
                // Vacations go through the same load, missing-id and already-authorized checks as
                // work time changes.
                var vs = vacations.Where(v => vacationids.Contains(v.vacationid)).ToList();
                authvacationids = vs.Select(v => v.vacationid).ToArray();
                List<int> missingvacationids = vacationids.Distinct().Except(authvacationids).ToList();
                if (missingvacationids.Any())
                    throw new InvalidOperationException(string.Format("vacation to authorize {0} has been in meantime deleted!", missingvacationids.First()));
                var alreadyauthv = vs.Where(v => v.presauthid != null).FirstOrDefault();
                if (alreadyauthv != null)
                    throw new InvalidOperationException(string.Format("vacation {0} already authorized at {1} by user nr. {2}!",
                        alreadyauthv.vacationid, alreadyauthv.presauth.authorizedat, alreadyauthv.presauth.authorizedby));
                if (loggedpersonid != null)
                {
                    // The persons whose vacations the logged person may not edit are found with
                    // the negated edit expression, in the database.
                    var pers = vacations.Where(v => vacationids.Contains(v.vacationid)).Select(v => v.personduty.person)
                        .Where(person.VacationCanBeEditedBy_Expression(loggedpersonid.Value).Negate())
                        .FirstOrDefault();
                    // pers is a person entity, and string.Format writes it into the message
                    // through its ToString.
                    if (pers != null)
                        throw new InvalidOperationException(string.Format("attempt to authorize block presence of person {0}, which you are not allowed to!", pers));
                }
            }
            else
            {
                authvacationids = vacationids;
            }
            // Runs the procedure directly. The checks above ran as separate queries, and nothing
            // here goes through the change tracker.
            AuthorizePresence(authwtcids, authvacationids, loggedpersonid);
            // For example, wtcids {3,3} with no vacations gives authwtcids {3} and a result of 1.
            return authwtcids.Length + authvacationids.Length;
        }
    
        /// <summary>
        /// Every other person must be in the editing relations. The single exception allowed is the
        /// person themselves, and only when caneditownpresence is set. For example, with others {5,
        /// 9} and relations {9}, the call returns true only if personid is 5 and that person may
        /// edit their own presence.
        /// </summary>
        public bool CanPersonChangePassPresenceOfOtherPersons(int personid, IEnumerable<int> otherpersonids)
        {
            // Except also removes duplicates, so an input of {5,5} with no relations gives one
            // unmatched id.
            var nochangable = otherpersonids.Except(GetPersonsWithChangablePassPresence(personid).Select(p => p.relatedpersonid)).ToList();
            switch (nochangable.Count)
            {
                case 0:
                    return true;
                case 1:
                    // Find searches tracked entities first, then the database. If the person is
                    // not found, it throws ApplicationException.
                    return (persons.Find(personid) ?? throw new System.ApplicationException("person not found?!")).caneditownpresence && (nochangable.Single() == personid);
                default:
                    return false;
            }
        }
    
        public static bool CanPersonChangePassPresenceOfOtherPersons_Static(int? personid, IEnumerable<int> otherpersonids)
        {
            if (personid != null) 
            {
                using (var ctx = new CsbehereDbContext()) 
                {
                    return ctx.CanPersonChangePassPresenceOfOtherPersons(personid.Value, otherpersonids);
                }
            }
            else 
            {
                return true;
            }
        }

        /// <summary>
        /// Joins overlappingvacations to personduties to filter by person. The result is a lazy
        /// query typed as IEnumerable, so further LINQ on it runs in memory after the SQL executes.
        /// </summary>
        public IEnumerable<overlappingvacation> OverlappingVacationsOfPerson(int personid)
        {
            return from ov in overlappingvacations
                   join pd in personduties on ov.persondutyid equals pd.persondutyid
                   where pd.personid == personid
                   select ov;
        }
    
        /// <summary>
        /// Calls the base save directly. This path has no DataAnnotations pass, no change snapshot,
        /// no notifications and no setupcontext_person around vacation deletions.
        /// </summary>
        public int SaveChangesWithoutNotifications()
        {
            return base.SaveChanges();
        }
    
        /// <summary>
        /// Wraps this context in a TransactionForNotifications. While _currentTransaction is set,
        /// SaveChanges hands changes to it instead of notifying listeners.
        /// </summary>
        public Lantavex.Entity.TransactionForNotifications BeginTransaction()
        {
            return new Lantavex.Entity.TransactionForNotifications(this);
        }
    
        /// <summary>
        /// Runs in a fixed order: validate every added or modified entity, snapshot the changes,
        /// save, capture the new values, then notify listeners or hand the changes to the running
        /// transaction.
        /// </summary>
        public override int SaveChanges()
        {
            // This query is lazy. It is enumerated only in the loop below, while the entries still
            // have their pre-save states.
            var touched = ChangeTracker.Entries()
                .Where(e => e.State == System.Data.Entity.EntityState.Added || e.State == System.Data.Entity.EntityState.Modified)
                .Select(e => e.Entity);
            // Validator.ValidateObject throws at the first failing rule of an object, so the
            // dictionary holds one failure for each invalid entity.
            var errs = new Dictionary<object, System.ComponentModel.DataAnnotations.ValidationException>();
            foreach (var e in touched)
            {
                var ctx = new System.ComponentModel.DataAnnotations.ValidationContext(e);
                try
                {
                    System.ComponentModel.DataAnnotations.Validator.ValidateObject(e, ctx, validateAllProperties: true);
                }
                catch (System.ComponentModel.DataAnnotations.ValidationException verr)
                {
                    // Each entity appears once in the tracker, so the same key is never added
                    // twice.
                    errs.Add(e, verr);
                }
            }
            // All validation failures are gathered first, keyed by entity, so that one exception
            // reports every invalid object, not just the first.
            if (errs.Any())
                throw new Lantavex.Entity.ContextValidationException(errs);
            // The snapshot must be taken before base.SaveChanges. After the save, entries become
            // Unchanged and their original values are reset, so State and OldObject could no
            // longer be read.
            var kk = new Dictionary<Type, Dictionary<System.Data.Entity.Infrastructure.DbEntityEntry, Lantavex.Entity.DbChangeValue>>();
            foreach (var e in ChangeTracker.Entries().Where(e => e.State == EntityState.Added ||
                e.State == EntityState.Modified || e.State == EntityState.Deleted))
            {
                // GetObjectType unwraps EF proxy types, so changes are grouped under the entity
                // class rather than the generated proxy subclass.
                var typ = ObjectContext.GetObjectType(e.Entity.GetType());
                kk.GetOrCreate(typ)[e] = new Lantavex.Entity.DbChangeValue()
                {
                    State = e.State,
                    OldObject = (e.State == EntityState.Added ? null : e.OriginalValues.ToObject())
                };
            }
            int res;
            // Deleting a vacation requires the deleting person to be set (NeedLoggedPerson throws
            // otherwise). The person context is set and reset on the same transaction as the save.
            if (NeedLoggedPerson())
            {
                using (var xactIfNoneExisting = Database.CurrentTransaction == null ? Database.BeginTransaction() : null)
                {
                    // Runs on the same connection as the save, so it joins the transaction opened
                    // or reused above.
                    setupcontext_person(LoggedPersonId);
                    res = base.SaveChanges();
                    setupcontext_unknown();
                    // Commit happens only when this method opened the transaction; a transaction
                    // opened by a caller stays open. If the save throws, disposing the transaction
                    // created here rolls it back.
                    xactIfNoneExisting?.Commit();
                }
            }
            else
            {
                // With EF's default settings, base.SaveChanges also runs EF's own validation,
                // which goes through the ValidateEntity override above.
                res = base.SaveChanges();
            }
            // NewObject is read after the save so it holds store-generated values such as identity
            // keys. Deleted entries have no current values and keep NewObject null.
            foreach (var kkd in kk.Values)
            {
                foreach (var kkx in kkd)
                {
                    if (kkx.Value.State != EntityState.Deleted)
                        kkx.Value.NewObject = kkx.Key.CurrentValues.ToObject();
                }
            }

            // Inside a notification transaction, changes are only recorded here and are reported
            // later. Otherwise listeners are notified right away, without waiting for the result.
            if (_currentTransaction != null)
            {
                foreach (var kkd in kk)
                    foreach (var kkx in kkd.Value)
                        _currentTransaction.TrackObject(kkd.Key, kkx.Key.Entity, kkx.Value);
            }
            else
            {
                Lantavex.Entity.EntityNotifications.NotifyAsync(kk.ToDictionary(c => c.Key, c => c.Value.Values.AsEnumerable()));
            }
            return res;
        }
    
        /// <summary>
        /// Saves without accepting changes: the entries stay Added, Modified or Deleted. This lets
        /// the caller inspect them afterwards and, if a check fails, skip committing. Valid only
        /// while a notification transaction is active.
        /// </summary>
        private void SaveChangesWithoutAcceptChangesAndValidation()
        {
            // The caller must commit and accept the changes itself.
            // SaveChangesWithoutValidationAndWithVacationOverlapCheck is the path that does both.
            if (_currentTransaction == null)
                throw new InvalidOperationException("SaveChangesWithoutAcceptChanged meant to be used in transaction!");
            // ObjectContext.SaveChanges bypasses the DataAnnotations pass and DbContext
            // validation, ValidateEntity included. DetectChangesBeforeSave without
            // AcceptAllChangesAfterSave leaves every entry in its pending state.
            if (NeedLoggedPerson())
            {
                // No transaction is opened here. The caller's notification transaction covers both
                // the person context and the save.
                setupcontext_person(LoggedPersonId);
                ((IObjectContextAdapter)this).ObjectContext.SaveChanges(SaveOptions.DetectChangesBeforeSave);
                setupcontext_unknown();
            }
            else
            {
                ((IObjectContextAdapter)this).ObjectContext.SaveChanges(SaveOptions.DetectChangesBeforeSave);
            }
            // Each change is tracked right after the save. OldObject and NewObject are taken from
            // the still-unaccepted entries.
            foreach (var e in ChangeTracker.Entries().Where(e => e.State == EntityState.Added ||
                e.State == EntityState.Modified || e.State == EntityState.Deleted))
                _currentTransaction.TrackObject(ObjectContext.GetObjectType(e.Entity.GetType()), e.Entity, new Lantavex.Entity.DbChangeValue()
                {
                    State = e.State,
                    OldObject = (e.State == EntityState.Added ? null : e.OriginalValues.ToObject()),
                    NewObject = (e.State == EntityState.Deleted ? null : e.CurrentValues.ToObject())
                });
        }
    
        /// <summary>
        /// Changes Added and Modified entries to Unchanged and detaches Deleted ones. It is needed
        /// after the non-accepting save, once the transaction has committed.
        /// </summary>
        private void AcceptChanges()
        {
            ((IObjectContextAdapter)this).ObjectContext.AcceptAllChanges();
        }
    
        /// <summary>
        /// Set by BeginDbContextTransaction and cleared by NotifyTransactionStopped or
        /// NotifyNoTransaction. While it is set, SaveChanges records changes instead of notifying,
        /// and the non-accepting save is allowed to run.
        /// </summary>
        private Lantavex.Entity.TransactionForNotifications _currentTransaction = null;
        /// <summary>
        /// Only one notification transaction per context is allowed, and a second one throws until
        /// NotifyTransactionStopped clears it.
        /// </summary>
        public DbContextTransaction BeginDbContextTransaction(Lantavex.Entity.TransactionForNotifications xact)
        {
            if (_currentTransaction != null)
                throw new ApplicationException("Nested transactions not supported.");
            _currentTransaction = xact;
            // Registers xact first, then opens the database transaction on this context's
            // connection.
            return Database.BeginTransaction();
        }
    
        /// <summary>
        /// NotifyTransactionStopped and NotifyNoTransaction only clear the field. Neither commits
        /// nor rolls back anything.
        /// </summary>
        public void NotifyTransactionStopped()
        {
            _currentTransaction = null;
        }
    
        public void NotifyNoTransaction()
        {
            _currentTransaction = null;
        }
    
        /// <summary>
        /// Returns false when any person duty touched by an added or modified vacation shows up in
        /// overlappingvacations. In that case the return happens before Commit and AcceptChanges,
        /// so the pending states stay on the tracked entries.
        /// </summary>
        public bool SaveChangesWithoutValidationAndWithVacationOverlapCheck()
        {
            // xact is a notification transaction. When the method returns false, the using block
            // disposes it without calling Commit.
            using (var xact = BeginTransaction())
            {
                // The changes must already be written inside the transaction, because
                // overlappingvacations is read from the database and only then sees the new rows.
                SaveChangesWithoutAcceptChangesAndValidation();
                // The duty ids are read from entries still in the Added or Modified state. This
                // works only because the save above did not accept changes.
                var modifieddutyids = (from v in ChangeTracker.Entries<vacation>()
                                       where v.State == EntityState.Added || v.State == EntityState.Modified
                                       select v.Entity.persondutyid).Distinct().ToList();
                if (modifieddutyids.Any())
                {
                    // The overlap query runs inside the open transaction and sees the rows just
                    // written.
                    if (overlappingvacations.Any(ov => modifieddutyids.Contains(ov.persondutyid)))
                        return false;
                }
                // Changes are accepted only after the commit. Until then the entries keep their
                // pending states.
                xact.Commit();
                AcceptChanges();
                return true;
            }
        }
    }
}
