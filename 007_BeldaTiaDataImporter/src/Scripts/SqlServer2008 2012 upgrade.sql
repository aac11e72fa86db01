/* Statistics database of WebMonitor (SQL Server 2008 and later): BeldaTia 2012 to BeldaTia 2012 SR1.

   The categories of a request are kept with the request instead of with its site: the daily
   activity (ActivityStatistics) is split over its categories in the new ActivityCategories, and
   each day's detail table [Activitylogs_yyyy-MM-dd] gets the columns Category1 to Category3. The
   names of sites, domains and search terms become Unicode. SitesCategories and
   SP_ADD_SITE_CATEGORY go.

   Run task by task by SqlUpdaterWorker.ExecuteTask, in the transaction of its connection: a task is
   the text after its "Object:" line up to the next one, sent batch by batch between the GO lines;
   a procedure is written here as CREATE PROCEDURE and run as ALTER PROCEDURE where the task alters
   it. SqlUpdaterWorker then makes the names Unicode, fills ActivityCategories and the category
   columns day by day from SitesCategories, and drops SitesCategories. */

/****** Object:  StoredProcedure [dbo].[SP_ADD_ACTIVITY_CATEGORIES]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- One request of a daily activity row in one of its categories.
CREATE PROCEDURE [dbo].[SP_ADD_ACTIVITY_CATEGORIES]
    @ActivityId bigint, @CategoryId int, @BytesIn bigint, @BytesOut bigint
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE [dbo].[ActivityCategories] SET Hits = Hits + 1, Download = Download + @BytesIn, Upload = Upload + @BytesOut
        WHERE ActivityStatisticsId = @ActivityId AND CategoryId = @CategoryId;
    IF @@ROWCOUNT = 0
        INSERT INTO [dbo].[ActivityCategories] (ActivityStatisticsId, CategoryId, Hits, Download, Upload)
            VALUES (@ActivityId, @CategoryId, 1, @BytesIn, @BytesOut);
END
GO

/****** Object:  StoredProcedure [dbo].[SP_ADD_DAILY_ACTIVITY_CATEGORIES]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- The categories of one request, a comma separated list of names: each new one is added to the
-- daily activity row and to the day's category statistics; the first three are returned.
CREATE PROCEDURE [dbo].[SP_ADD_DAILY_ACTIVITY_CATEGORIES]
    @ActivityId bigint, @Category nvarchar(4000), @LogDay date, @Allowed int, @BytesIn bigint, @BytesOut bigint,
    @CategoryId1 int OUTPUT, @CategoryId2 int OUTPUT, @CategoryId3 int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @Rest nvarchar(4000), @Name nvarchar(4000), @Separator int, @CategoryId int, @Count int;
    SELECT @Rest = ISNULL(@Category, N''), @Count = 0, @CategoryId1 = NULL, @CategoryId2 = NULL, @CategoryId3 = NULL;
    WHILE LTRIM(RTRIM(@Rest)) <> N''
    BEGIN
        SET @Separator = CHARINDEX(N',', @Rest);
        IF @Separator = 0
            SELECT @Name = LTRIM(RTRIM(@Rest)), @Rest = N'';
        ELSE
            SELECT @Name = LTRIM(RTRIM(LEFT(@Rest, @Separator - 1))), @Rest = SUBSTRING(@Rest, @Separator + 1, 4000);
        SET @CategoryId = NULL;
        IF @Name <> N''
        BEGIN
            SELECT @CategoryId = Id FROM [dbo].[Categories] WHERE Name = @Name;
            IF @CategoryId IS NULL
            BEGIN
                INSERT INTO [dbo].[Categories] (Name) VALUES (@Name);
                SET @CategoryId = SCOPE_IDENTITY();
            END
        END
        IF @CategoryId IS NOT NULL AND @CategoryId NOT IN (ISNULL(@CategoryId1, -1), ISNULL(@CategoryId2, -1), ISNULL(@CategoryId3, -1))
        BEGIN
            SET @Count = @Count + 1;
            IF @Count = 1 SET @CategoryId1 = @CategoryId;
            ELSE IF @Count = 2 SET @CategoryId2 = @CategoryId;
            ELSE IF @Count = 3 SET @CategoryId3 = @CategoryId;
            EXEC [dbo].[SP_ADD_ACTIVITY_CATEGORIES] @ActivityId, @CategoryId, @BytesIn, @BytesOut;
            EXEC [dbo].[SP_ADD_CATEGORY_STATISTICS] @CategoryId, @LogDay, @Allowed, @BytesIn, @BytesOut;
        END
    END
END
GO

/****** Object:  Table [dbo].[ACTIVITYCATEGORIES]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
CREATE TABLE [dbo].[ActivityCategories](
    [ActivityStatisticsId] [bigint] NOT NULL,
    [CategoryId] [int] NOT NULL,
    [Hits] [int] NOT NULL DEFAULT (0),
    [Download] [bigint] NOT NULL DEFAULT (0),
    [Upload] [bigint] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_ActivityCategories] PRIMARY KEY CLUSTERED ([ActivityStatisticsId] ASC, [CategoryId] ASC)
) ON [PRIMARY]
GO
ALTER TABLE [dbo].[ActivityCategories] WITH CHECK ADD CONSTRAINT [FK_ActivityCategories_Activity] FOREIGN KEY([ActivityStatisticsId])
    REFERENCES [dbo].[ActivityStatistics] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [dbo].[ActivityCategories] WITH CHECK ADD CONSTRAINT [FK_ActivityCategories_Category] FOREIGN KEY([CategoryId])
    REFERENCES [dbo].[Categories] ([Id])
GO

/****** Object:  StoredProcedure [dbo].[SP_ADD_DOMAIN]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- The id of a domain, added when it is new; an empty name has none.
CREATE PROCEDURE [dbo].[SP_ADD_DOMAIN]
    @Name nvarchar(255), @DomainId int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @DomainId = NULL;
    IF LTRIM(RTRIM(ISNULL(@Name, N''))) = N'' RETURN;
    SELECT @DomainId = Id FROM [dbo].[Domains] WHERE Name = @Name;
    IF @DomainId IS NULL
    BEGIN
        INSERT INTO [dbo].[Domains] (Name) VALUES (@Name);
        SET @DomainId = SCOPE_IDENTITY();
    END
END
GO

/****** Object:  StoredProcedure [dbo].[SP_ADD_SITE]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- The id of a site, added when it is new, with its domain when it has none yet.
CREATE PROCEDURE [dbo].[SP_ADD_SITE]
    @Name nvarchar(255), @DomainId int, @SiteId int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @SiteId = NULL;
    IF LTRIM(RTRIM(ISNULL(@Name, N''))) = N'' RETURN;
    SELECT @SiteId = Id FROM [dbo].[Sites] WHERE Name = @Name;
    IF @SiteId IS NULL
    BEGIN
        INSERT INTO [dbo].[Sites] (Name, DomainId) VALUES (@Name, @DomainId);
        SET @SiteId = SCOPE_IDENTITY();
    END
    ELSE IF @DomainId IS NOT NULL
        UPDATE [dbo].[Sites] SET DomainId = @DomainId WHERE Id = @SiteId AND DomainId IS NULL;
END
GO

/****** Object:  StoredProcedure [dbo].[SP_ADD_DAILY_ACTIVITY_LOG]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- Adds one request (allowed, 1) or block (2 to 5) to the daily activity, the daily statistics and
-- the detail table of its day, with the first three of its categories.
CREATE PROCEDURE [dbo].[SP_ADD_DAILY_ACTIVITY_LOG]
    @DateTime datetime, @EndTime datetime, @ActivityType smallint, @Site nvarchar(255), @UserName nvarchar(255),
    @Computer nvarchar(64), @Category nvarchar(4000), @DomainName nvarchar(255), @Reputation smallint,
    @MimeType nvarchar(255), @RealType nvarchar(255), @PolicyId int, @ThreatId int, @BytesIn bigint, @BytesOut bigint,
    @FullUrl nvarchar(4000)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @LogDay date, @Allowed int, @UserId int, @ComputerId int, @DomainId int, @SiteId int, @MimeTypeId int,
        @RealTypeId int, @ActivityId bigint, @CategoryId1 int, @CategoryId2 int, @CategoryId3 int, @TableName sysname, @Sql nvarchar(2000);
    SELECT @DateTime = ISNULL(@DateTime, GETDATE()), @BytesIn = ISNULL(@BytesIn, 0), @BytesOut = ISNULL(@BytesOut, 0),
        @Allowed = CASE WHEN @ActivityType = 1 THEN 1 ELSE 0 END;
    SET @LogDay = CONVERT(date, @DateTime);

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

    SELECT TOP 1 @ActivityId = Id FROM [dbo].[ActivityStatistics]
        WHERE [Date] = @LogDay AND ActivityType = @ActivityType AND ISNULL(UserId, -1) = ISNULL(@UserId, -1)
          AND ISNULL(SiteId, -1) = ISNULL(@SiteId, -1) AND ISNULL(PolicyId, -1) = ISNULL(@PolicyId, -1) AND ISNULL(ThreatId, -1) = ISNULL(@ThreatId, -1);
    IF @ActivityId IS NULL
    BEGIN
        INSERT INTO [dbo].[ActivityStatistics] ([Date], UserId, SiteId, PolicyId, ThreatId, ActivityType, Hits, Download, Upload)
            VALUES (@LogDay, @UserId, @SiteId, @PolicyId, @ThreatId, @ActivityType, 1, @BytesIn, @BytesOut);
        SET @ActivityId = SCOPE_IDENTITY();
    END
    ELSE
        UPDATE [dbo].[ActivityStatistics] SET Hits = Hits + 1, Download = Download + @BytesIn, Upload = Upload + @BytesOut WHERE Id = @ActivityId;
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
        + N'MimeTypeId, RealTypeId, ReputatonIndex, FullUrl, Category1, Category2, Category3) '
        + N'VALUES (@StartTime, @EndTime, @UserId, @ComputerId, @SiteId, @PolicyId, @ThreatId, @Type, @Download, @Upload, @MimeTypeId, @RealTypeId, @Reputation, @FullUrl, @CategoryId1, @CategoryId2, @CategoryId3)';
    EXEC sp_executesql @Sql,
        N'@StartTime datetime, @EndTime datetime, @UserId int, @ComputerId int, @SiteId int, @PolicyId int, @ThreatId int, @Type smallint, @Download bigint, @Upload bigint, @MimeTypeId int, @RealTypeId int, @Reputation smallint, @FullUrl nvarchar(4000), @CategoryId1 int, @CategoryId2 int, @CategoryId3 int',
        @DateTime, @EndTime, @UserId, @ComputerId, @SiteId, @PolicyId, @ThreatId, @ActivityType, @BytesIn, @BytesOut, @MimeTypeId, @RealTypeId, @Reputation, @FullUrl,
        @CategoryId1, @CategoryId2, @CategoryId3;
END
GO

/****** Object:  StoredProcedure [dbo].[SP_ADD_CATEGORY_STATISTICS]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- One allowed (@Allowed 1) or blocked (0) request in the daily statistics of a category.
CREATE PROCEDURE [dbo].[SP_ADD_CATEGORY_STATISTICS]
    @CategoryId int, @LogDay date, @Allowed int, @BytesIn bigint, @BytesOut bigint
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE [dbo].[CategoriesStatistics] SET Hits = Hits + @Allowed, Blocks = Blocks + 1 - @Allowed, Download = Download + @BytesIn, Upload = Upload + @BytesOut
        WHERE CategoryId = @CategoryId AND [Date] = @LogDay;
    IF @@ROWCOUNT = 0
        INSERT INTO [dbo].[CategoriesStatistics] (CategoryId, [Date], Hits, Blocks, Download, Upload) VALUES (@CategoryId, @LogDay, @Allowed, 1 - @Allowed, @BytesIn, @BytesOut);
END
GO

/****** Object:  StoredProcedure [dbo].[SP_ADD_ACTIVITY_LOG]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- An allowed request.
CREATE PROCEDURE [dbo].[SP_ADD_ACTIVITY_LOG]
    @DateTime datetime, @EndTime datetime, @Site nvarchar(255), @UserName nvarchar(255), @Computer nvarchar(64),
    @Category nvarchar(4000), @DomainName nvarchar(255), @Reputation smallint, @MimeType nvarchar(255),
    @RealType nvarchar(255), @IsReferral smallint, @BytesIn bigint, @BytesOut bigint, @FullUrl nvarchar(4000)
AS
BEGIN
    SET NOCOUNT ON;
    EXEC [dbo].[SP_ADD_DAILY_ACTIVITY_LOG] @DateTime, @EndTime, 1, @Site, @UserName, @Computer, @Category, @DomainName,
        @Reputation, @MimeType, @RealType, NULL, NULL, @BytesIn, @BytesOut, @FullUrl;
END
GO

/****** Object:  StoredProcedure [dbo].[SP_ADD_BLOCK_LOG]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- A blocked, limited or warned request. The policy is added or found by name and type, the threat
-- by its first virus name.
CREATE PROCEDURE [dbo].[SP_ADD_BLOCK_LOG]
    @DateTime datetime, @Site nvarchar(255), @UserName nvarchar(255), @Computer nvarchar(64),
    @Category nvarchar(4000), @DomainName nvarchar(255), @Reputation smallint, @MimeType nvarchar(255),
    @RealType nvarchar(255), @IsReferral smallint, @ActionType smallint, @PolicyName nvarchar(255),
    @PolicyType smallint, @PolicyDescription nvarchar(1024), @BasicPolicyType smallint,
    @VirusName nvarchar(255), @VirusAlternateName1 nvarchar(255), @VirusAlternateName2 nvarchar(255),
    @BytesIn bigint, @BytesOut bigint, @FullUrl nvarchar(4000)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @PolicyId int, @ThreatId int;
    IF LTRIM(RTRIM(ISNULL(@PolicyName, N''))) <> N''
    BEGIN
        SELECT TOP 1 @PolicyId = Id FROM [dbo].[Policies]
            WHERE Name = @PolicyName AND ISNULL(PolicyType, -1) = ISNULL(@PolicyType, -1) AND ISNULL(BasicType, -1) = ISNULL(@BasicPolicyType, -1);
        IF @PolicyId IS NULL
        BEGIN
            INSERT INTO [dbo].[Policies] (Name, PolicyType, BasicType, Description) VALUES (@PolicyName, @PolicyType, @BasicPolicyType, @PolicyDescription);
            SET @PolicyId = SCOPE_IDENTITY();
        END
    END
    IF LTRIM(RTRIM(ISNULL(@VirusName, N''))) <> N''
    BEGIN
        SELECT @ThreatId = Id FROM [dbo].[Threats] WHERE Name = @VirusName;
        IF @ThreatId IS NULL
        BEGIN
            INSERT INTO [dbo].[Threats] (Name, Description) VALUES (@VirusName, LTRIM(RTRIM(ISNULL(@VirusAlternateName1, N'') + N' ' + ISNULL(@VirusAlternateName2, N''))));
            SET @ThreatId = SCOPE_IDENTITY();
        END
    END
    SET @ActionType = ISNULL(@ActionType, 2);
    EXEC [dbo].[SP_ADD_DAILY_ACTIVITY_LOG] @DateTime, @DateTime, @ActionType, @Site, @UserName, @Computer, @Category, @DomainName,
        @Reputation, @MimeType, @RealType, @PolicyId, @ThreatId, @BytesIn, @BytesOut, @FullUrl;
END
GO

/****** Object:  StoredProcedure [dbo].[SP_ADD_SEARCHTERM]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- The id of a search term, added when it is new; an empty term has none.
CREATE PROCEDURE [dbo].[SP_ADD_SEARCHTERM]
    @Name nvarchar(254), @SearchTermId int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @SearchTermId = NULL;
    IF LTRIM(RTRIM(ISNULL(@Name, N''))) = N'' RETURN;
    SELECT @SearchTermId = Id FROM [dbo].[SearchTerms] WHERE Name = @Name;
    IF @SearchTermId IS NULL
    BEGIN
        INSERT INTO [dbo].[SearchTerms] (Name) VALUES (@Name);
        SET @SearchTermId = SCOPE_IDENTITY();
    END
END
GO

/****** Object:  StoredProcedure [dbo].[SP_ADD_SEARCHTERMLOG]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- A search made on a search engine.
CREATE PROCEDURE [dbo].[SP_ADD_SEARCHTERMLOG]
    @DataStamp datetime, @UserName nvarchar(255), @SearchTerm nvarchar(254), @SearchEngine nvarchar(255), @TermLogId int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @TermId int, @UserId int, @EngineId int;
    SET @TermLogId = NULL;
    EXEC [dbo].[SP_ADD_SEARCHTERM] @SearchTerm, @TermId OUTPUT;
    IF @TermId IS NULL RETURN;
    SELECT @UserId = Id FROM [dbo].[Users] WHERE Name = @UserName;
    IF @UserId IS NULL AND @UserName <> N''
    BEGIN
        INSERT INTO [dbo].[Users] (Name) VALUES (@UserName);
        SET @UserId = SCOPE_IDENTITY();
    END
    SELECT @EngineId = Id FROM [dbo].[SearchEngines] WHERE Name = @SearchEngine;
    IF @EngineId IS NULL AND @SearchEngine <> N''
    BEGIN
        INSERT INTO [dbo].[SearchEngines] (Name) VALUES (@SearchEngine);
        SET @EngineId = SCOPE_IDENTITY();
    END
    INSERT INTO [dbo].[SearchTermLogs] (DataStamp, UserId, SearchTermId, SeachEngineId) VALUES (ISNULL(@DataStamp, GETDATE()), @UserId, @TermId, @EngineId);
    SET @TermLogId = SCOPE_IDENTITY();
END
GO

/****** Object:  StoredProcedure [dbo].[SP_COMPUTE_USER_CATEGORY_SURFTIME]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- The surf time of a day per user, per user and site and per user and category: the minutes in
-- which an allowed request of the user was running.
CREATE PROCEDURE [dbo].[SP_COMPUTE_USER_CATEGORY_SURFTIME]
    @Date datetime
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @LogDay date, @TableName sysname, @Minutes nvarchar(1000), @Sql nvarchar(3000);
    SET @LogDay = CONVERT(date, @Date);
    SET @TableName = N'Activitylogs_' + CONVERT(nchar(10), @Date, 120);
    DELETE FROM [dbo].[UserSurfTime] WHERE [Date] = @LogDay;
    DELETE FROM [dbo].[UserSiteSurfTime] WHERE [Date] = @LogDay;
    DELETE FROM [dbo].[UserCategorySurfTime] WHERE [Date] = @LogDay;
    IF OBJECT_ID(N'[dbo].' + QUOTENAME(@TableName), N'U') IS NULL RETURN;
    SET @Minutes = N' FROM [dbo].[Minutes] m INNER JOIN [dbo].' + QUOTENAME(@TableName) + N' a ON DATEADD(second, 59, m.[Minute]) >= CONVERT(time, a.StartTime)'
        + N' AND m.[Minute] <= CONVERT(time, ISNULL(a.EndTime, a.StartTime)) WHERE a.Type = 1 AND a.UserId IS NOT NULL';
    SET @Sql = N'INSERT INTO [dbo].[UserSurfTime] (UserId, [Date], SurfTime) SELECT a.UserId, @LogDay, COUNT(DISTINCT m.[Minute])' + @Minutes + N' GROUP BY a.UserId';
    EXEC sp_executesql @Sql, N'@LogDay date', @LogDay;
    SET @Sql = N'INSERT INTO [dbo].[UserSiteSurfTime] (UserId, SiteId, [Date], SurfTime) SELECT a.UserId, a.SiteId, @LogDay, COUNT(DISTINCT m.[Minute])' + @Minutes
        + N' AND a.SiteId IS NOT NULL GROUP BY a.UserId, a.SiteId';
    EXEC sp_executesql @Sql, N'@LogDay date', @LogDay;
    SET @Sql = N'INSERT INTO [dbo].[UserCategorySurfTime] (UserId, CategoryId, [Date], SurfTime) SELECT a.UserId, c.Id, @LogDay, COUNT(DISTINCT m.[Minute])'
        + REPLACE(@Minutes, N' WHERE ', N' INNER JOIN [dbo].[Categories] c ON c.Id IN (a.Category1, a.Category2, a.Category3) WHERE ') + N' GROUP BY a.UserId, c.Id';
    EXEC sp_executesql @Sql, N'@LogDay date', @LogDay;
END
GO

/****** Object:  StoredProcedure [dbo].[SP_CREATE_DAILY_ACTIVITY_LOG]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- The detail table of a day, [Activitylogs_yyyy-MM-dd], made when it does not exist yet.
CREATE PROCEDURE [dbo].[SP_CREATE_DAILY_ACTIVITY_LOG]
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
        + N'[Category1] [smallint] NULL, [Category2] [smallint] NULL, [Category3] [smallint] NULL)';
    EXEC sp_executesql @Sql;
END
GO

/****** Object:  StoredProcedure [dbo].[SP_DELETE_ALL]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- Empties the statistics: the activity, the daily statistics, the surf time and the detail tables
-- of every day.
CREATE PROCEDURE [dbo].[SP_DELETE_ALL]
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @TableName sysname, @Sql nvarchar(500);
    DELETE FROM [dbo].[ActivityCategories];
    DELETE FROM [dbo].[ActivityStatistics];
    DELETE FROM [dbo].[UsersStatistics];
    DELETE FROM [dbo].[SitesStatistics];
    DELETE FROM [dbo].[DomainsStatistics];
    DELETE FROM [dbo].[CategoriesStatistics];
    DELETE FROM [dbo].[UserSurfTime];
    DELETE FROM [dbo].[UserSiteSurfTime];
    DELETE FROM [dbo].[UserCategorySurfTime];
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

/****** Object:  StoredProcedure [dbo].[SP_DO_MAINTENANCE]    Script Date: 05/31/2012 10:00:00 ******/
SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
-- The data retention: activity, statistics, surf time and searches older than @RetentionDate are
-- removed, and the detail tables of the days before @DetailedRetentionDate are dropped.
CREATE PROCEDURE [dbo].[SP_DO_MAINTENANCE]
    @RetentionDate datetime, @DetailedRetentionDate datetime
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @LogDay date, @TableName sysname, @Sql nvarchar(500);
    SET @LogDay = CONVERT(date, @RetentionDate);
    DELETE FROM [dbo].[ActivityStatistics] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[UsersStatistics] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[SitesStatistics] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[DomainsStatistics] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[CategoriesStatistics] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[UserSurfTime] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[UserSiteSurfTime] WHERE [Date] < @LogDay;
    DELETE FROM [dbo].[UserCategorySurfTime] WHERE [Date] < @LogDay;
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
