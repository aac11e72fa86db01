/* Statistics database of WebMonitor, SQL Server 2005: the schema of fbCreateDB.sql (see there for
   what the tables hold). SqlScript runs the non-transaction section when the database is new,
   then the transaction section, batch by batch (GO); SqlDataAccessor then fills DBVersion and
   runs SP_POPULATE_MINUTES_TABLE. Requests come in through SqlBulkCopy into ActivityBulkData
   (the fields of RequestMessageReader) and SP_PROCESS_ACTIVITY_BULK_DATA adds them the way
   SP_ADD_ACTIVITY_LOG and SP_ADD_BLOCK_LOG do. The detail tables of the days,
   "ACTIVITYLOGS_yyyy-MM-dd", hold the times of day as DATETIME. */

-- Non transaction section
CREATE DATABASE {DBNAME}
GO
ALTER DATABASE {DBNAME} SET COMPATIBILITY_LEVEL = 90
GO
ALTER DATABASE {DBNAME} SET RECOVERY SIMPLE
GO
-- Transaction section
USE {DBNAME}
GO
CREATE TABLE Users (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name NVARCHAR(255) NOT NULL)
CREATE UNIQUE INDEX IX_Users_Name ON Users (Name)
CREATE TABLE Computers (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, IpAddress NVARCHAR(64) NOT NULL)
CREATE UNIQUE INDEX IX_Computers_IpAddress ON Computers (IpAddress)
CREATE TABLE Domains (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name NVARCHAR(255) NOT NULL)
CREATE UNIQUE INDEX IX_Domains_Name ON Domains (Name)
CREATE TABLE Sites (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name NVARCHAR(255) NOT NULL, DomainID INT NULL REFERENCES Domains (ID))
CREATE UNIQUE INDEX IX_Sites_Name ON Sites (Name)
CREATE TABLE Categories (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name NVARCHAR(255) NOT NULL)
CREATE UNIQUE INDEX IX_Categories_Name ON Categories (Name)
CREATE TABLE Mimetypes (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name NVARCHAR(255) NOT NULL)
CREATE UNIQUE INDEX IX_Mimetypes_Name ON Mimetypes (Name)
CREATE TABLE Realtypes (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name NVARCHAR(255) NOT NULL)
CREATE UNIQUE INDEX IX_Realtypes_Name ON Realtypes (Name)
CREATE TABLE Policies (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name NVARCHAR(255) NOT NULL, PolicyType SMALLINT NULL, BasicType SMALLINT NULL, Description NVARCHAR(1024) NULL)
CREATE INDEX IX_Policies_Name ON Policies (Name)
CREATE TABLE Threats (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name NVARCHAR(255) NOT NULL, Description NVARCHAR(1024) NULL)
CREATE UNIQUE INDEX IX_Threats_Name ON Threats (Name)
CREATE TABLE Urlpaths (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name NVARCHAR(4000) NOT NULL)
CREATE TABLE Urlparameters (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name NVARCHAR(4000) NOT NULL)
CREATE TABLE Activitylogs (
    ID BIGINT IDENTITY(1,1) NOT NULL PRIMARY KEY, DataStamp DATETIME NOT NULL,
    UserID INT NULL REFERENCES Users (ID), SiteID INT NULL REFERENCES Sites (ID),
    PolicyID INT NULL REFERENCES Policies (ID), ThreatID INT NULL REFERENCES Threats (ID),
    ActivityType SMALLINT NOT NULL, HitsCount INT NOT NULL DEFAULT 0,
    Download BIGINT NOT NULL DEFAULT 0, Upload BIGINT NOT NULL DEFAULT 0)
CREATE INDEX IX_Activitylogs_DataStamp ON Activitylogs (DataStamp)
CREATE TABLE ActivityCategories (
    ActivityStatisticsID BIGINT NOT NULL REFERENCES Activitylogs (ID) ON DELETE CASCADE,
    CategoriesID INT NOT NULL REFERENCES Categories (ID), Hits INT NOT NULL DEFAULT 0,
    Download BIGINT NOT NULL DEFAULT 0, Upload BIGINT NOT NULL DEFAULT 0,
    PRIMARY KEY (ActivityStatisticsID, CategoriesID))
