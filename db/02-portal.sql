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
	SELECT m.ModuleID, p.TabID, m.ModuleDefID, p.ModuleOrder, p.PaneName, m.CacheTime, m.AuthorizedAccessRoles,
		m.AuthorizedEditRoles, m.AuthorizedRoles, m.ShowMobile, m.ShowModuleTitle, d.FriendlyName, d.DesktopSrc,
		d.MobileSrc, d.HelpUrl, d.AccessRoles AS ModuleDefinitionAccessRoles, d.EditRoles AS ModuleDefinitionEditRoles,
		d.ManagingRoles AS ModuleDefinitionManagingRoles
	FROM ModulePlacements p JOIN Modules m ON m.ModuleID = p.ModuleID JOIN Tabs t ON t.TabID = p.TabID
	JOIN ModuleDefinitions d ON d.ModuleDefID = m.ModuleDefID
	WHERE t.PortalID = PortalID ORDER BY p.TabID, p.PaneName, p.ModuleOrder;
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
	SELECT COUNT(*) FROM ModulePlacements m WHERE m.TabID = TabID AND m.PaneName = PaneName;
END //

CREATE PROCEDURE UpdateModuleOrder(ModuleID INT, TabID INT, ModuleOrder INT, PaneName VARCHAR(50))
BEGIN
	UPDATE Modules m SET m.ModuleOrder = ModuleOrder, m.PaneName = PaneName WHERE m.ModuleID = ModuleID AND m.TabID = TabID;
	UPDATE TabModules m SET m.ModuleOrder = ModuleOrder, m.PaneName = PaneName WHERE m.ModuleID = ModuleID AND m.TabID = TabID;
END //

-- Swaps the order of the module with its neighbour above (Up) or below on the same pane.
CREATE PROCEDURE proc_PORTAL_SwapModules(ModuleID INT, TabID INT, Up BOOLEAN, PaneName VARCHAR(50))
BEGIN
	DECLARE myOrder INT;
	DECLARE otherId INT;
	DECLARE otherOrder INT;
	SET myOrder = (SELECT m.ModuleOrder FROM ModulePlacements m WHERE m.ModuleID = ModuleID AND m.TabID = TabID);
	IF Up THEN
		SELECT m.ModuleID, m.ModuleOrder INTO otherId, otherOrder FROM ModulePlacements m
		WHERE m.TabID = TabID AND m.PaneName = PaneName AND m.ModuleOrder < myOrder ORDER BY m.ModuleOrder DESC LIMIT 1;
	ELSE
		SELECT m.ModuleID, m.ModuleOrder INTO otherId, otherOrder FROM ModulePlacements m
		WHERE m.TabID = TabID AND m.PaneName = PaneName AND m.ModuleOrder > myOrder ORDER BY m.ModuleOrder LIMIT 1;
	END IF;
	IF otherId IS NOT NULL THEN
		CALL UpdateModuleOrder(ModuleID, TabID, otherOrder, PaneName);
		CALL UpdateModuleOrder(otherId, TabID, myOrder, PaneName);
	END IF;
END //

CREATE PROCEDURE UpdateModuleTitle(ModuleID INT, Culture VARCHAR(10), ModuleTitle VARCHAR(256))
BEGIN
	REPLACE INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES (ModuleID, Culture, ModuleTitle);
END //

-- Takes the module off the tab; a module shown on other tabs too (TabModules) stays there,
-- else it is deleted with its titles and settings.
CREATE PROCEDURE DeleteModule(TabID INT, ModuleID INT)
BEGIN
	DECLARE otherTab INT;
	DELETE FROM TabModules WHERE TabModules.ModuleID = ModuleID AND TabModules.TabID = TabID;
	IF EXISTS (SELECT 1 FROM Modules m WHERE m.ModuleID = ModuleID AND m.TabID = TabID) THEN
		SET otherTab = (SELECT MIN(o.TabID) FROM TabModules o WHERE o.ModuleID = ModuleID);
		IF otherTab IS NULL THEN
			DELETE FROM ModuleTitles WHERE ModuleTitles.ModuleID = ModuleID;
			DELETE FROM ModuleSettings WHERE ModuleSettings.ModuleID = ModuleID;
			DELETE FROM Modules WHERE Modules.ModuleID = ModuleID;
		ELSE
			UPDATE Modules m JOIN TabModules o ON o.ModuleID = m.ModuleID AND o.TabID = otherTab
			SET m.TabID = o.TabID, m.ModuleOrder = o.ModuleOrder, m.PaneName = o.PaneName WHERE m.ModuleID = ModuleID;
			DELETE FROM TabModules WHERE TabModules.ModuleID = ModuleID AND TabModules.TabID = otherTab;
		END IF;
	END IF;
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

