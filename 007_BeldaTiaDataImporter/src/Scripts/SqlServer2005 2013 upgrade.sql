/* Statistics database of WebMonitor (SQL Server 2005): BeldaTia 2012 R2 SR to BeldaTia 2013 (schema 7).

   A request's categories are kept in the columns CategoriesId1 to CategoriesId3 of its day's detail
   table and in ActivityCategories (CategoriesId), and the daily activity in Activitylogs:
   ActivityCategories now refers to Activitylogs and ActivityStatistics goes. Detail tables of days
   the 2012 SR1 step left out get the category columns empty. The procedures follow; the surf time
   of a day is computed by SP_COMPUTE_SURFTIME, also per domain and per category and domain.

   Run batch by batch (between the GO lines) by
   SqlUpdaterWorker.UpgradeDbStructureToBeldatia2013, in the transaction of its connection. */

SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
ALTER TABLE [dbo].[ActivityCategories] DROP CONSTRAINT [FK_ActivityCategories_Activity]
GO
ALTER TABLE [dbo].[ActivityCategories] WITH CHECK ADD CONSTRAINT [FK_ActivityCategories_Activity] FOREIGN KEY([ActivityStatisticsId])
    REFERENCES [dbo].[Activitylogs] ([Id]) ON DELETE CASCADE
GO
EXEC sp_rename N'[dbo].[ActivityCategories].[CategoryId]', N'CategoriesId', N'COLUMN'
GO
DROP TABLE [dbo].[ActivityStatistics]
GO
DECLARE @TableName sysname, @Column nvarchar(600), @Sql nvarchar(1000)
DECLARE Tables CURSOR LOCAL FAST_FORWARD FOR
    SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME LIKE N'Activitylogs[_]%'
OPEN Tables
FETCH NEXT FROM Tables INTO @TableName
WHILE @@FETCH_STATUS = 0
BEGIN
    IF COL_LENGTH(N'[dbo].' + QUOTENAME(@TableName), N'Category1') IS NOT NULL
    BEGIN
        SET @Column = N'[dbo].' + QUOTENAME(@TableName) + N'.[Category1]'
        EXEC sp_rename @Column, N'CategoriesId1', N'COLUMN'
        SET @Column = N'[dbo].' + QUOTENAME(@TableName) + N'.[Category2]'
        EXEC sp_rename @Column, N'CategoriesId2', N'COLUMN'
        SET @Column = N'[dbo].' + QUOTENAME(@TableName) + N'.[Category3]'
        EXEC sp_rename @Column, N'CategoriesId3', N'COLUMN'
    END
    ELSE IF COL_LENGTH(N'[dbo].' + QUOTENAME(@TableName), N'CategoriesId1') IS NULL
    BEGIN
        SET @Sql = N'ALTER TABLE [dbo].' + QUOTENAME(@TableName) + N' ADD [CategoriesId1] [smallint] NULL, [CategoriesId2] [smallint] NULL, [CategoriesId3] [smallint] NULL'
        EXEC sp_executesql @Sql
    END
    FETCH NEXT FROM Tables INTO @TableName
END
CLOSE Tables
DEALLOCATE Tables
GO
DROP PROCEDURE [dbo].[SP_COMPUTE_USER_CATEGORY_SURFTIME]
GO
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- The detail table of a day, [Activitylogs_yyyy-MM-dd], made when it does not exist yet.
ALTER PROCEDURE [dbo].[SP_CREATE_DAILY_ACTIVITY_LOG]
    @Date datetime, @TableName sysname OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @Sql nvarchar(2000);
    SET @TableName = N'Activitylogs_' + CONVERT(nchar(10), @Date, 120);
    IF OBJECT_ID(N'[dbo].' + QUOTENAME(@TableName), N'U') IS NOT NULL RETURN;
    SET @Sql = N'CREATE TABLE [dbo].' + QUOTENAME(@TableName) + N' ([Id] [bigint] IDENTITY(1,1) NOT NULL PRIMARY KEY, [StartTime] [datetime] NOT NULL, '
        + N'[EndTime] [datetime] NULL, [UserId] [int] NULL, [ComputerId] [int] NULL, [SiteId] [int] NULL, [PolicyId] [int] NULL, [ThreatId] [int] NULL, '
        + N'[Type] [smallint] NOT NULL, [Download] [bigint] NOT NULL DEFAULT (0), [Upload] [bigint] NOT NULL DEFAULT (0), [MimeTypeId] [int] NULL, '
        + N'[RealTypeId] [int] NULL, [ReputatonIndex] [smallint] NULL, [FullUrl] [nvarchar](4000) NULL, '
        + N'[CategoriesId1] [smallint] NULL, [CategoriesId2] [smallint] NULL, [CategoriesId3] [smallint] NULL)';
    EXEC sp_executesql @Sql;