CREATE TABLE UsersStatistics (UserId INT NOT NULL REFERENCES Users (ID), [Date] DATETIME NOT NULL, Hits INT NOT NULL DEFAULT 0, Blocks INT NOT NULL DEFAULT 0, Download BIGINT NOT NULL DEFAULT 0, Upload BIGINT NOT NULL DEFAULT 0, PRIMARY KEY (UserId, [Date]))
CREATE TABLE SitesStatistics (SiteId INT NOT NULL REFERENCES Sites (ID), [Date] DATETIME NOT NULL, Hits INT NOT NULL DEFAULT 0, Blocks INT NOT NULL DEFAULT 0, Download BIGINT NOT NULL DEFAULT 0, Upload BIGINT NOT NULL DEFAULT 0, PRIMARY KEY (SiteId, [Date]))
CREATE TABLE DomainsStatistics (DomainId INT NOT NULL REFERENCES Domains (ID), [Date] DATETIME NOT NULL, Hits INT NOT NULL DEFAULT 0, Blocks INT NOT NULL DEFAULT 0, Download BIGINT NOT NULL DEFAULT 0, Upload BIGINT NOT NULL DEFAULT 0, PRIMARY KEY (DomainId, [Date]))
CREATE TABLE CategoriesStatistics (CategoryID INT NOT NULL REFERENCES Categories (ID), [Date] DATETIME NOT NULL, Hits INT NOT NULL DEFAULT 0, Blocks INT NOT NULL DEFAULT 0, Download BIGINT NOT NULL DEFAULT 0, Upload BIGINT NOT NULL DEFAULT 0, PRIMARY KEY (CategoryID, [Date]))
CREATE TABLE UserSurfTime (UserId INT NOT NULL REFERENCES Users (ID), [Date] DATETIME NOT NULL, SurfTime INT NOT NULL DEFAULT 0, PRIMARY KEY (UserId, [Date]))
CREATE TABLE UserSiteSurfTime (UserId INT NOT NULL REFERENCES Users (ID), SiteId INT NOT NULL REFERENCES Sites (ID), [Date] DATETIME NOT NULL, SurfTime INT NOT NULL DEFAULT 0, PRIMARY KEY (UserId, SiteId, [Date]))
CREATE TABLE UserDomainSurfTime (UserId INT NOT NULL REFERENCES Users (ID), DomainId INT NOT NULL REFERENCES Domains (ID), [Date] DATETIME NOT NULL, SurfTime INT NOT NULL DEFAULT 0, PRIMARY KEY (UserId, DomainId, [Date]))
CREATE TABLE UserCategorySurfTime (UserId INT NOT NULL REFERENCES Users (ID), CategoryId INT NOT NULL REFERENCES Categories (ID), [Date] DATETIME NOT NULL, SurfTime INT NOT NULL DEFAULT 0, PRIMARY KEY (UserId, CategoryId, [Date]))
CREATE TABLE UserCategoryDomainSurfTime (UserId INT NOT NULL REFERENCES Users (ID), CategoryId INT NOT NULL REFERENCES Categories (ID), DomainId INT NOT NULL REFERENCES Domains (ID), [Date] DATETIME NOT NULL, SurfTime INT NOT NULL DEFAULT 0, PRIMARY KEY (UserId, CategoryId, DomainId, [Date]))
CREATE TABLE Minutes ([Minute] DATETIME NOT NULL PRIMARY KEY)
CREATE TABLE Alerts (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name NVARCHAR(255) NOT NULL, AlertType SMALLINT NOT NULL)
CREATE TABLE AlertLogs (
    ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, AlertLogID INT NOT NULL REFERENCES Alerts (ID),
    UserID INT NULL REFERENCES Users (ID), DataStamp DATETIME NOT NULL,
    NotificationMessage NVARCHAR(4000) NULL, IsApproved BIT NOT NULL DEFAULT 0,
    Details NVARCHAR(4000) NULL, EmailAddress NVARCHAR(255) NULL)
CREATE INDEX IX_AlertLogs_DataStamp ON AlertLogs (DataStamp)
CREATE TABLE SearchEngines (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name NVARCHAR(255) NOT NULL)
CREATE UNIQUE INDEX IX_SearchEngines_Name ON SearchEngines (Name)
CREATE TABLE SearchTerms (ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, Name NVARCHAR(254) NOT NULL)
CREATE UNIQUE INDEX IX_SearchTerms_Name ON SearchTerms (Name)
CREATE TABLE SearchTermLogs (
    ID INT IDENTITY(1,1) NOT NULL PRIMARY KEY, DataStamp DATETIME NOT NULL,
    UserID INT NULL REFERENCES Users (ID), SearchTermID INT NOT NULL REFERENCES SearchTerms (ID),
    SeachEngineID INT NULL REFERENCES SearchEngines (ID))
CREATE INDEX IX_SearchTermLogs_DataStamp ON SearchTermLogs (DataStamp)
CREATE TABLE DBVersion (BeldaTia NVARCHAR(64) NOT NULL, SchemaVersion NVARCHAR(16) NOT NULL)
CREATE TABLE ActivityBulkData (
    ID BIGINT IDENTITY(1,1) NOT NULL PRIMARY KEY, IsBlock BIT NOT NULL, DataStamp DATETIME NULL,
    EndTime DATETIME NULL, Site NVARCHAR(4000) NULL, UserName NVARCHAR(4000) NULL,
    Computer NVARCHAR(4000) NULL, Category NVARCHAR(4000) NULL, DomainName NVARCHAR(4000) NULL,
    Reputation SMALLINT NULL, MimeType NVARCHAR(4000) NULL, RealType NVARCHAR(4000) NULL,
    IsReferral BIT NULL, ActionType SMALLINT NULL, PolicyName NVARCHAR(4000) NULL,
    PolicyType SMALLINT NULL, PolicyDescription NVARCHAR(4000) NULL, BasicPolicyType SMALLINT NULL,
    VirusName NVARCHAR(4000) NULL, VirusAlternateName1 NVARCHAR(4000) NULL,
    VirusAlternateName2 NVARCHAR(4000) NULL, BytesIn BIGINT NULL, BytesOut BIGINT NULL,
    FullUrl NVARCHAR(MAX) NULL)
