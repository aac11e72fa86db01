/* Statistics database of WebMonitor (SQL Server 2008 and later): BeldaTia 2012 R2 to BeldaTia 2012 R2 SR.

   The surf time is also kept per user and domain and per user, category and domain. The rows of
   the daily activity are copied from ActivityStatistics into Activitylogs with their ids, which
   ActivityCategories refers to; the 2013 step drops ActivityStatistics.

   Run batch by batch (between the GO lines) by
   SqlUpdaterWorker.UpgradeDbStructureToBeldatia2012R2SR, in the transaction of its connection. */

SET ANSI_NULLS ON
GO
SET QUOTED_IDENTIFIER ON
GO
CREATE TABLE [dbo].[UserDomainSurfTime](
    [UserId] [int] NOT NULL REFERENCES [dbo].[Users] ([Id]),
    [DomainId] [int] NOT NULL REFERENCES [dbo].[Domains] ([Id]),
    [Date] [date] NOT NULL,
    [SurfTime] [int] NOT NULL DEFAULT (0),
    PRIMARY KEY CLUSTERED ([UserId] ASC, [DomainId] ASC, [Date] ASC)
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[UserCategoryDomainSurfTime](
    [UserId] [int] NOT NULL REFERENCES [dbo].[Users] ([Id]),
    [CategoryId] [int] NOT NULL REFERENCES [dbo].[Categories] ([Id]),
    [DomainId] [int] NOT NULL REFERENCES [dbo].[Domains] ([Id]),
    [Date] [date] NOT NULL,
    [SurfTime] [int] NOT NULL DEFAULT (0),
    PRIMARY KEY CLUSTERED ([UserId] ASC, [CategoryId] ASC, [DomainId] ASC, [Date] ASC)
) ON [PRIMARY]
GO
SET IDENTITY_INSERT [dbo].[Activitylogs] ON
GO
INSERT INTO [dbo].[Activitylogs] (Id, DataStamp, UserId, SiteId, PolicyId, ThreatId, ActivityType, HitsCount, Download, Upload)
    SELECT Id, [Date], UserId, SiteId, PolicyId, ThreatId, ActivityType, Hits, Download, Upload FROM [dbo].[ActivityStatistics]
GO
SET IDENTITY_INSERT [dbo].[Activitylogs] OFF
GO
