-- 01 Core: users, roles, home pages, files, lookups and the procedures of the Talteria core (Talteria.CRM.Core) (MariaDB).

CREATE TABLE Users (
	UserID INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(50),
	Email VARCHAR(100),
	Password VARCHAR(20),
	IsActive BOOLEAN NOT NULL DEFAULT 1,
	InternalEmail VARCHAR(100),
	CreatedDate DATETIME(3),
	EmailTemplateURL VARCHAR(255),
	ApplicationScheme INT NOT NULL DEFAULT 0,
	TaskListSettings INT NOT NULL DEFAULT 0,
	LanguageCulture VARCHAR(10),
	PersonalNumber VARCHAR(50),
	Department VARCHAR(100)
);

-- RoleID = the values of PortalSecurity.EnumRoles (0 = Admins).
CREATE TABLE Roles (
	RoleID INT AUTO_INCREMENT PRIMARY KEY,
	PortalID INT NOT NULL DEFAULT 0,
	RoleName VARCHAR(50) NOT NULL
);

CREATE TABLE UserRoles (
	UserID INT NOT NULL,
	RoleID INT NOT NULL,
	PRIMARY KEY (UserID, RoleID)
);

-- Licensed subsystems a user works in (seats).
CREATE TABLE UserSubsystems (
	UserID INT NOT NULL,
	SubsystemId VARCHAR(50) NOT NULL,
	PRIMARY KEY (UserID, SubsystemId)
);

