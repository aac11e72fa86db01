-- configuration.db: the settings store of BeldaTia.ConfigManager (010), made by setup/setup.sh
-- with the sqlite3 command line. Every table and column that 010's SQL uses, and the default rows
-- the product starts with. Values are text as the code parses them: True/False for the policy and
-- engine flags, Enabled/Disabled for Config switches, GUIDs in lower case, 168-character schedules
-- ('1' = hour active, Sunday first).

-- General settings: one row per item (ConfigHelper); an item read but absent is inserted from
-- Constants.ConfigTableDefaults, the three without a code default must be here.
CREATE TABLE Config (Item TEXT NOT NULL PRIMARY KEY, Value TEXT);

-- Administrators of the web UI (AccessControl, AuthorizationSettings).
CREATE TABLE tb_AdministrativeAccessControl (name TEXT, item_type TEXT);

-- Notification address lists.
CREATE TABLE tb_AntiphishingNotifications (email_address TEXT);
CREATE TABLE tb_GaldeRelNotifications (email_address TEXT);
CREATE TABLE tb_NotificationEmailList (email_address TEXT);

-- Antivirus engines: on/off state, trigger options and update schedule of each engine.
CREATE TABLE tb_AntivirusEngines (
    id TEXT NOT NULL PRIMARY KEY,
    state TEXT,
    suspicious TEXT,
    corrupted TEXT,
    hidden TEXT,
    check_hours INTEGER,
    check_for_updates TEXT,
    notify_updates_success TEXT);

-- Black and white lists (item_type: site, ip or user) and temporary grants (ttl: ISO date).
CREATE TABLE tb_BlacklistItems (name TEXT, item_type TEXT);
CREATE TABLE tb_WhitelistPermItems (name TEXT, item_type TEXT);
CREATE TABLE tb_WhitelistTempItems (grant_name TEXT, grant_type TEXT, access TEXT, ttl TEXT);

-- File types known to the scanning and download policies (same ids as Data\FileTypes.xml and
-- Data\FileTypeGroups.xml).
CREATE TABLE tb_FileTypes (filetype_id INTEGER NOT NULL PRIMARY KEY, name TEXT, description TEXT, contenttype TEXT);

-- Policies: each family has its policy table, its users (the list queries join them, so every
-- policy has at least one user row) and its notification addresses.
CREATE TABLE tb_WebFilteringPolicies (
    id TEXT NOT NULL PRIMARY KEY, name TEXT, description TEXT, enabled TEXT, [order] INTEGER,
    notify_users TEXT, notify_admins TEXT, admin_notification_message TEXT, user_notification_message TEXT,
    rule_schedule TEXT, reputation_enabled TEXT, reputation_index INTEGER);
CREATE TABLE tb_WebFilteringPoliciesUsers (parent_id TEXT, name TEXT, item_type TEXT);
CREATE TABLE tb_WebFilteringPoliciesNotifications (parent_id TEXT, email_address TEXT);
-- action: 0 allow, 2 bypass scans, 3 scan only, 4 deny; priority 0 exception, 1 the "any" row,
-- -1 not specified, 2 and up the combined (" AND ") rules.
CREATE TABLE tb_WebFilteringPoliciesCategories (parent_id TEXT, category TEXT, action INTEGER, priority INTEGER);
CREATE TABLE scrule_denied (ruleID TEXT, url TEXT);
CREATE TABLE scrule_allowed (ruleID TEXT, url TEXT);

CREATE TABLE tb_VirusScanningPolicies (
    id TEXT NOT NULL PRIMARY KEY, name TEXT, description TEXT, enabled TEXT, [order] INTEGER,
    notify_users TEXT, notify_admins TEXT, admin_notification_message TEXT, user_notification_message TEXT);
CREATE TABLE tb_VirusScanningPoliciesUsers (parent_id TEXT, name TEXT, item_type TEXT);
CREATE TABLE tb_VirusScanningPoliciesNotifications (parent_id TEXT, email_address TEXT);
CREATE TABLE tb_VirusScanningPoliciesFileTypes (
    parent_id TEXT, filetype_id INTEGER, action INTEGER,
    use_bitdefender TEXT, use_kaspersky TEXT, use_norman TEXT, show_downloadcontrolwindow TEXT);
CREATE TABLE tb_VirusScanningPoliciesContentTypes (
    parent_id TEXT, contenttype TEXT, description TEXT, action INTEGER,
    use_bitdefender TEXT, use_kaspersky TEXT, use_norman TEXT, show_downloadcontrolwindow TEXT);

-- Download control policies ([order] below 10000) and instant messaging policies (10000 and up).
CREATE TABLE tb_DownloadControlPolicies (
    id TEXT NOT NULL PRIMARY KEY, name TEXT, description TEXT, enabled TEXT, [order] INTEGER,
    notify_users TEXT, notify_admins TEXT, admin_notification_message TEXT, user_notification_message TEXT);
