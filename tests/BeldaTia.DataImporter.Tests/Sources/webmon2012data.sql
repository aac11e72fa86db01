/* The statistics of 31 May 2012 in the 2012 database: alice at www.news.com (News and Sports)
   twice, bob blocked at games.example.com (Games); and a request of alice's on 30 May, which the
   daily tables no longer hold. The ids are those the tables hand out in this order. */
INSERT INTO DBVERSION (BeldaTia, SchemaVersion) VALUES ('BeldaTia 2012', '3');
EXECUTE PROCEDURE SP_POPULATE_MINUTES_TABLE;
INSERT INTO Users (Name) VALUES ('alice');
INSERT INTO Users (Name) VALUES ('bob');
INSERT INTO Domains (Name) VALUES ('news.com');
INSERT INTO Domains (Name) VALUES ('example.com');
INSERT INTO Sites (Name, DomainID) VALUES ('www.news.com', 1);
INSERT INTO Sites (Name, DomainID) VALUES ('games.example.com', 2);
INSERT INTO Categories (Name) VALUES ('News');
INSERT INTO Categories (Name) VALUES ('Sports');
INSERT INTO Categories (Name) VALUES ('Games');
INSERT INTO Policies (Name, PolicyType, BasicType) VALUES ('No games', 0, 2);
EXECUTE PROCEDURE SP_ADD_SITE_CATEGORY (1, 2);
EXECUTE PROCEDURE SP_ADD_SITE_CATEGORY (1, 1);
EXECUTE PROCEDURE SP_ADD_SITE_CATEGORY (2, 3);
INSERT INTO ActivityStatistics ("DATE", UserID, SiteID, ActivityType, Hits, Download, Upload) VALUES ('2012-05-31', 1, 1, 1, 2, 3000, 300);
INSERT INTO ActivityStatistics ("DATE", UserID, SiteID, PolicyID, ActivityType, Hits) VALUES ('2012-05-31', 2, 2, 1, 2, 1);
INSERT INTO UsersStatistics (UserId, "DATE", Hits, Blocks, Download, Upload) VALUES (1, '2012-05-31', 2, 0, 3000, 300);
INSERT INTO UsersStatistics (UserId, "DATE", Hits, Blocks) VALUES (2, '2012-05-31', 0, 1);
INSERT INTO SitesStatistics (SiteId, "DATE", Hits, Blocks, Download, Upload) VALUES (1, '2012-05-31', 2, 0, 3000, 300);
INSERT INTO SitesStatistics (SiteId, "DATE", Hits, Blocks) VALUES (2, '2012-05-31', 0, 1);
INSERT INTO DomainsStatistics (DomainId, "DATE", Hits, Blocks, Download, Upload) VALUES (1, '2012-05-31', 2, 0, 3000, 300);
INSERT INTO DomainsStatistics (DomainId, "DATE", Hits, Blocks) VALUES (2, '2012-05-31', 0, 1);
INSERT INTO "ACTIVITYLOGS_2012-05-31" (StartTime, EndTime, UserId, SiteID, Type, Download, Upload) VALUES ('09:00:00', '09:02:00', 1, 1, 1, 1000, 100);
INSERT INTO "ACTIVITYLOGS_2012-05-31" (StartTime, EndTime, UserId, SiteID, Type, Download, Upload) VALUES ('09:10:00', '09:12:00', 1, 1, 1, 2000, 200);
INSERT INTO "ACTIVITYLOGS_2012-05-31" (StartTime, EndTime, UserId, SiteID, PolicyID, Type) VALUES ('10:00:00', '10:00:00', 2, 2, 1, 2);
INSERT INTO CategoriesStatistics (CategoryID, "DATE", Hits, Blocks, Download, Upload) VALUES (1, '2012-05-31', 2, 0, 3000, 300);
INSERT INTO CategoriesStatistics (CategoryID, "DATE", Hits, Blocks, Download, Upload) VALUES (2, '2012-05-31', 2, 0, 3000, 300);
INSERT INTO CategoriesStatistics (CategoryID, "DATE", Hits, Blocks) VALUES (3, '2012-05-31', 0, 1);
INSERT INTO "ACTIVITYLOGS_2012-05-30" (StartTime, EndTime, UserId, SiteID, Type) VALUES ('09:00:00', '09:01:00', 1, 1, 1);