CREATE TABLE HomePages (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL,
	URL VARCHAR(255) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE UserHomePages (
	IdUser INT PRIMARY KEY,
	IdHomePage INT NOT NULL
);

-- Folder roles given to new document folders, by right (Read, Write, Admin).
CREATE TABLE DefaultFolderRoles (
	Name VARCHAR(10) PRIMARY KEY,
	Roles VARCHAR(256)
);

CREATE TABLE FreeMailDomains (
	Domain VARCHAR(100) PRIMARY KEY
);

CREATE TABLE HourRates (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL,
	Rate DECIMAL(19,4) NOT NULL
);

-- Files handed out by FileImage.ashx (FileImage, FileImageHandler).
CREATE TABLE FileImages (
	Id UUID PRIMARY KEY,
	Data LONGBLOB,
	FileName VARCHAR(255),
	ContentType VARCHAR(100),
	CreatedDate DATETIME(3) NOT NULL DEFAULT NOW(3)
);

DELIMITER //

-- UserDataLayer
CREATE PROCEDURE proc_CORE_GetAllUsers()
BEGIN
	SELECT * FROM Users ORDER BY Name;
END //

CREATE PROCEDURE proc_CORE_GetAllActiveUsers()
BEGIN
	SELECT * FROM Users WHERE IsActive = 1 ORDER BY Name;
END //

CREATE PROCEDURE proc_CORE_GetUserById(UserID INT)
BEGIN
	SELECT * FROM Users u WHERE u.UserID = UserID;
END //

CREATE PROCEDURE proc_CORE_GetLastCreatedUser()
BEGIN
	SELECT * FROM Users ORDER BY CreatedDate DESC, UserID DESC LIMIT 1;
END //

CREATE PROCEDURE proc_CORE_GetUsersByRole(RoleID INT)
BEGIN
	SELECT u.* FROM Users u JOIN UserRoles ur ON ur.UserID = u.UserID
	WHERE ur.RoleID = RoleID AND u.IsActive = 1 ORDER BY u.Name;
END //

CREATE PROCEDURE proc_CORE_CreateUser(OUT UserID INT, Name VARCHAR(50), Email VARCHAR(100),
	InternalEmail VARCHAR(100), EmailTemplateURL VARCHAR(255), ApplicationScheme INT,
	TaskListSettings INT, LanguageCulture VARCHAR(10))
BEGIN
	INSERT INTO Users (Name, Email, InternalEmail, CreatedDate, EmailTemplateURL, ApplicationScheme,
		TaskListSettings, LanguageCulture)
	VALUES (Name, Email, InternalEmail, NOW(3), EmailTemplateURL, IFNULL(ApplicationScheme, 0),
		IFNULL(TaskListSettings, 0), LanguageCulture);
	SET UserID = LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_CORE_UpdateUser(UserID INT, Name VARCHAR(50), Email VARCHAR(100),
	InternalEmail VARCHAR(100), EmailTemplateURL VARCHAR(255), ApplicationScheme INT,
	TaskListSettings INT, LanguageCulture VARCHAR(10))
BEGIN
	UPDATE Users u SET u.Name = Name, u.Email = Email, u.InternalEmail = InternalEmail,
		u.EmailTemplateURL = EmailTemplateURL, u.ApplicationScheme = IFNULL(ApplicationScheme, 0),
		u.TaskListSettings = IFNULL(TaskListSettings, 0), u.LanguageCulture = LanguageCulture
	WHERE u.UserID = UserID;
END //

-- DataLayer.Security (PortalSecurity.Email, UserPersonalNumber, UserDepartment)
CREATE PROCEDURE GetUserFieldByExternalId(ExternalId VARCHAR(50))
BEGIN
	SELECT Email, PersonalNumber, Department FROM Users WHERE UserID = ExternalId;
END //

-- SecurityDB
CREATE PROCEDURE proc_CORE_GetNumberUsedSubsystems()
BEGIN
	SELECT s.SubsystemId, COUNT(*) AS UsersCount FROM UserSubsystems s
	JOIN Users u ON u.UserID = s.UserID WHERE u.IsActive = 1 GROUP BY s.SubsystemId;
END //

-- The tab that holds the administration modules (definitions under ~/Admin/ or ~/admin/).
CREATE PROCEDURE proc_CORE_GetAdminTabId()
BEGIN
	SELECT IFNULL(MIN(m.TabID), 0) FROM Modules m
	JOIN ModuleDefinitions d ON d.ModuleDefID = m.ModuleDefID WHERE d.DesktopSrc LIKE '~/admin/%';
END //

-- The login of the database connection, without host.
CREATE PROCEDURE proc_CORE_GetUserEmailFromSQL()
BEGIN
	SELECT SUBSTRING_INDEX(USER(), '@', 1);
END //

-- Core.AdminDB: the roles of a portal, or of a user when @UserID is given.
CREATE PROCEDURE GetPortalRoles(PortalID INT, UserID INT)
BEGIN
	SELECT r.RoleID, r.RoleName FROM Roles r WHERE r.PortalID = PortalID
	AND (UserID IS NULL OR EXISTS (SELECT 1 FROM UserRoles ur WHERE ur.RoleID = r.RoleID AND ur.UserID = UserID))
	ORDER BY r.RoleName;
END //

-- ASPNetPortal.PortalSecurity
CREATE PROCEDURE GetDefaultFolderRoles(Name VARCHAR(10), OUT Roles VARCHAR(256))
BEGIN
	SET Roles = (SELECT f.Roles FROM DefaultFolderRoles f WHERE f.Name = Name);
END //

-- ASPNetPortal.SqlFunctions: not MSDE, so the full-text procedures run.
CREATE PROCEDURE proc_ADMIN_IsMSDEUsed(OUT isUsed INT)
BEGIN
	SET isUsed = 0;
END //

-- HomePageDataLayer
CREATE PROCEDURE GetAllActiveHomePages()
BEGIN
	SELECT Id, Name, URL FROM HomePages WHERE IsActive = 1 ORDER BY Id;
END //

CREATE PROCEDURE GetHomePageById(Id INT)
BEGIN
	SELECT h.Id, h.Name, h.URL FROM HomePages h WHERE h.Id = Id;
END //

CREATE PROCEDURE GetUserHomePageByIdUser(idUser VARCHAR(100))
BEGIN
	SELECT h.Id, h.Name, h.URL FROM HomePages h JOIN UserHomePages uh ON uh.IdHomePage = h.Id
	WHERE uh.IdUser = idUser;
END //

CREATE PROCEDURE SaveHomePageForUser(idUser VARCHAR(100), idHomePage VARCHAR(100))
BEGIN
	REPLACE INTO UserHomePages (IdUser, IdHomePage) VALUES (idUser, idHomePage);
END //

-- FreeMailDomainDataLayer, HourRateDataLayer
CREATE PROCEDURE proc_CORE_GetAllFreeMailDomain()
BEGIN
	SELECT Domain FROM FreeMailDomains ORDER BY Domain;
END //

CREATE PROCEDURE proc_CORE_GetAllHourRates()
BEGIN
	SELECT Id, Name, Rate FROM HourRates ORDER BY Name;
END //

-- FileImage
CREATE PROCEDURE proc_CORE_SaveFileImage(Id UUID, Data LONGBLOB, FileName VARCHAR(255), ContentType VARCHAR(100))
BEGIN
	INSERT INTO FileImages (Id, Data, FileName, ContentType) VALUES (Id, Data, FileName, ContentType);
END //

CREATE PROCEDURE proc_CORE_GetFileImageById(Id UUID)
BEGIN
	SELECT f.Data, f.FileName, f.ContentType FROM FileImages f WHERE f.Id = Id;
END //

DELIMITER ;

-- Seed: the first administrator (signs in as "admin"), the Admins role, start pages,
-- default folder roles.
INSERT INTO Users (Name, Email, IsActive, InternalEmail, CreatedDate) VALUES ('Administrator', 'admin', 1, 'admin@localhost', NOW(3));
INSERT INTO Roles (PortalID, RoleName) VALUES (0, 'Admins');
UPDATE Roles SET RoleID = 0 WHERE RoleName = 'Admins';
INSERT INTO UserRoles (UserID, RoleID) SELECT UserID, 0 FROM Users WHERE Email = 'admin';
INSERT INTO HomePages (Name, URL) VALUES ('Last contact', 'LastContact'),
	('Advanced search', 'DesktopModules/Contacts/AdvancedSearchContactsPage.aspx?ClearControlStateBeforLoad=true');
INSERT INTO DefaultFolderRoles (Name, Roles) VALUES ('Read', 'All Users;'), ('Write', 'Admins;'), ('Admin', 'Admins;');

-- Database admin (DatabaseSettingsDataLayer): the tables that "delete all data" keeps, by name: the
-- configuration (IsConfig = 1: exported and imported as XML by the manager) and the user accounts.
-- The db files of other areas add their own rows (e.g. the portal's tabs and modules as configuration).
CREATE TABLE KeptTables (
	TableName VARCHAR(64) PRIMARY KEY,
	IsConfig BOOLEAN NOT NULL
);
INSERT INTO KeptTables (TableName, IsConfig) VALUES ('CONFIG', 1), ('HomePages', 1), ('DefaultFolderRoles', 1),
	('FreeMailDomains', 1), ('HourRates', 1), ('KeptTables', 0), ('Users', 0), ('Roles', 0), ('UserRoles', 0),
	('UserSubsystems', 0), ('UserHomePages', 0);

DELIMITER //

-- Empties every other table of the database. A table that cannot be emptied yet (rows of another
-- table refer to it) is left for the next run: the manager runs this 6 times and reports the last error.
CREATE PROCEDURE proc_ADMIN_DeleteAllData()
BEGIN
	DECLARE failed INT DEFAULT 0;
	BEGIN
		DECLARE done INT DEFAULT 0;
		DECLARE t VARCHAR(64);
		DECLARE names CURSOR FOR SELECT TABLE_NAME FROM information_schema.TABLES
			WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE'
			AND LOWER(TABLE_NAME) NOT IN (SELECT LOWER(TableName) FROM KeptTables);
		DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
		DECLARE CONTINUE HANDLER FOR SQLEXCEPTION SET failed = failed + 1;
		OPEN names;
		tables_loop: LOOP
			FETCH names INTO t;
			IF done THEN LEAVE tables_loop; END IF;
			SET @sql = CONCAT('DELETE FROM `', REPLACE(t, '`', '``'), '`');
			PREPARE s FROM @sql;
			EXECUTE s;
			DEALLOCATE PREPARE s;
		END LOOP;
		CLOSE names;
	END;
	IF failed > 0 THEN
		SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Some tables still hold rows that other tables refer to';
	END IF;
END //

-- The identity (AUTO_INCREMENT) columns of a table: any row = the table has one.
CREATE PROCEDURE proc_CORE_GetIdentityColumns(`Table` VARCHAR(100))
BEGIN
	SELECT COLUMN_NAME FROM information_schema.COLUMNS
	WHERE TABLE_SCHEMA = DATABASE() AND LOWER(TABLE_NAME) = LOWER(`Table`) AND EXTRA LIKE '%auto_increment%';
END //

-- The configuration tables that exist, in the column Table.
CREATE PROCEDURE proc_CORE_GetConfigTables()
BEGIN
	SELECT k.TableName AS `Table` FROM KeptTables k
	WHERE k.IsConfig = 1 AND EXISTS (SELECT 1 FROM information_schema.TABLES i
		WHERE i.TABLE_SCHEMA = DATABASE() AND LOWER(i.TABLE_NAME) = LOWER(k.TableName))
	ORDER BY k.TableName;
END //

DELIMITER ;

-- Features of this installation (Id_Feature = the FeatureType number) and their parameters.
CREATE TABLE Features (
	Id_Feature INT PRIMARY KEY,
	IsEnabled BOOLEAN NOT NULL DEFAULT 0
);
CREATE TABLE FeatureParameters (
	Id_Feature INT NOT NULL,
	Name VARCHAR(100) NOT NULL,
	Value VARCHAR(255) NULL,
	TinyInt1 TINYINT NULL,
	PRIMARY KEY (Id_Feature, Name)
);
INSERT INTO KeptTables (TableName, IsConfig) VALUES ('Features', 1), ('FeatureParameters', 1);

DELIMITER //
CREATE PROCEDURE proc_CORE_GetFeature(Id_Feature INT)
BEGIN
	SELECT f.IsEnabled FROM Features f WHERE f.Id_Feature = Id_Feature;
	SELECT p.Name, p.Value, p.TinyInt1 FROM FeatureParameters p WHERE p.Id_Feature = Id_Feature;
END //
DELIMITER ;