GO
/* The id of a name in one of the name tables, added when it is new; an empty name has none. */
CREATE PROCEDURE SP_GET_NAME_ID @TableName SYSNAME, @ColumnName SYSNAME, @Name NVARCHAR(4000), @ID INT OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    SET @ID = NULL
    IF @Name IS NULL OR LTRIM(RTRIM(@Name)) = '' RETURN
    SET @Name = LEFT(LTRIM(RTRIM(@Name)), 255)
    DECLARE @Sql NVARCHAR(1000)
    SET @Sql = N'SELECT @ID = ID FROM ' + QUOTENAME(@TableName) + N' WHERE ' + QUOTENAME(@ColumnName) + N' = @Name'
    EXEC sp_executesql @Sql, N'@Name NVARCHAR(255), @ID INT OUTPUT', @Name, @ID OUTPUT
    IF @ID IS NULL
    BEGIN
        SET @Sql = N'INSERT INTO ' + QUOTENAME(@TableName) + N' (' + QUOTENAME(@ColumnName) + N') VALUES (@Name); SET @ID = SCOPE_IDENTITY()'
        EXEC sp_executesql @Sql, N'@Name NVARCHAR(255), @ID INT OUTPUT', @Name, @ID OUTPUT
    END
END
GO
/* The detail table of a day, "ACTIVITYLOGS_yyyy-MM-dd", made when it does not exist yet. */
CREATE PROCEDURE SP_GET_DETAIL_TABLE @Day DATETIME, @TableName NVARCHAR(40) OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    SET @TableName = N'ACTIVITYLOGS_' + CONVERT(NVARCHAR(10), @Day, 120)
    IF OBJECT_ID(QUOTENAME(@TableName)) IS NULL
        EXEC (N'CREATE TABLE ' + N'"' + @TableName + N'" (
            ID BIGINT IDENTITY(1,1) NOT NULL PRIMARY KEY, StartTime DATETIME NOT NULL, EndTime DATETIME NULL,
            UserId INT NULL, ComputerID INT NULL, SiteID INT NULL, PolicyID INT NULL, ThreatID INT NULL,
            Type SMALLINT NOT NULL, Download BIGINT NOT NULL DEFAULT 0, Upload BIGINT NOT NULL DEFAULT 0,
            MimeTypeId INT NULL, RealTypeID INT NULL, ReputatonIndex SMALLINT NULL, FullURL NVARCHAR(4000) NULL,
            CategoriesID1 SMALLINT NULL, CategoriesID2 SMALLINT NULL, CategoriesID3 SMALLINT NULL)')
    SET @TableName = N'"' + @TableName + N'"'
END
GO
/* Adds one request (allowed, 1) or block (2 to 5) to the daily activity, the daily statistics
   and the detail table of its day; CATEGORY is a comma separated list of category names. */