END
GO

SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- One request of a daily activity row in one of its categories.
ALTER PROCEDURE [dbo].[SP_ADD_ACTIVITY_CATEGORIES]
    @ActivityId bigint, @CategoryId int, @BytesIn bigint, @BytesOut bigint
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE [dbo].[ActivityCategories] SET Hits = Hits + 1, Download = Download + @BytesIn, Upload = Upload + @BytesOut
        WHERE ActivityStatisticsId = @ActivityId AND CategoriesId = @CategoryId;
    IF @@ROWCOUNT = 0
        INSERT INTO [dbo].[ActivityCategories] (ActivityStatisticsId, CategoriesId, Hits, Download, Upload)
            VALUES (@ActivityId, @CategoryId, 1, @BytesIn, @BytesOut);
END
GO

SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- Adds one request (allowed, 1) or block (2 to 5) to the daily activity (Activitylogs), the daily statistics and
-- the detail table of its day, with the first three of its categories.
ALTER PROCEDURE [dbo].[SP_ADD_DAILY_ACTIVITY_LOG]
    @DateTime datetime, @EndTime datetime, @ActivityType smallint, @Site nvarchar(255), @UserName nvarchar(255),
    @Computer nvarchar(64), @Category nvarchar(4000), @DomainName nvarchar(255), @Reputation smallint,
    @MimeType nvarchar(255), @RealType nvarchar(255), @PolicyId int, @ThreatId int, @BytesIn bigint, @BytesOut bigint,
    @FullUrl nvarchar(4000)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @LogDay datetime, @Allowed int, @UserId int, @ComputerId int, @DomainId int, @SiteId int, @MimeTypeId int,
        @RealTypeId int, @ActivityId bigint, @CategoryId1 int, @CategoryId2 int, @CategoryId3 int, @TableName sysname, @Sql nvarchar(2000);
    SELECT @DateTime = ISNULL(@DateTime, GETDATE()), @BytesIn = ISNULL(@BytesIn, 0), @BytesOut = ISNULL(@BytesOut, 0),
        @Allowed = CASE WHEN @ActivityType = 1 THEN 1 ELSE 0 END;
    SET @LogDay = DATEADD(day, DATEDIFF(day, 0, @DateTime), 0);

    SELECT @UserId = Id FROM [dbo].[Users] WHERE Name = @UserName;
    IF @UserId IS NULL AND @UserName <> N''
    BEGIN
        INSERT INTO [dbo].[Users] (Name) VALUES (@UserName);
        SET @UserId = SCOPE_IDENTITY();
    END
    SELECT @ComputerId = Id FROM [dbo].[Computers] WHERE IpAddress = @Computer;
    IF @ComputerId IS NULL AND @Computer <> N''
    BEGIN
        INSERT INTO [dbo].[Computers] (IpAddress) VALUES (@Computer);
        SET @ComputerId = SCOPE_IDENTITY();
    END
    EXEC [dbo].[SP_ADD_DOMAIN] @DomainName, @DomainId OUTPUT;
    EXEC [dbo].[SP_ADD_SITE] @Site, @DomainId, @SiteId OUTPUT;
    SELECT @MimeTypeId = Id FROM [dbo].[Mimetypes] WHERE Name = @MimeType;
    IF @MimeTypeId IS NULL AND @MimeType <> N''
    BEGIN
        INSERT INTO [dbo].[Mimetypes] (Name) VALUES (@MimeType);
        SET @MimeTypeId = SCOPE_IDENTITY();
    END
    SELECT @RealTypeId = Id FROM [dbo].[Realtypes] WHERE Name = @RealType;
    IF @RealTypeId IS NULL AND @RealType <> N''
    BEGIN
        INSERT INTO [dbo].[Realtypes] (Name) VALUES (@RealType);
        SET @RealTypeId = SCOPE_IDENTITY();
    END

    SELECT TOP 1 @ActivityId = Id FROM [dbo].[Activitylogs]
        WHERE DataStamp = @LogDay AND ActivityType = @ActivityType AND ISNULL(UserId, -1) = ISNULL(@UserId, -1)
          AND ISNULL(SiteId, -1) = ISNULL(@SiteId, -1) AND ISNULL(PolicyId, -1) = ISNULL(@PolicyId, -1) AND ISNULL(ThreatId, -1) = ISNULL(@ThreatId, -1);
    IF @ActivityId IS NULL
    BEGIN
        INSERT INTO [dbo].[Activitylogs] (DataStamp, UserId, SiteId, PolicyId, ThreatId, ActivityType, HitsCount, Download, Upload)
            VALUES (@LogDay, @UserId, @SiteId, @PolicyId, @ThreatId, @ActivityType, 1, @BytesIn, @BytesOut);
        SET @ActivityId = SCOPE_IDENTITY();
    END
    ELSE
        UPDATE [dbo].[Activitylogs] SET HitsCount = HitsCount + 1, Download = Download + @BytesIn, Upload = Upload + @BytesOut WHERE Id = @ActivityId;
    EXEC [dbo].[SP_ADD_DAILY_ACTIVITY_CATEGORIES] @ActivityId, @Category, @LogDay, @Allowed, @BytesIn, @BytesOut,
        @CategoryId1 OUTPUT, @CategoryId2 OUTPUT, @CategoryId3 OUTPUT;

    IF @UserId IS NOT NULL
    BEGIN
        UPDATE [dbo].[UsersStatistics] SET Hits = Hits + @Allowed, Blocks = Blocks + 1 - @Allowed, Download = Download + @BytesIn, Upload = Upload + @BytesOut
            WHERE UserId = @UserId AND [Date] = @LogDay;
        IF @@ROWCOUNT = 0
            INSERT INTO [dbo].[UsersStatistics] (UserId, [Date], Hits, Blocks, Download, Upload) VALUES (@UserId, @LogDay, @Allowed, 1 - @Allowed, @BytesIn, @BytesOut);
    END
    IF @SiteId IS NOT NULL
    BEGIN
        UPDATE [dbo].[SitesStatistics] SET Hits = Hits + @Allowed, Blocks = Blocks + 1 - @Allowed, Download = Download + @BytesIn, Upload = Upload + @BytesOut
            WHERE SiteId = @SiteId AND [Date] = @LogDay;
        IF @@ROWCOUNT = 0
            INSERT INTO [dbo].[SitesStatistics] (SiteId, [Date], Hits, Blocks, Download, Upload) VALUES (@SiteId, @LogDay, @Allowed, 1 - @Allowed, @BytesIn, @BytesOut);
    END
    IF @DomainId IS NOT NULL
    BEGIN
        UPDATE [dbo].[DomainsStatistics] SET Hits = Hits + @Allowed, Blocks = Blocks + 1 - @Allowed, Download = Download + @BytesIn, Upload = Upload + @BytesOut
            WHERE DomainId = @DomainId AND [Date] = @LogDay;
        IF @@ROWCOUNT = 0
            INSERT INTO [dbo].[DomainsStatistics] (DomainId, [Date], Hits, Blocks, Download, Upload) VALUES (@DomainId, @LogDay, @Allowed, 1 - @Allowed, @BytesIn, @BytesOut);
    END

    EXEC [dbo].[SP_CREATE_DAILY_ACTIVITY_LOG] @LogDay, @TableName OUTPUT;
    SET @Sql = N'INSERT INTO [dbo].' + QUOTENAME(@TableName) + N' (StartTime, EndTime, UserId, ComputerId, SiteId, PolicyId, ThreatId, Type, Download, Upload, '
        + N'MimeTypeId, RealTypeId, ReputatonIndex, FullUrl, CategoriesId1, CategoriesId2, CategoriesId3) '
        + N'VALUES (@StartTime, @EndTime, @UserId, @ComputerId, @SiteId, @PolicyId, @ThreatId, @Type, @Download, @Upload, @MimeTypeId, @RealTypeId, @Reputation, @FullUrl, @CategoryId1, @CategoryId2, @CategoryId3)';
    EXEC sp_executesql @Sql,
        N'@StartTime datetime, @EndTime datetime, @UserId int, @ComputerId int, @SiteId int, @PolicyId int, @ThreatId int, @Type smallint, @Download bigint, @Upload bigint, @MimeTypeId int, @RealTypeId int, @Reputation smallint, @FullUrl nvarchar(4000), @CategoryId1 int, @CategoryId2 int, @CategoryId3 int',
        @DateTime, @EndTime, @UserId, @ComputerId, @SiteId, @PolicyId, @ThreatId, @ActivityType, @BytesIn, @BytesOut, @MimeTypeId, @RealTypeId, @Reputation, @FullUrl,
        @CategoryId1, @CategoryId2, @CategoryId3;