-- Tab and module administration (AdminDB, TabLayout, ModuleSettings, module title bar): a module
-- shown on further tabs (AddModuleOnTab) has a TabModules row per tab; ModulePlacements lists
-- every module on every tab with its pane and order there.
CREATE TABLE TabModules (
	TabID INT NOT NULL,
	ModuleID INT NOT NULL,
	ModuleOrder INT NOT NULL DEFAULT 1,
	PaneName VARCHAR(50) NOT NULL,
	PRIMARY KEY (TabID, ModuleID)
);

CREATE VIEW ModulePlacements AS
	SELECT ModuleID, TabID, ModuleOrder, PaneName FROM Modules
	UNION ALL SELECT ModuleID, TabID, ModuleOrder, PaneName FROM TabModules;

DELIMITER //

CREATE PROCEDURE GetModule(ModuleID INT, Culture VARCHAR(10))
BEGIN
	SELECT m.ModuleID, m.ModuleDefID, d.FriendlyName AS friendlyName, d.DesktopSrc
	FROM Modules m JOIN ModuleDefinitions d ON d.ModuleDefID = m.ModuleDefID WHERE m.ModuleID = ModuleID;
	SELECT IFNULL((SELECT t.ModuleTitle FROM ModuleTitles t WHERE t.ModuleID = ModuleID AND t.CultureName = Culture), '') AS ModuleTitle;
END //

CREATE PROCEDURE GetModuleDefinitions(PortalID INT)
BEGIN
	SELECT d.ModuleDefID, d.FriendlyName, d.DesktopSrc FROM ModuleDefinitions d WHERE d.PortalID = PortalID ORDER BY d.FriendlyName;
END //

CREATE PROCEDURE GetUsers(OnlyActive BOOLEAN)
BEGIN
	SELECT u.UserID, u.Name, u.Email, u.InternalEmail FROM Users u
	WHERE u.IsActive = 1 OR NOT IFNULL(OnlyActive, 0) ORDER BY u.Name;
END //

CREATE PROCEDURE AddModule(TabID INT, ModuleOrder INT, PaneName VARCHAR(50), ModuleTitle VARCHAR(256), ModuleDefID INT,
	CacheTime INT, EditRoles VARCHAR(256), ShowMobile BOOLEAN, AccessRoles VARCHAR(256), OUT ModuleID INT)
BEGIN
	INSERT INTO Modules (TabID, ModuleDefID, ModuleOrder, PaneName, CacheTime, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles, ShowMobile)
	VALUES (TabID, ModuleDefID, ModuleOrder, PaneName, CacheTime, AccessRoles, EditRoles, EditRoles, ShowMobile);
	SET ModuleID = LAST_INSERT_ID();
	INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) SELECT ModuleID, c.Name, ModuleTitle FROM Cultures c;
END //

CREATE PROCEDURE AddModuleOnTab(TabID INT, ModuleID INT, ModuleOrder INT)
BEGIN
	IF NOT EXISTS (SELECT 1 FROM ModulePlacements p WHERE p.ModuleID = ModuleID AND p.TabID = TabID) THEN
		INSERT INTO TabModules (TabID, ModuleID, ModuleOrder, PaneName)
		SELECT TabID, ModuleID, ModuleOrder, m.PaneName FROM Modules m WHERE m.ModuleID = ModuleID;
	END IF;
END //

CREATE PROCEDURE UpdateModule(ModuleID INT, TabID INT, ModuleOrder INT, PaneName VARCHAR(50), CacheTime INT, EditRoles VARCHAR(256),
	ShowMobile BOOLEAN, AuthorizedRoles VARCHAR(256), AccessRoles VARCHAR(256), ShowModuleTitle BOOLEAN)
BEGIN
	UPDATE Modules m SET m.CacheTime = CacheTime, m.AuthorizedEditRoles = EditRoles, m.ShowMobile = ShowMobile,
		m.AuthorizedRoles = AuthorizedRoles, m.AuthorizedAccessRoles = AccessRoles, m.ShowModuleTitle = ShowModuleTitle
	WHERE m.ModuleID = ModuleID;
	CALL UpdateModuleOrder(ModuleID, TabID, ModuleOrder, PaneName);
END //

CREATE PROCEDURE UpdateModuleSetting(ModuleID INT, SettingName VARCHAR(50), SettingValue VARCHAR(1500))
BEGIN
	REPLACE INTO ModuleSettings (ModuleID, SettingName, SettingValue) VALUES (ModuleID, SettingName, SettingValue);
END //