CREATE PROCEDURE SP_ADD_LOG
    @DATETIME DATETIME, @ENDTIME DATETIME, @ACTIVITYTYPE SMALLINT, @SITE NVARCHAR(4000),
    @USERNAME NVARCHAR(4000), @COMPUTER NVARCHAR(4000), @CATEGORY NVARCHAR(4000),
    @DOMAINNAME NVARCHAR(4000), @REPUTATION SMALLINT, @MIMETYPE NVARCHAR(4000),
    @REALTYPE NVARCHAR(4000), @POLICYID INT, @THREATID INT, @BYTESIN BIGINT, @BYTESOUT BIGINT,
    @FULLURL NVARCHAR(MAX)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @UserID INT, @ComputerID INT, @DomainID INT, @SiteID INT, @MimeTypeID INT, @RealTypeID INT
    DECLARE @CategoryID INT, @Category1 INT, @Category2 INT, @Category3 INT, @CategoryCount INT
    DECLARE @Rest NVARCHAR(4000), @Name NVARCHAR(4000), @Separator INT
    DECLARE @Day DATETIME, @ActivityID BIGINT, @Allowed INT, @Blocked INT, @DetailTable NVARCHAR(40), @Sql NVARCHAR(2000)
    DECLARE @StartTime DATETIME, @EndTime DATETIME

    IF @DATETIME IS NULL SET @DATETIME = GETDATE()
    SET @Day = DATEADD(DAY, DATEDIFF(DAY, 0, @DATETIME), 0)
    SET @StartTime = DATEADD(DAY, -DATEDIFF(DAY, 0, @DATETIME), @DATETIME)
    SET @EndTime = DATEADD(DAY, -DATEDIFF(DAY, 0, ISNULL(@ENDTIME, @DATETIME)), ISNULL(@ENDTIME, @DATETIME))
    SET @Allowed = CASE WHEN @ACTIVITYTYPE = 1 THEN 1 ELSE 0 END
    SET @Blocked = 1 - @Allowed
    SET @BYTESIN = ISNULL(@BYTESIN, 0)
    SET @BYTESOUT = ISNULL(@BYTESOUT, 0)
    IF CHARINDEX(';', @MIMETYPE) > 0 SET @MIMETYPE = LEFT(@MIMETYPE, CHARINDEX(';', @MIMETYPE) - 1)

    EXEC SP_GET_NAME_ID 'Users', 'Name', @USERNAME, @UserID OUTPUT
    EXEC SP_GET_NAME_ID 'Computers', 'IpAddress', @COMPUTER, @ComputerID OUTPUT
    EXEC SP_GET_NAME_ID 'Domains', 'Name', @DOMAINNAME, @DomainID OUTPUT
    EXEC SP_GET_NAME_ID 'Sites', 'Name', @SITE, @SiteID OUTPUT
    IF @SiteID IS NOT NULL AND @DomainID IS NOT NULL
        UPDATE Sites SET DomainID = @DomainID WHERE ID = @SiteID AND DomainID IS NULL
    IF @DomainID IS NULL AND @SiteID IS NOT NULL
        SELECT @DomainID = DomainID FROM Sites WHERE ID = @SiteID
    EXEC SP_GET_NAME_ID 'Mimetypes', 'Name', @MIMETYPE, @MimeTypeID OUTPUT
    EXEC SP_GET_NAME_ID 'Realtypes', 'Name', @REALTYPE, @RealTypeID OUTPUT

    -- daily activity
    SELECT TOP 1 @ActivityID = ID FROM Activitylogs
        WHERE DataStamp = @Day AND ActivityType = @ACTIVITYTYPE
          AND (UserID = @UserID OR (UserID IS NULL AND @UserID IS NULL))
          AND (SiteID = @SiteID OR (SiteID IS NULL AND @SiteID IS NULL))
          AND (PolicyID = @POLICYID OR (PolicyID IS NULL AND @POLICYID IS NULL))
          AND (ThreatID = @THREATID OR (ThreatID IS NULL AND @THREATID IS NULL))
    IF @ActivityID IS NULL
    BEGIN
        INSERT INTO Activitylogs (DataStamp, UserID, SiteID, PolicyID, ThreatID, ActivityType, HitsCount, Download, Upload)
            VALUES (@Day, @UserID, @SiteID, @POLICYID, @THREATID, @ACTIVITYTYPE, 1, @BYTESIN, @BYTESOUT)
        SET @ActivityID = SCOPE_IDENTITY()
    END
    ELSE
        UPDATE Activitylogs SET HitsCount = HitsCount + 1, Download = Download + @BYTESIN, Upload = Upload + @BYTESOUT
            WHERE ID = @ActivityID

    -- categories
    SET @CategoryCount = 0
    SET @Rest = ISNULL(@CATEGORY, '')
    WHILE LTRIM(RTRIM(@Rest)) <> ''
    BEGIN
        SET @Separator = CHARINDEX(',', @Rest)
        IF @Separator = 0
        BEGIN
            SET @Name = @Rest
            SET @Rest = ''
        END
        ELSE
        BEGIN
            SET @Name = LEFT(@Rest, @Separator - 1)
            SET @Rest = SUBSTRING(@Rest, @Separator + 1, 4000)
        END
        EXEC SP_GET_NAME_ID 'Categories', 'Name', @Name, @CategoryID OUTPUT
        IF @CategoryID IS NOT NULL AND @CategoryID NOT IN (ISNULL(@Category1, 0), ISNULL(@Category2, 0), ISNULL(@Category3, 0))
        BEGIN
            SET @CategoryCount = @CategoryCount + 1
            IF @CategoryCount = 1 SET @Category1 = @CategoryID
            ELSE IF @CategoryCount = 2 SET @Category2 = @CategoryID
            ELSE IF @CategoryCount = 3 SET @Category3 = @CategoryID

            UPDATE ActivityCategories SET Hits = Hits + 1, Download = Download + @BYTESIN, Upload = Upload + @BYTESOUT
                WHERE ActivityStatisticsID = @ActivityID AND CategoriesID = @CategoryID
            IF @@ROWCOUNT = 0
                INSERT INTO ActivityCategories (ActivityStatisticsID, CategoriesID, Hits, Download, Upload)
                    VALUES (@ActivityID, @CategoryID, 1, @BYTESIN, @BYTESOUT)

            UPDATE CategoriesStatistics SET Hits = Hits + @Allowed, Blocks = Blocks + @Blocked, Download = Download + @BYTESIN, Upload = Upload + @BYTESOUT
                WHERE CategoryID = @CategoryID AND [Date] = @Day
            IF @@ROWCOUNT = 0
                INSERT INTO CategoriesStatistics (CategoryID, [Date], Hits, Blocks, Download, Upload)
                    VALUES (@CategoryID, @Day, @Allowed, @Blocked, @BYTESIN, @BYTESOUT)
        END
    END

    -- daily statistics
    IF @UserID IS NOT NULL
    BEGIN
        UPDATE UsersStatistics SET Hits = Hits + @Allowed, Blocks = Blocks + @Blocked, Download = Download + @BYTESIN, Upload = Upload + @BYTESOUT
            WHERE UserId = @UserID AND [Date] = @Day
        IF @@ROWCOUNT = 0
            INSERT INTO UsersStatistics (UserId, [Date], Hits, Blocks, Download, Upload) VALUES (@UserID, @Day, @Allowed, @Blocked, @BYTESIN, @BYTESOUT)
    END
    IF @SiteID IS NOT NULL
    BEGIN
        UPDATE SitesStatistics SET Hits = Hits + @Allowed, Blocks = Blocks + @Blocked, Download = Download + @BYTESIN, Upload = Upload + @BYTESOUT
            WHERE SiteId = @SiteID AND [Date] = @Day
        IF @@ROWCOUNT = 0
            INSERT INTO SitesStatistics (SiteId, [Date], Hits, Blocks, Download, Upload) VALUES (@SiteID, @Day, @Allowed, @Blocked, @BYTESIN, @BYTESOUT)
    END
    IF @DomainID IS NOT NULL
    BEGIN
        UPDATE DomainsStatistics SET Hits = Hits + @Allowed, Blocks = Blocks + @Blocked, Download = Download + @BYTESIN, Upload = Upload + @BYTESOUT
            WHERE DomainId = @DomainID AND [Date] = @Day
        IF @@ROWCOUNT = 0
            INSERT INTO DomainsStatistics (DomainId, [Date], Hits, Blocks, Download, Upload) VALUES (@DomainID, @Day, @Allowed, @Blocked, @BYTESIN, @BYTESOUT)
    END

    -- the request itself
    EXEC SP_GET_DETAIL_TABLE @Day, @DetailTable OUTPUT
    SET @Sql = N'INSERT INTO ' + @DetailTable + N' (StartTime, EndTime, UserId, ComputerID, SiteID, PolicyID, ThreatID, Type, Download, Upload, MimeTypeId, RealTypeID, ReputatonIndex, FullURL, CategoriesID1, CategoriesID2, CategoriesID3)'
        + N' VALUES (@StartTime, @EndTime, @UserID, @ComputerID, @SiteID, @PolicyID, @ThreatID, @Type, @Download, @Upload, @MimeTypeID, @RealTypeID, @Reputation, @FullUrl, @Category1, @Category2, @Category3)'
    EXEC sp_executesql @Sql,
        N'@StartTime DATETIME, @EndTime DATETIME, @UserID INT, @ComputerID INT, @SiteID INT, @PolicyID INT, @ThreatID INT, @Type SMALLINT, @Download BIGINT, @Upload BIGINT, @MimeTypeID INT, @RealTypeID INT, @Reputation SMALLINT, @FullUrl NVARCHAR(4000), @Category1 SMALLINT, @Category2 SMALLINT, @Category3 SMALLINT',
        @StartTime, @EndTime, @UserID, @ComputerID, @SiteID, @POLICYID, @THREATID, @ACTIVITYTYPE,
        @BYTESIN, @BYTESOUT, @MimeTypeID, @RealTypeID, @REPUTATION, @FULLURL, @Category1, @Category2, @Category3