CREATE TABLE tb_DownloadControlPoliciesUsers (parent_id TEXT, name TEXT, item_type TEXT);
CREATE TABLE tb_DownloadControlPoliciesNotifications (parent_id TEXT, email_address TEXT);
CREATE TABLE tb_DownloadControlPoliciesFileTypes (parent_id TEXT, filetype_id INTEGER, action INTEGER);
CREATE TABLE tb_DownloadControlPoliciesContentTypes (parent_id TEXT, contenttype TEXT, description TEXT, action INTEGER);

CREATE TABLE tb_StreamingMediaPolicies (
    id TEXT NOT NULL PRIMARY KEY, name TEXT, description TEXT, enabled TEXT, [order] INTEGER,
    notify_users TEXT, notify_admins TEXT, admin_notification_message TEXT, user_notification_message TEXT,
    rule_schedule TEXT);
CREATE TABLE tb_StreamingMediaPoliciesUsers (parent_id TEXT, name TEXT, item_type TEXT);
CREATE TABLE tb_StreamingMediaPoliciesNotifications (parent_id TEXT, email_address TEXT);
-- action: 0 log only, 2 block; stream_classification: 1 music, 2 social media, 3 video.
CREATE TABLE tb_StreamingMediaPoliciesActions (parent_id TEXT, mediatype_id INTEGER, action TEXT, stream_classification TEXT);
CREATE TABLE tb_StreamingMediaPoliciesIncluded (ruleID TEXT, url TEXT);
CREATE TABLE tb_StreamingMediaPoliciesExcluded (ruleID TEXT, url TEXT);

-- Browsing quotas (no default policy): bw_threshold bytes or -1, time_threshold minutes or -1,
-- period Day, Week or Month; categories rows have type Site or Category.
CREATE TABLE tb_BrowsingPolicies (
    id TEXT NOT NULL PRIMARY KEY, name TEXT, description TEXT, enabled TEXT, [order] INTEGER,
    notify_users TEXT, notify_admins TEXT, admin_notification_message TEXT, user_notification_message TEXT,
    bw_threshold INTEGER, time_threshold INTEGER, period TEXT);
CREATE TABLE tb_BrowsingPoliciesUsers (parent_id TEXT, name TEXT, item_type TEXT);
CREATE TABLE tb_BrowsingPoliciesNotifications (parent_id TEXT, email_address TEXT);
CREATE TABLE tb_BrowsingPoliciesCategories (parent_id TEXT, type TEXT, cat_url TEXT);
CREATE TABLE tb_BrowsingPoliciesExcludedSites (parent_id TEXT, url TEXT);

-- Default rows.

INSERT INTO Config (Item, Value) VALUES
    ('Version', '11'),
    ('Version_Build', '20170802'),
    ('Antiphishing', 'Enabled'),
    ('Lic_Key', 'Evaluation'),
    ('Enforce_Safe_Search', 'Disabled'),
    ('Download_Status_Window_Language', 'English'),
    ('General_Data_Retention_Days', '365'),
    ('Detailed_Data_Retention_Days', '100'),
    ('General_Download_Cache_Hours', '27'),
    ('General_Temp_Whitelist_Hours', '52'),
    ('Proxy_Array', ''),
    ('Webgrade_Online_Lookup', 'Enabled'),
    ('Antiphishing_Check_For_Updates', 'Enabled'),
    ('Antiphishing_Check_Hours', '2'),
    ('Antiphishing_Update_Success_Notifications', 'Enabled'),
    ('Antiphishing_Notify_Users', 'Disabled'),
    ('Antiphishing_Notify_Admins', 'Disabled'),
    ('Antiphishing_Admin_Notification_Message', 'LANDETRO WebMonitor blocked access to a known phishing site.'),
    ('Antiphishing_User_Notification_Message', 'LANDETRO WebMonitor protected you from accessing a known phishing site.'),
    ('GaldeRel', 'Disabled'),
    ('GaldeRel_Check_For_Updates', 'Enabled'),
    ('GaldeRel_Check_Hours', '1'),
    ('GaldeRel_Update_Success_Notifications', 'Enabled'),
    ('GaldeRel_Notify_Users', 'Disabled'),
    ('GaldeRel_Notify_Admins', 'Disabled'),
    ('GaldeRel_Admin_Notification_Message', 'LANDETRO WebMonitor blocked access to a known GaldeRel site.'),
    ('GaldeRel_User_Notification_Message', 'LANDETRO WebMonitor protected you from accessing a known GaldeRel site.'),
    ('Webgrade_Auto_Updates', 'Enabled'),
    ('Webgrade_Update_Check_Hours', '9'),
    ('Webgrade_Update_Success_Notifications', 'Enabled'),
    ('InstantMessaging_Check_For_Updates', 'Enabled'),
    ('InstantMessaging_Check_Hours', '24'),
    ('InstantMessaging_Update_Success_Notifications', 'Enabled'),
    ('StreamingMedia_Check_For_Updates', 'Enabled'),
    ('StreamingMedia_Check_Hours', '24'),
    ('StreamingMedia_Update_Success_Notifications', 'Enabled'),
    ('Notifications_Email_Address', 'WebMonitor@127.0.0.1'),
    ('Notifications_Smtp_Server', '127.0.0.1'),
    ('Notifications_Smtp_Port', '2525'),
    ('Notifications_Smtp_Requires_Authentication', 'Disabled'),
    ('Notifications_Smtp_Username', ''),
    ('Notifications_Smtp_Password', '<DummyPassword>'),
    ('Notifications_Smtp_Enable_SSL', 'Disabled'),
    ('HTTPS_Warning_Page', 'Enabled'),
    ('HTTPS_Scanning', 'Enabled'),
    ('AnonymizationStatus', 'Disabled'),
    ('Password1', '<DummyPassword>'),
    ('Password2', '<DummyPassword>'),
    ('DalUpdatePending', 'false'),
    ('DalUpdateStatus', '0'),
    ('RemoteFilteringFileVersion', '1'),
    ('IISExpressProcessInfo', '');