CREATE PROCEDURE DeleteModuleSettings(ModuleID INT)
BEGIN
	DELETE FROM ModuleSettings WHERE ModuleSettings.ModuleID = ModuleID;
END //

CREATE PROCEDURE UpdateTab(PortalID INT, TabID INT, TabName VARCHAR(100), TabOrder INT, AuthorizedRoles VARCHAR(256),
	MobileTabName VARCHAR(50), ShowMobile BOOLEAN, AuthorizedEditors VARCHAR(256), AuthorizedManagers VARCHAR(256),
	TopBanner VARCHAR(256), BannerLink VARCHAR(256), Layout INT, Visible BOOLEAN, CssClass VARCHAR(100))
BEGIN
	UPDATE Tabs t SET t.TabOrder = TabOrder, t.AuthorizedRoles = AuthorizedRoles, t.MobileTabName = MobileTabName,
		t.ShowMobile = ShowMobile, t.AuthorizedEditors = AuthorizedEditors, t.AuthorizedManagers = AuthorizedManagers,
		t.TopBanner = TopBanner, t.BannerLink = BannerLink, t.Layout = Layout, t.Visible = Visible, t.CssClass = CssClass
	WHERE t.TabID = TabID AND t.PortalID = PortalID;
END //

CREATE PROCEDURE UpdateTabName(TabID INT, Culture VARCHAR(10), TabName VARCHAR(100), Title1 VARCHAR(256), Title2 VARCHAR(256))
BEGIN
	REPLACE INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES (TabID, Culture, TabName, Title1, Title2);
END //

-- Adds each ";"-joined role list to the rights that it lacks: tab viewers and editors, module type
-- viewers and editors, module instance viewers and editors.
CREATE PROCEDURE proc_PORTAL_RepairPermissionsSettings(TabViewers VARCHAR(256), TabEditors VARCHAR(256),
	ModuleTypeViewers VARCHAR(256), ModuleTypeEditors VARCHAR(256), ModuleInstanceViewers VARCHAR(256),
	ModuleInstanceEditors VARCHAR(256), TabID INT, ModuleDefinitionID INT, ModuleInstanceID INT)
BEGIN
	UPDATE Tabs t SET t.AuthorizedRoles = fn_PORTAL_AddRoles(t.AuthorizedRoles, TabViewers),
		t.AuthorizedEditors = fn_PORTAL_AddRoles(t.AuthorizedEditors, TabEditors) WHERE t.TabID = TabID;
	UPDATE ModuleDefinitions d SET d.AccessRoles = fn_PORTAL_AddRoles(d.AccessRoles, ModuleTypeViewers),
		d.EditRoles = fn_PORTAL_AddRoles(d.EditRoles, ModuleTypeEditors) WHERE d.ModuleDefID = ModuleDefinitionID;
	UPDATE Modules m SET m.AuthorizedAccessRoles = fn_PORTAL_AddRoles(m.AuthorizedAccessRoles, ModuleInstanceViewers),
		m.AuthorizedEditRoles = fn_PORTAL_AddRoles(m.AuthorizedEditRoles, ModuleInstanceEditors) WHERE m.ModuleID = ModuleInstanceID;
END //

-- The ";"-joined role list with the roles added (NULL adds none).
CREATE FUNCTION fn_PORTAL_AddRoles(List VARCHAR(256), Roles VARCHAR(256)) RETURNS VARCHAR(256) DETERMINISTIC
	RETURN CONCAT(IFNULL(List, ''), IF(IFNULL(List, '') = '' OR RIGHT(List, 1) = ';' OR Roles IS NULL, '', ';'), IFNULL(Roles, '')) //

DELIMITER ;

-- A role of every user (its name is part of "All Users").
INSERT INTO Roles (PortalID, RoleName) VALUES (0, 'Users');
-- A hidden draft page of the administrators, to be laid out before it is shown.
INSERT INTO Tabs (TabID, PortalID, TabOrder, Layout, AuthorizedRoles, AuthorizedEditors, AuthorizedManagers, Visible, IsSystemPage) VALUES
	(4, 0, 4, 9, 'Admins;', 'Admins;', 'Admins;', 0, 0);
INSERT INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES
	(4, 'cs-CZ', 'Koncept', '', ''), (4, 'en-GB', 'Draft', '', '');
-- 02 Portal, licence/About pages: SQL Server's table of objects as Core.Versions reads it (the database
-- version is SUM(schema_ver)); every object of this database stands at version 0.
CREATE OR REPLACE VIEW sysobjects AS
	SELECT TABLE_NAME AS name, 0 AS schema_ver FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()
	UNION ALL SELECT ROUTINE_NAME, 0 FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE();