END
GO
/* An allowed request; the parameters of QueryHelper.CompleteAddRequestLogCommand. */
CREATE PROCEDURE SP_ADD_ACTIVITY_LOG
    @DATETIME DATETIME, @ENDTIME DATETIME, @SITE NVARCHAR(4000), @USERNAME NVARCHAR(4000),
    @COMPUTER NVARCHAR(4000), @CATEGORY NVARCHAR(4000), @DOMAINNAME NVARCHAR(4000),
    @REPUTATION SMALLINT, @MIMETYPE NVARCHAR(4000), @REALTYPE NVARCHAR(4000), @ISREFERRAL BIT,
    @BYTESIN BIGINT, @BYTESOUT BIGINT, @FULLURL NVARCHAR(MAX)
AS
BEGIN
    SET NOCOUNT ON
    EXEC SP_ADD_LOG @DATETIME, @ENDTIME, 1, @SITE, @USERNAME, @COMPUTER, @CATEGORY, @DOMAINNAME,
        @REPUTATION, @MIMETYPE, @REALTYPE, NULL, NULL, @BYTESIN, @BYTESOUT, @FULLURL
END
GO
/* A blocked, limited or warned request; the parameters of QueryHelper.CompleteAddBlockLogCommand. */
CREATE PROCEDURE SP_ADD_BLOCK_LOG
    @DATETIME DATETIME, @SITE NVARCHAR(4000), @USERNAME NVARCHAR(4000), @COMPUTER NVARCHAR(4000),
    @CATEGORY NVARCHAR(4000), @DOMAINNAME NVARCHAR(4000), @REPUTATION SMALLINT,
    @MIMETYPE NVARCHAR(4000), @REALTYPE NVARCHAR(4000), @ISREFERRAL TINYINT, @ACTIONTYPE SMALLINT,
    @POLICYNAME NVARCHAR(4000), @POLICYTYPE SMALLINT, @POLICYDESCRIPTION NVARCHAR(4000),
    @BASICPOLICYTYPE SMALLINT, @VIRUSNAME NVARCHAR(4000), @VIRUSALTERNATENAME1 NVARCHAR(4000),
    @VIRUSALTERNATENAME2 NVARCHAR(4000), @BYTESIN BIGINT, @BYTESOUT BIGINT, @FULLURL NVARCHAR(MAX)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @PolicyID INT, @ThreatID INT, @ActionType SMALLINT
    IF @POLICYNAME IS NOT NULL AND LTRIM(RTRIM(@POLICYNAME)) <> ''
    BEGIN
        SET @POLICYNAME = LEFT(LTRIM(RTRIM(@POLICYNAME)), 255)
        SELECT TOP 1 @PolicyID = ID FROM Policies
            WHERE Name = @POLICYNAME AND (PolicyType = @POLICYTYPE OR (PolicyType IS NULL AND @POLICYTYPE IS NULL))
              AND (BasicType = @BASICPOLICYTYPE OR (BasicType IS NULL AND @BASICPOLICYTYPE IS NULL))
        IF @PolicyID IS NULL
        BEGIN
            INSERT INTO Policies (Name, PolicyType, BasicType, Description) VALUES (@POLICYNAME, @POLICYTYPE, @BASICPOLICYTYPE, LEFT(@POLICYDESCRIPTION, 1024))
            SET @PolicyID = SCOPE_IDENTITY()
        END
    END
    EXEC SP_GET_NAME_ID 'Threats', 'Name', @VIRUSNAME, @ThreatID OUTPUT
    IF @ThreatID IS NOT NULL AND (@VIRUSALTERNATENAME1 IS NOT NULL OR @VIRUSALTERNATENAME2 IS NOT NULL)
        UPDATE Threats SET Description = LEFT(LTRIM(RTRIM(ISNULL(@VIRUSALTERNATENAME1, '') + ' ' + ISNULL(@VIRUSALTERNATENAME2, ''))), 1024)
            WHERE ID = @ThreatID AND Description IS NULL
    SET @ActionType = ISNULL(@ACTIONTYPE, 2)
    EXEC SP_ADD_LOG @DATETIME, @DATETIME, @ActionType, @SITE, @USERNAME, @COMPUTER, @CATEGORY, @DOMAINNAME,
        @REPUTATION, @MIMETYPE, @REALTYPE, @PolicyID, @ThreatID, @BYTESIN, @BYTESOUT, @FULLURL
