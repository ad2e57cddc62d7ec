-- The settings store of 004 (src/Settings: SettingsDbContext and its entities): each table keeps one
-- JSON document a row. It runs again harmlessly.
SET client_min_messages TO warning;
CREATE TABLE IF NOT EXISTS "LoggerSettingsEntity" (
    "Target" text PRIMARY KEY,
    "Data" json
);

CREATE TABLE IF NOT EXISTS "ProxySettingsEntity" (
    "Id" uuid PRIMARY KEY,
    "Data" json
);

CREATE TABLE IF NOT EXISTS "ExternalAuthIntervalsEntity" (
    "Id" uuid PRIMARY KEY,
    "Data" json
);

-- Its entity maps Data as long text (DataType.LongRaw), not as json.
CREATE TABLE IF NOT EXISTS "AuthProviderSettingsEntity" (
    "Id" uuid PRIMARY KEY,
    "Data" text
);

-- SettingsRepository only updates: the rows it updates are there from the start, empty.
INSERT INTO "LoggerSettingsEntity" ("Target", "Data")
VALUES ('builtin', '{}'), ('elastic', '{}'), ('syslog', '{}')
ON CONFLICT DO NOTHING;

INSERT INTO "ProxySettingsEntity" ("Id", "Data")
SELECT gen_random_uuid(), '{}' WHERE NOT EXISTS (SELECT 1 FROM "ProxySettingsEntity");

INSERT INTO "ExternalAuthIntervalsEntity" ("Id", "Data")
SELECT gen_random_uuid(), '{}' WHERE NOT EXISTS (SELECT 1 FROM "ExternalAuthIntervalsEntity");
