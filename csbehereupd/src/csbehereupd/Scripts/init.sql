-- CSBeHere database bootstrap: the three tables the updater itself reads and writes.
-- Run once in a new, empty database; it marks the database at version 121 in state 0,
-- so that DBUpdater.UpdateDB (the CsbehereUpdater program) runs the embedded baseline
-- script update122, which creates the rest of the schema and brings dbversion to 122.
SET ANSI_NULLS ON;
SET QUOTED_IDENTIFIER ON;
GO
-- <generated tables>
CREATE TABLE [dbo].[csbehereglobals] (
    [id] int NOT NULL,
    [dbversion] int NOT NULL,
    [dbstate] smallint NOT NULL,
    [autoleaveat] time NULL,
    [l] varbinary(max) NULL,
    [lid] int NULL,
    [cid] int NULL,
    [backupspath] nvarchar(max) NULL,
    [bakalariconnectionstring] nvarchar(max) NULL,
    [failuresignal] tinyint NOT NULL,
    [successsignal] tinyint NOT NULL,
    [corruptedsignal] tinyint NOT NULL,
    [unknownsignal] tinyint NOT NULL,
    [holidayimportactivityid] int NULL,
    [allowwiegand26] bit NULL,
    [controllerofflinenotificationtimeout_secs] int NOT NULL,
    [activitylengthmode] smallint NOT NULL,
    CONSTRAINT [PK_csbehereglobals] PRIMARY KEY CLUSTERED ([id])
);
GO
-- </generated tables>
CREATE TABLE [dbo].[updatelogs] (
    [updatelogid] int IDENTITY(1,1) NOT NULL,
    [fromversion] int NOT NULL,
    [toversion] int NOT NULL,
    [start] datetime NOT NULL,
    [finished] datetime NULL,
    [error] nvarchar(max) NULL,
    CONSTRAINT [PK_updatelogs] PRIMARY KEY CLUSTERED ([updatelogid])
);
GO
CREATE TABLE [dbo].[updatescripts] (
    [updatelogid] int NOT NULL,
    [version] smallint NOT NULL,
    [script] nvarchar(max) NOT NULL,
    [scripthash_sha] binary(20) NOT NULL,
    [started] datetime NOT NULL,
    [ended] datetime NULL,
    CONSTRAINT [PK_updatescripts] PRIMARY KEY CLUSTERED ([updatelogid], [version]),
    CONSTRAINT [FK_updatescripts_updatelogs] FOREIGN KEY ([updatelogid]) REFERENCES [dbo].[updatelogs] ([updatelogid])
);
GO
INSERT INTO [dbo].[csbehereglobals] ([id], [dbversion], [dbstate], [failuresignal], [successsignal], [corruptedsignal], [unknownsignal], [controllerofflinenotificationtimeout_secs], [activitylengthmode])
VALUES (1, 121, 0, 0, 0, 0, 0, 300, 1);
GO