END
GO
/* The requests SqlBulkCopy put in ActivityBulkData, oldest first, at most @MaximumBatchSize of
   them: each is added as SP_ADD_ACTIVITY_LOG or SP_ADD_BLOCK_LOG would, then removed. */
CREATE PROCEDURE SP_PROCESS_ACTIVITY_BULK_DATA @MaximumBatchSize INT
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @ID BIGINT, @IsBlock BIT, @DataStamp DATETIME, @EndTime DATETIME, @Site NVARCHAR(4000),
        @UserName NVARCHAR(4000), @Computer NVARCHAR(4000), @Category NVARCHAR(4000), @DomainName NVARCHAR(4000),
        @Reputation SMALLINT, @MimeType NVARCHAR(4000), @RealType NVARCHAR(4000), @IsReferral BIT,
        @ActionType SMALLINT, @PolicyName NVARCHAR(4000), @PolicyType SMALLINT, @PolicyDescription NVARCHAR(4000),
        @BasicPolicyType SMALLINT, @VirusName NVARCHAR(4000), @VirusAlternateName1 NVARCHAR(4000),
        @VirusAlternateName2 NVARCHAR(4000), @BytesIn BIGINT, @BytesOut BIGINT, @FullUrl NVARCHAR(MAX)
    DECLARE Requests CURSOR LOCAL FAST_FORWARD FOR
        SELECT TOP (@MaximumBatchSize) ID, IsBlock, DataStamp, EndTime, Site, UserName, Computer, Category, DomainName,
            Reputation, MimeType, RealType, IsReferral, ActionType, PolicyName, PolicyType, PolicyDescription,
            BasicPolicyType, VirusName, VirusAlternateName1, VirusAlternateName2, BytesIn, BytesOut, FullUrl
        FROM ActivityBulkData ORDER BY ID
    OPEN Requests
    FETCH NEXT FROM Requests INTO @ID, @IsBlock, @DataStamp, @EndTime, @Site, @UserName, @Computer, @Category, @DomainName,
        @Reputation, @MimeType, @RealType, @IsReferral, @ActionType, @PolicyName, @PolicyType, @PolicyDescription,
        @BasicPolicyType, @VirusName, @VirusAlternateName1, @VirusAlternateName2, @BytesIn, @BytesOut, @FullUrl
    WHILE @@FETCH_STATUS = 0
    BEGIN
        IF @IsBlock = 1
            EXEC SP_ADD_BLOCK_LOG @DataStamp, @Site, @UserName, @Computer, @Category, @DomainName, @Reputation,
                @MimeType, @RealType, @IsReferral, @ActionType, @PolicyName, @PolicyType, @PolicyDescription,
                @BasicPolicyType, @VirusName, @VirusAlternateName1, @VirusAlternateName2, @BytesIn, @BytesOut, @FullUrl
        ELSE
            EXEC SP_ADD_ACTIVITY_LOG @DataStamp, @EndTime, @Site, @UserName, @Computer, @Category, @DomainName,
                @Reputation, @MimeType, @RealType, @IsReferral, @BytesIn, @BytesOut, @FullUrl
        DELETE FROM ActivityBulkData WHERE ID = @ID
        FETCH NEXT FROM Requests INTO @ID, @IsBlock, @DataStamp, @EndTime, @Site, @UserName, @Computer, @Category, @DomainName,
            @Reputation, @MimeType, @RealType, @IsReferral, @ActionType, @PolicyName, @PolicyType, @PolicyDescription,
            @BasicPolicyType, @VirusName, @VirusAlternateName1, @VirusAlternateName2, @BytesIn, @BytesOut, @FullUrl
    END
    CLOSE Requests
    DEALLOCATE Requests