END
GO

SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- The surf time of a day: for each user, the minutes in which an allowed request of the user was
-- running, in total and per site, domain, category and category and domain. Run again for a day, it
-- replaces the day's figures.
CREATE PROCEDURE [dbo].[SP_COMPUTE_SURFTIME]
    @DATEVALUE datetime
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @Date datetime, @LogDay datetime, @TableName sysname, @Minutes nvarchar(1000), @Categories nvarchar(1000), @Sql nvarchar(3000);
    SET @Date = ISNULL(@DATEVALUE, GETDATE());
    SET @LogDay = DATEADD(day, DATEDIFF(day, 0, @Date), 0);
    SET @TableName = N'Activitylogs_' + CONVERT(nchar(10), @Date, 120);
    DELETE FROM [dbo].[UserSurfTime] WHERE [Date] = @LogDay;
    DELETE FROM [dbo].[UserSiteSurfTime] WHERE [Date] = @LogDay;
    DELETE FROM [dbo].[UserCategorySurfTime] WHERE [Date] = @LogDay;
    DELETE FROM [dbo].[UserDomainSurfTime] WHERE [Date] = @LogDay;
    DELETE FROM [dbo].[UserCategoryDomainSurfTime] WHERE [Date] = @LogDay;
    IF OBJECT_ID(N'[dbo].' + QUOTENAME(@TableName), N'U') IS NULL RETURN;
    SET @Minutes = N' FROM [dbo].[Minutes] m INNER JOIN [dbo].' + QUOTENAME(@TableName) + N' a ON DATEADD(second, 59, m.[Minute]) >= DATEADD(day, -DATEDIFF(day, 0, a.StartTime), a.StartTime)'
        + N' AND m.[Minute] <= DATEADD(day, -DATEDIFF(day, 0, ISNULL(a.EndTime, a.StartTime)), ISNULL(a.EndTime, a.StartTime)) WHERE a.Type = 1 AND a.UserId IS NOT NULL';
    SET @Sql = N'INSERT INTO [dbo].[UserSurfTime] (UserId, [Date], SurfTime) SELECT a.UserId, @LogDay, COUNT(DISTINCT m.[Minute])' + @Minutes + N' GROUP BY a.UserId';
    EXEC sp_executesql @Sql, N'@LogDay datetime', @LogDay;
    SET @Sql = N'INSERT INTO [dbo].[UserSiteSurfTime] (UserId, SiteId, [Date], SurfTime) SELECT a.UserId, a.SiteId, @LogDay, COUNT(DISTINCT m.[Minute])' + @Minutes
        + N' AND a.SiteId IS NOT NULL GROUP BY a.UserId, a.SiteId';
    EXEC sp_executesql @Sql, N'@LogDay datetime', @LogDay;
    SET @Sql = N'INSERT INTO [dbo].[UserDomainSurfTime] (UserId, DomainId, [Date], SurfTime) SELECT a.UserId, s.DomainId, @LogDay, COUNT(DISTINCT m.[Minute])'
        + REPLACE(@Minutes, N' WHERE ', N' INNER JOIN [dbo].[Sites] s ON s.Id = a.SiteId WHERE ') + N' AND s.DomainId IS NOT NULL GROUP BY a.UserId, s.DomainId';
    EXEC sp_executesql @Sql, N'@LogDay datetime', @LogDay;
    SET @Categories = REPLACE(@Minutes, N' WHERE ', N' INNER JOIN [dbo].[Categories] c ON c.Id IN (a.CategoriesId1, a.CategoriesId2, a.CategoriesId3)'
        + N' LEFT OUTER JOIN [dbo].[Sites] s ON s.Id = a.SiteId WHERE ');
    SET @Sql = N'INSERT INTO [dbo].[UserCategorySurfTime] (UserId, CategoryId, [Date], SurfTime) SELECT a.UserId, c.Id, @LogDay, COUNT(DISTINCT m.[Minute])'
        + @Categories + N' GROUP BY a.UserId, c.Id';
    EXEC sp_executesql @Sql, N'@LogDay datetime', @LogDay;
    SET @Sql = N'INSERT INTO [dbo].[UserCategoryDomainSurfTime] (UserId, CategoryId, DomainId, [Date], SurfTime) SELECT a.UserId, c.Id, s.DomainId, @LogDay, COUNT(DISTINCT m.[Minute])'
        + @Categories + N' AND s.DomainId IS NOT NULL GROUP BY a.UserId, c.Id, s.DomainId';
    EXEC sp_executesql @Sql, N'@LogDay datetime', @LogDay;
