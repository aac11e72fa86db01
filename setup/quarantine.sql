-- quarantine.db: the items the filter held back (Quarantine and QuarantineDbHelper in 010), made
-- by setup/setup.sh with the sqlite3 command line. Rows are addressed by SQLite's rowid; rid is the
-- policy type (109 source, 110 protocol, 111 downloaded file); inserted and destruct are local ISO
-- dates (yyyy-MM-ddTHH:mm:ss): an item shows while destruct is later than now.
CREATE TABLE quarantine (
    url TEXT,
    filename TEXT,
    ip TEXT,
    user TEXT,
    rid INTEGER,
    reason TEXT,
    inserted TEXT,
    destruct TEXT);