END
GO
/* An alert that fired; the parameters of QueryHelper.CompleteAddAlertCommand. */
CREATE PROCEDURE SP_ADD_ALERTLOG
    @NAME NVARCHAR(4000), @AlertType SMALLINT, @DATASTAMP DATETIME, @Username NVARCHAR(4000),
    @EmailMessage NVARCHAR(4000), @Details NVARCHAR(4000), @EmailAddress NVARCHAR(255), @AlertLogID INT OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @AlertID INT, @UserID INT
    SET @NAME = LEFT(ISNULL(@NAME, ''), 255)
    SELECT TOP 1 @AlertID = ID FROM Alerts WHERE Name = @NAME AND AlertType = @AlertType
    IF @AlertID IS NULL
    BEGIN
        INSERT INTO Alerts (Name, AlertType) VALUES (@NAME, @AlertType)
        SET @AlertID = SCOPE_IDENTITY()
    END
    EXEC SP_GET_NAME_ID 'Users', 'Name', @Username, @UserID OUTPUT
    INSERT INTO AlertLogs (AlertLogID, UserID, DataStamp, NotificationMessage, Details, EmailAddress)
        VALUES (@AlertID, @UserID, ISNULL(@DATASTAMP, GETDATE()), @EmailMessage, @Details, @EmailAddress)
    SET @AlertLogID = SCOPE_IDENTITY()
END
GO
/* A search made on a search engine; the parameters of QueryHelper.CompleteAddSearchTermCommand. */
CREATE PROCEDURE SP_ADD_SEARCHTERMLOG
    @Datastamp DATETIME, @Username NVARCHAR(4000), @SearchTerm NVARCHAR(4000), @SearchEngine NVARCHAR(4000),
    @TermLogID INT OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @UserID INT, @TermID INT, @EngineID INT
    SET @TermLogID = NULL
    SET @SearchTerm = LEFT(@SearchTerm, 254)
    EXEC SP_GET_NAME_ID 'SearchTerms', 'Name', @SearchTerm, @TermID OUTPUT
    IF @TermID IS NULL RETURN
    EXEC SP_GET_NAME_ID 'Users', 'Name', @Username, @UserID OUTPUT
    EXEC SP_GET_NAME_ID 'SearchEngines', 'Name', @SearchEngine, @EngineID OUTPUT
    INSERT INTO SearchTermLogs (DataStamp, UserID, SearchTermID, SeachEngineID)
        VALUES (ISNULL(@Datastamp, GETDATE()), @UserID, @TermID, @EngineID)
    SET @TermLogID = SCOPE_IDENTITY()
END
GO
/* The surf time of a day: per user the minutes with allowed activity, in total and per site,
   domain, category and category and domain; run again for a day, it replaces the day's figures. */