END
GO

SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- Empties the statistics: the activity, the daily statistics, the surf time and the detail tables
-- of every day.
ALTER PROCEDURE [dbo].[SP_DELETE_ALL]
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @TableName sysname, @Sql nvarchar(500);
    DELETE FROM [dbo].[ActivityCategories];
    DELETE FROM [dbo].[Activitylogs];
    DELETE FROM [dbo].[UsersStatistics];
    DELETE FROM [dbo].[SitesStatistics];
    DELETE FROM [dbo].[DomainsStatistics];
    DELETE FROM [dbo].[CategoriesStatistics];
    DELETE FROM [dbo].[UserSurfTime];
    DELETE FROM [dbo].[UserSiteSurfTime];
    DELETE FROM [dbo].[UserCategorySurfTime];
    DELETE FROM [dbo].[UserDomainSurfTime];
    DELETE FROM [dbo].[UserCategoryDomainSurfTime];
    DELETE FROM [dbo].[AlertLogs];
    DELETE FROM [dbo].[SearchTermLogs];
    DECLARE Tables CURSOR LOCAL FAST_FORWARD FOR
        SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME LIKE N'Activitylogs[_]%';
    OPEN Tables;
    FETCH NEXT FROM Tables INTO @TableName;
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @Sql = N'DELETE FROM [dbo].' + QUOTENAME(@TableName);
        EXEC sp_executesql @Sql;
        FETCH NEXT FROM Tables INTO @TableName;
    END
    CLOSE Tables;
    DEALLOCATE Tables;
