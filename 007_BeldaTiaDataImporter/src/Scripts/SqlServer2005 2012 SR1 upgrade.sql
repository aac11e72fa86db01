/* Statistics database of WebMonitor (SQL Server 2005): BeldaTia 2012 SR1 to BeldaTia 2012 R2.

   Alerts: the alerts that fired (AlertLogs, added by SP_ADD_ALERTLOG), each with its alert
   (Alerts) and the user it fired for; a missing user means all users. The daily activity gets the
   table it is kept in from 2013 on, Activitylogs (one row per day, user, site, policy, threat and
   activity type, the day in DataStamp); the next step moves the rows of ActivityStatistics into it.

   Run batch by batch (between the GO lines) by SqlUpdaterWorker.UpgradeDBToSr2, in the
   transaction of its connection. */

SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
CREATE TABLE [dbo].[Activitylogs](
    [Id] [bigint] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataStamp] [datetime] NOT NULL,
    [UserId] [int] NULL REFERENCES [dbo].[Users] ([Id]),
    [SiteId] [int] NULL REFERENCES [dbo].[Sites] ([Id]),
    [PolicyId] [int] NULL REFERENCES [dbo].[Policies] ([Id]),
    [ThreatId] [int] NULL REFERENCES [dbo].[Threats] ([Id]),
    [ActivityType] [smallint] NOT NULL,
    [HitsCount] [int] NOT NULL DEFAULT (0),
    [Download] [bigint] NOT NULL DEFAULT (0),
    [Upload] [bigint] NOT NULL DEFAULT (0)
) ON [PRIMARY]
GO
CREATE NONCLUSTERED INDEX [IX_Activitylogs_DataStamp] ON [dbo].[Activitylogs] ([DataStamp] ASC)
GO
CREATE TABLE [dbo].[Alerts](
    [Id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] [nvarchar](255) NOT NULL,
    [AlertType] [smallint] NOT NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[AlertLogs](
    [Id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AlertLogId] [int] NOT NULL REFERENCES [dbo].[Alerts] ([Id]),
    [UserId] [int] NULL REFERENCES [dbo].[Users] ([Id]),
    [DataStamp] [datetime] NOT NULL,
    [NotificationMessage] [nvarchar](4000) NULL,
    [IsApproved] [char](1) NOT NULL DEFAULT ('F'),
    [Details] [nvarchar](4000) NULL,
    [EmailAddress] [nvarchar](255) NULL
) ON [PRIMARY]
GO
CREATE NONCLUSTERED INDEX [IX_AlertLogs_DataStamp] ON [dbo].[AlertLogs] ([DataStamp] ASC)
GO
-- An alert that fired. A missing user name means the alert applies to all users.
CREATE PROCEDURE [dbo].[SP_ADD_ALERTLOG]
    @Name nvarchar(255), @AlertType smallint, @DataStamp datetime, @UserName nvarchar(255), @EmailMessage nvarchar(4000),
    @Details nvarchar(4000), @EmailAddress nvarchar(255), @AlertLogId int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @AlertId int, @UserId int;
    SET @Name = ISNULL(@Name, N'');
    SELECT TOP 1 @AlertId = Id FROM [dbo].[Alerts] WHERE Name = @Name AND AlertType = @AlertType;
    IF @AlertId IS NULL
    BEGIN
        INSERT INTO [dbo].[Alerts] (Name, AlertType) VALUES (@Name, @AlertType);
        SET @AlertId = SCOPE_IDENTITY();
    END
    SELECT @UserId = Id FROM [dbo].[Users] WHERE Name = @UserName;
    IF @UserId IS NULL AND @UserName <> N''
    BEGIN
        INSERT INTO [dbo].[Users] (Name) VALUES (@UserName);
        SET @UserId = SCOPE_IDENTITY();
    END
    INSERT INTO [dbo].[AlertLogs] (AlertLogId, UserId, DataStamp, NotificationMessage, Details, EmailAddress) VALUES (@AlertId, @UserId, ISNULL(@DataStamp, GETDATE()), @EmailMessage, @Details, @EmailAddress);
    SET @AlertLogId = SCOPE_IDENTITY();
END
GO