CREATE PROCEDURE SP_COMPUTE_SURFTIME @DATEVALUE DATETIME
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @Day DATETIME, @TableName NVARCHAR(40), @Minutes NVARCHAR(1000), @Categories NVARCHAR(1000)
    SET @Day = DATEADD(DAY, DATEDIFF(DAY, 0, ISNULL(@DATEVALUE, GETDATE())), 0)
    SET @TableName = N'ACTIVITYLOGS_' + CONVERT(NVARCHAR(10), @Day, 120)

    DELETE FROM UserSurfTime WHERE [Date] = @Day
    DELETE FROM UserSiteSurfTime WHERE [Date] = @Day
    DELETE FROM UserDomainSurfTime WHERE [Date] = @Day
    DELETE FROM UserCategorySurfTime WHERE [Date] = @Day
    DELETE FROM UserCategoryDomainSurfTime WHERE [Date] = @Day
    IF OBJECT_ID(QUOTENAME(@TableName)) IS NULL RETURN

    SET @Minutes = N' FROM Minutes m INNER JOIN "' + @TableName + N'" a ON DATEADD(SECOND, 59, m.[Minute]) >= a.StartTime'
        + N' AND m.[Minute] <= ISNULL(a.EndTime, a.StartTime) LEFT OUTER JOIN Sites s ON s.ID = a.SiteID WHERE a.Type = 1 AND a.UserId IS NOT NULL'
    SET @Categories = N' FROM Minutes m INNER JOIN "' + @TableName + N'" a ON DATEADD(SECOND, 59, m.[Minute]) >= a.StartTime'
        + N' AND m.[Minute] <= ISNULL(a.EndTime, a.StartTime) INNER JOIN Categories c ON c.ID IN (a.CategoriesID1, a.CategoriesID2, a.CategoriesID3)'
        + N' LEFT OUTER JOIN Sites s ON s.ID = a.SiteID WHERE a.Type = 1 AND a.UserId IS NOT NULL'

    DECLARE @Sql NVARCHAR(2000)
    SET @Sql = N'INSERT INTO UserSurfTime (UserId, [Date], SurfTime) SELECT a.UserId, @Day, COUNT(DISTINCT m.[Minute])' + @Minutes + N' GROUP BY a.UserId'
    EXEC sp_executesql @Sql, N'@Day DATETIME', @Day
    SET @Sql = N'INSERT INTO UserSiteSurfTime (UserId, SiteId, [Date], SurfTime) SELECT a.UserId, a.SiteID, @Day, COUNT(DISTINCT m.[Minute])' + @Minutes + N' AND a.SiteID IS NOT NULL GROUP BY a.UserId, a.SiteID'
    EXEC sp_executesql @Sql, N'@Day DATETIME', @Day
    SET @Sql = N'INSERT INTO UserDomainSurfTime (UserId, DomainId, [Date], SurfTime) SELECT a.UserId, s.DomainID, @Day, COUNT(DISTINCT m.[Minute])' + @Minutes + N' AND s.DomainID IS NOT NULL GROUP BY a.UserId, s.DomainID'
    EXEC sp_executesql @Sql, N'@Day DATETIME', @Day
    SET @Sql = N'INSERT INTO UserCategorySurfTime (UserId, CategoryId, [Date], SurfTime) SELECT a.UserId, c.ID, @Day, COUNT(DISTINCT m.[Minute])' + @Categories + N' GROUP BY a.UserId, c.ID'
    EXEC sp_executesql @Sql, N'@Day DATETIME', @Day
    SET @Sql = N'INSERT INTO UserCategoryDomainSurfTime (UserId, CategoryId, DomainId, [Date], SurfTime) SELECT a.UserId, c.ID, s.DomainID, @Day, COUNT(DISTINCT m.[Minute])' + @Categories + N' AND s.DomainID IS NOT NULL GROUP BY a.UserId, c.ID, s.DomainID'
    EXEC sp_executesql @Sql, N'@Day DATETIME', @Day
END
GO
/* The data retention: activity, statistics, surf time, alerts and searches older than
   @RETENTIONDATE are removed, and the detail tables of the days before @DETAILEDRETENTIONDATE are
   dropped. */
CREATE PROCEDURE SP_DO_MAINTENANCE @RETENTIONDATE DATETIME, @DETAILEDRETENTIONDATE DATETIME
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @Day DATETIME, @DetailDay NVARCHAR(10), @TableName SYSNAME
    SET @Day = DATEADD(DAY, DATEDIFF(DAY, 0, @RETENTIONDATE), 0)
    SET @DetailDay = CONVERT(NVARCHAR(10), @DETAILEDRETENTIONDATE, 120)

    DELETE FROM Activitylogs WHERE DataStamp < @Day
    DELETE FROM UsersStatistics WHERE [Date] < @Day
    DELETE FROM SitesStatistics WHERE [Date] < @Day
    DELETE FROM DomainsStatistics WHERE [Date] < @Day
    DELETE FROM CategoriesStatistics WHERE [Date] < @Day
    DELETE FROM UserSurfTime WHERE [Date] < @Day
    DELETE FROM UserSiteSurfTime WHERE [Date] < @Day
    DELETE FROM UserDomainSurfTime WHERE [Date] < @Day
    DELETE FROM UserCategorySurfTime WHERE [Date] < @Day
    DELETE FROM UserCategoryDomainSurfTime WHERE [Date] < @Day
    DELETE FROM AlertLogs WHERE DataStamp < @Day
    DELETE FROM SearchTermLogs WHERE DataStamp < @Day

    DECLARE DetailTables CURSOR LOCAL FAST_FORWARD FOR
        SELECT name FROM sys.tables WHERE name LIKE 'ACTIVITYLOGS[_]%' AND SUBSTRING(name, 14, 10) < @DetailDay
    OPEN DetailTables
    FETCH NEXT FROM DetailTables INTO @TableName
    WHILE @@FETCH_STATUS = 0
    BEGIN
        EXEC (N'DROP TABLE "' + @TableName + N'"')
        FETCH NEXT FROM DetailTables INTO @TableName
    END
    CLOSE DetailTables
    DEALLOCATE DetailTables
END
GO
/* The minutes of a day, 00:00 to 23:59, for the surf time queries. */
CREATE PROCEDURE SP_POPULATE_MINUTES_TABLE
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @M INT
    SET @M = 0
    DELETE FROM Minutes
    WHILE @M < 1440
    BEGIN
        INSERT INTO Minutes ([Minute]) VALUES (DATEADD(MINUTE, @M, 0))
        SET @M = @M + 1
    END
END
GO