END
GO

SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- The data retention: activity, statistics, surf time, alerts and searches older than @RetentionDate are
-- removed, and the detail tables of the days before @DetailedRetentionDate are dropped.
ALTER PROCEDURE [dbo].[SP_DO_MAINTENANCE]
    @RetentionDate datetime, @DetailedRetentionDate datetime
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @LogDay datetime, @TableName sysname, @Sql nvarchar(500);
    SET @LogDay = DATEADD(day, DATEDIFF(day, 0, @RetentionDate), 0);
    DELETE FROM [dbo].[Activitylogs] WHERE DataStamp < @LogDay;
    DELETE FROM [dbo].[UsersStatistics] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[SitesStatistics] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[DomainsStatistics] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[CategoriesStatistics] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[UserSurfTime] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[UserSiteSurfTime] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[UserCategorySurfTime] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[UserDomainSurfTime] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[UserCategoryDomainSurfTime] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[AlertLogs] WHERE DataStamp < @LogDay;
    DELETE FROM [dbo].[SearchTermLogs] WHERE DataStamp < @LogDay;
    DECLARE Tables CURSOR LOCAL FAST_FORWARD FOR
        SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES
        WHERE TABLE_NAME LIKE N'Activitylogs[_]%' AND SUBSTRING(TABLE_NAME, 14, 10) < CONVERT(nchar(10), @DetailedRetentionDate, 120);
    OPEN Tables;
    FETCH NEXT FROM Tables INTO @TableName;
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @Sql = N'DROP TABLE [dbo].' + QUOTENAME(@TableName);
        EXEC sp_executesql @Sql;
        FETCH NEXT FROM Tables INTO @TableName;
    END
    CLOSE Tables;
    DEALLOCATE Tables;
END
GO
