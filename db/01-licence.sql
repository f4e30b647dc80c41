-- Licence: the stored licence key (CONFIG) and which users work in which subsystem (seats).
-- Needs the Users table (UserID) of 01-core.sql.

-- Settings kept in the database, by name; the licence key is the row 'LicenseKey'.
CREATE TABLE IF NOT EXISTS CONFIG (
	ConfigKey VARCHAR(450) NOT NULL PRIMARY KEY,
	ConfigValue LONGTEXT NULL
);

-- The subsystems (License.Subsystems ids, lower case) that a user works in; each is a seat.
CREATE TABLE IF NOT EXISTS UserSubsystems (
	UserID INT NOT NULL,
	SubsystemId VARCHAR(50) NOT NULL,
	PRIMARY KEY (UserID, SubsystemId)
);

DELIMITER //

-- Writes a setting (new or replaced).
CREATE OR REPLACE PROCEDURE proc_CONFIG_AddKey(IN `key` VARCHAR(450), IN `value` LONGTEXT)
BEGIN
	INSERT INTO CONFIG (ConfigKey, ConfigValue) VALUES (`key`, `value`)
		ON DUPLICATE KEY UPDATE ConfigValue = `value`;
END //

-- Reads a setting: one row, one column, or no row.
CREATE OR REPLACE PROCEDURE proc_CONFIG_GetKey(IN `key` VARCHAR(450))
BEGIN
	SELECT ConfigValue FROM CONFIG WHERE ConfigKey = `key`;
END //

-- Seats used per subsystem (LicenseDB.GetSubsystemsLicencesCount).
CREATE OR REPLACE PROCEDURE proc_LICENSE_GetSubsystemsLicencesCount()
BEGIN
	SELECT s.SubsystemId, COUNT(*) AS UsersCount
	FROM UserSubsystems s JOIN Users u ON u.UserID = s.UserID
	GROUP BY s.SubsystemId;
END //

-- The subsystems of one user (LicenseDB.GetUserSubsystems).
CREATE OR REPLACE PROCEDURE proc_LICENSE_GetUserSubsystems(IN UserID INT)
BEGIN
	SELECT s.SubsystemId FROM UserSubsystems s WHERE s.UserID = UserID;
END //

DELIMITER ;

-- Seed: the administrator works in every subsystem; the licence decides which are open (the other users
-- of the seed get theirs where they are made).
INSERT IGNORE INTO UserSubsystems (UserID, SubsystemId)
SELECT u.UserID, s.SubsystemId FROM Users u CROSS JOIN (
	SELECT 'portal' AS SubsystemId UNION ALL SELECT 'contacts' UNION ALL SELECT 'documents' UNION ALL SELECT 'activities'
	UNION ALL SELECT 'customization' UNION ALL SELECT 'campaigns' UNION ALL SELECT 'moneys3' UNION ALL SELECT 'callcentrum'
	UNION ALL SELECT 'sep' UNION ALL SELECT 'abra' UNION ALL SELECT 'omega' UNION ALL SELECT 'offers' UNION ALL SELECT 'outlook'
	UNION ALL SELECT 'chat' UNION ALL SELECT 'store' UNION ALL SELECT 'workflow' UNION ALL SELECT 'service'
	UNION ALL SELECT 'automotive' UNION ALL SELECT 'pharma' UNION ALL SELECT 'mapreports' UNION ALL SELECT 'accounting'
	UNION ALL SELECT 'stock') s;
