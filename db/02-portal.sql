-- 02 Portal: tabs, modules and their definitions, names and titles per culture, module settings,
-- cultures, HTML texts; the procedures of the start path (PortalSettings, UsersDB, PortalSecurity,
-- AdminDB, CulturesDB, HtmlTextDB). Users, Roles, UserRoles are those of 01-core.sql.
-- Role lists are ";"-joined role names; "All Users" is everybody.

CREATE TABLE Cultures (
	Name VARCHAR(10) PRIMARY KEY,
	DisplayName VARCHAR(50)
);

CREATE TABLE Tabs (
	TabID INT AUTO_INCREMENT PRIMARY KEY,
	PortalID INT NOT NULL DEFAULT 0,
	TabOrder INT NOT NULL,
	Layout INT NOT NULL DEFAULT 1,
	AuthorizedRoles VARCHAR(256),
	AuthorizedEditors VARCHAR(256),
	AuthorizedManagers VARCHAR(256),
	TopBanner VARCHAR(256),
	BannerLink VARCHAR(256),
	CssClass VARCHAR(100),
	Visible BOOLEAN NOT NULL DEFAULT 1,
	ShowMobile BOOLEAN NOT NULL DEFAULT 0,
	MobileTabName VARCHAR(50),
	IsSystemPage BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE TabNames (
	TabID INT NOT NULL,
	CultureName VARCHAR(10) NOT NULL,
	TabName VARCHAR(100),
	Title1 VARCHAR(256),
	Title2 VARCHAR(256),
	PRIMARY KEY (TabID, CultureName)
);

CREATE TABLE ModuleDefinitions (
	ModuleDefID INT AUTO_INCREMENT PRIMARY KEY,
	PortalID INT NOT NULL DEFAULT 0,
	FriendlyName VARCHAR(128) NOT NULL,
	DesktopSrc VARCHAR(256) NOT NULL,
	MobileSrc VARCHAR(256),
	HelpUrl VARCHAR(256),
	AccessRoles VARCHAR(256),
	EditRoles VARCHAR(256),
	ManagingRoles VARCHAR(256)
);

CREATE TABLE Modules (
	ModuleID INT AUTO_INCREMENT PRIMARY KEY,
	TabID INT NOT NULL,
	ModuleDefID INT NOT NULL,
	ModuleOrder INT NOT NULL DEFAULT 1,
	PaneName VARCHAR(50) NOT NULL,
	CacheTime INT NOT NULL DEFAULT 0,
	AuthorizedAccessRoles VARCHAR(256),
	AuthorizedEditRoles VARCHAR(256),
	AuthorizedRoles VARCHAR(256),
	ShowMobile BOOLEAN NOT NULL DEFAULT 0,
	ShowModuleTitle BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE ModuleTitles (
	ModuleID INT NOT NULL,
	CultureName VARCHAR(10) NOT NULL,
	ModuleTitle VARCHAR(256),
	PRIMARY KEY (ModuleID, CultureName)
);

CREATE TABLE ModuleSettings (
	ModuleID INT NOT NULL,
	SettingName VARCHAR(50) NOT NULL,
	SettingValue VARCHAR(1500),
	PRIMARY KEY (ModuleID, SettingName)
);

-- Html Document modules, one text per culture.
CREATE TABLE HtmlText (
	ModuleID INT NOT NULL,
	Culture VARCHAR(10) NOT NULL,
	DesktopHtml LONGTEXT,
	MobileSummary LONGTEXT,
	MobileDetails LONGTEXT,
	CreatedDate DATETIME(3),
	Category VARCHAR(50),
	Name VARCHAR(100),
	PRIMARY KEY (ModuleID, Culture)
);

DELIMITER //

-- PortalSettings: T0 tabs, T1 tab names, T2 modules with definitions, T3 module titles, T4 settings.
CREATE PROCEDURE proc_PORTAL_GetPortalSettings(PortalID INT)
BEGIN
	SELECT t.TabID, t.TabOrder, t.Layout, t.AuthorizedRoles, t.AuthorizedEditors, t.AuthorizedManagers,
		t.TopBanner, t.BannerLink, t.CssClass, t.Visible, t.ShowMobile, t.MobileTabName, t.IsSystemPage
	FROM Tabs t WHERE t.PortalID = PortalID ORDER BY t.TabOrder, t.TabID;
	SELECT n.TabID, n.CultureName, n.TabName, n.Title1, n.Title2
	FROM TabNames n JOIN Tabs t ON t.TabID = n.TabID WHERE t.PortalID = PortalID;
	SELECT m.ModuleID, m.TabID, m.ModuleDefID, m.ModuleOrder, m.PaneName, m.CacheTime, m.AuthorizedAccessRoles,
		m.AuthorizedEditRoles, m.AuthorizedRoles, m.ShowMobile, m.ShowModuleTitle, d.FriendlyName, d.DesktopSrc,
		d.MobileSrc, d.HelpUrl, d.AccessRoles AS ModuleDefinitionAccessRoles, d.EditRoles AS ModuleDefinitionEditRoles,
		d.ManagingRoles AS ModuleDefinitionManagingRoles
	FROM Modules m JOIN Tabs t ON t.TabID = m.TabID JOIN ModuleDefinitions d ON d.ModuleDefID = m.ModuleDefID
	WHERE t.PortalID = PortalID ORDER BY m.TabID, m.PaneName, m.ModuleOrder;
	SELECT mt.ModuleID, mt.CultureName, mt.ModuleTitle FROM ModuleTitles mt
	JOIN Modules m ON m.ModuleID = mt.ModuleID JOIN Tabs t ON t.TabID = m.TabID WHERE t.PortalID = PortalID;
	SELECT s.ModuleID, s.SettingName, s.SettingValue FROM ModuleSettings s
	JOIN Modules m ON m.ModuleID = s.ModuleID JOIN Tabs t ON t.TabID = m.TabID WHERE t.PortalID = PortalID;
END //

-- UsersDB
CREATE PROCEDURE GetUsersByRole(Role VARCHAR(100))
BEGIN
	SELECT u.UserID AS UserId, u.Email, u.Name, u.InternalEmail FROM Users u
	WHERE LOWER(Role) = 'all users'
		OR EXISTS (SELECT 1 FROM UserRoles ur JOIN Roles r ON r.RoleID = ur.RoleID WHERE ur.UserID = u.UserID AND r.RoleName = Role)
	ORDER BY u.Name;
END //

CREATE PROCEDURE GetRolesByUser(Email VARCHAR(100), UserId INT)
BEGIN
	SELECT r.RoleID, r.RoleName FROM Roles r JOIN UserRoles ur ON ur.RoleID = r.RoleID JOIN Users u ON u.UserID = ur.UserID
	WHERE LOWER(u.Email) = LOWER(Email) OR u.UserID = UserId ORDER BY r.RoleName;
END //

CREATE PROCEDURE GetSingleUser(Email VARCHAR(100))
BEGIN
	SELECT u.UserID, u.Name, u.Email FROM Users u WHERE LOWER(u.Email) = LOWER(Email);
END //

-- CulturesDB
CREATE PROCEDURE GetCultures()
BEGIN
	SELECT Name, DisplayName FROM Cultures ORDER BY Name;
END //

-- PortalSecurity: roles of tabs, module definitions and module instances
CREATE PROCEDURE GetTabAuthorizedRoles(TabID INT, OUT AuthRoles VARCHAR(256))
BEGIN
	SET AuthRoles = (SELECT IFNULL(t.AuthorizedRoles, '') FROM Tabs t WHERE t.TabID = TabID);
END //

CREATE PROCEDURE GetTabAuthorizedEditors(TabID INT, OUT AuthorizedEditors VARCHAR(256))
BEGIN
	SET AuthorizedEditors = (SELECT IFNULL(t.AuthorizedEditors, '') FROM Tabs t WHERE t.TabID = TabID);
END //

CREATE PROCEDURE GetTabAuthorizedManagers(TabID INT, OUT AuthorizedManagers VARCHAR(256))
BEGIN
	SET AuthorizedManagers = (SELECT IFNULL(t.AuthorizedManagers, '') FROM Tabs t WHERE t.TabID = TabID);
END //

CREATE PROCEDURE GetAccessRoles(ModuleDefID INT, PortalID INT, OUT AccessRoles VARCHAR(256))
BEGIN
	SET AccessRoles = (SELECT IFNULL(d.AccessRoles, '') FROM ModuleDefinitions d WHERE d.ModuleDefID = ModuleDefID);
END //

CREATE PROCEDURE GetEditRoles(ModuleDefID INT, PortalID INT, OUT EditRoles VARCHAR(256))
BEGIN
	SET EditRoles = (SELECT IFNULL(d.EditRoles, '') FROM ModuleDefinitions d WHERE d.ModuleDefID = ModuleDefID);
END //

CREATE PROCEDURE GetManagingRoles(PortalID INT, ModuleDefId INT, OUT ManagingRoles VARCHAR(256))
BEGIN
	SET ManagingRoles = (SELECT IFNULL(d.ManagingRoles, '') FROM ModuleDefinitions d WHERE d.ModuleDefID = ModuleDefId);
END //

CREATE PROCEDURE GetAuthorizedAccessRolesForModuleInstace(ModuleID INT, OUT AuthorizedAccessRoles VARCHAR(256))
BEGIN
	SET AuthorizedAccessRoles = (SELECT IFNULL(m.AuthorizedAccessRoles, '') FROM Modules m WHERE m.ModuleID = ModuleID);
END //

CREATE PROCEDURE GetAuthorizedRolesForSingleModuleInstance(InstanceID INT)
BEGIN
	SELECT m.AuthorizedRoles, m.AuthorizedEditRoles, m.AuthorizedAccessRoles FROM Modules m WHERE m.ModuleID = InstanceID;
END //

CREATE PROCEDURE GetModuleDefIdByFriendlyName(FriendlyName VARCHAR(128), OUT ModuleID INT)
BEGIN
	SET ModuleID = (SELECT MIN(d.ModuleDefID) FROM ModuleDefinitions d WHERE d.FriendlyName = FriendlyName);
END //

CREATE PROCEDURE GetModuleDefIdByInstanceId(InstanceID INT, OUT ModuleDefID INT)
BEGIN
	SET ModuleDefID = (SELECT m.ModuleDefID FROM Modules m WHERE m.ModuleID = InstanceID);
END //

CREATE PROCEDURE GetModuleDefIdBySrc(Src VARCHAR(128), OUT ModuleID INT)
BEGIN
	SET ModuleID = (SELECT MIN(d.ModuleDefID) FROM ModuleDefinitions d WHERE LOWER(d.DesktopSrc) = LOWER(Src));
END //

-- AdminDB
CREATE PROCEDURE proc_PORTAL_GetModulesCountOnPane(TabID INT, PaneName VARCHAR(50))
BEGIN
	SELECT COUNT(*) FROM Modules m WHERE m.TabID = TabID AND m.PaneName = PaneName;
END //

CREATE PROCEDURE UpdateModuleOrder(ModuleID INT, TabID INT, ModuleOrder INT, PaneName VARCHAR(50))
BEGIN
	UPDATE Modules m SET m.TabID = TabID, m.ModuleOrder = ModuleOrder, m.PaneName = PaneName WHERE m.ModuleID = ModuleID;
END //

-- Swaps the order of the module with its neighbour above (Up) or below on the same pane.
CREATE PROCEDURE proc_PORTAL_SwapModules(ModuleID INT, TabID INT, Up BOOLEAN, PaneName VARCHAR(50))
BEGIN
	DECLARE myOrder INT;
	DECLARE otherId INT;
	DECLARE otherOrder INT;
	SET myOrder = (SELECT m.ModuleOrder FROM Modules m WHERE m.ModuleID = ModuleID);
	IF Up THEN
		SELECT m.ModuleID, m.ModuleOrder INTO otherId, otherOrder FROM Modules m
		WHERE m.TabID = TabID AND m.PaneName = PaneName AND m.ModuleOrder < myOrder ORDER BY m.ModuleOrder DESC LIMIT 1;
	ELSE
		SELECT m.ModuleID, m.ModuleOrder INTO otherId, otherOrder FROM Modules m
		WHERE m.TabID = TabID AND m.PaneName = PaneName AND m.ModuleOrder > myOrder ORDER BY m.ModuleOrder LIMIT 1;
	END IF;
	IF otherId IS NOT NULL THEN
		UPDATE Modules m SET m.ModuleOrder = otherOrder WHERE m.ModuleID = ModuleID;
		UPDATE Modules m SET m.ModuleOrder = myOrder WHERE m.ModuleID = otherId;
	END IF;
END //

CREATE PROCEDURE UpdateModuleTitle(ModuleID INT, Culture VARCHAR(10), ModuleTitle VARCHAR(256))
BEGIN
	REPLACE INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES (ModuleID, Culture, ModuleTitle);
END //

CREATE PROCEDURE DeleteModule(TabID INT, ModuleID INT)
BEGIN
	DELETE FROM ModuleTitles WHERE ModuleTitles.ModuleID = ModuleID;
	DELETE FROM ModuleSettings WHERE ModuleSettings.ModuleID = ModuleID;
	DELETE FROM Modules WHERE Modules.ModuleID = ModuleID;
END //

-- HtmlTextDB
CREATE PROCEDURE GetHtmlText(ModuleID INT, Culture VARCHAR(10))
BEGIN
	SELECT h.DesktopHtml, h.MobileSummary, h.MobileDetails, h.CreatedDate, h.Category, h.Name
	FROM HtmlText h WHERE h.ModuleID = ModuleID AND h.Culture = Culture;
END //

DELIMITER ;

-- Seed: the cultures, one portal (0) with a home tab, the CRM tab (AdminDB.CRMTabID = 2) and the
-- administration tab (3, found by its ~/admin/ module), a definition for every portal module, and
-- an Html Document on the home tab.
INSERT INTO Cultures (Name, DisplayName) VALUES ('cs-CZ', 'Čeština'), ('en-GB', 'English');

INSERT INTO Tabs (TabID, PortalID, TabOrder, Layout, AuthorizedRoles, AuthorizedEditors, AuthorizedManagers, Visible, IsSystemPage) VALUES
	(1, 0, 1, 1, 'All Users;', 'Admins;', 'Admins;', 1, 0),
	(2, 0, 2, 1, 'All Users;', 'Admins;', 'Admins;', 1, 1),
	(3, 0, 3, 1, 'Admins;', 'Admins;', 'Admins;', 1, 1);
INSERT INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES
	(1, 'cs-CZ', 'Úvod', 'Firemní portál', ''), (1, 'en-GB', 'Home', 'Corporate portal', ''),
	(2, 'cs-CZ', 'CRM', 'CRM', ''), (2, 'en-GB', 'CRM', 'CRM', ''),
	(3, 'cs-CZ', 'Administrace', 'Administrace', ''), (3, 'en-GB', 'Administration', 'Administration', '');

-- ModuleDefID 11 = Menu (appSetting MainMenuModuleDefID).
INSERT INTO ModuleDefinitions (ModuleDefID, PortalID, FriendlyName, DesktopSrc, AccessRoles, EditRoles, ManagingRoles) VALUES
	(1, 0, 'Announcements', '~/DesktopModules/Announcements.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(2, 0, 'Discussion', '~/DesktopModules/Discussion.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(3, 0, 'Html Document', '~/DesktopModules/HtmlModule.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(4, 0, 'Links', '~/DesktopModules/Links.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(5, 0, 'Links horizontal', '~/DesktopModules/LinksHorizontal.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(6, 0, 'Private links', '~/DesktopModules/LinksPrivate.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(7, 0, 'Quick links', '~/DesktopModules/QuickLinks.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(8, 0, 'IFrame', '~/DesktopModules/IFRAME.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(9, 0, 'Language', '~/DesktopModules/Cultures.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(10, 0, 'Site map', '~/DesktopModules/SiteMap.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(11, 0, 'Menu', '~/DesktopModules/MenuRENDABEX.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(12, 0, 'Full-text search', '~/DesktopModules/FulltextTabbed.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(13, 0, 'Changes watcher', '~/DesktopModules/PortalChangesWatcher.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(14, 0, 'Logged user', '~/DesktopModules/LoggedUserInfo.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(15, 0, 'Departments', '~/Admin/Departments.ascx', 'Admins;', 'Admins;', 'Admins;'),
	(16, 0, 'Folder roles', '~/admin/FolderRoles.ascx', 'Admins;', 'Admins;', 'Admins;');

INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(1, 1, 3, 1, 'ContentPane', 'All Users;', 'Admins;', 'Admins;'),
	(2, 3, 16, 1, 'ContentPane', 'Admins;', 'Admins;', 'Admins;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(1, 'cs-CZ', 'Vítejte'), (1, 'en-GB', 'Welcome'),
	(2, 'cs-CZ', 'Práva složek'), (2, 'en-GB', 'Folder roles');
INSERT INTO HtmlText (ModuleID, Culture, DesktopHtml, CreatedDate, Name) VALUES
	(1, 'cs-CZ', '<p>Vítejte ve firemním portálu.</p>', NOW(3), 'Administrator'),
	(1, 'en-GB', '<p>Welcome to the corporate portal.</p>', NOW(3), 'Administrator');

-- 02 Portal, licence/About pages: SQL Server's table of objects as Core.Versions reads it (the database
-- version is SUM(schema_ver)); every object of this database stands at version 0.
CREATE OR REPLACE VIEW sysobjects AS
	SELECT TABLE_NAME AS name, 0 AS schema_ver FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()
	UNION ALL SELECT ROUTINE_NAME, 0 FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE();