INSERT INTO tb_AntivirusEngines
    (id, state, suspicious, corrupted, hidden, check_hours, check_for_updates, notify_updates_success) VALUES
    ('kaspersky', 'True', 'False', 'False', 'False', 2, 'True', 'True'),
    ('bitdefender', 'True', 'False', 'False', 'False', 2, 'True', 'True'),
    ('norman', 'False', 'False', 'False', 'False', 2, 'True', 'True');

INSERT INTO tb_FileTypes (filetype_id, name, description, contenttype) VALUES
    (1, 'EXE', 'Windows executable', 'application/x-msdownload'),
    (2, 'MSI', 'Windows installer package', 'application/x-msi'),
    (3, 'ZIP', 'ZIP archive', 'application/zip'),
    (4, 'RAR', 'RAR archive', 'application/x-rar-compressed'),
    (5, 'PDF', 'PDF document', 'application/pdf'),
    (6, 'DOC', 'Word document', 'application/msword'),
    (7, 'MP3', 'MP3 audio', 'audio/mpeg'),
    (8, 'MP4', 'MP4 video', 'video/mp4'),
    (9, 'JPEG', 'JPEG image', 'image/jpeg');

-- The default policies (Constants in 010), each applying to every user ("any" group), active all
-- week, without notifications; they come last in their lists.
INSERT INTO tb_WebFilteringPolicies VALUES (
    '092a42a5-3c93-4cda-af05-c0445f6466a1', 'Default Web Filtering Policy', 'Applies to every user no other policy covers.',
    'True', 0, 'False', 'False', 'LANDETRO WebMonitor blocked access to a web site.', 'Access to this web site is blocked.',
    '111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111',
    'False', 40);
INSERT INTO tb_WebFilteringPoliciesUsers VALUES ('092a42a5-3c93-4cda-af05-c0445f6466a1', 'any', 'group');
INSERT INTO tb_WebFilteringPoliciesCategories VALUES ('092a42a5-3c93-4cda-af05-c0445f6466a1', 'any', 0, 1);

INSERT INTO tb_VirusScanningPolicies VALUES (
    '0cd87f82-5975-4552-acab-b9a1fead1cd1', 'Default Security Policy', 'Applies to every user no other policy covers.',
    'True', 0, 'False', 'False', 'LANDETRO WebMonitor blocked a malicious download.', 'This download is blocked.');
INSERT INTO tb_VirusScanningPoliciesUsers VALUES ('0cd87f82-5975-4552-acab-b9a1fead1cd1', 'any', 'group');

INSERT INTO tb_DownloadControlPolicies VALUES (
    '0235da35-da17-4c48-a441-680ff7dfe5f6', 'Default Download Control Policy', 'Applies to every user no other policy covers.',
    'True', 0, 'False', 'False', 'LANDETRO WebMonitor blocked a download.', 'This download is blocked.');
INSERT INTO tb_DownloadControlPoliciesUsers VALUES ('0235da35-da17-4c48-a441-680ff7dfe5f6', 'any', 'group');

INSERT INTO tb_DownloadControlPolicies VALUES (
    'a661c127-84ab-4b1d-9c6b-f2179bb0da16', 'Default Instant Messaging Policy', 'Applies to every user no other policy covers.',
    'True', 10000, 'False', 'False', 'LANDETRO WebMonitor blocked an instant messaging application.', 'This application is blocked.');
INSERT INTO tb_DownloadControlPoliciesUsers VALUES ('a661c127-84ab-4b1d-9c6b-f2179bb0da16', 'any', 'group');

INSERT INTO tb_StreamingMediaPolicies VALUES (
    '825d2867-1816-4d73-9cbe-b88d1fb9a1bd', 'Default Streaming Media Policy', 'Applies to every user no other policy covers.',
    'True', 0, 'False', 'False', 'LANDETRO WebMonitor blocked streaming media.', 'This stream is blocked.',
    '111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111');
INSERT INTO tb_StreamingMediaPoliciesUsers VALUES ('825d2867-1816-4d73-9cbe-b88d1fb9a1bd', 'any', 'group');
