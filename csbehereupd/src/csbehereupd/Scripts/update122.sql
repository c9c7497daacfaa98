-- CSBeHere database at version 122: the whole schema on top of the bootstrap (init.sql).
-- Run by DBUpdater.UpdateDB through SMO; batches are split by GO.
SET ANSI_NULLS ON;
SET QUOTED_IDENTIFIER ON;
GO
------------------------------------------------------------------------------------------
-- Tables of the EF model
------------------------------------------------------------------------------------------
-- <generated tables>
CREATE TABLE [dbo].[authentdevices] (
    [authentdeviceid] int IDENTITY(1,1) NOT NULL,
    [devicegroupid] int NOT NULL,
    [name] nvarchar(max) NULL,
    [address] nvarchar(max) NULL,
    [fromareaid] int NULL,
    [toareaid] int NULL,
    [terminalid] int NULL,
    [keystringdata1] nvarchar(max) NULL,
    [keystringdata2] nvarchar(max) NULL,
    [keybinarydata1] varbinary(max) NULL,
    [keybinarydata2] varbinary(max) NULL,
    [devicetechid] smallint NOT NULL,
    [activitymode] smallint NOT NULL,
    [controllerid] int NULL,
    CONSTRAINT [PK_authentdevices] PRIMARY KEY CLUSTERED ([authentdeviceid])
);
GO
CREATE TABLE [dbo].[manualworktimes] (
    [manworktimeid] int IDENTITY(1,1) NOT NULL,
    [personid] int NOT NULL,
    [creationtime] datetime NOT NULL,
    [timefrom] datetime NOT NULL,
    [timeto] datetime NOT NULL,
    [activityid] int NULL,
    [approvedpersonid] int NULL,
    [approvedtime] datetime NULL,
    CONSTRAINT [PK_manualworktimes] PRIMARY KEY CLUSTERED ([manworktimeid])
);
GO
CREATE TABLE [dbo].[rolemoduleaccess] (
    [roleid] int NOT NULL,
    [modulename] nvarchar(128) NOT NULL,
    [accesslevel] smallint NOT NULL,
    [subitemaccesstype] smallint NOT NULL,
    CONSTRAINT [PK_rolemoduleaccess] PRIMARY KEY CLUSTERED ([roleid], [modulename])
);
GO
CREATE TABLE [dbo].[roles] (
    [roleid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [everybody] bit NOT NULL CONSTRAINT [DF_roles_everybody] DEFAULT (0),
    [accesscontroltype] smallint NOT NULL,
    [terminaladministration] bit NOT NULL CONSTRAINT [DF_roles_terminaladministration] DEFAULT (0),
    [swaccess_mobile] bit NOT NULL CONSTRAINT [DF_roles_swaccess_mobile] DEFAULT (0),
    [swaccess_desktop] bit NOT NULL CONSTRAINT [DF_roles_swaccess_desktop] DEFAULT (0),
    [swaccess_www] bit NOT NULL CONSTRAINT [DF_roles_swaccess_www] DEFAULT (0),
    [caneditownpresence] bit NOT NULL CONSTRAINT [DF_roles_caneditownpresence] DEFAULT (0),
    [swdooropening] bit NOT NULL CONSTRAINT [DF_roles_swdooropening] DEFAULT (0),
    [keepvacationmode] smallint NOT NULL,
    [keepvacationsfrom] datetime NULL,
    [keepvacationsto] datetime NULL,
    CONSTRAINT [PK_roles] PRIMARY KEY CLUSTERED ([roleid])
);
GO
CREATE TABLE [dbo].[terminals] (
    [terminalid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [address] nvarchar(max) NULL,
    [administrationpin] nvarchar(max) NULL,
    [openpopupbackgroundcolor] int NOT NULL,
    [openpopupfontcolor] int NOT NULL,
    [shortcut] nvarchar(max) NULL,
    [fontfamily] nvarchar(max) NULL,
    [externalid] nvarchar(max) NULL,
    [backgroundcolor] int NOT NULL,
    CONSTRAINT [PK_terminals] PRIMARY KEY CLUSTERED ([terminalid])
);
GO
CREATE TABLE [dbo].[zones] (
    [zoneid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    CONSTRAINT [PK_zones] PRIMARY KEY CLUSTERED ([zoneid])
);
GO
CREATE TABLE [dbo].[personkeys] (
    [personkeyid] int IDENTITY(1,1) NOT NULL,
    [personid] int NULL,
    [name] nvarchar(max) NULL,
    [keytechid] smallint NOT NULL,
    [persondutyid] int NULL,
    [wiegand26code] varbinary(max) NULL,
    [fullemcode] varbinary(max) NULL,
    [fullmifarecode] varbinary(max) NULL,
    [viscode] varbinary(max) NULL,
    [keytype] smallint NOT NULL,
    CONSTRAINT [PK_personkeys] PRIMARY KEY CLUSTERED ([personkeyid])
);
GO
CREATE TABLE [dbo].[serviceevents] (
    [serviceeventid] int IDENTITY(1,1) NOT NULL,
    [eventtype] smallint NOT NULL,
    [eventtext] nvarchar(max) NULL,
    [dt] datetime NOT NULL,
    CONSTRAINT [PK_serviceevents] PRIMARY KEY CLUSTERED ([serviceeventid])
);
GO
CREATE TABLE [dbo].[roleroles] (
    [masterroleid] int NOT NULL,
    [relationtype] int NOT NULL,
    [relatedroleid] int NOT NULL,
    CONSTRAINT [PK_roleroles] PRIMARY KEY CLUSTERED ([masterroleid], [relationtype], [relatedroleid])
);
GO
CREATE TABLE [dbo].[relatedpersons] (
    [masterpersonid] int NOT NULL,
    [relationtype] int NOT NULL,
    [relatedpersonid] int NOT NULL,
    CONSTRAINT [PK_relatedpersons] PRIMARY KEY CLUSTERED ([masterpersonid], [relationtype], [relatedpersonid])
);
GO
CREATE TABLE [dbo].[advancedschedules] (
    [advancedscheduleid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [startweekdate] datetime NOT NULL,
    CONSTRAINT [PK_advancedschedules] PRIMARY KEY CLUSTERED ([advancedscheduleid])
);
GO
CREATE TABLE [dbo].[advancedscheduleweeks] (
    [advancedscheduleid] int NOT NULL,
    [weekorder] smallint NOT NULL,
    [weekscheduleid] int NOT NULL,
    CONSTRAINT [PK_advancedscheduleweeks] PRIMARY KEY CLUSTERED ([advancedscheduleid], [weekorder])
);
GO
CREATE TABLE [dbo].[shifts] (
    [shiftid] int IDENTITY(1,1) NOT NULL,
    [weekday] smallint NOT NULL,
    [minfromtime] time NOT NULL,
    [maxfromtime] time NOT NULL,
    [mintotime] time NOT NULL,
    [maxtotime] time NOT NULL,
    [hours] decimal(18,4) NOT NULL,
    [weekscheduleid] int NOT NULL,
    [standardfromtime] time NOT NULL,
    CONSTRAINT [PK_shifts] PRIMARY KEY CLUSTERED ([shiftid])
);
GO
CREATE TABLE [dbo].[teams] (
    [teamid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [worktimeroundingid] int NOT NULL,
    [teamshiftmodelid] smallint NOT NULL,
    [weekscheduleid] int NULL,
    [advancedscheduleid] int NULL,
    [requiresgroup] bit NOT NULL CONSTRAINT [DF_teams_requiresgroup] DEFAULT (0),
    [externalid] nvarchar(max) NULL,
    [showindashboard] bit NOT NULL CONSTRAINT [DF_teams_showindashboard] DEFAULT (0),
    CONSTRAINT [PK_teams] PRIMARY KEY CLUSTERED ([teamid])
);
GO
CREATE TABLE [dbo].[personmodulefavourites] (
    [personid] int NOT NULL,
    [modulename] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_personmodulefavourites] PRIMARY KEY CLUSTERED ([personid], [modulename])
);
GO
CREATE TABLE [dbo].[roleareas] (
    [roleid] int NOT NULL,
    [areaid] int NOT NULL,
    [accesstype] smallint NOT NULL,
    [weekscheduleid] int NULL,
    [advancedscheduleid] int NULL,
    [advancedschedulerefdate] datetime NULL,
    CONSTRAINT [PK_roleareas] PRIMARY KEY CLUSTERED ([roleid], [areaid])
);
GO
CREATE TABLE [dbo].[activities] (
    [activityid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [inside] bit NOT NULL CONSTRAINT [DF_activities_inside] DEFAULT (0),
    [outside] bit NOT NULL CONSTRAINT [DF_activities_outside] DEFAULT (0),
    [presencemode] smallint NOT NULL,
    [color] int NOT NULL,
    [passpresence] bit NOT NULL CONSTRAINT [DF_activities_passpresence] DEFAULT (0),
    [blockpresence] bit NOT NULL CONSTRAINT [DF_activities_blockpresence] DEFAULT (0),
    [holidays] bit NOT NULL CONSTRAINT [DF_activities_holidays] DEFAULT (0),
    [closeatendofshift] bit NOT NULL CONSTRAINT [DF_activities_closeatendofshift] DEFAULT (0),
    [svgimage] varbinary(max) NULL,
    [appordering] smallint NULL,
    [actcatid] smallint NULL,
    [closeafterenoughpresence] bit NOT NULL CONSTRAINT [DF_activities_closeafterenoughpresence] DEFAULT (0),
    [countonlyinfixedschedule] bit NOT NULL CONSTRAINT [DF_activities_countonlyinfixedschedule] DEFAULT (0),
    [closeatendofshift_delay_hours] float NOT NULL,
    [closeafterenoughpresence_delay_hours] float NOT NULL,
    CONSTRAINT [PK_activities] PRIMARY KEY CLUSTERED ([activityid])
);
GO
CREATE TABLE [dbo].[areas] (
    [areaid] int IDENTITY(1,1) NOT NULL,
    [zoneid] int NOT NULL,
    [name] nvarchar(max) NULL,
    [color] int NOT NULL,
    CONSTRAINT [PK_areas] PRIMARY KEY CLUSTERED ([areaid])
);
GO
CREATE TABLE [dbo].[worktimeroundings] (
    [worktimeroundingid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [extratime_enter] time NOT NULL,
    [extratime_leave] time NOT NULL,
    [roundingunit_enter] smallint NOT NULL,
    [roundingunit_leave] smallint NOT NULL,
    [minimumdelayforleaverounding] time NOT NULL,
    [minimumdelayforenterrounding] time NOT NULL,
    [createpause_after] time NULL,
    [createpause_length] time NULL,
    [createpause_activityid] int NULL,
    CONSTRAINT [PK_worktimeroundings] PRIMARY KEY CLUSTERED ([worktimeroundingid])
);
GO
CREATE TABLE [dbo].[vacations] (
    [vacationid] int IDENTITY(1,1) NOT NULL,
    [datefrom] datetime NOT NULL,
    [dateto] datetime NOT NULL,
    [timefrom] decimal(18,4) NOT NULL,
    [timeto] decimal(18,4) NOT NULL,
    [persondutyid] int NOT NULL,
    [hours] decimal(18,4) NULL,
    [activityid] int NOT NULL,
    [createdby] int NULL,
    [createdat] datetime NOT NULL,
    [lastchangedby] int NULL,
    [lastchangedatat] datetime NULL,
    [note] nvarchar(max) NULL,
    [externalid] nvarchar(max) NULL,
    [presauthid] int NULL,
    CONSTRAINT [PK_vacations] PRIMARY KEY CLUSTERED ([vacationid])
);
GO
CREATE TABLE [dbo].[weekschedules] (
    [weekscheduleid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [shiftscreatedfrom] datetime NULL,
    [shiftscreatedto] datetime NULL,
    CONSTRAINT [PK_weekschedules] PRIMARY KEY CLUSTERED ([weekscheduleid])
);
GO
CREATE TABLE [dbo].[persons] (
    [personid] int IDENTITY(1,1) NOT NULL,
    [nick] nvarchar(max) NULL,
    [passwordsalt] nvarchar(max) NULL,
    [passwordhash] varbinary(max) NULL,
    [firstname] nvarchar(max) NULL,
    [lastname] nvarchar(max) NULL,
    [teamid] int NOT NULL,
    [worktimeroundingid] int NULL,
    [notifications_fromvisible] bit NOT NULL CONSTRAINT [DF_persons_notifications_fromvisible] DEFAULT (0),
    [notifications_fromunknown] bit NOT NULL CONSTRAINT [DF_persons_notifications_fromunknown] DEFAULT (0),
    [persongroupid] int NULL,
    [personalnr] nvarchar(max) NULL,
    [greeting] nvarchar(max) NULL,
    [mainexternalnr] nvarchar(max) NULL,
    [deactivatedon] datetime NULL,
    [mobileappdooropentime] smallint NOT NULL,
    [notifications_fromselected] bit NOT NULL CONSTRAINT [DF_persons_notifications_fromselected] DEFAULT (0),
    [logintoken] nvarchar(max) NULL,
    [logintokenvalidto] datetime NULL,
    [appdooropenmode] smallint NOT NULL,
    CONSTRAINT [PK_persons] PRIMARY KEY CLUSTERED ([personid])
);
GO
CREATE TABLE [dbo].[persondutyschedules] (
    [persondutyid] int NOT NULL,
    [fromdate] datetime NOT NULL,
    [weekscheduleid] int NULL,
    [advancedscheduleid] int NULL,
    CONSTRAINT [PK_persondutyschedules] PRIMARY KEY CLUSTERED ([persondutyid], [fromdate])
);
GO
CREATE TABLE [dbo].[holidays] (
    [holidayid] int IDENTITY(1,1) NOT NULL,
    [dt] datetime NOT NULL,
    [name] nvarchar(max) NULL,
    [timefrom] decimal(18,4) NOT NULL,
    [timeto] decimal(18,4) NOT NULL,
    [activityid] int NOT NULL,
    [externalid] nvarchar(max) NULL,
    CONSTRAINT [PK_holidays] PRIMARY KEY CLUSTERED ([holidayid])
);
GO
CREATE TABLE [dbo].[personduties] (
    [persondutyid] int IDENTITY(1,1) NOT NULL,
    [personid] int NOT NULL,
    [name] nvarchar(max) NULL,
    [weekhours] decimal(18,4) NOT NULL,
    [dayhours] decimal(18,4) NULL,
    [hourlywage] decimal(18,4) NULL,
    [fromdate] datetime NOT NULL,
    [todate] datetime NULL,
    [reportingtype] smallint NOT NULL,
    [fixedwage] decimal(18,4) NULL,
    [persondutytemplateid] int NULL,
    [mealticketafterhours] decimal(18,4) NULL,
    CONSTRAINT [PK_personduties] PRIMARY KEY CLUSTERED ([persondutyid])
);
GO
CREATE TABLE [dbo].[authentications] (
    [authenticationid] int IDENTITY(1,1) NOT NULL,
    [personkeyid] int NULL,
    [authentdeviceid] int NULL,
    [activityid] int NULL,
    [accepted] bit NOT NULL CONSTRAINT [DF_authentications_accepted] DEFAULT (0),
    [requesttime] datetime NOT NULL,
    [responsetime] datetime NULL,
    [dbwritetime] datetime NOT NULL CONSTRAINT [DF_authentications_dbwritetime] DEFAULT (getdate()),
    [personid] int NULL,
    [persondutyid] int NULL,
    [toareaid] int NULL,
    [createdwtcid] int NULL,
    [deletedwtcid] int NULL,
    [note] nvarchar(max) NULL,
    [chipreadmeandt] real NULL,
    [chipreadstandarddev] real NULL,
    [authenticationexportid] int NULL,
    [terminalbuttonid] int NULL,
    [authtype] smallint NOT NULL,
    [relocationruleid] smallint NULL,
    CONSTRAINT [PK_authentications] PRIMARY KEY CLUSTERED ([authenticationid])
);
GO
CREATE TABLE [dbo].[worktimechanges] (
    [worktimechangeid] int IDENTITY(1,1) NOT NULL,
    [madeby] int NULL,
    [madeat] datetime NOT NULL,
    [personid] int NOT NULL,
    [areaid] int NULL,
    [activityid] int NULL,
    [startdatetime] datetime NULL,
    [enddatetime] datetime NULL,
    [changetype] smallint NOT NULL,
    [note] nvarchar(max) NULL,
    [presauthid] int NULL,
    CONSTRAINT [PK_worktimechanges] PRIMARY KEY CLUSTERED ([worktimechangeid])
);
GO
CREATE TABLE [dbo].[activityxforms] (
    [activityxformid] int IDENTITY(1,1) NOT NULL,
    [worktimeroundingid] int NOT NULL,
    [fromactivityid] int NOT NULL,
    [condition] int NOT NULL,
    [toactivityid] int NOT NULL,
    [weekscheduleid] int NULL,
    CONSTRAINT [PK_activityxforms] PRIMARY KEY CLUSTERED ([activityxformid])
);
GO
CREATE TABLE [dbo].[persongridsorts] (
    [personid] int NOT NULL,
    [gridid] nvarchar(128) NOT NULL,
    [sortorderdef] nvarchar(max) NULL,
    CONSTRAINT [PK_persongridsorts] PRIMARY KEY CLUSTERED ([personid], [gridid])
);
GO
CREATE TABLE [dbo].[persongroups] (
    [persongroupid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    CONSTRAINT [PK_persongroups] PRIMARY KEY CLUSTERED ([persongroupid])
);
GO
CREATE TABLE [dbo].[personmails] (
    [personmailid] int IDENTITY(1,1) NOT NULL,
    [personid] int NOT NULL,
    [mail] nvarchar(max) NULL,
    [rechargingtill] datetime NULL,
    [RechargeTime] time NOT NULL,
    [notifyshiftbegin] bit NOT NULL CONSTRAINT [DF_personmails_notifyshiftbegin] DEFAULT (0),
    [notifyblockpresencetoauthorize] bit NOT NULL CONSTRAINT [DF_personmails_notifyblockpresencetoauthorize] DEFAULT (0),
    CONSTRAINT [PK_personmails] PRIMARY KEY CLUSTERED ([personmailid])
);
GO
CREATE TABLE [dbo].[smtpsettings] (
    [id] int NOT NULL,
    [host] nvarchar(max) NULL,
    [port] int NOT NULL,
    [username] nvarchar(max) NULL,
    [password] varbinary(max) NULL,
    [usessl] bit NOT NULL CONSTRAINT [DF_smtpsettings_usessl] DEFAULT (0),
    [senderemail] nvarchar(max) NULL,
    [sendername] nvarchar(max) NULL,
    CONSTRAINT [PK_smtpsettings] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[personmaillog_shiftbegin] (
    [logid] int IDENTITY(1,1) NOT NULL,
    [personmailid] int NOT NULL,
    [shiftid] int NOT NULL,
    [shiftdate] datetime NOT NULL,
    [sendatetime] datetime NOT NULL,
    [senderror] nvarchar(max) NULL,
    CONSTRAINT [PK_personmaillog_shiftbegin] PRIMARY KEY CLUSTERED ([logid])
);
GO
CREATE TABLE [dbo].[personmaillogs] (
    [personmaillogid] int IDENTITY(1,1) NOT NULL,
    [personmailid] int NOT NULL,
    [authentdeviceid] int NOT NULL,
    [senddatetime] datetime NOT NULL,
    [senderror] nvarchar(max) NULL,
    CONSTRAINT [PK_personmaillogs] PRIMARY KEY CLUSTERED ([personmaillogid])
);
GO
CREATE TABLE [dbo].[innerexceptionlogs] (
    [exceptionlogid] int NOT NULL,
    [innerexceptionlogid] int IDENTITY(1,1) NOT NULL,
    [msg] nvarchar(max) NULL,
    [exceptionlog] nvarchar(max) NULL,
    CONSTRAINT [PK_innerexceptionlogs] PRIMARY KEY CLUSTERED ([exceptionlogid], [innerexceptionlogid])
);
GO
CREATE TABLE [dbo].[rolecontrolaccesses] (
    [roleid] int NOT NULL,
    [modulename] nvarchar(128) NOT NULL,
    [controlname] nvarchar(128) NOT NULL,
    [accesstype] smallint NOT NULL,
    CONSTRAINT [PK_rolecontrolaccesses] PRIMARY KEY CLUSTERED ([roleid], [modulename], [controlname])
);
GO
CREATE TABLE [dbo].[freeblockcats] (
    [freeblockcatid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    CONSTRAINT [PK_freeblockcats] PRIMARY KEY CLUSTERED ([freeblockcatid])
);
GO
CREATE TABLE [dbo].[freedayblocks] (
    [freedayblockid] int IDENTITY(1,1) NOT NULL,
    [freeblockcatid] int NOT NULL,
    [fromdate] datetime NOT NULL,
    [todate] datetime NOT NULL,
    [name] nvarchar(max) NULL,
    [externalid] nvarchar(max) NULL,
    CONSTRAINT [PK_freedayblocks] PRIMARY KEY CLUSTERED ([freedayblockid])
);
GO
CREATE TABLE [dbo].[roledevices] (
    [roleid] int NOT NULL,
    [authentdeviceid] int NOT NULL,
    [accesstype] smallint NOT NULL,
    [weekscheduleid] int NULL,
    [advancedscheduleid] int NULL,
    [advancedschedulerefdate] datetime NULL,
    CONSTRAINT [PK_roledevices] PRIMARY KEY CLUSTERED ([roleid], [authentdeviceid])
);
GO
CREATE TABLE [dbo].[rolenoareas] (
    [roleid] int NOT NULL,
    [accesstype] smallint NOT NULL,
    [weekscheduleid] int NULL,
    [advancedscheduleid] int NULL,
    [advancedschedulerefdate] datetime NULL,
    CONSTRAINT [PK_rolenoareas] PRIMARY KEY CLUSTERED ([roleid])
);
GO
CREATE TABLE [dbo].[authentdevactivities] (
    [authentdeviceid] int NOT NULL,
    [priority] smallint NOT NULL,
    [activityid] int NOT NULL,
    CONSTRAINT [PK_authentdevactivities] PRIMARY KEY CLUSTERED ([authentdeviceid], [priority])
);
GO
CREATE TABLE [dbo].[devgroupactivities] (
    [devicegroupid] int NOT NULL,
    [priority] smallint NOT NULL,
    [activityid] int NOT NULL,
    CONSTRAINT [PK_devgroupactivities] PRIMARY KEY CLUSTERED ([devicegroupid], [priority])
);
GO
CREATE TABLE [dbo].[exceptionlogs] (
    [id] int IDENTITY(1,1) NOT NULL,
    [exdatetime] datetime NOT NULL,
    [msg] nvarchar(max) NULL,
    [exceptionlog] nvarchar(max) NULL,
    [computername] nvarchar(max) NULL,
    [networkdeployed] bit NULL,
    [assemblyversion] nvarchar(max) NULL,
    [fileversion] nvarchar(max) NULL,
    [productversion] nvarchar(max) NULL,
    CONSTRAINT [PK_exceptionlogs] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[persongridoptions] (
    [personid] int NOT NULL,
    [gridid] nvarchar(max) NULL,
    [persongridoptionid] int IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_persongridoptions] PRIMARY KEY CLUSTERED ([persongridoptionid])
);
GO
CREATE TABLE [dbo].[controllers] (
    [controllerid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [serialnr] varbinary(max) NULL,
    [reportnotresponding] bit NOT NULL CONSTRAINT [DF_controllers_reportnotresponding] DEFAULT (0),
    [externalid] nvarchar(max) NULL,
    [signalsdirty] bit NOT NULL CONSTRAINT [DF_controllers_signalsdirty] DEFAULT (0),
    [reportmissingsdemail] nvarchar(max) NULL,
    [notifyifoffline] bit NOT NULL CONSTRAINT [DF_controllers_notifyifoffline] DEFAULT (0),
    [dooropenweekscheduleid] int NULL,
    CONSTRAINT [PK_controllers] PRIMARY KEY CLUSTERED ([controllerid])
);
GO
CREATE TABLE [dbo].[controllerwakeups] (
    [cwakeupid] int IDENTITY(1,1) NOT NULL,
    [controllerid] int NOT NULL,
    [dt] datetime NOT NULL,
    CONSTRAINT [PK_controllerwakeups] PRIMARY KEY CLUSTERED ([cwakeupid])
);
GO
CREATE TABLE [dbo].[addins] (
    [name] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_addins] PRIMARY KEY CLUSTERED ([name])
);
GO
CREATE TABLE [dbo].[corruptedchipreadings] (
    [corruptedchipreadingid] int IDENTITY(1,1) NOT NULL,
    [writetime] datetime NOT NULL,
    [meandt] real NOT NULL,
    [standarddev] real NULL,
    [bitcount] int NOT NULL,
    [bytes] varbinary(max) NULL,
    [authentdeviceid] int NOT NULL,
    CONSTRAINT [PK_corruptedchipreadings] PRIMARY KEY CLUSTERED ([corruptedchipreadingid])
);
GO
CREATE TABLE [dbo].[discardedhwmessages] (
    [discardedhwmessageidint] int IDENTITY(1,1) NOT NULL,
    [sourceip] varbinary(max) NULL,
    [receivetime] datetime NOT NULL,
    [data] varbinary(max) NULL,
    [reason] tinyint NOT NULL,
    CONSTRAINT [PK_discardedhwmessages] PRIMARY KEY CLUSTERED ([discardedhwmessageidint])
);
GO
CREATE TABLE [dbo].[rolecontrollers] (
    [roleid] int NOT NULL,
    [controllerid] int NOT NULL,
    [canOpenDoor] bit NOT NULL CONSTRAINT [DF_rolecontrollers_canOpenDoor] DEFAULT (0),
    CONSTRAINT [PK_rolecontrollers] PRIMARY KEY CLUSTERED ([roleid], [controllerid])
);
GO
CREATE TABLE [dbo].[personcontrollerfavourites] (
    [personid] int NOT NULL,
    [controllerid] int NOT NULL,
    [openTime] int NOT NULL,
    CONSTRAINT [PK_personcontrollerfavourites] PRIMARY KEY CLUSTERED ([personid], [controllerid])
);
GO
CREATE TABLE [dbo].[authenticationexports] (
    [authenticationexportid] int IDENTITY(1,1) NOT NULL,
    [personid] int NULL,
    [exportdate] datetime NOT NULL,
    CONSTRAINT [PK_authenticationexports] PRIMARY KEY CLUSTERED ([authenticationexportid])
);
GO
CREATE TABLE [dbo].[persongroupaliases] (
    [alias] nvarchar(128) NOT NULL,
    [persongroupid] int NOT NULL,
    CONSTRAINT [PK_persongroupaliases] PRIMARY KEY CLUSTERED ([alias])
);
GO
CREATE TABLE [dbo].[controllerdoorstates] (
    [controllerdoorstateid] int IDENTITY(1,1) NOT NULL,
    [controllerid] int NOT NULL,
    [hwwritetime] datetime NOT NULL,
    [dbwritetime] datetime NOT NULL CONSTRAINT [DF_controllerdoorstates_dbwritetime] DEFAULT (getdate()),
    [automated] bit NOT NULL CONSTRAINT [DF_controllerdoorstates_automated] DEFAULT (0),
    [doorstate] tinyint NOT NULL,
    CONSTRAINT [PK_controllerdoorstates] PRIMARY KEY CLUSTERED ([controllerdoorstateid])
);
GO
CREATE TABLE [dbo].[devicegroups] (
    [devicegroupid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    CONSTRAINT [PK_devicegroups] PRIMARY KEY CLUSTERED ([devicegroupid])
);
GO
CREATE TABLE [dbo].[controllerlogs] (
    [controllerlogid] int IDENTITY(1,1) NOT NULL,
    [controllerid] int NOT NULL,
    [occuredat] datetime NOT NULL,
    [severity] tinyint NOT NULL,
    [message] nvarchar(max) NULL,
    CONSTRAINT [PK_controllerlogs] PRIMARY KEY CLUSTERED ([controllerlogid])
);
GO
CREATE TABLE [dbo].[personalternatenrs] (
    [alternatenr] nvarchar(128) NOT NULL,
    [personid] int NOT NULL,
    CONSTRAINT [PK_personalternatenrs] PRIMARY KEY CLUSTERED ([alternatenr])
);
GO
CREATE TABLE [dbo].[executioninfoes] (
    [executioninfoid] int IDENTITY(1,1) NOT NULL,
    [scheduledjobid] int NOT NULL,
    [start] datetime NOT NULL,
    [finish] datetime NOT NULL,
    [scheduled] datetime NULL,
    [triggerno] int NULL,
    [success] bit NOT NULL CONSTRAINT [DF_executioninfoes_success] DEFAULT (0),
    [result] nvarchar(max) NULL,
    [exceptionlogid] int NULL,
    CONSTRAINT [PK_executioninfoes] PRIMARY KEY CLUSTERED ([executioninfoid])
);
GO
CREATE TABLE [dbo].[scheduledjobs] (
    [scheduledjobid] int IDENTITY(1,1) NOT NULL,
    [friendlyname] nvarchar(max) NULL,
    [notifyiffailed] bit NOT NULL CONSTRAINT [DF_scheduledjobs_notifyiffailed] DEFAULT (0),
    CONSTRAINT [PK_scheduledjobs] PRIMARY KEY CLUSTERED ([scheduledjobid])
);
GO
CREATE TABLE [dbo].[discardedsdentries] (
    [discardedsdentryid] int IDENTITY(1,1) NOT NULL,
    [controllerid] int NOT NULL,
    [entrytype] int NOT NULL,
    [discardedfrom] datetime NOT NULL,
    [discardedto] datetime NOT NULL,
    [discardedcount] int NOT NULL,
    CONSTRAINT [PK_discardedsdentries] PRIMARY KEY CLUSTERED ([discardedsdentryid])
);
GO
CREATE TABLE [dbo].[persongridwidths] (
    [persongridoptionid] int NOT NULL,
    [columnid] nvarchar(128) NOT NULL,
    [displayindex] int NOT NULL,
    [width] int NOT NULL,
    CONSTRAINT [PK_persongridwidths] PRIMARY KEY CLUSTERED ([persongridoptionid], [columnid])
);
GO
CREATE TABLE [dbo].[computersettings] (
    [computername] nvarchar(128) NOT NULL,
    [chipreadermode] smallint NOT NULL,
    [chipreaderport] nvarchar(max) NULL,
    CONSTRAINT [PK_computersettings] PRIMARY KEY CLUSTERED ([computername])
);
GO
CREATE TABLE [dbo].[personkeyassignmenthistories] (
    [pkahid] int IDENTITY(1,1) NOT NULL,
    [personkeyid] int NOT NULL,
    [personid] int NULL,
    [assignmentdate] datetime NOT NULL,
    CONSTRAINT [PK_personkeyassignmenthistories] PRIMARY KEY CLUSTERED ([pkahid])
);
GO
CREATE TABLE [dbo].[thirdpartyaccesses] (
    [id] int NOT NULL,
    [username] nvarchar(max) NULL,
    [passwordsalt] nvarchar(max) NULL,
    [passwordhash] varbinary(max) NULL,
    CONSTRAINT [PK_thirdpartyaccesses] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[globalbits] (
    [globalbitid] nvarchar(128) NOT NULL,
    [bitvalue] bit NOT NULL CONSTRAINT [DF_globalbits_bitvalue] DEFAULT (0),
    CONSTRAINT [PK_globalbits] PRIMARY KEY CLUSTERED ([globalbitid])
);
GO
CREATE TABLE [dbo].[globalteams] (
    [globalteamid] nvarchar(128) NOT NULL,
    [teamid] int NOT NULL,
    CONSTRAINT [PK_globalteams] PRIMARY KEY CLUSTERED ([globalteamid])
);
GO
CREATE TABLE [dbo].[globalstrings] (
    [globalstringid] nvarchar(128) NOT NULL,
    [stringvalue] nvarchar(max) NULL,
    CONSTRAINT [PK_globalstrings] PRIMARY KEY CLUSTERED ([globalstringid])
);
GO
CREATE TABLE [dbo].[globalints] (
    [globalintid] nvarchar(128) NOT NULL,
    [intvalue] int NOT NULL,
    CONSTRAINT [PK_globalints] PRIMARY KEY CLUSTERED ([globalintid])
);
GO
CREATE TABLE [dbo].[globalpersongroups] (
    [globalpersongroupid] nvarchar(128) NOT NULL,
    [persongroupid] int NOT NULL,
    CONSTRAINT [PK_globalpersongroups] PRIMARY KEY CLUSTERED ([globalpersongroupid])
);
GO
CREATE TABLE [dbo].[teamaliases] (
    [teamalias] nvarchar(128) NOT NULL,
    [teamid] int NOT NULL,
    CONSTRAINT [PK_teamaliases] PRIMARY KEY CLUSTERED ([teamalias])
);
GO
CREATE TABLE [dbo].[personcheckboxes] (
    [personid] int NOT NULL,
    [checkboxname] nvarchar(128) NOT NULL,
    [checked] bit NOT NULL CONSTRAINT [DF_personcheckboxes_checked] DEFAULT (0),
    CONSTRAINT [PK_personcheckboxes] PRIMARY KEY CLUSTERED ([personid], [checkboxname])
);
GO
CREATE TABLE [dbo].[personints] (
    [personid] int NOT NULL,
    [intname] nvarchar(128) NOT NULL,
    [intvalue] int NOT NULL,
    CONSTRAINT [PK_personints] PRIMARY KEY CLUSTERED ([personid], [intname])
);
GO
CREATE TABLE [dbo].[terminal_buttons] (
    [terminalbuttonid] int IDENTITY(1,1) NOT NULL,
    [terminalid] int NOT NULL,
    [place] smallint NOT NULL,
    [ordernr] smallint NOT NULL,
    [caption] nvarchar(max) NULL,
    [highlightbegin] time NULL,
    [highlightend] time NULL,
    [areaid] int NULL,
    [backgroundcolor] int NOT NULL,
    [fontcolor] int NOT NULL,
    [highlightbordercolor] int NOT NULL,
    [buttontype] smallint NOT NULL,
    [url] nvarchar(max) NULL,
    CONSTRAINT [PK_terminal_buttons] PRIMARY KEY CLUSTERED ([terminalbuttonid])
);
GO
CREATE TABLE [dbo].[terminalbuttonactivities] (
    [terminalbuttonid] int NOT NULL,
    [ordernr] smallint NOT NULL,
    [activityid] int NOT NULL,
    CONSTRAINT [PK_terminalbuttonactivities] PRIMARY KEY CLUSTERED ([terminalbuttonid], [ordernr])
);
GO
CREATE TABLE [dbo].[personsettingssets] (
    [pssetnr] int IDENTITY(1,1) NOT NULL,
    [personid] int NOT NULL,
    [pssetname] nvarchar(max) NULL,
    CONSTRAINT [PK_personsettingssets] PRIMARY KEY CLUSTERED ([pssetnr])
);
GO
CREATE TABLE [dbo].[personsettingsareas] (
    [id] int IDENTITY(1,1) NOT NULL,
    [pssetnr] int NOT NULL,
    [areaid] int NULL,
    CONSTRAINT [PK_personsettingsareas] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[personsettingscontrollers] (
    [id] int IDENTITY(1,1) NOT NULL,
    [pssetnr] int NOT NULL,
    [controllerid] int NULL,
    CONSTRAINT [PK_personsettingscontrollers] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[personsettingspersongroups] (
    [id] int IDENTITY(1,1) NOT NULL,
    [pssetnr] int NOT NULL,
    [persongroupid] int NULL,
    CONSTRAINT [PK_personsettingspersongroups] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[personsettingspersons] (
    [id] int IDENTITY(1,1) NOT NULL,
    [pssetnr] int NOT NULL,
    [personid] int NULL,
    CONSTRAINT [PK_personsettingspersons] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[personsettingsteams] (
    [id] int IDENTITY(1,1) NOT NULL,
    [pssetnr] int NOT NULL,
    [teamid] int NULL,
    CONSTRAINT [PK_personsettingsteams] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[personsettingszones] (
    [id] int IDENTITY(1,1) NOT NULL,
    [pssetnr] int NOT NULL,
    [zoneid] int NULL,
    CONSTRAINT [PK_personsettingszones] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[personsettingsterminals] (
    [id] int IDENTITY(1,1) NOT NULL,
    [pssetnr] int NOT NULL,
    [terminalid] int NULL,
    CONSTRAINT [PK_personsettingsterminals] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[personsettingsauthentdevices] (
    [id] int IDENTITY(1,1) NOT NULL,
    [pssetnr] int NOT NULL,
    [authentdeviceid] int NULL,
    CONSTRAINT [PK_personsettingsauthentdevices] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[districts] (
    [districtid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [externalid] nvarchar(max) NULL,
    CONSTRAINT [PK_districts] PRIMARY KEY CLUSTERED ([districtid])
);
GO
CREATE TABLE [dbo].[freedayimportmappings] (
    [freedayimportmappingid] int IDENTITY(1,1) NOT NULL,
    [freedaytype] nvarchar(max) NULL,
    [freeblockcatid] int NOT NULL,
    CONSTRAINT [PK_freedayimportmappings] PRIMARY KEY CLUSTERED ([freedayimportmappingid])
);
GO
CREATE TABLE [dbo].[freedayimportmappings_district] (
    [freedayimportmapping_districtid] int IDENTITY(1,1) NOT NULL,
    [freedaytype] nvarchar(max) NULL,
    [districtid] int NOT NULL,
    [freeblockcatid] int NOT NULL,
    CONSTRAINT [PK_freedayimportmappings_district] PRIMARY KEY CLUSTERED ([freedayimportmapping_districtid])
);
GO
CREATE TABLE [dbo].[externalfreedayblocks] (
    [id] nvarchar(128) NOT NULL,
    [freeblockcatid] int NOT NULL,
    [fromdate] datetime NOT NULL,
    [todate] datetime NOT NULL,
    [name] nvarchar(max) NULL,
    CONSTRAINT [PK_externalfreedayblocks] PRIMARY KEY CLUSTERED ([id], [freeblockcatid])
);
GO
CREATE TABLE [dbo].[externalholidays] (
    [id] nvarchar(128) NOT NULL,
    [dt] datetime NOT NULL,
    [name] nvarchar(max) NULL,
    CONSTRAINT [PK_externalholidays] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[persondutytemplates] (
    [persondutytemplateid] int IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [weekhours] decimal(18,4) NOT NULL,
    [dayhours] decimal(18,4) NULL,
    [hourlywage] decimal(18,4) NULL,
    [fromdate] datetime NULL,
    [todate] datetime NULL,
    [reportingtype] smallint NOT NULL,
    [fixedwage] decimal(18,4) NULL,
    [weekscheduleid] int NULL,
    [advancedscheduleid] int NULL,
    [mealticketafterhours] decimal(18,4) NULL,
    CONSTRAINT [PK_persondutytemplates] PRIMARY KEY CLUSTERED ([persondutytemplateid])
);
GO
CREATE TABLE [dbo].[globalemails] (
    [globalemailid] int IDENTITY(1,1) NOT NULL,
    [email] nvarchar(max) NULL,
    [notifyofflinecontrollers] bit NOT NULL CONSTRAINT [DF_globalemails_notifyofflinecontrollers] DEFAULT (0),
    [notifyservicenotrunning] bit NOT NULL CONSTRAINT [DF_globalemails_notifyservicenotrunning] DEFAULT (0),
    [notifyfailedjobs] bit NOT NULL CONSTRAINT [DF_globalemails_notifyfailedjobs] DEFAULT (0),
    CONSTRAINT [PK_globalemails] PRIMARY KEY CLUSTERED ([globalemailid])
);
GO
CREATE TABLE [dbo].[persondutymonthworksums] (
    [persondutyid] int NOT NULL,
    [month] datetime NOT NULL,
    [note] nvarchar(max) NULL,
    [monthstartminutes] int NOT NULL,
    [monthendminutes] int NULL,
    CONSTRAINT [PK_persondutymonthworksums] PRIMARY KEY CLUSTERED ([persondutyid], [month])
);
GO
CREATE TABLE [dbo].[wiegandbuttons] (
    [wiegandid] int NOT NULL,
    [setactivity] bit NOT NULL CONSTRAINT [DF_wiegandbuttons_setactivity] DEFAULT (0),
    [activityid] int NULL,
    [setarea] bit NOT NULL CONSTRAINT [DF_wiegandbuttons_setarea] DEFAULT (0),
    [areaid] int NULL,
    CONSTRAINT [PK_wiegandbuttons] PRIMARY KEY CLUSTERED ([wiegandid])
);
GO
CREATE TABLE [dbo].[terminalbuttonprevactivities] (
    [terminalbuttonid] int NOT NULL,
    [ordernr] smallint NOT NULL,
    [activityid] int NOT NULL,
    CONSTRAINT [PK_terminalbuttonprevactivities] PRIMARY KEY CLUSTERED ([terminalbuttonid], [ordernr])
);
GO
CREATE TABLE [dbo].[relocationrules] (
    [relocationruleid] smallint IDENTITY(1,1) NOT NULL,
    [name] nvarchar(max) NULL,
    [priority] smallint NOT NULL,
    [sourceareamode] smallint NOT NULL,
    [sourceactivitymode] smallint NOT NULL,
    [teammode] smallint NOT NULL,
    [targetareamode] smallint NOT NULL,
    [targetareaid] int NULL,
    [targetactivitymode] smallint NOT NULL,
    [targetactivityid] int NULL,
    CONSTRAINT [PK_relocationrules] PRIMARY KEY CLUSTERED ([relocationruleid])
);
GO
CREATE TABLE [dbo].[roleterminalbuttons] (
    [roleid] int NOT NULL,
    [terminalbuttonid] int NOT NULL,
    [accesstype] smallint NOT NULL,
    [weekscheduleid] int NULL,
    [advancedscheduleid] int NULL,
    [advancedschedulerefdate] datetime NULL,
    CONSTRAINT [PK_roleterminalbuttons] PRIMARY KEY CLUSTERED ([roleid], [terminalbuttonid])
);
GO
CREATE TABLE [dbo].[activitycategories] (
    [actcatid] smallint NOT NULL,
    [name] nvarchar(max) NULL,
    CONSTRAINT [PK_activitycategories] PRIMARY KEY CLUSTERED ([actcatid])
);
GO
CREATE TABLE [dbo].[personstdactivities] (
    [personid] int NOT NULL,
    [actcatid] smallint NOT NULL,
    [activityid] int NOT NULL,
    CONSTRAINT [PK_personstdactivities] PRIMARY KEY CLUSTERED ([personid], [actcatid])
);
GO
CREATE TABLE [dbo].[dooropenings] (
    [dooropeningid] int IDENTITY(1,1) NOT NULL,
    [personkeyid] int NULL,
    [authentdeviceid] int NULL,
    [controllerid] int NOT NULL,
    [accepted] bit NOT NULL CONSTRAINT [DF_dooropenings_accepted] DEFAULT (0),
    [requesttime] datetime NOT NULL,
    [responsetime] datetime NULL,
    [dbwritetime] datetime NOT NULL CONSTRAINT [DF_dooropenings_dbwritetime] DEFAULT (getdate()),
    [personid] int NULL,
    [chipreadmeandt] real NULL,
    [chipreadstandarddev] real NULL,
    CONSTRAINT [PK_dooropenings] PRIMARY KEY CLUSTERED ([dooropeningid])
);
GO
CREATE TABLE [dbo].[presenceauthorizations] (
    [presauthid] int IDENTITY(1,1) NOT NULL,
    [authorizedat] datetime NOT NULL,
    [authorizedby] int NULL,
    CONSTRAINT [PK_presenceauthorizations] PRIMARY KEY CLUSTERED ([presauthid])
);
GO
CREATE TABLE [dbo].[personswdevices] (
    [personid] int NOT NULL,
    [authentdeviceid] int NOT NULL,
    [toareaid] int NULL,
    CONSTRAINT [PK_personswdevices] PRIMARY KEY CLUSTERED ([personid], [authentdeviceid])
);
GO
CREATE TABLE [dbo].[signals] (
    [signalid] int IDENTITY(1,1) NOT NULL,
    [personkeyid] int NULL,
    [personid] int NULL,
    [authentdeviceid] int NOT NULL,
    [signaltime] datetime NOT NULL,
    [responsetime] datetime NOT NULL,
    [dbwritetime] datetime NOT NULL CONSTRAINT [DF_signals_dbwritetime] DEFAULT (getdate()),
    [chipreadmeandt] real NULL,
    [chipreadstandarddev] real NULL,
    CONSTRAINT [PK_signals] PRIMARY KEY CLUSTERED ([signalid])
);
GO
CREATE TABLE [dbo].[personmaillog_blockpresence] (
    [logid] int IDENTITY(1,1) NOT NULL,
    [personmailid] int NOT NULL,
    [vacationid] int NOT NULL,
    [senddatetime] datetime NOT NULL,
    [senderror] nvarchar(max) NULL,
    CONSTRAINT [PK_personmaillog_blockpresence] PRIMARY KEY CLUSTERED ([logid])
);
GO
CREATE TABLE [dbo].[vacationnotification] (
    [vacationid] int NOT NULL,
    [notificationstate] smallint NOT NULL,
    [mailstart] datetime NULL,
    [mailend] datetime NULL,
    [applicationnotification] datetime NULL,
    CONSTRAINT [PK_vacationnotification] PRIMARY KEY CLUSTERED ([vacationid])
);
GO
CREATE TABLE [dbo].[udpdata_received] (
    [id] bigint IDENTITY(1,1) NOT NULL,
    [dt] datetime NOT NULL,
    [ip] varbinary(max) NULL,
    [port] int NOT NULL,
    [data] varbinary(max) NULL,
    CONSTRAINT [PK_udpdata_received] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[udpdata_sent] (
    [id] bigint IDENTITY(1,1) NOT NULL,
    [dt] datetime NOT NULL,
    [ip] varbinary(max) NULL,
    [port] int NOT NULL,
    [data] varbinary(max) NULL,
    CONSTRAINT [PK_udpdata_sent] PRIMARY KEY CLUSTERED ([id])
);
GO
CREATE TABLE [dbo].[personactivities] (
    [personid] int NOT NULL,
    [activityid] int NOT NULL,
    CONSTRAINT [PK_personactivities] PRIMARY KEY CLUSTERED ([personid], [activityid])
);
GO
CREATE TABLE [dbo].[relocationruleactivities] (
    [relocationruleid] smallint NOT NULL,
    [activityid] int NOT NULL,
    CONSTRAINT [PK_relocationruleactivities] PRIMARY KEY CLUSTERED ([relocationruleid], [activityid])
);
GO
CREATE TABLE [dbo].[roleactivities] (
    [roleid] int NOT NULL,
    [activityid] int NOT NULL,
    CONSTRAINT [PK_roleactivities] PRIMARY KEY CLUSTERED ([roleid], [activityid])
);
GO
CREATE TABLE [dbo].[teamactivities] (
    [teamid] int NOT NULL,
    [activityid] int NOT NULL,
    CONSTRAINT [PK_teamactivities] PRIMARY KEY CLUSTERED ([teamid], [activityid])
);
GO
CREATE TABLE [dbo].[relocationruleareas] (
    [relocationruleid] smallint NOT NULL,
    [areaid] int NOT NULL,
    CONSTRAINT [PK_relocationruleareas] PRIMARY KEY CLUSTERED ([relocationruleid], [areaid])
);
GO
CREATE TABLE [dbo].[personmailauthentdevices] (
    [personmailid] int NOT NULL,
    [authentdeviceid] int NOT NULL,
    CONSTRAINT [PK_personmailauthentdevices] PRIMARY KEY CLUSTERED ([personmailid], [authentdeviceid])
);
GO
CREATE TABLE [dbo].[weekschedulefreeblockcats] (
    [weekscheduleid] int NOT NULL,
    [freeblockcatid] int NOT NULL,
    CONSTRAINT [PK_weekschedulefreeblockcats] PRIMARY KEY CLUSTERED ([weekscheduleid], [freeblockcatid])
);
GO
CREATE TABLE [dbo].[personroles] (
    [personid] int NOT NULL,
    [roleid] int NOT NULL,
    CONSTRAINT [PK_personroles] PRIMARY KEY CLUSTERED ([personid], [roleid])
);
GO
CREATE TABLE [dbo].[persongrouproles] (
    [persongroupid] int NOT NULL,
    [roleid] int NOT NULL,
    CONSTRAINT [PK_persongrouproles] PRIMARY KEY CLUSTERED ([persongroupid], [roleid])
);
GO
CREATE TABLE [dbo].[relocationruleteams] (
    [relocationruleid] smallint NOT NULL,
    [teamid] int NOT NULL,
    CONSTRAINT [PK_relocationruleteams] PRIMARY KEY CLUSTERED ([relocationruleid], [teamid])
);
GO
CREATE TABLE [dbo].[rolearearoles] (
    [roleid] int NOT NULL,
    [areaid] int NOT NULL,
    [masterroleid] int NOT NULL,
    CONSTRAINT [PK_rolearearoles] PRIMARY KEY CLUSTERED ([roleid], [areaid], [masterroleid])
);
GO
CREATE TABLE [dbo].[teamroles] (
    [teamid] int NOT NULL,
    [roleid] int NOT NULL,
    CONSTRAINT [PK_teamroles] PRIMARY KEY CLUSTERED ([teamid], [roleid])
);
GO
ALTER TABLE [dbo].[activities] ADD CONSTRAINT [FK_activity_activitycategory] FOREIGN KEY ([actcatid]) REFERENCES [dbo].[activitycategories] ([actcatid]);
ALTER TABLE [dbo].[activityxforms] ADD CONSTRAINT [FK_activityxform_fromactivity] FOREIGN KEY ([fromactivityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[activityxforms] ADD CONSTRAINT [FK_activityxform_toactivity] FOREIGN KEY ([toactivityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[authentdevactivities] ADD CONSTRAINT [FK_authentdevactivity_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[authentications] ADD CONSTRAINT [FK_authentication_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[csbehereglobals] ADD CONSTRAINT [FK_csbehereglobal_activity] FOREIGN KEY ([holidayimportactivityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[devgroupactivities] ADD CONSTRAINT [FK_devgroupactivity_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[holidays] ADD CONSTRAINT [FK_holiday_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[manualworktimes] ADD CONSTRAINT [FK_manualworktime_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[personactivities] ADD CONSTRAINT [FK_personactivities_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personactivities] ADD CONSTRAINT [FK_personactivities_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[personstdactivities] ADD CONSTRAINT [FK_personstdactivity_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[relocationrules] ADD CONSTRAINT [FK_relocationrule_activity] FOREIGN KEY ([targetactivityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[relocationruleactivities] ADD CONSTRAINT [FK_relocationruleactivities_relocationrule] FOREIGN KEY ([relocationruleid]) REFERENCES [dbo].[relocationrules] ([relocationruleid]);
ALTER TABLE [dbo].[relocationruleactivities] ADD CONSTRAINT [FK_relocationruleactivities_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[roleactivities] ADD CONSTRAINT [FK_roleactivities_role] FOREIGN KEY ([roleid]) REFERENCES [dbo].[roles] ([roleid]);
ALTER TABLE [dbo].[roleactivities] ADD CONSTRAINT [FK_roleactivities_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[teamactivities] ADD CONSTRAINT [FK_teamactivities_team] FOREIGN KEY ([teamid]) REFERENCES [dbo].[teams] ([teamid]);
ALTER TABLE [dbo].[teamactivities] ADD CONSTRAINT [FK_teamactivities_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[terminalbuttonactivities] ADD CONSTRAINT [FK_terminalbuttonactivity_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[terminalbuttonprevactivities] ADD CONSTRAINT [FK_terminalbuttonprevactivity_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[vacations] ADD CONSTRAINT [FK_vacation_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[wiegandbuttons] ADD CONSTRAINT [FK_wiegandbutton_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[worktimechanges] ADD CONSTRAINT [FK_worktimechange_activity] FOREIGN KEY ([activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[worktimeroundings] ADD CONSTRAINT [FK_worktimerounding_activity] FOREIGN KEY ([createpause_activityid]) REFERENCES [dbo].[activities] ([activityid]);
ALTER TABLE [dbo].[personstdactivities] ADD CONSTRAINT [FK_personstdactivity_activitycategory] FOREIGN KEY ([actcatid]) REFERENCES [dbo].[activitycategories] ([actcatid]);
ALTER TABLE [dbo].[activityxforms] ADD CONSTRAINT [FK_activityxform_weekschedule] FOREIGN KEY ([weekscheduleid]) REFERENCES [dbo].[weekschedules] ([weekscheduleid]);
ALTER TABLE [dbo].[activityxforms] ADD CONSTRAINT [FK_activityxform_worktimerounding] FOREIGN KEY ([worktimeroundingid]) REFERENCES [dbo].[worktimeroundings] ([worktimeroundingid]);
ALTER TABLE [dbo].[advancedscheduleweeks] ADD CONSTRAINT [FK_advancedscheduleweek_advancedschedule] FOREIGN KEY ([advancedscheduleid]) REFERENCES [dbo].[advancedschedules] ([advancedscheduleid]);
ALTER TABLE [dbo].[persondutyschedules] ADD CONSTRAINT [FK_persondutyschedule_advancedschedule] FOREIGN KEY ([advancedscheduleid]) REFERENCES [dbo].[advancedschedules] ([advancedscheduleid]);
ALTER TABLE [dbo].[persondutytemplates] ADD CONSTRAINT [FK_persondutytemplate_advancedschedule] FOREIGN KEY ([advancedscheduleid]) REFERENCES [dbo].[advancedschedules] ([advancedscheduleid]);
ALTER TABLE [dbo].[roleareas] ADD CONSTRAINT [FK_rolearea_advancedschedule] FOREIGN KEY ([advancedscheduleid]) REFERENCES [dbo].[advancedschedules] ([advancedscheduleid]);
ALTER TABLE [dbo].[roledevices] ADD CONSTRAINT [FK_roledevice_advancedschedule] FOREIGN KEY ([advancedscheduleid]) REFERENCES [dbo].[advancedschedules] ([advancedscheduleid]);
ALTER TABLE [dbo].[rolenoareas] ADD CONSTRAINT [FK_rolenoarea_advancedschedule] FOREIGN KEY ([advancedscheduleid]) REFERENCES [dbo].[advancedschedules] ([advancedscheduleid]);
ALTER TABLE [dbo].[roleterminalbuttons] ADD CONSTRAINT [FK_roleterminalbutton_advancedschedule] FOREIGN KEY ([advancedscheduleid]) REFERENCES [dbo].[advancedschedules] ([advancedscheduleid]);
ALTER TABLE [dbo].[teams] ADD CONSTRAINT [FK_team_advancedschedule] FOREIGN KEY ([advancedscheduleid]) REFERENCES [dbo].[advancedschedules] ([advancedscheduleid]);
ALTER TABLE [dbo].[advancedscheduleweeks] ADD CONSTRAINT [FK_advancedscheduleweek_weekschedule] FOREIGN KEY ([weekscheduleid]) REFERENCES [dbo].[weekschedules] ([weekscheduleid]);
ALTER TABLE [dbo].[authentdevices] ADD CONSTRAINT [FK_authentdevice_fromarea] FOREIGN KEY ([fromareaid]) REFERENCES [dbo].[areas] ([areaid]);
ALTER TABLE [dbo].[authentdevices] ADD CONSTRAINT [FK_authentdevice_toarea] FOREIGN KEY ([toareaid]) REFERENCES [dbo].[areas] ([areaid]);
ALTER TABLE [dbo].[authentications] ADD CONSTRAINT [FK_authentication_area] FOREIGN KEY ([toareaid]) REFERENCES [dbo].[areas] ([areaid]);
ALTER TABLE [dbo].[personsettingsareas] ADD CONSTRAINT [FK_personsettingsarea_area] FOREIGN KEY ([areaid]) REFERENCES [dbo].[areas] ([areaid]);
ALTER TABLE [dbo].[relocationrules] ADD CONSTRAINT [FK_relocationrule_area] FOREIGN KEY ([targetareaid]) REFERENCES [dbo].[areas] ([areaid]);
ALTER TABLE [dbo].[relocationruleareas] ADD CONSTRAINT [FK_relocationruleareas_relocationrule] FOREIGN KEY ([relocationruleid]) REFERENCES [dbo].[relocationrules] ([relocationruleid]);
ALTER TABLE [dbo].[relocationruleareas] ADD CONSTRAINT [FK_relocationruleareas_area] FOREIGN KEY ([areaid]) REFERENCES [dbo].[areas] ([areaid]);
ALTER TABLE [dbo].[roleareas] ADD CONSTRAINT [FK_rolearea_area] FOREIGN KEY ([areaid]) REFERENCES [dbo].[areas] ([areaid]);
ALTER TABLE [dbo].[terminal_buttons] ADD CONSTRAINT [FK_terminal_buttons_area] FOREIGN KEY ([areaid]) REFERENCES [dbo].[areas] ([areaid]);
ALTER TABLE [dbo].[wiegandbuttons] ADD CONSTRAINT [FK_wiegandbutton_area] FOREIGN KEY ([areaid]) REFERENCES [dbo].[areas] ([areaid]);
ALTER TABLE [dbo].[worktimechanges] ADD CONSTRAINT [FK_worktimechange_area] FOREIGN KEY ([areaid]) REFERENCES [dbo].[areas] ([areaid]);
ALTER TABLE [dbo].[areas] ADD CONSTRAINT [FK_area_zone] FOREIGN KEY ([zoneid]) REFERENCES [dbo].[zones] ([zoneid]);
ALTER TABLE [dbo].[authentdevactivities] ADD CONSTRAINT [FK_authentdevactivity_authentdevice] FOREIGN KEY ([authentdeviceid]) REFERENCES [dbo].[authentdevices] ([authentdeviceid]);
ALTER TABLE [dbo].[authentications] ADD CONSTRAINT [FK_authentication_authentdevice] FOREIGN KEY ([authentdeviceid]) REFERENCES [dbo].[authentdevices] ([authentdeviceid]);
ALTER TABLE [dbo].[authentdevices] ADD CONSTRAINT [FK_authentdevice_controller] FOREIGN KEY ([controllerid]) REFERENCES [dbo].[controllers] ([controllerid]);
ALTER TABLE [dbo].[corruptedchipreadings] ADD CONSTRAINT [FK_corruptedchipreading_authentdevice] FOREIGN KEY ([authentdeviceid]) REFERENCES [dbo].[authentdevices] ([authentdeviceid]);
ALTER TABLE [dbo].[authentdevices] ADD CONSTRAINT [FK_authentdevice_devicegroup] FOREIGN KEY ([devicegroupid]) REFERENCES [dbo].[devicegroups] ([devicegroupid]);
ALTER TABLE [dbo].[dooropenings] ADD CONSTRAINT [FK_dooropening_authentdevice] FOREIGN KEY ([authentdeviceid]) REFERENCES [dbo].[authentdevices] ([authentdeviceid]);
ALTER TABLE [dbo].[personmailauthentdevices] ADD CONSTRAINT [FK_personmailauthentdevices_personmail] FOREIGN KEY ([personmailid]) REFERENCES [dbo].[personmails] ([personmailid]);
ALTER TABLE [dbo].[personmailauthentdevices] ADD CONSTRAINT [FK_personmailauthentdevices_authentdevice] FOREIGN KEY ([authentdeviceid]) REFERENCES [dbo].[authentdevices] ([authentdeviceid]);
ALTER TABLE [dbo].[personsettingsauthentdevices] ADD CONSTRAINT [FK_personsettingsauthentdevice_authentdevice] FOREIGN KEY ([authentdeviceid]) REFERENCES [dbo].[authentdevices] ([authentdeviceid]);
ALTER TABLE [dbo].[personswdevices] ADD CONSTRAINT [FK_personswdevice_authentdevice] FOREIGN KEY ([authentdeviceid]) REFERENCES [dbo].[authentdevices] ([authentdeviceid]);
ALTER TABLE [dbo].[roledevices] ADD CONSTRAINT [FK_roledevice_authentdevice] FOREIGN KEY ([authentdeviceid]) REFERENCES [dbo].[authentdevices] ([authentdeviceid]);
ALTER TABLE [dbo].[signals] ADD CONSTRAINT [FK_signal_authentdevice] FOREIGN KEY ([authentdeviceid]) REFERENCES [dbo].[authentdevices] ([authentdeviceid]);
ALTER TABLE [dbo].[authentdevices] ADD CONSTRAINT [FK_authentdevice_terminal] FOREIGN KEY ([terminalid]) REFERENCES [dbo].[terminals] ([terminalid]);
ALTER TABLE [dbo].[authentications] ADD CONSTRAINT [FK_authentication_authenticationexport] FOREIGN KEY ([authenticationexportid]) REFERENCES [dbo].[authenticationexports] ([authenticationexportid]);
ALTER TABLE [dbo].[authentications] ADD CONSTRAINT [FK_authentication_createdwtc] FOREIGN KEY ([createdwtcid]) REFERENCES [dbo].[worktimechanges] ([worktimechangeid]);
ALTER TABLE [dbo].[authentications] ADD CONSTRAINT [FK_authentication_deletedwtc] FOREIGN KEY ([deletedwtcid]) REFERENCES [dbo].[worktimechanges] ([worktimechangeid]);
ALTER TABLE [dbo].[authentications] ADD CONSTRAINT [FK_authentication_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[authentications] ADD CONSTRAINT [FK_authentication_personduty] FOREIGN KEY ([persondutyid]) REFERENCES [dbo].[personduties] ([persondutyid]);
ALTER TABLE [dbo].[authentications] ADD CONSTRAINT [FK_authentication_personkey] FOREIGN KEY ([personkeyid]) REFERENCES [dbo].[personkeys] ([personkeyid]);
ALTER TABLE [dbo].[authentications] ADD CONSTRAINT [FK_authentication_relocationrule] FOREIGN KEY ([relocationruleid]) REFERENCES [dbo].[relocationrules] ([relocationruleid]);
ALTER TABLE [dbo].[authentications] ADD CONSTRAINT [FK_authentication_terminal_buttons] FOREIGN KEY ([terminalbuttonid]) REFERENCES [dbo].[terminal_buttons] ([terminalbuttonid]);
ALTER TABLE [dbo].[authenticationexports] ADD CONSTRAINT [FK_authenticationexport_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[controllerdoorstates] ADD CONSTRAINT [FK_controllerdoorstate_controller] FOREIGN KEY ([controllerid]) REFERENCES [dbo].[controllers] ([controllerid]);
ALTER TABLE [dbo].[controllerlogs] ADD CONSTRAINT [FK_controllerlog_controller] FOREIGN KEY ([controllerid]) REFERENCES [dbo].[controllers] ([controllerid]);
ALTER TABLE [dbo].[controllerwakeups] ADD CONSTRAINT [FK_controllerwakeup_controller] FOREIGN KEY ([controllerid]) REFERENCES [dbo].[controllers] ([controllerid]);
ALTER TABLE [dbo].[discardedsdentries] ADD CONSTRAINT [FK_discardedsdentry_controller] FOREIGN KEY ([controllerid]) REFERENCES [dbo].[controllers] ([controllerid]);
ALTER TABLE [dbo].[dooropenings] ADD CONSTRAINT [FK_dooropening_controller] FOREIGN KEY ([controllerid]) REFERENCES [dbo].[controllers] ([controllerid]);
ALTER TABLE [dbo].[personcontrollerfavourites] ADD CONSTRAINT [FK_personcontrollerfavourite_controller] FOREIGN KEY ([controllerid]) REFERENCES [dbo].[controllers] ([controllerid]);
ALTER TABLE [dbo].[personsettingscontrollers] ADD CONSTRAINT [FK_personsettingscontroller_controller] FOREIGN KEY ([controllerid]) REFERENCES [dbo].[controllers] ([controllerid]);
ALTER TABLE [dbo].[rolecontrollers] ADD CONSTRAINT [FK_rolecontroller_controller] FOREIGN KEY ([controllerid]) REFERENCES [dbo].[controllers] ([controllerid]);
ALTER TABLE [dbo].[controllers] ADD CONSTRAINT [FK_controller_weekschedule] FOREIGN KEY ([dooropenweekscheduleid]) REFERENCES [dbo].[weekschedules] ([weekscheduleid]);
ALTER TABLE [dbo].[devgroupactivities] ADD CONSTRAINT [FK_devgroupactivity_devicegroup] FOREIGN KEY ([devicegroupid]) REFERENCES [dbo].[devicegroups] ([devicegroupid]);
ALTER TABLE [dbo].[freedayimportmappings_district] ADD CONSTRAINT [FK_freedayimportmappings_district_district] FOREIGN KEY ([districtid]) REFERENCES [dbo].[districts] ([districtid]);
ALTER TABLE [dbo].[dooropenings] ADD CONSTRAINT [FK_dooropening_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[dooropenings] ADD CONSTRAINT [FK_dooropening_personkey] FOREIGN KEY ([personkeyid]) REFERENCES [dbo].[personkeys] ([personkeyid]);
ALTER TABLE [dbo].[executioninfoes] ADD CONSTRAINT [FK_executioninfo_exceptionlog] FOREIGN KEY ([exceptionlogid]) REFERENCES [dbo].[exceptionlogs] ([id]);
ALTER TABLE [dbo].[innerexceptionlogs] ADD CONSTRAINT [FK_innerexceptionlog_exceptionlog1] FOREIGN KEY ([exceptionlogid]) REFERENCES [dbo].[exceptionlogs] ([id]);
ALTER TABLE [dbo].[executioninfoes] ADD CONSTRAINT [FK_executioninfo_scheduledjob] FOREIGN KEY ([scheduledjobid]) REFERENCES [dbo].[scheduledjobs] ([scheduledjobid]);
ALTER TABLE [dbo].[externalfreedayblocks] ADD CONSTRAINT [FK_externalfreedayblock_freeblockcat] FOREIGN KEY ([freeblockcatid]) REFERENCES [dbo].[freeblockcats] ([freeblockcatid]);
ALTER TABLE [dbo].[freedayblocks] ADD CONSTRAINT [FK_freedayblock_freeblockcat] FOREIGN KEY ([freeblockcatid]) REFERENCES [dbo].[freeblockcats] ([freeblockcatid]);
ALTER TABLE [dbo].[freedayimportmappings] ADD CONSTRAINT [FK_freedayimportmapping_freeblockcat] FOREIGN KEY ([freeblockcatid]) REFERENCES [dbo].[freeblockcats] ([freeblockcatid]);
ALTER TABLE [dbo].[freedayimportmappings_district] ADD CONSTRAINT [FK_freedayimportmappings_district_freeblockcat] FOREIGN KEY ([freeblockcatid]) REFERENCES [dbo].[freeblockcats] ([freeblockcatid]);
ALTER TABLE [dbo].[weekschedulefreeblockcats] ADD CONSTRAINT [FK_weekschedulefreeblockcats_weekschedule] FOREIGN KEY ([weekscheduleid]) REFERENCES [dbo].[weekschedules] ([weekscheduleid]);
ALTER TABLE [dbo].[weekschedulefreeblockcats] ADD CONSTRAINT [FK_weekschedulefreeblockcats_freeblockcat] FOREIGN KEY ([freeblockcatid]) REFERENCES [dbo].[freeblockcats] ([freeblockcatid]);
ALTER TABLE [dbo].[globalpersongroups] ADD CONSTRAINT [FK_globalpersongroup_persongroup] FOREIGN KEY ([persongroupid]) REFERENCES [dbo].[persongroups] ([persongroupid]);
ALTER TABLE [dbo].[globalteams] ADD CONSTRAINT [FK_globalteam_team] FOREIGN KEY ([teamid]) REFERENCES [dbo].[teams] ([teamid]);
ALTER TABLE [dbo].[manualworktimes] ADD CONSTRAINT [FK_manualworktime_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[manualworktimes] ADD CONSTRAINT [FK_manualworktime_person1] FOREIGN KEY ([approvedpersonid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[vacations] ADD CONSTRAINT [FK_vacation_lastchangedbyperson] FOREIGN KEY ([lastchangedby]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[vacations] ADD CONSTRAINT [FK_vacation_createdbyperson] FOREIGN KEY ([createdby]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[worktimechanges] ADD CONSTRAINT [FK_worktimechange_person1] FOREIGN KEY ([madeby]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[relatedpersons] ADD CONSTRAINT [FK_relatedperson_relatedperson1] FOREIGN KEY ([relatedpersonid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personalternatenrs] ADD CONSTRAINT [FK_personalternatenr_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personcheckboxes] ADD CONSTRAINT [FK_personcheckbox_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personcontrollerfavourites] ADD CONSTRAINT [FK_personcontrollerfavourite_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personduties] ADD CONSTRAINT [FK_personduty_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[persongridoptions] ADD CONSTRAINT [FK_persongridoption_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[persongridsorts] ADD CONSTRAINT [FK_persongridsort_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[persons] ADD CONSTRAINT [FK_person_persongroup] FOREIGN KEY ([persongroupid]) REFERENCES [dbo].[persongroups] ([persongroupid]);
ALTER TABLE [dbo].[personints] ADD CONSTRAINT [FK_personint_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personkeyassignmenthistories] ADD CONSTRAINT [FK_personkeyassignmenthistory_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personkeys] ADD CONSTRAINT [FK_personkey_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personmails] ADD CONSTRAINT [FK_personmail_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personmodulefavourites] ADD CONSTRAINT [FK_personmodulefavourite_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personsettingspersons] ADD CONSTRAINT [FK_personsettingsperson_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personsettingssets] ADD CONSTRAINT [FK_personsettingsset_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personstdactivities] ADD CONSTRAINT [FK_personstdactivity_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[presenceauthorizations] ADD CONSTRAINT [FK_presenceauthorization_person] FOREIGN KEY ([authorizedby]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[relatedpersons] ADD CONSTRAINT [FK_relatedperson_masterperson] FOREIGN KEY ([masterpersonid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personroles] ADD CONSTRAINT [FK_personroles_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[personroles] ADD CONSTRAINT [FK_personroles_role] FOREIGN KEY ([roleid]) REFERENCES [dbo].[roles] ([roleid]);
ALTER TABLE [dbo].[signals] ADD CONSTRAINT [FK_signal_person] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[persons] ADD CONSTRAINT [FK_person_team] FOREIGN KEY ([teamid]) REFERENCES [dbo].[teams] ([teamid]);
ALTER TABLE [dbo].[worktimechanges] ADD CONSTRAINT [FK_worktimechange_person2] FOREIGN KEY ([personid]) REFERENCES [dbo].[persons] ([personid]);
ALTER TABLE [dbo].[persons] ADD CONSTRAINT [FK_person_worktimerounding] FOREIGN KEY ([worktimeroundingid]) REFERENCES [dbo].[worktimeroundings] ([worktimeroundingid]);
ALTER TABLE [dbo].[persondutymonthworksums] ADD CONSTRAINT [FK_persondutymonthworksum_personduty] FOREIGN KEY ([persondutyid]) REFERENCES [dbo].[personduties] ([persondutyid]);
ALTER TABLE [dbo].[persondutyschedules] ADD CONSTRAINT [FK_persondutyschedule_personduty] FOREIGN KEY ([persondutyid]) REFERENCES [dbo].[personduties] ([persondutyid]);
ALTER TABLE [dbo].[personduties] ADD CONSTRAINT [FK_personduty_persondutytemplate] FOREIGN KEY ([persondutytemplateid]) REFERENCES [dbo].[persondutytemplates] ([persondutytemplateid]);
ALTER TABLE [dbo].[vacations] ADD CONSTRAINT [FK_vacation_personduty] FOREIGN KEY ([persondutyid]) REFERENCES [dbo].[personduties] ([persondutyid]);
ALTER TABLE [dbo].[persondutyschedules] ADD CONSTRAINT [FK_persondutyschedule_weekschedule] FOREIGN KEY ([weekscheduleid]) REFERENCES [dbo].[weekschedules] ([weekscheduleid]);
ALTER TABLE [dbo].[persondutytemplates] ADD CONSTRAINT [FK_persondutytemplate_weekschedule] FOREIGN KEY ([weekscheduleid]) REFERENCES [dbo].[weekschedules] ([weekscheduleid]);
ALTER TABLE [dbo].[persongridwidths] ADD CONSTRAINT [FK_persongridwidth_persongridoption] FOREIGN KEY ([persongridoptionid]) REFERENCES [dbo].[persongridoptions] ([persongridoptionid]);
ALTER TABLE [dbo].[persongroupaliases] ADD CONSTRAINT [FK_persongroupalias_persongroup] FOREIGN KEY ([persongroupid]) REFERENCES [dbo].[persongroups] ([persongroupid]);
ALTER TABLE [dbo].[personsettingspersongroups] ADD CONSTRAINT [FK_personsettingspersongroup_persongroup] FOREIGN KEY ([persongroupid]) REFERENCES [dbo].[persongroups] ([persongroupid]);
ALTER TABLE [dbo].[persongrouproles] ADD CONSTRAINT [FK_persongrouproles_persongroup] FOREIGN KEY ([persongroupid]) REFERENCES [dbo].[persongroups] ([persongroupid]);
ALTER TABLE [dbo].[persongrouproles] ADD CONSTRAINT [FK_persongrouproles_role] FOREIGN KEY ([roleid]) REFERENCES [dbo].[roles] ([roleid]);
ALTER TABLE [dbo].[personkeyassignmenthistories] ADD CONSTRAINT [FK_personkeyassignmenthistory_personkey] FOREIGN KEY ([personkeyid]) REFERENCES [dbo].[personkeys] ([personkeyid]);
ALTER TABLE [dbo].[signals] ADD CONSTRAINT [FK_signal_personkey] FOREIGN KEY ([personkeyid]) REFERENCES [dbo].[personkeys] ([personkeyid]);
ALTER TABLE [dbo].[personmaillog_blockpresence] ADD CONSTRAINT [FK_personmaillog_blockpresence_personmail] FOREIGN KEY ([personmailid]) REFERENCES [dbo].[personmails] ([personmailid]);
ALTER TABLE [dbo].[personmaillog_shiftbegin] ADD CONSTRAINT [FK_personmaillog_shiftbegin_personmail] FOREIGN KEY ([personmailid]) REFERENCES [dbo].[personmails] ([personmailid]);
ALTER TABLE [dbo].[personmaillogs] ADD CONSTRAINT [FK_personmaillog_personmail] FOREIGN KEY ([personmailid]) REFERENCES [dbo].[personmails] ([personmailid]);
ALTER TABLE [dbo].[personmaillog_blockpresence] ADD CONSTRAINT [FK_personmaillog_blockpresence_vacation] FOREIGN KEY ([vacationid]) REFERENCES [dbo].[vacations] ([vacationid]) ON DELETE CASCADE;
ALTER TABLE [dbo].[personsettingsareas] ADD CONSTRAINT [FK_personsettingsarea_personsettingsset] FOREIGN KEY ([pssetnr]) REFERENCES [dbo].[personsettingssets] ([pssetnr]);
ALTER TABLE [dbo].[personsettingsauthentdevices] ADD CONSTRAINT [FK_personsettingsauthentdevice_personsettingsset] FOREIGN KEY ([pssetnr]) REFERENCES [dbo].[personsettingssets] ([pssetnr]);
ALTER TABLE [dbo].[personsettingscontrollers] ADD CONSTRAINT [FK_personsettingscontroller_personsettingsset] FOREIGN KEY ([pssetnr]) REFERENCES [dbo].[personsettingssets] ([pssetnr]);
ALTER TABLE [dbo].[personsettingspersons] ADD CONSTRAINT [FK_personsettingsperson_personsettingsset] FOREIGN KEY ([pssetnr]) REFERENCES [dbo].[personsettingssets] ([pssetnr]);
ALTER TABLE [dbo].[personsettingspersongroups] ADD CONSTRAINT [FK_personsettingspersongroup_personsettingsset] FOREIGN KEY ([pssetnr]) REFERENCES [dbo].[personsettingssets] ([pssetnr]);
ALTER TABLE [dbo].[personsettingsteams] ADD CONSTRAINT [FK_personsettingsteam_personsettingsset] FOREIGN KEY ([pssetnr]) REFERENCES [dbo].[personsettingssets] ([pssetnr]);
ALTER TABLE [dbo].[personsettingsterminals] ADD CONSTRAINT [FK_personsettingsterminal_personsettingsset] FOREIGN KEY ([pssetnr]) REFERENCES [dbo].[personsettingssets] ([pssetnr]);
ALTER TABLE [dbo].[personsettingszones] ADD CONSTRAINT [FK_personsettingszone_personsettingsset] FOREIGN KEY ([pssetnr]) REFERENCES [dbo].[personsettingssets] ([pssetnr]);
ALTER TABLE [dbo].[personsettingsteams] ADD CONSTRAINT [FK_personsettingsteam_team] FOREIGN KEY ([teamid]) REFERENCES [dbo].[teams] ([teamid]);
ALTER TABLE [dbo].[personsettingsterminals] ADD CONSTRAINT [FK_personsettingsterminal_terminal] FOREIGN KEY ([terminalid]) REFERENCES [dbo].[terminals] ([terminalid]);
ALTER TABLE [dbo].[personsettingszones] ADD CONSTRAINT [FK_personsettingszone_zone] FOREIGN KEY ([zoneid]) REFERENCES [dbo].[zones] ([zoneid]);
ALTER TABLE [dbo].[vacations] ADD CONSTRAINT [FK_vacation_presauth] FOREIGN KEY ([presauthid]) REFERENCES [dbo].[presenceauthorizations] ([presauthid]);
ALTER TABLE [dbo].[worktimechanges] ADD CONSTRAINT [FK_worktimechange_presauth] FOREIGN KEY ([presauthid]) REFERENCES [dbo].[presenceauthorizations] ([presauthid]);
ALTER TABLE [dbo].[relocationruleteams] ADD CONSTRAINT [FK_relocationruleteams_relocationrule] FOREIGN KEY ([relocationruleid]) REFERENCES [dbo].[relocationrules] ([relocationruleid]);
ALTER TABLE [dbo].[relocationruleteams] ADD CONSTRAINT [FK_relocationruleteams_team] FOREIGN KEY ([teamid]) REFERENCES [dbo].[teams] ([teamid]);
ALTER TABLE [dbo].[roleareas] ADD CONSTRAINT [FK_rolearea_role] FOREIGN KEY ([roleid]) REFERENCES [dbo].[roles] ([roleid]);
ALTER TABLE [dbo].[rolearearoles] ADD CONSTRAINT [FK_rolearearoles_rolearea] FOREIGN KEY ([roleid], [areaid]) REFERENCES [dbo].[roleareas] ([roleid], [areaid]);
ALTER TABLE [dbo].[rolearearoles] ADD CONSTRAINT [FK_rolearearoles_role] FOREIGN KEY ([masterroleid]) REFERENCES [dbo].[roles] ([roleid]);
ALTER TABLE [dbo].[rolecontrollers] ADD CONSTRAINT [FK_rolecontroller_role] FOREIGN KEY ([roleid]) REFERENCES [dbo].[roles] ([roleid]);
ALTER TABLE [dbo].[roledevices] ADD CONSTRAINT [FK_roledevice_role] FOREIGN KEY ([roleid]) REFERENCES [dbo].[roles] ([roleid]);
ALTER TABLE [dbo].[rolemoduleaccess] ADD CONSTRAINT [FK_rolemoduleaccess_role] FOREIGN KEY ([roleid]) REFERENCES [dbo].[roles] ([roleid]);
ALTER TABLE [dbo].[rolenoareas] ADD CONSTRAINT [FK_rolenoarea_role] FOREIGN KEY ([roleid]) REFERENCES [dbo].[roles] ([roleid]);
ALTER TABLE [dbo].[roleroles] ADD CONSTRAINT [FK_rolerole_masterrole] FOREIGN KEY ([masterroleid]) REFERENCES [dbo].[roles] ([roleid]);
ALTER TABLE [dbo].[roleroles] ADD CONSTRAINT [FK_rolerole_relatedrole] FOREIGN KEY ([relatedroleid]) REFERENCES [dbo].[roles] ([roleid]);
ALTER TABLE [dbo].[roleterminalbuttons] ADD CONSTRAINT [FK_roleterminalbutton_role] FOREIGN KEY ([roleid]) REFERENCES [dbo].[roles] ([roleid]);
ALTER TABLE [dbo].[teamroles] ADD CONSTRAINT [FK_teamroles_team] FOREIGN KEY ([teamid]) REFERENCES [dbo].[teams] ([teamid]);
ALTER TABLE [dbo].[teamroles] ADD CONSTRAINT [FK_teamroles_role] FOREIGN KEY ([roleid]) REFERENCES [dbo].[roles] ([roleid]);
ALTER TABLE [dbo].[roleareas] ADD CONSTRAINT [FK_rolearea_weekschedule] FOREIGN KEY ([weekscheduleid]) REFERENCES [dbo].[weekschedules] ([weekscheduleid]);
ALTER TABLE [dbo].[rolecontrolaccesses] ADD CONSTRAINT [FK_rolecontrolaccess_rolemoduleaccess] FOREIGN KEY ([roleid], [modulename]) REFERENCES [dbo].[rolemoduleaccess] ([roleid], [modulename]);
ALTER TABLE [dbo].[roledevices] ADD CONSTRAINT [FK_roledevice_weekschedule] FOREIGN KEY ([weekscheduleid]) REFERENCES [dbo].[weekschedules] ([weekscheduleid]);
ALTER TABLE [dbo].[rolenoareas] ADD CONSTRAINT [FK_rolenoarea_weekschedule] FOREIGN KEY ([weekscheduleid]) REFERENCES [dbo].[weekschedules] ([weekscheduleid]);
ALTER TABLE [dbo].[roleterminalbuttons] ADD CONSTRAINT [FK_roleterminalbutton_terminal_buttons] FOREIGN KEY ([terminalbuttonid]) REFERENCES [dbo].[terminal_buttons] ([terminalbuttonid]);
ALTER TABLE [dbo].[roleterminalbuttons] ADD CONSTRAINT [FK_roleterminalbutton_weekschedule] FOREIGN KEY ([weekscheduleid]) REFERENCES [dbo].[weekschedules] ([weekscheduleid]);
ALTER TABLE [dbo].[shifts] ADD CONSTRAINT [FK_shift_weekschedule] FOREIGN KEY ([weekscheduleid]) REFERENCES [dbo].[weekschedules] ([weekscheduleid]);
ALTER TABLE [dbo].[teamaliases] ADD CONSTRAINT [FK_teamalias_team] FOREIGN KEY ([teamid]) REFERENCES [dbo].[teams] ([teamid]);
ALTER TABLE [dbo].[teams] ADD CONSTRAINT [FK_team_weekschedule] FOREIGN KEY ([weekscheduleid]) REFERENCES [dbo].[weekschedules] ([weekscheduleid]);
ALTER TABLE [dbo].[teams] ADD CONSTRAINT [FK_team_worktimerounding] FOREIGN KEY ([worktimeroundingid]) REFERENCES [dbo].[worktimeroundings] ([worktimeroundingid]);
ALTER TABLE [dbo].[terminal_buttons] ADD CONSTRAINT [FK_terminal_buttons_terminal] FOREIGN KEY ([terminalid]) REFERENCES [dbo].[terminals] ([terminalid]);
ALTER TABLE [dbo].[terminalbuttonactivities] ADD CONSTRAINT [FK_terminalbuttonactivity_terminal_buttons] FOREIGN KEY ([terminalbuttonid]) REFERENCES [dbo].[terminal_buttons] ([terminalbuttonid]);
ALTER TABLE [dbo].[terminalbuttonprevactivities] ADD CONSTRAINT [FK_terminalbuttonprevactivity_terminal_buttons] FOREIGN KEY ([terminalbuttonid]) REFERENCES [dbo].[terminal_buttons] ([terminalbuttonid]);
ALTER TABLE [dbo].[vacationnotification] ADD CONSTRAINT [FK_vacationnotification_vacation] FOREIGN KEY ([vacationid]) REFERENCES [dbo].[vacations] ([vacationid]) ON DELETE CASCADE;
GO
-- </generated tables>
CREATE INDEX [IX_authentications_person_time] ON [dbo].[authentications] ([personid], [requesttime]) INCLUDE ([accepted], [deletedwtcid], [toareaid], [activityid]);
CREATE INDEX [IX_personkeys_wiegand26code] ON [dbo].[personkeys] ([keytechid]) INCLUDE ([wiegand26code], [fullemcode], [viscode], [personid]);
GO
------------------------------------------------------------------------------------------
-- Table types (table-valued parameters of authorizepresence and transformclasses)
------------------------------------------------------------------------------------------
CREATE TYPE [dbo].[wtclist] AS TABLE ([worktimechangeid] int NOT NULL PRIMARY KEY);
GO
CREATE TYPE [dbo].[vacationlist] AS TABLE ([vacationid] int NOT NULL PRIMARY KEY);
GO
CREATE TYPE [dbo].[t_classtransformdef] AS TABLE ([persongroupid] int NOT NULL, [newpersongroup] nvarchar(255) NULL, [newteamid] int NULL);
GO
------------------------------------------------------------------------------------------
-- Helper functions
------------------------------------------------------------------------------------------
-- Every day from the date of @from up to (excluding) @to, at most 10000 days.
CREATE FUNCTION [dbo].[dates] (@from datetime, @to datetime)
RETURNS TABLE
AS RETURN
    SELECT DATEADD(day, n.n, CAST(CAST(@from AS date) AS datetime)) AS [d]
    FROM (SELECT a.n + 10 * b.n + 100 * c.n + 1000 * e.n AS [n]
          FROM (VALUES (0), (1), (2), (3), (4), (5), (6), (7), (8), (9)) a(n)
          CROSS JOIN (VALUES (0), (1), (2), (3), (4), (5), (6), (7), (8), (9)) b(n)
          CROSS JOIN (VALUES (0), (1), (2), (3), (4), (5), (6), (7), (8), (9)) c(n)
          CROSS JOIN (VALUES (0), (1), (2), (3), (4), (5), (6), (7), (8), (9)) e(n)) n
    WHERE DATEADD(day, n.n, CAST(CAST(@from AS date) AS datetime)) < @to;
GO
-- Day of week of a date as stored in shifts.weekday (EnumDay: Mon = 0 ... Sun = 6), independent of DATEFIRST.
CREATE FUNCTION [dbo].[weekdayof] (@d datetime)
RETURNS smallint
AS
BEGIN
    RETURN CAST(DATEDIFF(day, '19000101', @d) % 7 AS smallint);
END
GO
-- Comma separated integers (e.g. '12,15,20') as rows.
CREATE FUNCTION [dbo].[splitints] (@list nvarchar(max))
RETURNS @r TABLE ([value] int NOT NULL)
AS
BEGIN
    DECLARE @pos int = 1, @next int;
    SET @list = ISNULL(@list, N'');
    WHILE @pos <= LEN(@list)
    BEGIN
        SET @next = CHARINDEX(N',', @list, @pos);
        IF @next = 0 SET @next = LEN(@list) + 1;
        IF LEN(LTRIM(RTRIM(SUBSTRING(@list, @pos, @next - @pos)))) > 0
            INSERT INTO @r ([value]) VALUES (CAST(LTRIM(RTRIM(SUBSTRING(@list, @pos, @next - @pos))) AS int));
        SET @pos = @next + 1;
    END
    RETURN;
END
GO
-- The instances of the shifts of one week schedule on the days from @from to @to; shifts whose times
-- run past midnight end on the next day. Days in a free-day block of a category tied to the schedule
-- have no shifts.
CREATE FUNCTION [dbo].[shiftinstancesof] (@weekscheduleid int, @from datetime, @to datetime)
RETURNS TABLE
AS RETURN
    SELECT s.[shiftid], dd.[d] AS [date], s.[weekscheduleid], s.[hours],
           dd.[d] + CAST(s.[minfromtime] AS datetime) AS [mindatetimefrom],
           dd.[d] + CAST(s.[maxfromtime] AS datetime) + CASE WHEN s.[maxfromtime] < s.[minfromtime] THEN 1 ELSE 0 END AS [maxdatetimefrom],
           dd.[d] + CAST(s.[mintotime] AS datetime) + CASE WHEN s.[mintotime] <= s.[minfromtime] THEN 1 ELSE 0 END AS [mindatetimeto],
           dd.[d] + CAST(s.[maxtotime] AS datetime) + CASE WHEN s.[maxtotime] <= s.[minfromtime] THEN 1 ELSE 0 END AS [maxdatetimeto],
           dd.[d] + CAST(s.[standardfromtime] AS datetime) + CASE WHEN s.[standardfromtime] < s.[minfromtime] THEN 1 ELSE 0 END AS [standarddatetimefrom]
    FROM [dbo].[dates](@from, @to) dd
    JOIN [dbo].[shifts] s ON s.[weekscheduleid] = @weekscheduleid AND s.[weekday] = CAST(DATEDIFF(day, '19000101', dd.[d]) % 7 AS smallint)
    WHERE NOT EXISTS (SELECT 1 FROM [dbo].[freedayblocks] fb
                      JOIN [dbo].[weekschedulefreeblockcats] wf ON wf.[freeblockcatid] = fb.[freeblockcatid]
                      WHERE wf.[weekscheduleid] = s.[weekscheduleid] AND dd.[d] >= CAST(fb.[fromdate] AS date) AND dd.[d] <= fb.[todate]);
GO
------------------------------------------------------------------------------------------
-- Shifts (function imports computeshiftinstances, computeadvancedshifts, computepersonshifts)
------------------------------------------------------------------------------------------
CREATE FUNCTION [dbo].[computeshiftinstances] (@from datetime, @to datetime)
RETURNS TABLE
AS RETURN
    SELECT si.[shiftid], si.[date], si.[weekscheduleid], si.[hours], si.[mindatetimefrom], si.[maxdatetimefrom],
           si.[mindatetimeto], si.[maxdatetimeto], si.[standarddatetimefrom]
    FROM [dbo].[weekschedules] ws
    CROSS APPLY [dbo].[shiftinstancesof](ws.[weekscheduleid], @from, @to) si;
GO
-- An advanced schedule repeats its weeks in weekorder; week 0 is the week (from Monday) of @refdate,
-- or of the schedule's startweekdate when @refdate is null.
CREATE FUNCTION [dbo].[computeadvancedshifts] (@from datetime, @to datetime, @refdate datetime)
RETURNS TABLE
AS RETURN
    SELECT w.[advancedscheduleid], si.[shiftid], si.[date], si.[weekscheduleid], si.[hours], si.[mindatetimefrom],
           si.[maxdatetimefrom], si.[mindatetimeto], si.[maxdatetimeto], si.[standarddatetimefrom]
    FROM [dbo].[advancedschedules] a
    CROSS APPLY (SELECT COUNT(*) AS [n] FROM [dbo].[advancedscheduleweeks] c WHERE c.[advancedscheduleid] = a.[advancedscheduleid]) wc
    CROSS APPLY (SELECT DATEADD(day, -(DATEDIFF(day, '19000101', COALESCE(@refdate, a.[startweekdate])) % 7),
                                CAST(CAST(COALESCE(@refdate, a.[startweekdate]) AS date) AS datetime)) AS [monday]) r
    CROSS JOIN [dbo].[dates](@from, @to) dd
    JOIN (SELECT aw.[advancedscheduleid], aw.[weekscheduleid],
                 ROW_NUMBER() OVER (PARTITION BY aw.[advancedscheduleid] ORDER BY aw.[weekorder]) - 1 AS [idx]
          FROM [dbo].[advancedscheduleweeks] aw) w
      ON w.[advancedscheduleid] = a.[advancedscheduleid]
     AND wc.[n] > 0
     AND w.[idx] = ((CAST(FLOOR(DATEDIFF(day, r.[monday], dd.[d]) / 7.0) AS int) % NULLIF(wc.[n], 0)) + wc.[n]) % NULLIF(wc.[n], 0)
    CROSS APPLY [dbo].[shiftinstancesof](w.[weekscheduleid], dd.[d], DATEADD(day, 1, dd.[d])) si;
GO
-- The shifts of every person duty valid on each day: the duty's schedule from persondutyschedules
-- (the row with the latest fromdate not after the day), else the schedule of the person's team
-- (week schedule for the simple model, advanced schedule for the advanced model).
CREATE FUNCTION [dbo].[computepersonshifts] (@from datetime, @to datetime)
RETURNS TABLE
AS RETURN
    SELECT si.[shiftid], si.[date], si.[weekscheduleid], si.[hours], si.[mindatetimefrom], si.[maxdatetimefrom],
           si.[mindatetimeto], si.[maxdatetimeto], pd.[persondutyid], pd.[personid], si.[standarddatetimefrom]
    FROM [dbo].[personduties] pd
    JOIN [dbo].[persons] p ON p.[personid] = pd.[personid]
    JOIN [dbo].[teams] t ON t.[teamid] = p.[teamid]
    CROSS JOIN [dbo].[dates](@from, @to) dd
    OUTER APPLY (SELECT TOP 1 pds.[weekscheduleid], pds.[advancedscheduleid] FROM [dbo].[persondutyschedules] pds
                 WHERE pds.[persondutyid] = pd.[persondutyid] AND pds.[fromdate] <= dd.[d] ORDER BY pds.[fromdate] DESC) ps
    CROSS APPLY (SELECT CASE WHEN ps.[weekscheduleid] IS NOT NULL OR ps.[advancedscheduleid] IS NOT NULL THEN ps.[weekscheduleid]
                             WHEN t.[teamshiftmodelid] = 2 THEN t.[weekscheduleid] END AS [wsid],
                        CASE WHEN ps.[weekscheduleid] IS NOT NULL OR ps.[advancedscheduleid] IS NOT NULL THEN ps.[advancedscheduleid]
                             WHEN t.[teamshiftmodelid] = 3 THEN t.[advancedscheduleid] END AS [asid]) sc
    CROSS APPLY (SELECT x.[shiftid], x.[date], x.[weekscheduleid], x.[hours], x.[mindatetimefrom], x.[maxdatetimefrom],
                        x.[mindatetimeto], x.[maxdatetimeto], x.[standarddatetimefrom]
                 FROM [dbo].[shiftinstancesof](sc.[wsid], dd.[d], DATEADD(day, 1, dd.[d])) x
                 WHERE sc.[wsid] IS NOT NULL
                 UNION ALL
                 SELECT y.[shiftid], y.[date], y.[weekscheduleid], y.[hours], y.[mindatetimefrom], y.[maxdatetimefrom],
                        y.[mindatetimeto], y.[maxdatetimeto], y.[standarddatetimefrom]
                 FROM [dbo].[computeadvancedshifts](dd.[d], DATEADD(day, 1, dd.[d]), NULL) y
                 WHERE sc.[asid] IS NOT NULL AND y.[advancedscheduleid] = sc.[asid]) si
    WHERE pd.[fromdate] <= dd.[d] AND (pd.[todate] IS NULL OR pd.[todate] >= dd.[d]);
GO
-- Hours a person duty is expected to work on a day: its shift hours, or for a duty without shifts
-- its day hours (weekhours / 5) on Monday to Friday; 0 on a public holiday when @holidayszero is set.
CREATE FUNCTION [dbo].[dutyhoursonday] (@persondutyid int, @d datetime, @holidayszero bit)
RETURNS decimal(18, 4)
AS
BEGIN
    DECLARE @h decimal(18, 4);
    IF @holidayszero = 1 AND EXISTS (SELECT 1 FROM [dbo].[holidays] WHERE CAST([dt] AS date) = CAST(@d AS date))
        RETURN 0;
    SELECT @h = SUM(ps.[hours]) FROM [dbo].[computepersonshifts](@d, DATEADD(day, 1, @d)) ps WHERE ps.[persondutyid] = @persondutyid;
    IF @h IS NULL
        SELECT @h = CASE WHEN [dbo].[weekdayof](@d) < 5 THEN COALESCE(pd.[dayhours], pd.[weekhours] / 5) ELSE 0 END
        FROM [dbo].[personduties] pd WHERE pd.[persondutyid] = @persondutyid;
    RETURN ISNULL(@h, 0);
END
GO
-- One row per working day of a vacation of a duty: the part of the day it takes (timefrom / timeto
-- are fractions of a day, 0 to 1, on the first and last day) and the hours that part is worth.
CREATE FUNCTION [dbo].[vacationdays] (@persondutyid int, @datefrom datetime, @dateto datetime, @timefrom decimal(18, 4), @timeto decimal(18, 4))
RETURNS @r TABLE ([d] datetime NOT NULL, [daypart] decimal(18, 4) NOT NULL, [hours] decimal(18, 4) NOT NULL, [dayhours] decimal(18, 4) NOT NULL)
AS
BEGIN
    INSERT INTO @r ([d], [daypart], [hours], [dayhours])
    SELECT x.[d], x.[daypart], x.[daypart] * x.[dayhours], x.[dayhours]
    FROM (SELECT dd.[d],
                 (CASE WHEN dd.[d] = CAST(CAST(@dateto AS date) AS datetime) THEN ISNULL(@timeto, 1) ELSE 1 END)
               - (CASE WHEN dd.[d] = CAST(CAST(@datefrom AS date) AS datetime) THEN ISNULL(@timefrom, 0) ELSE 0 END) AS [daypart],
                 [dbo].[dutyhoursonday](@persondutyid, dd.[d], 1) AS [dayhours]
          FROM [dbo].[dates](@datefrom, DATEADD(day, 1, @dateto)) dd) x
    WHERE x.[dayhours] > 0 AND x.[daypart] > 0;
    RETURN;
END
GO
-- Length of a vacation in working days (function import vacationlengthtab).
CREATE FUNCTION [dbo].[vacationlengthtab] (@persondutyid int, @datefrom datetime, @dateto datetime, @timefrom decimal(18, 4), @timeto decimal(18, 4))
RETURNS TABLE
AS RETURN
    SELECT CAST(ISNULL(SUM(v.[daypart]), 0) AS float) AS [length]
    FROM [dbo].[vacationdays](@persondutyid, @datefrom, @dateto, @timefrom, @timeto) v;
GO
-- Length of a vacation in working hours (function import vacationlengthtab_hours).
CREATE FUNCTION [dbo].[vacationlengthtab_hours] (@persondutyid int, @datefrom datetime, @dateto datetime, @timefrom decimal(18, 4), @timeto decimal(18, 4))
RETURNS TABLE
AS RETURN
    SELECT CAST(ISNULL(SUM(v.[hours]), 0) AS float) AS [length]
    FROM [dbo].[vacationdays](@persondutyid, @datefrom, @dateto, @timefrom, @timeto) v;
GO
------------------------------------------------------------------------------------------
-- Views of the EF model
------------------------------------------------------------------------------------------
-- Passages that count: accepted, of a known person and not deleted by a work time change.
CREATE VIEW [dbo].[effauthentications]
AS
    SELECT a.[authenticationid], a.[personid], a.[persondutyid], a.[requesttime], a.[activityid], a.[toareaid],
           a.[authenticationexportid], a.[authentdeviceid], a.[terminalbuttonid], a.[authtype]
    FROM [dbo].[authentications] a
    WHERE a.[accepted] = 1 AND a.[deletedwtcid] IS NULL AND a.[personid] IS NOT NULL;
GO
-- Where each person is now: the area, activity, device or terminal button of the person's last
-- effective passage up to now (fromtime), with the person's names, team and group.
CREATE VIEW [dbo].[personstates]
AS
    SELECT p.[personid], p.[firstname], p.[lastname], p.[nick], p.[teamid], p.[persongroupid], st.[requesttime] AS [fromtime],
           st.[toareaid], st.[activityid], st.[authentdeviceid], st.[terminalbuttonid]
    FROM [dbo].[persons] p
    OUTER APPLY (SELECT TOP 1 a.[requesttime], a.[toareaid], a.[activityid], a.[authentdeviceid], a.[terminalbuttonid]
                 FROM [dbo].[effauthentications] a
                 WHERE a.[personid] = p.[personid] AND a.[requesttime] <= GETDATE()
                 ORDER BY a.[requesttime] DESC, a.[authenticationid] DESC) st;
GO
-- Every role of every person, given to everybody, to the person, to the person's team or to the
-- person's group, with the flags telling which of these gave it.
CREATE VIEW [dbo].[person_allroles]
AS
    SELECT p.[personid], p.[teamid], r.[roleid], r.[everybody],
           CAST(MAX(CASE WHEN pr.[roleid] IS NULL THEN 0 ELSE 1 END) AS bit) AS [personrole],
           CAST(MAX(CASE WHEN tr.[roleid] IS NULL THEN 0 ELSE 1 END) AS bit) AS [teamrole],
           r.[accesscontroltype], p.[persongroupid],
           CAST(MAX(CASE WHEN gr.[roleid] IS NULL THEN 0 ELSE 1 END) AS bit) AS [persongrouprole],
           r.[swaccess_mobile], r.[swaccess_desktop], r.[swaccess_www], r.[caneditownpresence], r.[swdooropening],
           r.[keepvacationmode], r.[keepvacationsfrom], r.[keepvacationsto]
    FROM [dbo].[persons] p
    CROSS JOIN [dbo].[roles] r
    LEFT JOIN [dbo].[personroles] pr ON pr.[personid] = p.[personid] AND pr.[roleid] = r.[roleid]
    LEFT JOIN [dbo].[teamroles] tr ON tr.[teamid] = p.[teamid] AND tr.[roleid] = r.[roleid]
    LEFT JOIN [dbo].[persongrouproles] gr ON gr.[persongroupid] = p.[persongroupid] AND gr.[roleid] = r.[roleid]
    WHERE r.[everybody] = 1 OR pr.[roleid] IS NOT NULL OR tr.[roleid] IS NOT NULL OR gr.[roleid] IS NOT NULL
    GROUP BY p.[personid], p.[teamid], r.[roleid], r.[everybody], r.[accesscontroltype], p.[persongroupid],
             r.[swaccess_mobile], r.[swaccess_desktop], r.[swaccess_www], r.[caneditownpresence], r.[swdooropening],
             r.[keepvacationmode], r.[keepvacationsfrom], r.[keepvacationsto];
GO
-- Activities a person may use: given to the person, to the team, or through a role (roleid).
CREATE VIEW [dbo].[person_allactivities]
AS
    SELECT x.[personid], x.[activityid], MIN(x.[roleid]) AS [roleid]
    FROM (SELECT pa.[personid], pa.[activityid], CAST(NULL AS int) AS [roleid] FROM [dbo].[personactivities] pa
          UNION ALL
          SELECT p.[personid], ta.[activityid], NULL FROM [dbo].[persons] p JOIN [dbo].[teamactivities] ta ON ta.[teamid] = p.[teamid]
          UNION ALL
          SELECT ar.[personid], ra.[activityid], ra.[roleid] FROM [dbo].[person_allroles] ar JOIN [dbo].[roleactivities] ra ON ra.[roleid] = ar.[roleid]) x
    GROUP BY x.[personid], x.[activityid];
GO
-- Modules a person may open through any of the person's roles.
CREATE VIEW [dbo].[person_module_accesses]
AS
    SELECT DISTINCT ar.[personid], rm.[modulename]
    FROM [dbo].[person_allroles] ar
    JOIN [dbo].[rolemoduleaccess] rm ON rm.[roleid] = ar.[roleid]
    WHERE rm.[accesslevel] > 0;
GO
-- Whom a person sees: direct relations (Visible = 1, Editable = 2) and relations between roles
-- (a person with the master role sees the persons with the related role); editable when any
-- relation giving the visibility is Editable.
CREATE VIEW [dbo].[visiblepersons]
AS
    SELECT x.[masterpersonid], x.[relatedpersonid], CAST(MAX(x.[editable]) AS bit) AS [editable]
    FROM (SELECT rp.[masterpersonid], rp.[relatedpersonid], CASE WHEN rp.[relationtype] = 2 THEN 1 ELSE 0 END AS [editable]
          FROM [dbo].[relatedpersons] rp WHERE rp.[relationtype] IN (1, 2)
          UNION ALL
          SELECT m.[personid], r.[personid], CASE WHEN rr.[relationtype] = 2 THEN 1 ELSE 0 END
          FROM [dbo].[roleroles] rr
          JOIN [dbo].[person_allroles] m ON m.[roleid] = rr.[masterroleid]
          JOIN [dbo].[person_allroles] r ON r.[roleid] = rr.[relatedroleid]
          WHERE rr.[relationtype] IN (1, 2)) x
    GROUP BY x.[masterpersonid], x.[relatedpersonid];
GO
-- Pairs of vacations of one duty whose spans (days plus the day fractions timefrom / timeto) overlap.
CREATE VIEW [dbo].[overlappingvacations]
AS
    SELECT v1.[vacationid] AS [vacationid1], v2.[vacationid] AS [vacationid2], v1.[persondutyid]
    FROM [dbo].[vacations] v1
    JOIN [dbo].[vacations] v2 ON v2.[persondutyid] = v1.[persondutyid] AND v2.[vacationid] <> v1.[vacationid]
    WHERE DATEDIFF(day, 0, v1.[datefrom]) + v1.[timefrom] < DATEDIFF(day, 0, v2.[dateto]) + v2.[timeto]
      AND DATEDIFF(day, 0, v2.[datefrom]) + v2.[timefrom] < DATEDIFF(day, 0, v1.[dateto]) + v1.[timeto];
GO
-- Vacations with their length in working days.
CREATE VIEW [dbo].[vacationinfoes]
AS
    SELECT CAST(l.[length] AS decimal(18, 4)) AS [daycount], v.[vacationid], v.[datefrom], v.[dateto], v.[timefrom], v.[timeto],
           v.[persondutyid], v.[hours], v.[activityid], v.[createdby], v.[createdat], v.[lastchangedby], v.[lastchangedatat],
           v.[note], v.[externalid], v.[presauthid]
    FROM [dbo].[vacations] v
    CROSS APPLY [dbo].[vacationlengthtab](v.[persondutyid], v.[datefrom], v.[dateto], v.[timefrom], v.[timeto]) l;
GO
-- Chips that carry a Wiegand 26 code (used to find code collisions).
CREATE VIEW [dbo].[wiegand26codes]
AS
    SELECT k.[wiegand26code], k.[personkeyid], k.[personid], k.[keytechid], k.[name], k.[persondutyid], k.[keytype]
    FROM [dbo].[personkeys] k
    WHERE k.[wiegand26code] IS NOT NULL;
GO
------------------------------------------------------------------------------------------
-- Access decisions (canaccess_*; CanAccessResult: Denied = 0, Allowed = 1, Signal = 2)
------------------------------------------------------------------------------------------
-- Whether one access rule lets a person in at @time. Access types: 0 no access, 1 enter always,
-- 2 only during the person's shift, 4 during a shift of the given week schedule, 5 during a shift
-- of the given advanced schedule (weeks counted from @refdate). Master-only (3) is decided by the caller.
CREATE FUNCTION [dbo].[ruleallows] (@time datetime, @personid int, @accesstype smallint, @weekscheduleid int, @advancedscheduleid int, @refdate datetime)
RETURNS bit
AS
BEGIN
    DECLARE @f datetime = DATEADD(day, -1, @time), @t datetime = DATEADD(day, 1, @time);
    IF @accesstype = 1 RETURN 1;
    IF @accesstype = 2
        RETURN CASE WHEN EXISTS (SELECT 1 FROM [dbo].[computepersonshifts](@f, @t) s
                                 WHERE s.[personid] = @personid AND @time >= s.[mindatetimefrom] AND @time < s.[maxdatetimeto]) THEN 1 ELSE 0 END;
    IF @accesstype = 4
        RETURN CASE WHEN EXISTS (SELECT 1 FROM [dbo].[shiftinstancesof](@weekscheduleid, @f, @t) s
                                 WHERE @time >= s.[mindatetimefrom] AND @time < s.[maxdatetimeto]) THEN 1 ELSE 0 END;
    IF @accesstype = 5
        RETURN CASE WHEN EXISTS (SELECT 1 FROM [dbo].[computeadvancedshifts](@f, @t, @refdate) s
                                 WHERE s.[advancedscheduleid] = @advancedscheduleid AND @time >= s.[mindatetimefrom] AND @time < s.[maxdatetimeto]) THEN 1 ELSE 0 END;
    RETURN 0;
END
GO
-- Whether a person may pass an authentication device at @time, by the person's roles: a role without
-- control lets through everywhere; an area role by its rule for the device's target area (or its
-- no-area rule for a device without one; master-only lets in while a person holding one of the
-- rule's master roles is in the area); a device role by its rule for the device. A deactivated
-- person is refused.
CREATE FUNCTION [dbo].[canaccess_pad] (@time datetime, @authentdeviceid int, @personid int)
RETURNS bit
AS
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [dbo].[persons] WHERE [personid] = @personid AND ([deactivatedon] IS NULL OR [deactivatedon] > @time))
        RETURN 0;
    IF EXISTS (SELECT 1 FROM [dbo].[person_allroles] ar WHERE ar.[personid] = @personid AND ar.[accesscontroltype] = 1)
        RETURN 1;
    IF EXISTS (SELECT 1 FROM [dbo].[person_allroles] ar
               JOIN [dbo].[roleareas] ra ON ra.[roleid] = ar.[roleid]
               JOIN [dbo].[authentdevices] ad ON ad.[authentdeviceid] = @authentdeviceid AND ad.[toareaid] = ra.[areaid]
               WHERE ar.[personid] = @personid AND ar.[accesscontroltype] = 2
                 AND ((ra.[accesstype] = 3 AND EXISTS (SELECT 1 FROM [dbo].[personstates] ps
                                                       JOIN [dbo].[person_allroles] mr ON mr.[personid] = ps.[personid]
                                                       JOIN [dbo].[rolearearoles] rar ON rar.[masterroleid] = mr.[roleid]
                                                       WHERE rar.[roleid] = ra.[roleid] AND rar.[areaid] = ra.[areaid] AND ps.[toareaid] = ra.[areaid]
                                                         AND ps.[personid] <> @personid))
                      OR (ra.[accesstype] <> 3 AND [dbo].[ruleallows](@time, @personid, ra.[accesstype], ra.[weekscheduleid], ra.[advancedscheduleid], ra.[advancedschedulerefdate]) = 1)))
        RETURN 1;
    IF EXISTS (SELECT 1 FROM [dbo].[person_allroles] ar
               JOIN [dbo].[rolenoareas] rn ON rn.[roleid] = ar.[roleid]
               JOIN [dbo].[authentdevices] ad ON ad.[authentdeviceid] = @authentdeviceid AND ad.[toareaid] IS NULL
               WHERE ar.[personid] = @personid AND ar.[accesscontroltype] = 2
                 AND [dbo].[ruleallows](@time, @personid, rn.[accesstype], rn.[weekscheduleid], rn.[advancedscheduleid], rn.[advancedschedulerefdate]) = 1)
        RETURN 1;
    IF EXISTS (SELECT 1 FROM [dbo].[person_allroles] ar
               JOIN [dbo].[roledevices] rd ON rd.[roleid] = ar.[roleid] AND rd.[authentdeviceid] = @authentdeviceid
               WHERE ar.[personid] = @personid AND ar.[accesscontroltype] = 3
                 AND [dbo].[ruleallows](@time, @personid, rd.[accesstype], rd.[weekscheduleid], rd.[advancedscheduleid], rd.[advancedschedulerefdate]) = 1)
        RETURN 1;
    RETURN 0;
END
GO
-- Whether a person may use a terminal button at @time: a button without rules is open to all;
-- otherwise a rule of one of the person's roles must allow it.
CREATE FUNCTION [dbo].[canaccess_ptb] (@time datetime, @terminalbuttonid int, @personid int)
RETURNS bit
AS
BEGIN
    IF NOT EXISTS (SELECT 1 FROM [dbo].[persons] WHERE [personid] = @personid AND ([deactivatedon] IS NULL OR [deactivatedon] > @time))
        RETURN 0;
    IF NOT EXISTS (SELECT 1 FROM [dbo].[roleterminalbuttons] WHERE [terminalbuttonid] = @terminalbuttonid)
        RETURN 1;
    IF EXISTS (SELECT 1 FROM [dbo].[person_allroles] ar
               JOIN [dbo].[roleterminalbuttons] rt ON rt.[roleid] = ar.[roleid] AND rt.[terminalbuttonid] = @terminalbuttonid
               WHERE ar.[personid] = @personid
                 AND [dbo].[ruleallows](@time, @personid, rt.[accesstype], rt.[weekscheduleid], rt.[advancedscheduleid], rt.[advancedschedulerefdate]) = 1)
        RETURN 1;
    RETURN 0;
END
GO
-- The authentication device a hardware reader stands for: its technology and key data, and the
-- serial number of its controller when given.
CREATE FUNCTION [dbo].[finddevice] (@devicetechid smallint, @controllerserial varbinary(64), @keybinarydata1_device varbinary(64))
RETURNS int
AS
BEGIN
    DECLARE @id int;
    SELECT TOP 1 @id = ad.[authentdeviceid]
    FROM [dbo].[authentdevices] ad
    LEFT JOIN [dbo].[controllers] c ON c.[controllerid] = ad.[controllerid]
    WHERE ad.[devicetechid] = @devicetechid
      AND (ad.[keybinarydata1] = @keybinarydata1_device OR (ad.[keybinarydata1] IS NULL AND @keybinarydata1_device IS NULL))
      AND (@controllerserial IS NULL OR c.[serialnr] = @controllerserial)
    ORDER BY ad.[authentdeviceid];
    RETURN @id;
END
GO
-- The chip with a code read by a reader. @codekind: 1 Wiegand 26 (any chip by its Wiegand 26 code
-- when csbehereglobals.allowwiegand26 is set, else Wiegand 26 chips only), 3 full EM, 4 full RFID
-- (Mifare or EM), 5 MIVEZO / VIS code.
CREATE FUNCTION [dbo].[findpersonkey] (@codekind smallint, @code varbinary(64))
RETURNS int
AS
BEGIN
    DECLARE @id int, @allow26 bit;
    SELECT TOP 1 @allow26 = ISNULL([allowwiegand26], 0) FROM [dbo].[csbehereglobals];
    SELECT TOP 1 @id = k.[personkeyid]
    FROM [dbo].[personkeys] k
    WHERE (@codekind = 1 AND k.[wiegand26code] = @code AND (k.[keytechid] = 1 OR @allow26 = 1))
       OR (@codekind = 3 AND k.[fullemcode] = @code)
       OR (@codekind = 4 AND (k.[fullmifarecode] = @code OR k.[fullemcode] = @code))
       OR (@codekind = 5 AND k.[viscode] = @code)
    ORDER BY CASE WHEN k.[personid] IS NULL THEN 1 ELSE 0 END, k.[personkeyid];
    RETURN @id;
END
GO
-- Decision for a chip on a device: a signalling chip gives Signal, a chip of a person the device
-- lets in gives Allowed, anything else Denied.
CREATE FUNCTION [dbo].[canaccess_key] (@time datetime, @authentdeviceid int, @personkeyid int)
RETURNS smallint
AS
BEGIN
    DECLARE @personid int, @keytype smallint;
    IF @authentdeviceid IS NULL OR @personkeyid IS NULL RETURN 0;
    SELECT @personid = [personid], @keytype = [keytype] FROM [dbo].[personkeys] WHERE [personkeyid] = @personkeyid;
    IF @keytype = 1 RETURN 2;
    IF @personid IS NULL RETURN 0;
    RETURN CASE WHEN [dbo].[canaccess_pad](@time, @authentdeviceid, @personid) = 1 THEN 1 ELSE 0 END;
END
GO
CREATE FUNCTION [dbo].[canaccess_wiegand26] (@time datetime, @devicetechid smallint, @keybinarydata1_device varbinary(64), @wiegand26 varbinary(64))
RETURNS smallint
AS
BEGIN
    RETURN [dbo].[canaccess_key](@time, [dbo].[finddevice](@devicetechid, NULL, @keybinarydata1_device), [dbo].[findpersonkey](1, @wiegand26));
END
GO
CREATE FUNCTION [dbo].[canaccess_viscode] (@time datetime, @devicetechid smallint, @keybinarydata1_device varbinary(64), @viscode binary(4))
RETURNS smallint
AS
BEGIN
    RETURN [dbo].[canaccess_key](@time, [dbo].[finddevice](@devicetechid, NULL, @keybinarydata1_device), [dbo].[findpersonkey](5, @viscode));
END
GO
CREATE FUNCTION [dbo].[canaccess_fullem] (@time datetime, @devicetechid smallint, @keybinarydata1_device varbinary(64), @fullem varbinary(64))
RETURNS smallint
AS
BEGIN
    RETURN [dbo].[canaccess_key](@time, [dbo].[finddevice](@devicetechid, NULL, @keybinarydata1_device), [dbo].[findpersonkey](3, @fullem));
END
GO
CREATE FUNCTION [dbo].[canaccess_fullrfid] (@time datetime, @devicetechid smallint, @keybinarydata1_device varbinary(64), @fullrfid varbinary(64))
RETURNS smallint
AS
BEGIN
    RETURN [dbo].[canaccess_key](@time, [dbo].[finddevice](@devicetechid, NULL, @keybinarydata1_device), [dbo].[findpersonkey](4, @fullrfid));
END
GO
------------------------------------------------------------------------------------------
-- Presence (function imports computeauthentications, computeblockpresence, totalpresence, ...)
------------------------------------------------------------------------------------------
-- The effective passages from @from up to @to, as authentication rows.
CREATE FUNCTION [dbo].[computeauthentications] (@from datetime, @to datetime)
RETURNS TABLE
AS RETURN
    SELECT a.[authenticationid], a.[personkeyid], a.[authentdeviceid], a.[activityid], a.[accepted], a.[requesttime],
           a.[responsetime], a.[dbwritetime], a.[personid], a.[persondutyid], a.[toareaid], a.[createdwtcid], a.[deletedwtcid],
           a.[note], a.[chipreadmeandt], a.[chipreadstandarddev], a.[authenticationexportid], a.[terminalbuttonid],
           a.[authtype], a.[relocationruleid]
    FROM [dbo].[authentications] a
    WHERE a.[accepted] = 1 AND a.[deletedwtcid] IS NULL AND a.[personid] IS NOT NULL
      AND a.[requesttime] >= @from AND a.[requesttime] < @to;
GO
-- Presence given by blocks rather than passages, one row per day from @from to @to (the last day
-- included): each working day of a vacation (its part of the day and the hours it is worth;
-- explicit hours of a one-day vacation win), and each public holiday for every duty that would
-- work that day.
CREATE FUNCTION [dbo].[computeblockpresence] (@from datetime, @to datetime)
RETURNS @r TABLE ([personid] int NOT NULL, [persondutyid] int NOT NULL, [date] datetime NULL, [datetimefrom] datetime NULL,
                  [datetimeto] datetime NULL, [activityid] int NOT NULL, [hours] decimal(18, 4) NULL, [daycount] decimal(18, 4) NULL,
                  [name] nvarchar(255) NULL, [vacationid] int NULL, [holidayid] int NULL, [entitykeypart] int NULL)
AS
BEGIN
    INSERT INTO @r
    SELECT pd.[personid], v.[persondutyid], vd.[d],
           DATEADD(minute, CAST(CASE WHEN vd.[d] = CAST(CAST(v.[datefrom] AS date) AS datetime) THEN v.[timefrom] ELSE 0 END * 1440 AS int), vd.[d]),
           DATEADD(minute, CAST(CASE WHEN vd.[d] = CAST(CAST(v.[dateto] AS date) AS datetime) THEN v.[timeto] ELSE 1 END * 1440 AS int), vd.[d]),
           v.[activityid],
           CASE WHEN v.[hours] IS NOT NULL AND CAST(v.[datefrom] AS date) = CAST(v.[dateto] AS date) THEN v.[hours] ELSE vd.[hours] END,
           vd.[daypart], act.[name], v.[vacationid], NULL, DATEDIFF(day, v.[datefrom], vd.[d])
    FROM [dbo].[vacations] v
    JOIN [dbo].[personduties] pd ON pd.[persondutyid] = v.[persondutyid]
    JOIN [dbo].[activities] act ON act.[activityid] = v.[activityid]
    CROSS APPLY [dbo].[vacationdays](v.[persondutyid], v.[datefrom], v.[dateto], v.[timefrom], v.[timeto]) vd
    WHERE v.[datefrom] < DATEADD(day, 1, @to) AND v.[dateto] >= DATEADD(day, -1, @from)
      AND vd.[d] >= CAST(CAST(@from AS date) AS datetime) AND vd.[d] < DATEADD(day, 1, CAST(CAST(@to AS date) AS datetime));

    INSERT INTO @r
    SELECT pd.[personid], pd.[persondutyid], x.[d],
           DATEADD(minute, CAST(h.[timefrom] * 1440 AS int), x.[d]), DATEADD(minute, CAST(h.[timeto] * 1440 AS int), x.[d]),
           h.[activityid], (h.[timeto] - h.[timefrom]) * x.[dayhours], h.[timeto] - h.[timefrom], h.[name], NULL, h.[holidayid], 0
    FROM [dbo].[holidays] h
    CROSS JOIN [dbo].[personduties] pd
    CROSS APPLY (SELECT CAST(CAST(h.[dt] AS date) AS datetime) AS [d],
                        [dbo].[dutyhoursonday](pd.[persondutyid], h.[dt], 0) AS [dayhours]) x
    WHERE h.[dt] >= CAST(CAST(@from AS date) AS datetime) AND h.[dt] < DATEADD(day, 1, CAST(CAST(@to AS date) AS datetime))
      AND pd.[fromdate] <= h.[dt] AND (pd.[todate] IS NULL OR pd.[todate] >= CAST(CAST(h.[dt] AS date) AS datetime))
      AND x.[dayhours] > 0;
    RETURN;
END
GO
-- All presence from @from up to @toplusday: every stay that an effective passage into an area opens
-- and the next passage of the person closes (still open ones are counted up to now), then the blocks
-- of computeblockpresence.
CREATE FUNCTION [dbo].[totalpresence] (@from datetime, @toplusday datetime)
RETURNS @r TABLE ([personid] int NULL, [persondutyid] int NULL, [date] datetime NULL, [starttime_rounded_xformed] datetime NULL,
                  [endtime_rounded] datetime NULL, [starttime_xformed] datetime NULL, [endtime] datetime NULL, [activityid] int NULL,
                  [areaid] int NULL, [hours] decimal(18, 4) NULL, [days] decimal(18, 4) NULL, [entitykey] int NULL,
                  [description] nvarchar(255) NULL, [authenticationid] int NULL, [nextauthenticationid] int NULL,
                  [vacationid] int NULL, [holidayid] int NULL)
AS
BEGIN
    DECLARE @now datetime = GETDATE();
    INSERT INTO @r
    SELECT a.[personid], a.[persondutyid], CAST(CAST(a.[requesttime] AS date) AS datetime), a.[requesttime], nx.[requesttime],
           a.[requesttime], nx.[requesttime], a.[activityid], a.[toareaid],
           CAST(DATEDIFF(second, a.[requesttime], COALESCE(nx.[requesttime], CASE WHEN @toplusday < @now THEN @toplusday ELSE @now END)) / 3600.0 AS decimal(18, 4)),
           NULL, a.[authenticationid], act.[name], a.[authenticationid], nx.[authenticationid], NULL, NULL
    FROM [dbo].[effauthentications] a
    OUTER APPLY (SELECT TOP 1 n.[authenticationid], n.[requesttime] FROM [dbo].[effauthentications] n
                 WHERE n.[personid] = a.[personid]
                   AND (n.[requesttime] > a.[requesttime] OR (n.[requesttime] = a.[requesttime] AND n.[authenticationid] > a.[authenticationid]))
                 ORDER BY n.[requesttime], n.[authenticationid]) nx
    LEFT JOIN [dbo].[activities] act ON act.[activityid] = a.[activityid]
    WHERE a.[toareaid] IS NOT NULL AND a.[requesttime] < @toplusday AND (nx.[requesttime] IS NULL OR nx.[requesttime] > @from);

    INSERT INTO @r
    SELECT b.[personid], b.[persondutyid], b.[date], b.[datetimefrom], b.[datetimeto], b.[datetimefrom], b.[datetimeto], b.[activityid],
           NULL, b.[hours], b.[daycount], b.[entitykeypart], b.[name], NULL, NULL, b.[vacationid], b.[holidayid]
    FROM [dbo].[computeblockpresence](@from, DATEADD(day, -1, @toplusday)) b;
    RETURN;
END
GO
-- Persons whose shift start window has passed by @time while they have not come: no passage into an
-- area since the shift's earliest start, not present now, no vacation and no public holiday that day.
CREATE FUNCTION [dbo].[missingpeople_shiftbegin_bytime] (@time datetime)
RETURNS TABLE
AS RETURN
    SELECT ps.[personid], ps.[persondutyid], ps.[shiftid], ps.[date] AS [shiftdate]
    FROM [dbo].[computepersonshifts](DATEADD(day, -1, @time), DATEADD(day, 1, @time)) ps
    WHERE ps.[maxdatetimefrom] <= @time AND ps.[maxdatetimeto] > @time
      AND NOT EXISTS (SELECT 1 FROM [dbo].[personstates] st WHERE st.[personid] = ps.[personid] AND st.[toareaid] IS NOT NULL)
      AND NOT EXISTS (SELECT 1 FROM [dbo].[effauthentications] a
                      WHERE a.[personid] = ps.[personid] AND a.[toareaid] IS NOT NULL AND a.[requesttime] >= ps.[mindatetimefrom] AND a.[requesttime] <= @time)
      AND NOT EXISTS (SELECT 1 FROM [dbo].[vacations] v WHERE v.[persondutyid] = ps.[persondutyid] AND ps.[date] >= v.[datefrom] AND ps.[date] <= v.[dateto])
      AND NOT EXISTS (SELECT 1 FROM [dbo].[holidays] h WHERE CAST(h.[dt] AS date) = CAST(ps.[date] AS date));
GO
-- Who may pass which device at @time: every active person with a chip against every device.
CREATE FUNCTION [dbo].[deviceaccessoverview] (@time datetime)
RETURNS TABLE
AS RETURN
    SELECT ad.[authentdeviceid], p.[personid], k.[personkeyid], [dbo].[canaccess_pad](@time, ad.[authentdeviceid], p.[personid]) AS [allowed]
    FROM [dbo].[authentdevices] ad
    CROSS JOIN [dbo].[persons] p
    OUTER APPLY (SELECT MIN(pk.[personkeyid]) AS [personkeyid] FROM [dbo].[personkeys] pk WHERE pk.[personid] = p.[personid]) k
    WHERE (p.[deactivatedon] IS NULL OR p.[deactivatedon] > @time) AND k.[personkeyid] IS NOT NULL;
GO
-- The intervals from @fromdate to @todate in which each person may pass each device by the person's
-- roles (rules of access types 1, 2, 4 and 5; see ruleallows).
CREATE FUNCTION [dbo].[computepersondeviceaccess] (@fromdate datetime, @todate datetime)
RETURNS @r TABLE ([personid] int NOT NULL, [authentdeviceid] int NOT NULL, [fromdatetime] datetime NULL, [todatetime] datetime NULL)
AS
BEGIN
    DECLARE @rules TABLE ([personid] int, [authentdeviceid] int, [accesstype] smallint, [weekscheduleid] int, [advancedscheduleid] int, [refdate] datetime);
    INSERT INTO @rules
    SELECT ar.[personid], ad.[authentdeviceid], 1, NULL, NULL, NULL
    FROM [dbo].[person_allroles] ar CROSS JOIN [dbo].[authentdevices] ad WHERE ar.[accesscontroltype] = 1
    UNION
    SELECT ar.[personid], ad.[authentdeviceid], ra.[accesstype], ra.[weekscheduleid], ra.[advancedscheduleid], ra.[advancedschedulerefdate]
    FROM [dbo].[person_allroles] ar JOIN [dbo].[roleareas] ra ON ra.[roleid] = ar.[roleid]
    JOIN [dbo].[authentdevices] ad ON ad.[toareaid] = ra.[areaid] WHERE ar.[accesscontroltype] = 2
    UNION
    SELECT ar.[personid], ad.[authentdeviceid], rn.[accesstype], rn.[weekscheduleid], rn.[advancedscheduleid], rn.[advancedschedulerefdate]
    FROM [dbo].[person_allroles] ar JOIN [dbo].[rolenoareas] rn ON rn.[roleid] = ar.[roleid]
    JOIN [dbo].[authentdevices] ad ON ad.[toareaid] IS NULL WHERE ar.[accesscontroltype] = 2
    UNION
    SELECT ar.[personid], rd.[authentdeviceid], rd.[accesstype], rd.[weekscheduleid], rd.[advancedscheduleid], rd.[advancedschedulerefdate]
    FROM [dbo].[person_allroles] ar JOIN [dbo].[roledevices] rd ON rd.[roleid] = ar.[roleid] WHERE ar.[accesscontroltype] = 3;

    INSERT INTO @r
    SELECT DISTINCT x.[personid], x.[authentdeviceid], x.[f], x.[t]
    FROM (SELECT r.[personid], r.[authentdeviceid], @fromdate AS [f], @todate AS [t] FROM @rules r WHERE r.[accesstype] = 1
          UNION ALL
          SELECT r.[personid], r.[authentdeviceid], s.[mindatetimefrom], s.[maxdatetimeto]
          FROM @rules r JOIN [dbo].[computepersonshifts](DATEADD(day, -1, @fromdate), @todate) s ON s.[personid] = r.[personid]
          WHERE r.[accesstype] = 2
          UNION ALL
          SELECT r.[personid], r.[authentdeviceid], s.[mindatetimefrom], s.[maxdatetimeto]
          FROM @rules r CROSS APPLY [dbo].[shiftinstancesof](r.[weekscheduleid], DATEADD(day, -1, @fromdate), @todate) s
          WHERE r.[accesstype] = 4
          UNION ALL
          SELECT r.[personid], r.[authentdeviceid], s.[mindatetimefrom], s.[maxdatetimeto]
          FROM @rules r CROSS APPLY [dbo].[computeadvancedshifts](DATEADD(day, -1, @fromdate), @todate, r.[refdate]) s
          WHERE r.[accesstype] = 5 AND s.[advancedscheduleid] = r.[advancedscheduleid]) x
    JOIN [dbo].[persons] p ON p.[personid] = x.[personid]
    WHERE x.[t] > @fromdate AND x.[f] < @todate AND (p.[deactivatedon] IS NULL OR p.[deactivatedon] > x.[f]);
    RETURN;
END
GO
-- Which persons a relocation rule moves at @relocationtime (now when null): persons present then whose
-- area, activity and team match the rule's sources; the target area and activity are the rule's
-- or, where the rule keeps them, the current ones. Rules are limited to @priority and/or
-- @relocationruleid when given; a person matched by several rules gets the first by priority and id.
CREATE FUNCTION [dbo].[relocationruleresult] (@relocationtime datetime, @priority smallint, @relocationruleid smallint)
RETURNS TABLE
AS RETURN
    SELECT x.[personid], x.[persondutyid], x.[relocationruleid], x.[efftargetareaid], x.[efftargetactivityid]
    FROM (SELECT p.[personid], st.[persondutyid], r.[relocationruleid],
                 CASE WHEN r.[targetareamode] = 2 THEN r.[targetareaid] ELSE st.[toareaid] END AS [efftargetareaid],
                 CASE WHEN r.[targetactivitymode] = 2 THEN r.[targetactivityid] ELSE st.[activityid] END AS [efftargetactivityid],
                 st.[toareaid], st.[activityid],
                 ROW_NUMBER() OVER (PARTITION BY p.[personid] ORDER BY r.[priority], r.[relocationruleid]) AS [rn]
          FROM [dbo].[persons] p
          CROSS APPLY (SELECT TOP 1 a.[toareaid], a.[activityid], a.[persondutyid] FROM [dbo].[effauthentications] a
                       WHERE a.[personid] = p.[personid] AND a.[requesttime] <= COALESCE(@relocationtime, GETDATE())
                       ORDER BY a.[requesttime] DESC, a.[authenticationid] DESC) st
          JOIN [dbo].[relocationrules] r
            ON (@priority IS NULL OR r.[priority] = @priority) AND (@relocationruleid IS NULL OR r.[relocationruleid] = @relocationruleid)
          WHERE st.[toareaid] IS NOT NULL
            AND (r.[sourceareamode] = 1 OR EXISTS (SELECT 1 FROM [dbo].[relocationruleareas] ra WHERE ra.[relocationruleid] = r.[relocationruleid] AND ra.[areaid] = st.[toareaid]))
            AND (r.[sourceactivitymode] = 1 OR EXISTS (SELECT 1 FROM [dbo].[relocationruleactivities] rc WHERE rc.[relocationruleid] = r.[relocationruleid] AND rc.[activityid] = st.[activityid]))
            AND (r.[teammode] = 1 OR EXISTS (SELECT 1 FROM [dbo].[relocationruleteams] rt WHERE rt.[relocationruleid] = r.[relocationruleid] AND rt.[teamid] = p.[teamid]))) x
    WHERE x.[rn] = 1
      AND (ISNULL(x.[efftargetareaid], -1) <> ISNULL(x.[toareaid], -1) OR ISNULL(x.[efftargetactivityid], -1) <> ISNULL(x.[activityid], -1));
GO
-- When the service next has to close activities at the end of a shift (see closeactivitiesatendofshift):
-- the earliest coming end (plus the activity's delay) of a shift of a person present in such an activity.
CREATE VIEW [dbo].[nextactivitycheck_shiftend]
AS
    SELECT GETDATE() AS [curdatetime], GETDATE() AS [testdatetime], MIN(x.[due]) AS [nextcheckdatetime]
    FROM (SELECT DATEADD(minute, CAST(act.[closeatendofshift_delay_hours] * 60 AS int), s.[maxdatetimeto]) AS [due]
          FROM [dbo].[personstates] st
          JOIN [dbo].[activities] act ON act.[activityid] = st.[activityid] AND act.[closeatendofshift] = 1
          JOIN [dbo].[computepersonshifts](DATEADD(day, -1, GETDATE()), DATEADD(day, 2, GETDATE())) s ON s.[personid] = st.[personid]
          WHERE st.[toareaid] IS NOT NULL) x
    WHERE x.[due] > GETDATE();
GO
------------------------------------------------------------------------------------------
-- Passages and door openings (write* procedures)
------------------------------------------------------------------------------------------
-- The activity a device gives a person: for a device with its own list (mode 2) or its group's list
-- (mode 1), the first activity by priority that the person may use.
CREATE FUNCTION [dbo].[deviceactivity] (@authentdeviceid int, @personid int)
RETURNS int
AS
BEGIN
    DECLARE @activityid int, @mode smallint, @devicegroupid int;
    SELECT @mode = [activitymode], @devicegroupid = [devicegroupid] FROM [dbo].[authentdevices] WHERE [authentdeviceid] = @authentdeviceid;
    IF @mode = 2
        SELECT TOP 1 @activityid = da.[activityid] FROM [dbo].[authentdevactivities] da
        WHERE da.[authentdeviceid] = @authentdeviceid
          AND EXISTS (SELECT 1 FROM [dbo].[person_allactivities] pa WHERE pa.[personid] = @personid AND pa.[activityid] = da.[activityid])
        ORDER BY da.[priority];
    IF @mode = 1
        SELECT TOP 1 @activityid = ga.[activityid] FROM [dbo].[devgroupactivities] ga
        WHERE ga.[devicegroupid] = @devicegroupid
          AND EXISTS (SELECT 1 FROM [dbo].[person_allactivities] pa WHERE pa.[personid] = @personid AND pa.[activityid] = ga.[activityid])
        ORDER BY ga.[priority];
    RETURN @activityid;
END
GO
-- Writes one passage; the duty is the chip's, else the person's duty valid at the passage.
CREATE PROCEDURE [dbo].[writeauthentication]
    @personkeyid int, @authentdeviceid int, @terminalbuttonid int, @personid int, @accepted bit, @requesttime datetime,
    @responsetime datetime, @toareaid int, @activityid int, @authtype smallint, @chipreadmeandt real, @chipreadstandarddev real,
    @relocationruleid smallint, @createdwtcid int, @note nvarchar(max), @persondutyid int, @authenticationid int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @requesttime = ISNULL(@requesttime, GETDATE());
    IF @persondutyid IS NULL
        SELECT @persondutyid = [persondutyid] FROM [dbo].[personkeys] WHERE [personkeyid] = @personkeyid;
    IF @persondutyid IS NULL
        SELECT TOP 1 @persondutyid = pd.[persondutyid] FROM [dbo].[personduties] pd
        WHERE pd.[personid] = @personid AND pd.[fromdate] <= @requesttime AND (pd.[todate] IS NULL OR DATEADD(day, 1, pd.[todate]) > @requesttime)
        ORDER BY pd.[fromdate] DESC;
    INSERT INTO [dbo].[authentications] ([personkeyid], [authentdeviceid], [activityid], [accepted], [requesttime], [responsetime], [dbwritetime],
                                         [personid], [persondutyid], [toareaid], [createdwtcid], [note], [chipreadmeandt], [chipreadstandarddev],
                                         [terminalbuttonid], [authtype], [relocationruleid])
    VALUES (@personkeyid, @authentdeviceid, @activityid, ISNULL(@accepted, 0), @requesttime, @responsetime, GETDATE(),
            @personid, @persondutyid, @toareaid, @createdwtcid, @note, @chipreadmeandt, @chipreadstandarddev,
            @terminalbuttonid, @authtype, @relocationruleid);
    SET @authenticationid = SCOPE_IDENTITY();
END
GO
-- A chip read on a hardware device: the door opening (for a device on a controller) and, for a chip of
-- a person, the passage into the device's target area (none = leaving) with the device's activity;
-- a reader button may set the activity and / or the area instead.
CREATE PROCEDURE [dbo].[writehwaccess]
    @authentdeviceid int, @personkeyid int, @accepted bit, @requesttime datetime, @responsetime datetime,
    @chipreadmeandt real, @chipreadstandarddev real, @setactivity bit, @activityid int, @setarea bit, @areaid int,
    @authenticationid int OUTPUT, @dooropeningid int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @personid int, @controllerid int, @toareaid int, @act int;
    SET @authenticationid = NULL;
    SET @dooropeningid = NULL;
    SET @requesttime = ISNULL(@requesttime, GETDATE());
    IF @authentdeviceid IS NULL RETURN;
    SELECT @personid = [personid] FROM [dbo].[personkeys] WHERE [personkeyid] = @personkeyid;
    SELECT @controllerid = [controllerid], @toareaid = [toareaid] FROM [dbo].[authentdevices] WHERE [authentdeviceid] = @authentdeviceid;
    IF @controllerid IS NOT NULL
    BEGIN
        INSERT INTO [dbo].[dooropenings] ([personkeyid], [authentdeviceid], [controllerid], [accepted], [requesttime], [responsetime], [dbwritetime],
                                          [personid], [chipreadmeandt], [chipreadstandarddev])
        VALUES (@personkeyid, @authentdeviceid, @controllerid, ISNULL(@accepted, 0), @requesttime, @responsetime, GETDATE(),
                @personid, @chipreadmeandt, @chipreadstandarddev);
        SET @dooropeningid = SCOPE_IDENTITY();
    END
    IF @personid IS NULL RETURN;
    IF ISNULL(@setarea, 0) = 1 SET @toareaid = @areaid;
    SET @act = CASE WHEN ISNULL(@setactivity, 0) = 1 THEN @activityid
                    WHEN @toareaid IS NULL THEN NULL
                    ELSE [dbo].[deviceactivity](@authentdeviceid, @personid) END;
    EXEC [dbo].[writeauthentication] @personkeyid, @authentdeviceid, NULL, @personid, @accepted, @requesttime, @responsetime, @toareaid, @act,
         1, @chipreadmeandt, @chipreadstandarddev, NULL, NULL, NULL, NULL, @authenticationid OUTPUT;
END
GO
CREATE PROCEDURE [dbo].[writewiegand26access]
    @devicetechid smallint, @controllerserial varbinary(64), @keybinarydata1_device varbinary(64), @wiegand26 varbinary(64),
    @accepted bit, @requesttime datetime, @responsetime datetime, @authenticationid int OUTPUT, @dooropeningid int OUTPUT,
    @chipreadmeandt real, @chipreadstandarddev real
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @dev int = [dbo].[finddevice](@devicetechid, @controllerserial, @keybinarydata1_device);
    DECLARE @key int = [dbo].[findpersonkey](1, @wiegand26);
    EXEC [dbo].[writehwaccess] @dev, @key, @accepted, @requesttime, @responsetime, @chipreadmeandt, @chipreadstandarddev, 0, NULL, 0, NULL,
         @authenticationid OUTPUT, @dooropeningid OUTPUT;
END
GO
CREATE PROCEDURE [dbo].[writefullemaccess]
    @devicetechid smallint, @controllerserial varbinary(64), @keybinarydata1_device varbinary(64), @fullem varbinary(64),
    @accepted bit, @requesttime datetime, @responsetime datetime, @authenticationid int OUTPUT, @dooropeningid int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @dev int = [dbo].[finddevice](@devicetechid, @controllerserial, @keybinarydata1_device);
    DECLARE @key int = [dbo].[findpersonkey](3, @fullem);
    EXEC [dbo].[writehwaccess] @dev, @key, @accepted, @requesttime, @responsetime, NULL, NULL, 0, NULL, 0, NULL,
         @authenticationid OUTPUT, @dooropeningid OUTPUT;
END
GO
-- The VIS / MIVEZO code comes as bigint so that all of 0 to 4294967295 arrives; its low four bytes are the code.
CREATE PROCEDURE [dbo].[writevisaccess_bigint]
    @devicetechid smallint, @controllerserial varbinary(64), @keybinarydata1_device varbinary(64), @viscode bigint,
    @accepted bit, @requesttime datetime, @responsetime datetime, @authenticationid int OUTPUT, @dooropeningid int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @dev int = [dbo].[finddevice](@devicetechid, @controllerserial, @keybinarydata1_device);
    DECLARE @key int = [dbo].[findpersonkey](5, CAST(@viscode AS binary(4)));
    EXEC [dbo].[writehwaccess] @dev, @key, @accepted, @requesttime, @responsetime, NULL, NULL, 0, NULL, 0, NULL,
         @authenticationid OUTPUT, @dooropeningid OUTPUT;
END
GO
CREATE PROCEDURE [dbo].[writefullrfidaccess]
    @devicetechid smallint, @controllerserial varbinary(64), @keybinarydata1_device varbinary(64), @fullrfid varbinary(64),
    @accepted bit, @requesttime datetime, @responsetime datetime, @chipreadmeandt real, @chipreadstandarddev real,
    @authenticationid int OUTPUT, @dooropeningid int OUTPUT, @setactivity bit, @activityid int, @setarea bit, @areaid int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @dev int = [dbo].[finddevice](@devicetechid, @controllerserial, @keybinarydata1_device);
    DECLARE @key int = [dbo].[findpersonkey](4, @fullrfid);
    EXEC [dbo].[writehwaccess] @dev, @key, @accepted, @requesttime, @responsetime, @chipreadmeandt, @chipreadstandarddev,
         @setactivity, @activityid, @setarea, @areaid, @authenticationid OUTPUT, @dooropeningid OUTPUT;
END
GO
-- A press of a terminal button by a chip: a passage into the button's area with the first of the
-- button's activities the person may use, or a previous activity (below); always written (accepted or not).
CREATE PROCEDURE [dbo].[writeterminalaccess]
    @terminalbuttonid int, @personkeyid int, @accepted bit, @requesttime datetime, @responsetime datetime, @authenticationid int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @personid int, @areaid int, @activityid int, @prevactivityid int;
    SELECT @personid = [personid] FROM [dbo].[personkeys] WHERE [personkeyid] = @personkeyid;
    IF @personid IS NULL
    BEGIN
        RAISERROR (N'writeterminalaccess: chip %d belongs to no person', 16, 1, @personkeyid);
        RETURN;
    END
    SELECT @areaid = [areaid] FROM [dbo].[terminal_buttons] WHERE [terminalbuttonid] = @terminalbuttonid;
    SELECT TOP 1 @activityid = ta.[activityid] FROM [dbo].[terminalbuttonactivities] ta
    WHERE ta.[terminalbuttonid] = @terminalbuttonid
      AND EXISTS (SELECT 1 FROM [dbo].[person_allactivities] pa WHERE pa.[personid] = @personid AND pa.[activityid] = ta.[activityid])
    ORDER BY ta.[ordernr];
    -- A button with previous activities brings the person back to the activity held before the
    -- current one, when that is one of them (e.g. back from a break).
    IF EXISTS (SELECT 1 FROM [dbo].[terminalbuttonprevactivities] WHERE [terminalbuttonid] = @terminalbuttonid)
    BEGIN
        SELECT TOP 1 @prevactivityid = a.[activityid] FROM [dbo].[effauthentications] a
        WHERE a.[personid] = @personid AND a.[requesttime] <= ISNULL(@requesttime, GETDATE()) AND a.[activityid] IS NOT NULL
          AND a.[activityid] <> ISNULL((SELECT st.[activityid] FROM [dbo].[personstates] st WHERE st.[personid] = @personid), -1)
        ORDER BY a.[requesttime] DESC, a.[authenticationid] DESC;
        IF @prevactivityid IN (SELECT [activityid] FROM [dbo].[terminalbuttonprevactivities] WHERE [terminalbuttonid] = @terminalbuttonid)
            SET @activityid = @prevactivityid;
    END
    EXEC [dbo].[writeauthentication] @personkeyid, NULL, @terminalbuttonid, @personid, @accepted, @requesttime, @responsetime, @areaid,
         @activityid, 7, NULL, NULL, NULL, NULL, NULL, NULL, @authenticationid OUTPUT;
END
GO
-- A passage through a device made in software (desktop, mobile, web): into the area the person's own
-- setting for the device names, else the device's target area; opens the door of a device on a controller.
CREATE PROCEDURE [dbo].[writeswaccess]
    @authentdeviceid int, @authtype smallint, @personid int, @accepted bit, @requesttime datetime, @responsetime datetime,
    @authenticationid int OUTPUT, @dooropeningid int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @controllerid int, @toareaid int, @activityid int;
    SET @dooropeningid = NULL;
    SET @requesttime = ISNULL(@requesttime, GETDATE());
    SELECT @controllerid = ad.[controllerid], @toareaid = COALESCE(sw.[toareaid], ad.[toareaid])
    FROM [dbo].[authentdevices] ad
    LEFT JOIN [dbo].[personswdevices] sw ON sw.[authentdeviceid] = ad.[authentdeviceid] AND sw.[personid] = @personid
    WHERE ad.[authentdeviceid] = @authentdeviceid;
    IF @controllerid IS NOT NULL
    BEGIN
        INSERT INTO [dbo].[dooropenings] ([authentdeviceid], [controllerid], [accepted], [requesttime], [responsetime], [dbwritetime], [personid])
        VALUES (@authentdeviceid, @controllerid, ISNULL(@accepted, 0), @requesttime, @responsetime, GETDATE(), @personid);
        SET @dooropeningid = SCOPE_IDENTITY();
    END
    SET @activityid = CASE WHEN @toareaid IS NULL THEN NULL ELSE [dbo].[deviceactivity](@authentdeviceid, @personid) END;
    EXEC [dbo].[writeauthentication] NULL, @authentdeviceid, NULL, @personid, @accepted, @requesttime, @responsetime, @toareaid, @activityid,
         @authtype, NULL, NULL, NULL, NULL, NULL, NULL, @authenticationid OUTPUT;
END
GO
-- A door opened from software (no passage).
CREATE PROCEDURE [dbo].[writeswdooropen]
    @controllerid int, @personid int, @accepted bit, @requesttime datetime, @responsetime datetime, @dooropeningid int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO [dbo].[dooropenings] ([controllerid], [accepted], [requesttime], [responsetime], [dbwritetime], [personid])
    VALUES (@controllerid, ISNULL(@accepted, 0), ISNULL(@requesttime, GETDATE()), @responsetime, GETDATE(), @personid);
    SET @dooropeningid = SCOPE_IDENTITY();
END
GO
-- A signalling read (the device only signals, no passage); an unknown device is an error.
CREATE PROCEDURE [dbo].[writesignal]
    @authentdeviceid int, @personkeyid int, @signaltime datetime, @responsetime datetime, @chipreadmeandt real, @chipreadstandarddev real,
    @signalid int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    IF @authentdeviceid IS NULL
    BEGIN
        RAISERROR (N'signal from an unknown device', 16, 1);
        RETURN;
    END
    INSERT INTO [dbo].[signals] ([personkeyid], [personid], [authentdeviceid], [signaltime], [responsetime], [dbwritetime], [chipreadmeandt], [chipreadstandarddev])
    SELECT @personkeyid, (SELECT [personid] FROM [dbo].[personkeys] WHERE [personkeyid] = @personkeyid), @authentdeviceid,
           ISNULL(@signaltime, GETDATE()), ISNULL(@responsetime, GETDATE()), GETDATE(), @chipreadmeandt, @chipreadstandarddev;
    SET @signalid = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE [dbo].[writewiegand26signal]
    @devicetechid smallint, @controllerserial varbinary(64), @keybinarydata1_device varbinary(64), @wiegand26 varbinary(64),
    @signaltime datetime, @responsetime datetime, @chipreadmeandt real, @chipreadstandarddev real, @signalid int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @dev int = [dbo].[finddevice](@devicetechid, @controllerserial, @keybinarydata1_device);
    DECLARE @key int = [dbo].[findpersonkey](1, @wiegand26);
    EXEC [dbo].[writesignal] @dev, @key, @signaltime, @responsetime, @chipreadmeandt, @chipreadstandarddev, @signalid OUTPUT;
END
GO
CREATE PROCEDURE [dbo].[writefullrfidsignal]
    @devicetechid smallint, @controllerserial varbinary(64), @keybinarydata1_device varbinary(64), @fullrfid varbinary(64),
    @signaltime datetime, @responsetime datetime, @chipreadmeandt real, @chipreadstandarddev real, @signalid int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @dev int = [dbo].[finddevice](@devicetechid, @controllerserial, @keybinarydata1_device);
    DECLARE @key int = [dbo].[findpersonkey](4, @fullrfid);
    EXEC [dbo].[writesignal] @dev, @key, @signaltime, @responsetime, @chipreadmeandt, @chipreadstandarddev, @signalid OUTPUT;
END
GO
CREATE PROCEDURE [dbo].[writevissignal_bigint]
    @devicetechid smallint, @controllerserial varbinary(64), @keybinarydata1_device varbinary(64), @viscode bigint,
    @signaltime datetime, @responsetime datetime, @signalid int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @dev int = [dbo].[finddevice](@devicetechid, @controllerserial, @keybinarydata1_device);
    DECLARE @key int = [dbo].[findpersonkey](5, CAST(@viscode AS binary(4)));
    EXEC [dbo].[writesignal] @dev, @key, @signaltime, @responsetime, NULL, NULL, @signalid OUTPUT;
END
GO
-- A controller reported that it started; unknown serial numbers are ignored.
CREATE PROCEDURE [dbo].[writecontrollerwakeup] @controllerserial varbinary(64)
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO [dbo].[controllerwakeups] ([controllerid], [dt])
    SELECT c.[controllerid], GETDATE() FROM [dbo].[controllers] c WHERE c.[serialnr] = @controllerserial;
END
GO
------------------------------------------------------------------------------------------
-- Presence edits (work time changes; WorkTimeChangeType: 1 create, 2 edit, 3 delete presence)
------------------------------------------------------------------------------------------
-- A new presence typed in by hand: a passage into @areaid at @fromtime and, when @totime is given,
-- a leave at @totime, both created by one work time change.
CREATE PROCEDURE [dbo].[setpresence]
    @createdbypersonid int, @personid int, @persondutyid int, @areaid int, @activityid int, @fromtime datetime, @totime datetime,
    @changetype smallint, @note nvarchar(max)
AS
BEGIN
    SET XACT_ABORT ON;
    DECLARE @wtcid int, @authid int;
    IF @fromtime IS NULL OR (@totime IS NOT NULL AND @totime <= @fromtime)
    BEGIN
        RAISERROR (N'setpresence: the presence must start before it ends', 16, 1);
        RETURN;
    END
    BEGIN TRANSACTION;
    INSERT INTO [dbo].[worktimechanges] ([madeby], [madeat], [personid], [areaid], [activityid], [startdatetime], [enddatetime], [changetype], [note])
    VALUES (@createdbypersonid, GETDATE(), @personid, @areaid, @activityid, @fromtime, @totime, ISNULL(@changetype, 1), @note);
    SET @wtcid = SCOPE_IDENTITY();
    EXEC [dbo].[writeauthentication] NULL, NULL, NULL, @personid, 1, @fromtime, NULL, @areaid, @activityid, 2, NULL, NULL, NULL, @wtcid, @note,
         @persondutyid, @authid OUTPUT;
    IF @totime IS NOT NULL
        EXEC [dbo].[writeauthentication] NULL, NULL, NULL, @personid, 1, @totime, NULL, NULL, NULL, 2, NULL, NULL, NULL, @wtcid, @note,
             @persondutyid, @authid OUTPUT;
    COMMIT TRANSACTION;
END
GO
-- Changes one presence, the stay from passage @fromauthenticationid to passage @toauthenticationid.
-- The start passage is written anew: now with @fromcurrent, else at @fromtime, else at its stored
-- time. The end moves to now with @tocurrent or to @totime: a closing leave is replaced by a leave
-- there; with neither the end stays. The passages listed in @innerauths (comma separated ids) are
-- deleted. @prevauthid, the passage before the presence, must still count (error 50005 when it was
-- deleted meanwhile).
CREATE PROCEDURE [dbo].[editpresence]
    @createdbypersonid int, @personid int, @persondutyid int, @areaid int, @activityid int,
    @fromauthenticationid int, @fromcurrent bit, @fromtime datetime,
    @toauthenticationid int, @tocurrent bit, @totime datetime,
    @changetype smallint, @prevauthid int, @innerauths nvarchar(max), @note nvarchar(max)
AS
BEGIN
    SET XACT_ABORT ON;
    DECLARE @wtcid int, @authid int, @oldfrom datetime, @starttime datetime, @oldtoarea int, @oldto datetime, @endtime datetime, @now datetime = GETDATE();
    IF @prevauthid IS NOT NULL AND NOT EXISTS (SELECT 1 FROM [dbo].[effauthentications] WHERE [authenticationid] = @prevauthid)
    BEGIN
        THROW 50005, N'editpresence: the presence was changed meanwhile', 1;
    END
    SELECT @oldfrom = [requesttime] FROM [dbo].[authentications] WHERE [authenticationid] = @fromauthenticationid AND [personid] = @personid;
    SELECT @oldto = [requesttime], @oldtoarea = [toareaid] FROM [dbo].[authentications] WHERE [authenticationid] = @toauthenticationid AND [personid] = @personid;
    SET @starttime = CASE WHEN ISNULL(@fromcurrent, 0) = 1 THEN @now ELSE ISNULL(@fromtime, @oldfrom) END;
    SET @endtime = CASE WHEN ISNULL(@tocurrent, 0) = 1 THEN @now ELSE @totime END;
    IF @starttime IS NULL
    BEGIN
        RAISERROR (N'editpresence: no start time', 16, 1);
        RETURN;
    END
    BEGIN TRANSACTION;
    INSERT INTO [dbo].[worktimechanges] ([madeby], [madeat], [personid], [areaid], [activityid], [startdatetime], [enddatetime], [changetype], [note])
    VALUES (@createdbypersonid, GETDATE(), @personid, @areaid, @activityid, @starttime,
            ISNULL(@endtime, @oldto), ISNULL(@changetype, 2), @note);
    SET @wtcid = SCOPE_IDENTITY();
    UPDATE [dbo].[authentications] SET [deletedwtcid] = @wtcid
    WHERE [personid] = @personid AND [deletedwtcid] IS NULL
      AND ([authenticationid] = @fromauthenticationid
           OR [authenticationid] IN (SELECT [value] FROM [dbo].[splitints](@innerauths))
           OR ([authenticationid] = @toauthenticationid AND @endtime IS NOT NULL AND @oldtoarea IS NULL));
    EXEC [dbo].[writeauthentication] NULL, NULL, NULL, @personid, 1, @starttime, NULL, @areaid, @activityid, 2, NULL, NULL, NULL, @wtcid, @note,
         @persondutyid, @authid OUTPUT;
    IF @endtime IS NOT NULL
        EXEC [dbo].[writeauthentication] NULL, NULL, NULL, @personid, 1, @endtime, NULL, NULL, NULL, 2, NULL, NULL, NULL, @wtcid, @note,
             @persondutyid, @authid OUTPUT;
    COMMIT TRANSACTION;
END
GO
-- Deletes the presence that passage @authenticationid opens: the passage and, when the presence ends
-- with a leave and the person was not present before it, that leave too.
CREATE PROCEDURE [dbo].[deletepresence]
    @deletedbypersonid int, @authenticationid int, @changetype smallint, @wtcid int OUTPUT
AS
BEGIN
    SET XACT_ABORT ON;
    DECLARE @personid int, @t datetime, @area int, @activity int, @nextid int, @nextarea int, @prevarea int;
    SELECT @personid = [personid], @t = [requesttime], @area = [toareaid], @activity = [activityid]
    FROM [dbo].[effauthentications] WHERE [authenticationid] = @authenticationid;
    IF @personid IS NULL
    BEGIN
        RAISERROR (N'deletepresence: passage %d does not count', 16, 1, @authenticationid);
        RETURN;
    END
    SELECT TOP 1 @nextid = [authenticationid], @nextarea = [toareaid] FROM [dbo].[effauthentications]
    WHERE [personid] = @personid AND ([requesttime] > @t OR ([requesttime] = @t AND [authenticationid] > @authenticationid))
    ORDER BY [requesttime], [authenticationid];
    SELECT TOP 1 @prevarea = [toareaid] FROM [dbo].[effauthentications]
    WHERE [personid] = @personid AND ([requesttime] < @t OR ([requesttime] = @t AND [authenticationid] < @authenticationid))
    ORDER BY [requesttime] DESC, [authenticationid] DESC;
    BEGIN TRANSACTION;
    INSERT INTO [dbo].[worktimechanges] ([madeby], [madeat], [personid], [areaid], [activityid], [startdatetime], [changetype])
    VALUES (@deletedbypersonid, GETDATE(), @personid, @area, @activity, @t, ISNULL(@changetype, 3));
    SET @wtcid = SCOPE_IDENTITY();
    UPDATE [dbo].[authentications] SET [deletedwtcid] = @wtcid
    WHERE [authenticationid] = @authenticationid
       OR ([authenticationid] = @nextid AND @nextarea IS NULL AND @prevarea IS NULL);
    COMMIT TRANSACTION;
END
GO
-- Takes back the last work time change a person made, unless it is authorized (error 50004): the
-- passages it created go, the ones it deleted count again. Returns its id, or null when there is none.
CREATE PROCEDURE [dbo].[deletelastworktimechange] @personid int, @worktimechangeid int OUTPUT
AS
BEGIN
    SET XACT_ABORT ON;
    DECLARE @presauthid int, @subject int;
    SET @worktimechangeid = NULL;
    SELECT TOP 1 @worktimechangeid = [worktimechangeid], @presauthid = [presauthid], @subject = [personid]
    FROM [dbo].[worktimechanges] WHERE [madeby] = @personid ORDER BY [madeat] DESC, [worktimechangeid] DESC;
    IF @worktimechangeid IS NULL RETURN;
    IF @presauthid IS NOT NULL
    BEGIN
        THROW 50004, N'the work time change is already authorized', 1;
    END
    BEGIN TRANSACTION;
    UPDATE [dbo].[authentications] SET [deletedwtcid] = NULL WHERE [deletedwtcid] = @worktimechangeid;
    DELETE FROM [dbo].[authentications] WHERE [createdwtcid] = @worktimechangeid;
    DELETE FROM [dbo].[worktimechanges] WHERE [worktimechangeid] = @worktimechangeid;
    COMMIT TRANSACTION;
END
GO
-- Authorizes work time changes and vacations in one presence authorization; anything already
-- authorized stops it with error 50004.
CREATE PROCEDURE [dbo].[authorizepresence]
    @wtcs [dbo].[wtclist] READONLY, @vacations [dbo].[vacationlist] READONLY, @authorizedby int, @presauthid int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET XACT_ABORT ON;
    IF EXISTS (SELECT 1 FROM [dbo].[worktimechanges] w JOIN @wtcs l ON l.[worktimechangeid] = w.[worktimechangeid] WHERE w.[presauthid] IS NOT NULL)
       OR EXISTS (SELECT 1 FROM [dbo].[vacations] v JOIN @vacations l ON l.[vacationid] = v.[vacationid] WHERE v.[presauthid] IS NOT NULL)
        THROW 50004, N'already authorized', 1;
    BEGIN TRANSACTION;
    INSERT INTO [dbo].[presenceauthorizations] ([authorizedat], [authorizedby]) VALUES (GETDATE(), @authorizedby);
    SET @presauthid = SCOPE_IDENTITY();
    UPDATE w SET [presauthid] = @presauthid FROM [dbo].[worktimechanges] w JOIN @wtcs l ON l.[worktimechangeid] = w.[worktimechangeid];
    UPDATE v SET [presauthid] = @presauthid FROM [dbo].[vacations] v JOIN @vacations l ON l.[vacationid] = v.[vacationid];
    COMMIT TRANSACTION;
END
GO
------------------------------------------------------------------------------------------
-- Leaving and closing (AuthType 8: automatic leave, 12: relocation rule)
------------------------------------------------------------------------------------------
-- Writes an automatic leave at @leavetime for a person present then with no later passage.
CREATE PROCEDURE [dbo].[writepersonautoleave] @personid int, @leavetime datetime
AS
BEGIN
    DECLARE @area int, @authid int;
    SELECT TOP 1 @area = [toareaid] FROM [dbo].[effauthentications]
    WHERE [personid] = @personid AND [requesttime] <= @leavetime ORDER BY [requesttime] DESC, [authenticationid] DESC;
    IF @area IS NULL OR EXISTS (SELECT 1 FROM [dbo].[effauthentications] WHERE [personid] = @personid AND [requesttime] > @leavetime)
        RETURN;
    EXEC [dbo].[writeauthentication] NULL, NULL, NULL, @personid, 1, @leavetime, NULL, NULL, NULL, 8, NULL, NULL, NULL, NULL, NULL, NULL, @authid OUTPUT;
END
GO
-- At csbehereglobals.autoleaveat every person still present gets a leave at that moment. Returns in
-- @nexttestafter the time until the next such moment (null when no time is set).
CREATE PROCEDURE [dbo].[logoutall] @nexttestafter time OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @at time, @now datetime = GETDATE(), @last datetime, @next datetime, @personid int;
    SELECT TOP 1 @at = [autoleaveat] FROM [dbo].[csbehereglobals];
    IF @at IS NULL
    BEGIN
        SET @nexttestafter = NULL;
        RETURN;
    END
    SET @last = CAST(CAST(@now AS date) AS datetime) + CAST(@at AS datetime);
    IF @last > @now SET @last = DATEADD(day, -1, @last);
    SET @next = DATEADD(day, 1, @last);
    DECLARE c CURSOR LOCAL FAST_FORWARD FOR
        SELECT p.[personid] FROM [dbo].[persons] p
        CROSS APPLY (SELECT TOP 1 a.[toareaid], a.[requesttime] FROM [dbo].[effauthentications] a
                     WHERE a.[personid] = p.[personid] AND a.[requesttime] <= @last
                     ORDER BY a.[requesttime] DESC, a.[authenticationid] DESC) st
        WHERE st.[toareaid] IS NOT NULL;
    OPEN c;
    FETCH NEXT FROM c INTO @personid;
    WHILE @@FETCH_STATUS = 0
    BEGIN
        EXEC [dbo].[writepersonautoleave] @personid, @last;
        FETCH NEXT FROM c INTO @personid;
    END
    CLOSE c;
    DEALLOCATE c;
    SET @nexttestafter = CAST(DATEADD(second, DATEDIFF(second, @now, @next), 0) AS time);
END
GO
-- Persons present in an activity that closes at the end of the shift leave once their shift (plus
-- the activity's delay) has ended, at that end.
CREATE PROCEDURE [dbo].[closeactivitiesatendofshift]
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @now datetime = GETDATE(), @personid int, @due datetime;
    DECLARE c CURSOR LOCAL FAST_FORWARD FOR
        SELECT st.[personid], MIN(x.[due])
        FROM [dbo].[personstates] st
        JOIN [dbo].[activities] act ON act.[activityid] = st.[activityid] AND act.[closeatendofshift] = 1
        CROSS APPLY (SELECT TOP 1 a.[requesttime] FROM [dbo].[effauthentications] a WHERE a.[personid] = st.[personid]
                     ORDER BY a.[requesttime] DESC, a.[authenticationid] DESC) la
        JOIN [dbo].[computepersonshifts](DATEADD(day, -2, @now), DATEADD(day, 1, @now)) s ON s.[personid] = st.[personid]
        CROSS APPLY (SELECT DATEADD(minute, CAST(act.[closeatendofshift_delay_hours] * 60 AS int), s.[maxdatetimeto]) AS [due]) x
        WHERE st.[toareaid] IS NOT NULL AND x.[due] <= @now AND la.[requesttime] < x.[due] AND s.[maxdatetimeto] > la.[requesttime]
        GROUP BY st.[personid];
    OPEN c;
    FETCH NEXT FROM c INTO @personid, @due;
    WHILE @@FETCH_STATUS = 0
    BEGIN
        EXEC [dbo].[writepersonautoleave] @personid, @due;
        FETCH NEXT FROM c INTO @personid, @due;
    END
    CLOSE c;
    DEALLOCATE c;
END
GO
-- Moves the persons relocationruleresult names to the rules' target area and activity with one
-- passage each; the result is the number of passages written.
CREATE PROCEDURE [dbo].[applyrelocationrules] @relocationtime datetime, @priority smallint, @relocationruleid smallint
AS
BEGIN
    DECLARE @t datetime = ISNULL(@relocationtime, GETDATE());
    INSERT INTO [dbo].[authentications] ([activityid], [accepted], [requesttime], [dbwritetime], [personid], [persondutyid], [toareaid], [authtype], [relocationruleid])
    SELECT r.[efftargetactivityid], 1, @t, GETDATE(), r.[personid], r.[persondutyid], r.[efftargetareaid], 12, r.[relocationruleid]
    FROM [dbo].[relocationruleresult](@t, @priority, @relocationruleid) r;
END
GO
------------------------------------------------------------------------------------------
-- Housekeeping
------------------------------------------------------------------------------------------
-- Joins person @otherid into person @masterid: passages, chips, duties, changes and the rest move to
-- the master, the other's external number becomes an alternate number, then the other is deleted.
CREATE PROCEDURE [dbo].[mergepeople] @masterid int, @otherid int
AS
BEGIN
    SET XACT_ABORT ON;
    SET NOCOUNT ON;
    IF @masterid IS NULL OR @otherid IS NULL OR @masterid = @otherid OR NOT EXISTS (SELECT 1 FROM [dbo].[persons] WHERE [personid] = @masterid)
    BEGIN
        RAISERROR (N'mergepeople: two different existing persons are needed', 16, 1);
        RETURN;
    END
    BEGIN TRANSACTION;
    UPDATE [dbo].[authentications] SET [personid] = @masterid WHERE [personid] = @otherid;
    UPDATE [dbo].[dooropenings] SET [personid] = @masterid WHERE [personid] = @otherid;
    UPDATE [dbo].[signals] SET [personid] = @masterid WHERE [personid] = @otherid;
    UPDATE [dbo].[personkeys] SET [personid] = @masterid WHERE [personid] = @otherid;
    UPDATE [dbo].[personkeyassignmenthistories] SET [personid] = @masterid WHERE [personid] = @otherid;
    UPDATE [dbo].[personduties] SET [personid] = @masterid WHERE [personid] = @otherid;
    UPDATE [dbo].[worktimechanges] SET [personid] = @masterid WHERE [personid] = @otherid;
    UPDATE [dbo].[worktimechanges] SET [madeby] = @masterid WHERE [madeby] = @otherid;
    UPDATE [dbo].[manualworktimes] SET [personid] = @masterid WHERE [personid] = @otherid;
    UPDATE [dbo].[manualworktimes] SET [approvedpersonid] = @masterid WHERE [approvedpersonid] = @otherid;
    UPDATE [dbo].[vacations] SET [createdby] = @masterid WHERE [createdby] = @otherid;
    UPDATE [dbo].[vacations] SET [lastchangedby] = @masterid WHERE [lastchangedby] = @otherid;
    UPDATE [dbo].[presenceauthorizations] SET [authorizedby] = @masterid WHERE [authorizedby] = @otherid;
    UPDATE [dbo].[authenticationexports] SET [personid] = @masterid WHERE [personid] = @otherid;
    UPDATE [dbo].[personalternatenrs] SET [personid] = @masterid WHERE [personid] = @otherid;
    INSERT INTO [dbo].[personalternatenrs] ([alternatenr], [personid])
    SELECT p.[mainexternalnr], @masterid FROM [dbo].[persons] p
    WHERE p.[personid] = @otherid AND p.[mainexternalnr] IS NOT NULL
      AND NOT EXISTS (SELECT 1 FROM [dbo].[personalternatenrs] a WHERE a.[alternatenr] = p.[mainexternalnr])
      AND NOT EXISTS (SELECT 1 FROM [dbo].[persons] m WHERE m.[personid] = @masterid AND m.[mainexternalnr] = p.[mainexternalnr]);
    INSERT INTO [dbo].[personroles] ([personid], [roleid])
    SELECT @masterid, r.[roleid] FROM [dbo].[personroles] r
    WHERE r.[personid] = @otherid AND NOT EXISTS (SELECT 1 FROM [dbo].[personroles] m WHERE m.[personid] = @masterid AND m.[roleid] = r.[roleid]);
    INSERT INTO [dbo].[personactivities] ([personid], [activityid])
    SELECT @masterid, a.[activityid] FROM [dbo].[personactivities] a
    WHERE a.[personid] = @otherid AND NOT EXISTS (SELECT 1 FROM [dbo].[personactivities] m WHERE m.[personid] = @masterid AND m.[activityid] = a.[activityid]);
    DELETE FROM [dbo].[personroles] WHERE [personid] = @otherid;
    DELETE FROM [dbo].[personactivities] WHERE [personid] = @otherid;
    DELETE FROM [dbo].[relatedpersons] WHERE [masterpersonid] = @otherid OR [relatedpersonid] = @otherid;
    DELETE FROM [dbo].[personmodulefavourites] WHERE [personid] = @otherid;
    DELETE FROM [dbo].[personcontrollerfavourites] WHERE [personid] = @otherid;
    DELETE FROM [dbo].[persongridwidths] WHERE [persongridoptionid] IN (SELECT [persongridoptionid] FROM [dbo].[persongridoptions] WHERE [personid] = @otherid);
    DELETE FROM [dbo].[persongridoptions] WHERE [personid] = @otherid;
    DELETE FROM [dbo].[persongridsorts] WHERE [personid] = @otherid;
    DELETE FROM [dbo].[personcheckboxes] WHERE [personid] = @otherid;
    DELETE FROM [dbo].[personints] WHERE [personid] = @otherid;
    DELETE FROM [dbo].[personstdactivities] WHERE [personid] = @otherid;
    DELETE FROM [dbo].[personswdevices] WHERE [personid] = @otherid;
    DELETE FROM [dbo].[personmailauthentdevices] WHERE [personmailid] IN (SELECT [personmailid] FROM [dbo].[personmails] WHERE [personid] = @otherid);
    DELETE FROM [dbo].[personmaillogs] WHERE [personmailid] IN (SELECT [personmailid] FROM [dbo].[personmails] WHERE [personid] = @otherid);
    DELETE FROM [dbo].[personmaillog_shiftbegin] WHERE [personmailid] IN (SELECT [personmailid] FROM [dbo].[personmails] WHERE [personid] = @otherid);
    DELETE FROM [dbo].[personmaillog_blockpresence] WHERE [personmailid] IN (SELECT [personmailid] FROM [dbo].[personmails] WHERE [personid] = @otherid);
    DELETE FROM [dbo].[personmails] WHERE [personid] = @otherid;
    UPDATE [dbo].[personsettingspersons] SET [personid] = @masterid WHERE [personid] = @otherid;
    DELETE FROM [dbo].[personsettingsareas] WHERE [pssetnr] IN (SELECT [pssetnr] FROM [dbo].[personsettingssets] WHERE [personid] = @otherid);
    DELETE FROM [dbo].[personsettingscontrollers] WHERE [pssetnr] IN (SELECT [pssetnr] FROM [dbo].[personsettingssets] WHERE [personid] = @otherid);
    DELETE FROM [dbo].[personsettingspersongroups] WHERE [pssetnr] IN (SELECT [pssetnr] FROM [dbo].[personsettingssets] WHERE [personid] = @otherid);
    DELETE FROM [dbo].[personsettingspersons] WHERE [pssetnr] IN (SELECT [pssetnr] FROM [dbo].[personsettingssets] WHERE [personid] = @otherid);
    DELETE FROM [dbo].[personsettingsteams] WHERE [pssetnr] IN (SELECT [pssetnr] FROM [dbo].[personsettingssets] WHERE [personid] = @otherid);
    DELETE FROM [dbo].[personsettingszones] WHERE [pssetnr] IN (SELECT [pssetnr] FROM [dbo].[personsettingssets] WHERE [personid] = @otherid);
    DELETE FROM [dbo].[personsettingsterminals] WHERE [pssetnr] IN (SELECT [pssetnr] FROM [dbo].[personsettingssets] WHERE [personid] = @otherid);
    DELETE FROM [dbo].[personsettingsauthentdevices] WHERE [pssetnr] IN (SELECT [pssetnr] FROM [dbo].[personsettingssets] WHERE [personid] = @otherid);
    DELETE FROM [dbo].[personsettingssets] WHERE [personid] = @otherid;
    DELETE FROM [dbo].[persons] WHERE [personid] = @otherid;
    COMMIT TRANSACTION;
END
GO
-- School-year change: for each class (person group) either move its people to the group named
-- newpersongroup (created when missing) and / or to team newteamid, or, with neither given,
-- deactivate them (they leave the school).
CREATE PROCEDURE [dbo].[transformclasses] @d [dbo].[t_classtransformdef] READONLY
AS
BEGIN
    SET XACT_ABORT ON;
    SET NOCOUNT ON;
    BEGIN TRANSACTION;
    INSERT INTO [dbo].[persongroups] ([name])
    SELECT DISTINCT d.[newpersongroup] FROM @d d
    WHERE d.[newpersongroup] IS NOT NULL AND NOT EXISTS (SELECT 1 FROM [dbo].[persongroups] g WHERE g.[name] = d.[newpersongroup]);
    DECLARE @map TABLE ([personid] int PRIMARY KEY, [newgroupid] int NULL, [newteamid] int NULL, [leave] bit NOT NULL);
    INSERT INTO @map
    SELECT p.[personid], (SELECT MIN(g.[persongroupid]) FROM [dbo].[persongroups] g WHERE g.[name] = d.[newpersongroup]), d.[newteamid],
           CASE WHEN d.[newpersongroup] IS NULL AND d.[newteamid] IS NULL THEN 1 ELSE 0 END
    FROM [dbo].[persons] p JOIN @d d ON d.[persongroupid] = p.[persongroupid]
    WHERE p.[deactivatedon] IS NULL;
    UPDATE p SET [persongroupid] = COALESCE(m.[newgroupid], p.[persongroupid]), [teamid] = COALESCE(m.[newteamid], p.[teamid]),
                 [deactivatedon] = CASE WHEN m.[leave] = 1 THEN CAST(CAST(GETDATE() AS date) AS datetime) ELSE p.[deactivatedon] END
    FROM [dbo].[persons] p JOIN @map m ON m.[personid] = p.[personid];
    COMMIT TRANSACTION;
END
GO
-- Takes the downloaded free-day blocks (externalfreedayblocks) into freedayblocks, matched by
-- externalid and category: new ones are added, changed ones updated, vanished ones removed.
CREATE PROCEDURE [dbo].[importexternalfreedayblocks]
AS
BEGIN
    SET XACT_ABORT ON;
    SET NOCOUNT ON;
    BEGIN TRANSACTION;
    UPDATE f SET [fromdate] = e.[fromdate], [todate] = e.[todate], [name] = e.[name]
    FROM [dbo].[freedayblocks] f JOIN [dbo].[externalfreedayblocks] e ON e.[id] = f.[externalid] AND e.[freeblockcatid] = f.[freeblockcatid];
    INSERT INTO [dbo].[freedayblocks] ([freeblockcatid], [fromdate], [todate], [name], [externalid])
    SELECT e.[freeblockcatid], e.[fromdate], e.[todate], e.[name], e.[id] FROM [dbo].[externalfreedayblocks] e
    WHERE NOT EXISTS (SELECT 1 FROM [dbo].[freedayblocks] f WHERE f.[externalid] = e.[id] AND f.[freeblockcatid] = e.[freeblockcatid]);
    DELETE f FROM [dbo].[freedayblocks] f
    WHERE f.[externalid] IS NOT NULL
      AND f.[freeblockcatid] IN (SELECT [freeblockcatid] FROM [dbo].[externalfreedayblocks])
      AND NOT EXISTS (SELECT 1 FROM [dbo].[externalfreedayblocks] e WHERE e.[id] = f.[externalid] AND e.[freeblockcatid] = f.[freeblockcatid]);
    COMMIT TRANSACTION;
END
GO
-- Takes the downloaded public holidays (externalholidays) into holidays, whole days with the activity
-- csbehereglobals.holidayimportactivityid (nothing happens while it is not set), matched by externalid.
CREATE PROCEDURE [dbo].[importexternalholidays]
AS
BEGIN
    SET XACT_ABORT ON;
    SET NOCOUNT ON;
    DECLARE @activityid int;
    SELECT TOP 1 @activityid = [holidayimportactivityid] FROM [dbo].[csbehereglobals];
    IF @activityid IS NULL RETURN;
    BEGIN TRANSACTION;
    UPDATE h SET [dt] = e.[dt], [name] = e.[name]
    FROM [dbo].[holidays] h JOIN [dbo].[externalholidays] e ON e.[id] = h.[externalid];
    INSERT INTO [dbo].[holidays] ([dt], [name], [timefrom], [timeto], [activityid], [externalid])
    SELECT e.[dt], e.[name], 0, 1, @activityid, e.[id] FROM [dbo].[externalholidays] e
    WHERE NOT EXISTS (SELECT 1 FROM [dbo].[holidays] h WHERE h.[externalid] = e.[id] OR CAST(h.[dt] AS date) = CAST(e.[dt] AS date));
    DELETE h FROM [dbo].[holidays] h
    WHERE h.[externalid] IS NOT NULL AND NOT EXISTS (SELECT 1 FROM [dbo].[externalholidays] e WHERE e.[id] = h.[externalid]);
    COMMIT TRANSACTION;
END
GO
-- Deletes the job runs (executioninfoes) older than @daycount days; @delcnt is how many.
CREATE PROCEDURE [dbo].[deletejobhistory] @daycount int, @delcnt int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM [dbo].[executioninfoes] WHERE [start] < DATEADD(day, -ISNULL(@daycount, 0), GETDATE());
    SET @delcnt = @@ROWCOUNT;
END
GO
-- Deletes vacations never authorized unless one of the person's roles keeps them (keepvacationmode
-- 1 always, 2 when the vacation starts within keepvacationsfrom to keepvacationsto).
CREATE PROCEDURE [dbo].[deleteunauthorizedvacations]
AS
BEGIN
    SET NOCOUNT ON;
    EXEC [dbo].[setupcontext_unknown];
    DELETE v FROM [dbo].[vacations] v
    JOIN [dbo].[personduties] pd ON pd.[persondutyid] = v.[persondutyid]
    WHERE v.[presauthid] IS NULL
      AND NOT EXISTS (SELECT 1 FROM [dbo].[person_allroles] ar
                      WHERE ar.[personid] = pd.[personid]
                        AND (ar.[keepvacationmode] = 1
                             OR (ar.[keepvacationmode] = 2 AND v.[datefrom] >= ISNULL(ar.[keepvacationsfrom], v.[datefrom])
                                                         AND v.[datefrom] <= ISNULL(ar.[keepvacationsto], v.[datefrom]))));
END
GO
-- Deletes the controller UDP traffic log older than globalints 'udpdatakeepdays' days (7 when unset).
CREATE PROCEDURE [dbo].[deleteoldudpdata]
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @days int = ISNULL((SELECT [intvalue] FROM [dbo].[globalints] WHERE [globalintid] = N'udpdatakeepdays'), 7);
    DELETE FROM [dbo].[udpdata_received] WHERE [dt] < DATEADD(day, -@days, GETDATE());
    DELETE FROM [dbo].[udpdata_sent] WHERE [dt] < DATEADD(day, -@days, GETDATE());
END
GO
-- Makes sure the activity category @actcatid exists with the name @name.
CREATE PROCEDURE [dbo].[EnsureActivityCategory] @actcatid smallint, @name nvarchar(255)
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE [dbo].[activitycategories] SET [name] = @name WHERE [actcatid] = @actcatid;
    IF @@ROWCOUNT = 0
        INSERT INTO [dbo].[activitycategories] ([actcatid], [name]) VALUES (@actcatid, @name);
END
GO
-- The person on whose behalf this connection changes data (read by the vacation delete trigger).
CREATE PROCEDURE [dbo].[setupcontext_person] @personid int
AS
BEGIN
    DECLARE @c varbinary(128) = CAST(ISNULL(@personid, 0) AS varbinary(4));
    SET CONTEXT_INFO @c;
END
GO
-- Data changed on this connection on behalf of nobody in particular (the service).
CREATE PROCEDURE [dbo].[setupcontext_unknown]
AS
BEGIN
    SET CONTEXT_INFO 0xFFFFFFFF;
END
GO
------------------------------------------------------------------------------------------
-- Vacation notifications (notificationstate: 0 waiting, 1 sending, 2 finished, 3 already authorized, 4 not found)
------------------------------------------------------------------------------------------
-- Takes the oldest waiting notification and marks it as being sent; null when none waits.
CREATE PROCEDURE [dbo].[startvacationnotification] @vacationid int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @taken TABLE ([vacationid] int);
    UPDATE TOP (1) n SET [notificationstate] = 1, [mailstart] = GETDATE()
    OUTPUT inserted.[vacationid] INTO @taken
    FROM [dbo].[vacationnotification] n WITH (UPDLOCK, READPAST)
    WHERE n.[notificationstate] = 0 AND n.[vacationid] = (SELECT MIN(m.[vacationid]) FROM [dbo].[vacationnotification] m WITH (READPAST) WHERE m.[notificationstate] = 0);
    SET @vacationid = (SELECT TOP 1 [vacationid] FROM @taken);
END
GO
CREATE PROCEDURE [dbo].[commitvacationnotification_finished] @vacationid int
AS
BEGIN
    UPDATE [dbo].[vacationnotification] SET [notificationstate] = 2, [mailend] = GETDATE() WHERE [vacationid] = @vacationid;
END
GO
CREATE PROCEDURE [dbo].[commitvacationnotification_alreadyauthorized] @vacationid int
AS
BEGIN
    UPDATE [dbo].[vacationnotification] SET [notificationstate] = 3, [mailend] = GETDATE() WHERE [vacationid] = @vacationid;
END
GO
CREATE PROCEDURE [dbo].[commitvacationnotification_notfound] @vacationid int
AS
BEGIN
    UPDATE [dbo].[vacationnotification] SET [notificationstate] = 4, [mailend] = GETDATE() WHERE [vacationid] = @vacationid;
END
GO
------------------------------------------------------------------------------------------
-- Triggers
------------------------------------------------------------------------------------------
-- A new vacation waiting for authorization is queued for notification of the managers.
CREATE TRIGGER [dbo].[tr_vacations_notification] ON [dbo].[vacations] AFTER INSERT
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO [dbo].[vacationnotification] ([vacationid], [notificationstate])
    SELECT i.[vacationid], 0 FROM inserted i WHERE i.[presauthid] IS NULL;
END
GO
-- A vacation is deleted only on behalf of someone (setupcontext_person / setupcontext_unknown);
-- its notification and mail log go with it (cascading foreign keys).
CREATE TRIGGER [dbo].[tr_vacations_delete] ON [dbo].[vacations] AFTER DELETE
AS
BEGIN
    SET NOCOUNT ON;
    IF CONTEXT_INFO() IS NULL
    BEGIN
        RAISERROR (N'a vacation may only be deleted after setupcontext_person or setupcontext_unknown', 16, 1);
        ROLLBACK TRANSACTION;
        RETURN;
    END
END
GO
------------------------------------------------------------------------------------------
-- Quartz.NET 3 ADO job store for SQL Server (table prefix QRTZ_)
------------------------------------------------------------------------------------------
CREATE TABLE [dbo].[QRTZ_CALENDARS] (
    [SCHED_NAME] nvarchar(120) NOT NULL,
    [CALENDAR_NAME] nvarchar(200) NOT NULL,
    [CALENDAR] varbinary(max) NOT NULL,
    CONSTRAINT [PK_QRTZ_CALENDARS] PRIMARY KEY CLUSTERED ([SCHED_NAME], [CALENDAR_NAME])
);
CREATE TABLE [dbo].[QRTZ_FIRED_TRIGGERS] (
    [SCHED_NAME] nvarchar(120) NOT NULL,
    [ENTRY_ID] nvarchar(140) NOT NULL,
    [TRIGGER_NAME] nvarchar(150) NOT NULL,
    [TRIGGER_GROUP] nvarchar(150) NOT NULL,
    [INSTANCE_NAME] nvarchar(200) NOT NULL,
    [FIRED_TIME] bigint NOT NULL,
    [SCHED_TIME] bigint NOT NULL,
    [PRIORITY] int NOT NULL,
    [STATE] nvarchar(16) NOT NULL,
    [JOB_NAME] nvarchar(150) NULL,
    [JOB_GROUP] nvarchar(150) NULL,
    [IS_NONCONCURRENT] bit NULL,
    [REQUESTS_RECOVERY] bit NULL,
    CONSTRAINT [PK_QRTZ_FIRED_TRIGGERS] PRIMARY KEY CLUSTERED ([SCHED_NAME], [ENTRY_ID])
);
CREATE TABLE [dbo].[QRTZ_PAUSED_TRIGGER_GRPS] (
    [SCHED_NAME] nvarchar(120) NOT NULL,
    [TRIGGER_GROUP] nvarchar(150) NOT NULL,
    CONSTRAINT [PK_QRTZ_PAUSED_TRIGGER_GRPS] PRIMARY KEY CLUSTERED ([SCHED_NAME], [TRIGGER_GROUP])
);
CREATE TABLE [dbo].[QRTZ_SCHEDULER_STATE] (
    [SCHED_NAME] nvarchar(120) NOT NULL,
    [INSTANCE_NAME] nvarchar(200) NOT NULL,
    [LAST_CHECKIN_TIME] bigint NOT NULL,
    [CHECKIN_INTERVAL] bigint NOT NULL,
    CONSTRAINT [PK_QRTZ_SCHEDULER_STATE] PRIMARY KEY CLUSTERED ([SCHED_NAME], [INSTANCE_NAME])
);
CREATE TABLE [dbo].[QRTZ_LOCKS] (
    [SCHED_NAME] nvarchar(120) NOT NULL,
    [LOCK_NAME] nvarchar(40) NOT NULL,
    CONSTRAINT [PK_QRTZ_LOCKS] PRIMARY KEY CLUSTERED ([SCHED_NAME], [LOCK_NAME])
);
CREATE TABLE [dbo].[QRTZ_JOB_DETAILS] (
    [SCHED_NAME] nvarchar(120) NOT NULL,
    [JOB_NAME] nvarchar(150) NOT NULL,
    [JOB_GROUP] nvarchar(150) NOT NULL,
    [DESCRIPTION] nvarchar(250) NULL,
    [JOB_CLASS_NAME] nvarchar(250) NOT NULL,
    [IS_DURABLE] bit NOT NULL,
    [IS_NONCONCURRENT] bit NOT NULL,
    [IS_UPDATE_DATA] bit NOT NULL,
    [REQUESTS_RECOVERY] bit NOT NULL,
    [JOB_DATA] varbinary(max) NULL,
    CONSTRAINT [PK_QRTZ_JOB_DETAILS] PRIMARY KEY CLUSTERED ([SCHED_NAME], [JOB_NAME], [JOB_GROUP])
);
CREATE TABLE [dbo].[QRTZ_TRIGGERS] (
    [SCHED_NAME] nvarchar(120) NOT NULL,
    [TRIGGER_NAME] nvarchar(150) NOT NULL,
    [TRIGGER_GROUP] nvarchar(150) NOT NULL,
    [JOB_NAME] nvarchar(150) NOT NULL,
    [JOB_GROUP] nvarchar(150) NOT NULL,
    [DESCRIPTION] nvarchar(250) NULL,
    [NEXT_FIRE_TIME] bigint NULL,
    [PREV_FIRE_TIME] bigint NULL,
    [PRIORITY] int NULL,
    [TRIGGER_STATE] nvarchar(16) NOT NULL,
    [TRIGGER_TYPE] nvarchar(8) NOT NULL,
    [START_TIME] bigint NOT NULL,
    [END_TIME] bigint NULL,
    [CALENDAR_NAME] nvarchar(200) NULL,
    [MISFIRE_INSTR] int NULL,
    [JOB_DATA] varbinary(max) NULL,
    CONSTRAINT [PK_QRTZ_TRIGGERS] PRIMARY KEY CLUSTERED ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP]),
    CONSTRAINT [FK_QRTZ_TRIGGERS_QRTZ_JOB_DETAILS] FOREIGN KEY ([SCHED_NAME], [JOB_NAME], [JOB_GROUP])
        REFERENCES [dbo].[QRTZ_JOB_DETAILS] ([SCHED_NAME], [JOB_NAME], [JOB_GROUP])
);
CREATE TABLE [dbo].[QRTZ_SIMPLE_TRIGGERS] (
    [SCHED_NAME] nvarchar(120) NOT NULL,
    [TRIGGER_NAME] nvarchar(150) NOT NULL,
    [TRIGGER_GROUP] nvarchar(150) NOT NULL,
    [REPEAT_COUNT] int NOT NULL,
    [REPEAT_INTERVAL] bigint NOT NULL,
    [TIMES_TRIGGERED] int NOT NULL,
    CONSTRAINT [PK_QRTZ_SIMPLE_TRIGGERS] PRIMARY KEY CLUSTERED ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP]),
    CONSTRAINT [FK_QRTZ_SIMPLE_TRIGGERS_QRTZ_TRIGGERS] FOREIGN KEY ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP])
        REFERENCES [dbo].[QRTZ_TRIGGERS] ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP]) ON DELETE CASCADE
);
CREATE TABLE [dbo].[QRTZ_SIMPROP_TRIGGERS] (
    [SCHED_NAME] nvarchar(120) NOT NULL,
    [TRIGGER_NAME] nvarchar(150) NOT NULL,
    [TRIGGER_GROUP] nvarchar(150) NOT NULL,
    [STR_PROP_1] nvarchar(512) NULL,
    [STR_PROP_2] nvarchar(512) NULL,
    [STR_PROP_3] nvarchar(512) NULL,
    [INT_PROP_1] int NULL,
    [INT_PROP_2] int NULL,
    [LONG_PROP_1] bigint NULL,
    [LONG_PROP_2] bigint NULL,
    [DEC_PROP_1] numeric(13, 4) NULL,
    [DEC_PROP_2] numeric(13, 4) NULL,
    [BOOL_PROP_1] bit NULL,
    [BOOL_PROP_2] bit NULL,
    [TIME_ZONE_ID] nvarchar(80) NULL,
    CONSTRAINT [PK_QRTZ_SIMPROP_TRIGGERS] PRIMARY KEY CLUSTERED ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP]),
    CONSTRAINT [FK_QRTZ_SIMPROP_TRIGGERS_QRTZ_TRIGGERS] FOREIGN KEY ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP])
        REFERENCES [dbo].[QRTZ_TRIGGERS] ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP]) ON DELETE CASCADE
);
CREATE TABLE [dbo].[QRTZ_CRON_TRIGGERS] (
    [SCHED_NAME] nvarchar(120) NOT NULL,
    [TRIGGER_NAME] nvarchar(150) NOT NULL,
    [TRIGGER_GROUP] nvarchar(150) NOT NULL,
    [CRON_EXPRESSION] nvarchar(120) NOT NULL,
    [TIME_ZONE_ID] nvarchar(80) NULL,
    CONSTRAINT [PK_QRTZ_CRON_TRIGGERS] PRIMARY KEY CLUSTERED ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP]),
    CONSTRAINT [FK_QRTZ_CRON_TRIGGERS_QRTZ_TRIGGERS] FOREIGN KEY ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP])
        REFERENCES [dbo].[QRTZ_TRIGGERS] ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP]) ON DELETE CASCADE
);
CREATE TABLE [dbo].[QRTZ_BLOB_TRIGGERS] (
    [SCHED_NAME] nvarchar(120) NOT NULL,
    [TRIGGER_NAME] nvarchar(150) NOT NULL,
    [TRIGGER_GROUP] nvarchar(150) NOT NULL,
    [BLOB_DATA] varbinary(max) NULL,
    CONSTRAINT [PK_QRTZ_BLOB_TRIGGERS] PRIMARY KEY CLUSTERED ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP]),
    CONSTRAINT [FK_QRTZ_BLOB_TRIGGERS_QRTZ_TRIGGERS] FOREIGN KEY ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP])
        REFERENCES [dbo].[QRTZ_TRIGGERS] ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP]) ON DELETE CASCADE
);
GO
CREATE INDEX [IDX_QRTZ_T_J] ON [dbo].[QRTZ_TRIGGERS] ([SCHED_NAME], [JOB_NAME], [JOB_GROUP]);
CREATE INDEX [IDX_QRTZ_T_C] ON [dbo].[QRTZ_TRIGGERS] ([SCHED_NAME], [CALENDAR_NAME]);
CREATE INDEX [IDX_QRTZ_T_N_G_STATE] ON [dbo].[QRTZ_TRIGGERS] ([SCHED_NAME], [TRIGGER_GROUP], [TRIGGER_STATE]);
CREATE INDEX [IDX_QRTZ_T_STATE] ON [dbo].[QRTZ_TRIGGERS] ([SCHED_NAME], [TRIGGER_STATE]);
CREATE INDEX [IDX_QRTZ_T_N_STATE] ON [dbo].[QRTZ_TRIGGERS] ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP], [TRIGGER_STATE]);
CREATE INDEX [IDX_QRTZ_T_NEXT_FIRE_TIME] ON [dbo].[QRTZ_TRIGGERS] ([SCHED_NAME], [NEXT_FIRE_TIME]);
CREATE INDEX [IDX_QRTZ_T_NFT_ST] ON [dbo].[QRTZ_TRIGGERS] ([SCHED_NAME], [TRIGGER_STATE], [NEXT_FIRE_TIME]);
CREATE INDEX [IDX_QRTZ_T_NFT_ST_MISFIRE] ON [dbo].[QRTZ_TRIGGERS] ([SCHED_NAME], [MISFIRE_INSTR], [NEXT_FIRE_TIME], [TRIGGER_STATE]);
CREATE INDEX [IDX_QRTZ_FT_TRIG_INST_NAME] ON [dbo].[QRTZ_FIRED_TRIGGERS] ([SCHED_NAME], [INSTANCE_NAME]);
CREATE INDEX [IDX_QRTZ_FT_J_G] ON [dbo].[QRTZ_FIRED_TRIGGERS] ([SCHED_NAME], [JOB_NAME], [JOB_GROUP]);
CREATE INDEX [IDX_QRTZ_FT_T_G] ON [dbo].[QRTZ_FIRED_TRIGGERS] ([SCHED_NAME], [TRIGGER_NAME], [TRIGGER_GROUP]);
GO
