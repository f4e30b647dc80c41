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
	(1, 1, 3, 1, 'ContentPane', 'All Users;', 'Admins;', 'Admins;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(1, 'cs-CZ', 'Vítejte'), (1, 'en-GB', 'Welcome');
INSERT INTO HtmlText (ModuleID, Culture, DesktopHtml, CreatedDate, Name) VALUES
	(1, 'cs-CZ', '<p>Vítejte ve firemním portálu.</p>', NOW(3), 'Administrator'),
	(1, 'en-GB', '<p>Welcome to the corporate portal.</p>', NOW(3), 'Administrator');

-- Menu, links, site map, language, logged user, full-text search, changes watcher, departments:
-- tables, procedures and the modules on tab 21 "Nástroje".
CREATE TABLE Menus (
	MenuID INT PRIMARY KEY,
	Name VARCHAR(100),
	Culture VARCHAR(10),
	NodesTrimLength INT,
	RootNodeStyle VARCHAR(1000),
	ChildNodesStyle VARCHAR(1000),
	Pane VARCHAR(50),
	AuthorizedRoles VARCHAR(256)
);

-- Which menu a menu module shows in a culture.
CREATE TABLE MenuSettings (
	ModuleID INT NOT NULL,
	MenuID INT NOT NULL,
	Culture VARCHAR(10) NOT NULL,
	RootNodeID INT,
	PRIMARY KEY (ModuleID, Culture)
);

CREATE TABLE Menu (
	ItemID INT AUTO_INCREMENT PRIMARY KEY,
	MenuID INT,
	ParentID INT,
	ItemOrder INT NOT NULL DEFAULT 1,
	DisplayName VARCHAR(50),
	Url VARCHAR(100),
	AsContainer BOOLEAN NOT NULL DEFAULT 0,
	TabID INT,
	ModuleID INT,
	DesktopSource VARCHAR(256),
	AuthorizedRoles VARCHAR(256),
	ManageRoles VARCHAR(256),
	Pane VARCHAR(10),
	LinkToSubMenuId INT,
	URLTargetID INT
);

CREATE TABLE Links (
	ItemID INT AUTO_INCREMENT PRIMARY KEY,
	ModuleID INT NOT NULL,
	CreatedByUser VARCHAR(100),
	CreatedDate DATETIME(3),
	ModifiedByUser VARCHAR(100),
	ModifiedDate DATETIME(3),
	Title VARCHAR(100),
	Description VARCHAR(2000),
	Url VARCHAR(1000),
	MobileUrl VARCHAR(100),
	ViewOrder INT,
	FavoriteModuleID VARCHAR(4),
	Target VARCHAR(50),
	UserName VARCHAR(50),
	UserPassword VARCHAR(50),
	Culture VARCHAR(10)
);

CREATE TABLE LinkTargets (
	ItemID INT PRIMARY KEY,
	Target VARCHAR(50),
	Description VARCHAR(100)
);

-- The shape EventsDB reads (the changes watcher and full-text search read it too).
CREATE TABLE Events (
	ItemID INT AUTO_INCREMENT PRIMARY KEY,
	ModuleID INT NOT NULL,
	CreatedByUser VARCHAR(100),
	CreatedDate DATETIME(3),
	Title VARCHAR(150),
	WhereWhen VARCHAR(150),
	Description LONGTEXT,
	ExpireDate DATETIME(3),
	VisibleFrom DATETIME(3),
	Category VARCHAR(50),
	Culture VARCHAR(10),
	OrderInList INT,
	AuthStatus BOOLEAN NOT NULL DEFAULT 1,
	icon VARCHAR(256),
	linkType INT,
	linkString VARCHAR(256)
);

CREATE TABLE Departments (
	IdDepartment INT AUTO_INCREMENT PRIMARY KEY,
	IdParent INT,
	Name VARCHAR(100) NOT NULL
);

DELIMITER //

-- MenuDB / MenuSupport (MenuRENDABEX). Parents come before their children (ids grow).
CREATE PROCEDURE GetMenu(MenuID INT)
BEGIN
	SELECT m.ItemID, m.ParentID, m.TabID AS tabID, m.DisplayName, m.Url, m.AsContainer, m.ModuleID, m.MenuID,
		m.ItemOrder, IFNULL(m.AuthorizedRoles, '') AS AuthorizedRoles, m.Pane, m.LinkToSubMenuId
	FROM Menu m WHERE m.MenuID = MenuID ORDER BY m.ParentID IS NOT NULL, m.ParentID, m.ItemOrder;
END //

-- The modules on the tabs, each as a node of the site map (tab name, title in the default culture).
CREATE PROCEDURE GetModulesForMenu()
BEGIN
	SELECT m.ModuleID, m.TabID AS tabID, m.ModuleDefID,
		IFNULL((SELECT n.TabName FROM TabNames n WHERE n.TabID = t.TabID ORDER BY n.CultureName LIMIT 1), '') AS TabName,
		IFNULL((SELECT mt.ModuleTitle FROM ModuleTitles mt WHERE mt.ModuleID = m.ModuleID ORDER BY mt.CultureName LIMIT 1), d.FriendlyName) AS DisplayName,
		d.FriendlyName AS friendlyName, NULL AS url
	FROM Modules m JOIN Tabs t ON t.TabID = m.TabID JOIN ModuleDefinitions d ON d.ModuleDefID = m.ModuleDefID
	ORDER BY t.TabOrder, m.PaneName, m.ModuleOrder;
END //

CREATE PROCEDURE GetMenuAttributes(MenuID INT)
BEGIN
	SELECT NodesTrimLength, RootNodeStyle, ChildNodesStyle, Pane, AuthorizedRoles FROM Menus m WHERE m.MenuID = MenuID;
END //

CREATE PROCEDURE GetMenuIdForSingleMenuInstance(ModuleID INT, Culture VARCHAR(10), OUT MenuID INT)
BEGIN
	SET MenuID = (SELECT s.MenuID FROM MenuSettings s WHERE s.ModuleID = ModuleID AND s.Culture = Culture);
END //

CREATE PROCEDURE GetSelectedRootNodeForSingleMenuInstance(MenuID INT, ModuleID INT, OUT RootNodeID INT)
BEGIN
	SET RootNodeID = (SELECT s.RootNodeID FROM MenuSettings s WHERE s.ModuleID = ModuleID AND s.MenuID = MenuID LIMIT 1);
END //

-- Swaps the order of the node with its sibling above / below.
CREATE PROCEDURE SwapMenuNodes(ClickedNodeID INT, Up BOOLEAN)
BEGIN
	DECLARE myOrder, myParent, myMenu, otherId, otherOrder INT;
	SELECT ItemOrder, ParentID, MenuID INTO myOrder, myParent, myMenu FROM Menu WHERE ItemID = ClickedNodeID;
	SELECT ItemID, ItemOrder INTO otherId, otherOrder FROM Menu
	WHERE MenuID = myMenu AND ParentID <=> myParent AND IF(Up, ItemOrder < myOrder, ItemOrder > myOrder)
	ORDER BY IF(Up, -ItemOrder, ItemOrder) LIMIT 1;
	IF otherId IS NOT NULL THEN
		UPDATE Menu SET ItemOrder = otherOrder WHERE ItemID = ClickedNodeID;
		UPDATE Menu SET ItemOrder = myOrder WHERE ItemID = otherId;
	END IF;
END //

CREATE PROCEDURE SwapMenuNodesUp(ClickedNodeID INT)
BEGIN
	CALL SwapMenuNodes(ClickedNodeID, 1);
END //

CREATE PROCEDURE SwapMenuNodesDown(ClickedNodeID INT)
BEGIN
	CALL SwapMenuNodes(ClickedNodeID, 0);
END //

-- Deletes the node with all nodes under it.
CREATE PROCEDURE DeleteMenuNode(NodeID INT)
BEGIN
	DELETE FROM Menu WHERE ItemID IN (SELECT ItemID FROM (
		WITH RECURSIVE sub AS (SELECT ItemID FROM Menu WHERE ItemID = NodeID
			UNION ALL SELECT m.ItemID FROM Menu m JOIN sub ON m.ParentID = sub.ItemID)
		SELECT ItemID FROM sub) AS s);
END //

CREATE PROCEDURE AddMenuNode(MenuID INT, Name VARCHAR(50), TabID INT, Container BOOLEAN, Url VARCHAR(100), ParentID INT,
	DesktopSource VARCHAR(256), AuthRoles VARCHAR(256), MngRoles VARCHAR(256), Target VARCHAR(10), ModuleID INT,
	SubMenuID INT, URLTargetID INT)
BEGIN
	INSERT INTO Menu (MenuID, ParentID, ItemOrder, DisplayName, Url, AsContainer, TabID, ModuleID, DesktopSource,
		AuthorizedRoles, ManageRoles, Pane, LinkToSubMenuId, URLTargetID)
	SELECT MenuID, ParentID, IFNULL(MAX(m.ItemOrder), 0) + 1, Name, Url, Container, TabID, ModuleID, DesktopSource,
		AuthRoles, MngRoles, Target, SubMenuID, URLTargetID FROM Menu m WHERE m.MenuID = MenuID AND m.ParentID <=> ParentID;
	SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UpdateMenuNode(NodeID INT, Name VARCHAR(50), TabID INT, Container BOOLEAN, Url VARCHAR(100),
	DesktopSource VARCHAR(256), AuthRoles VARCHAR(256), MngRoles VARCHAR(256), Target VARCHAR(10), ModuleID INT,
	SubMenuID INT, URLTargetID INT)
BEGIN
	UPDATE Menu m SET m.DisplayName = Name, m.TabID = TabID, m.AsContainer = Container, m.Url = Url,
		m.DesktopSource = DesktopSource, m.AuthorizedRoles = AuthRoles, m.ManageRoles = MngRoles, m.Pane = Target,
		m.ModuleID = ModuleID, m.LinkToSubMenuId = SubMenuID, m.URLTargetID = URLTargetID
	WHERE m.ItemID = NodeID;
END //

CREATE PROCEDURE GetMenuNode(NodeID INT)
BEGIN
	SELECT ItemID, MenuID, ParentID, DisplayName, Url, AsContainer, TabID, ModuleID, DesktopSource, AuthorizedRoles,
		ManageRoles, Pane, LinkToSubMenuId, URLTargetID FROM Menu WHERE ItemID = NodeID;
END //

-- AdminDB: the modules of the tabs (menu tree, site map).
CREATE PROCEDURE GetModules(Culture VARCHAR(10))
BEGIN
	SELECT m.ModuleID AS ModuleId, m.TabID AS TabId, IFNULL(mt.ModuleTitle, '') AS ModuleTitle, d.FriendlyName AS friendlyName
	FROM Modules m JOIN ModuleDefinitions d ON d.ModuleDefID = m.ModuleDefID
	LEFT JOIN ModuleTitles mt ON mt.ModuleID = m.ModuleID AND mt.CultureName = Culture ORDER BY m.TabID, m.ModuleOrder;
END //

CREATE PROCEDURE GetSiteMapModules()
BEGIN
	SELECT m.ModuleID, m.ModuleDefID, m.ModuleOrder, t.TabID, t.TabOrder, t.AuthorizedRoles, t.Visible AS visible,
		IFNULL((SELECT n.TabName FROM TabNames n WHERE n.TabID = t.TabID ORDER BY n.CultureName LIMIT 1), '') AS TabName,
		IFNULL((SELECT mt.ModuleTitle FROM ModuleTitles mt WHERE mt.ModuleID = m.ModuleID ORDER BY mt.CultureName LIMIT 1), '') AS ModuleTitle,
		d.DesktopSrc AS desktopSRC
	FROM Modules m JOIN Tabs t ON t.TabID = m.TabID JOIN ModuleDefinitions d ON d.ModuleDefID = m.ModuleDefID
	ORDER BY t.TabOrder, m.ModuleOrder;
END //

-- LinkDB
CREATE PROCEDURE GetLinks(ModuleId INT, Culture VARCHAR(10))
BEGIN
	SELECT l.ItemID, l.ModuleID, l.Title, l.Description, l.Url, l.MobileUrl, l.ViewOrder, l.Target AS target,
		l.UserName, l.UserPassword, l.CreatedByUser, l.CreatedDate
	FROM Links l WHERE l.ModuleID = ModuleId AND (Culture IS NULL OR l.Culture = Culture) ORDER BY l.ViewOrder, l.Title;
END //

CREATE PROCEDURE GetLinksPrivate(ModuleId INT, Culture VARCHAR(10))
BEGIN
	CALL GetLinks(ModuleId, Culture);
END //

CREATE PROCEDURE GetSiteMapLinks(ModuleId INT, Culture VARCHAR(10))
BEGIN
	CALL GetLinks(ModuleId, Culture);
END //

CREATE PROCEDURE GetSingleLink(ItemId INT)
BEGIN
	SELECT l.* FROM Links l WHERE l.ItemID = ItemId;
END //

CREATE PROCEDURE DeleteLink(ItemID INT)
BEGIN
	DELETE FROM Links WHERE Links.ItemID = ItemID;
END //

CREATE PROCEDURE AddLink(OUT ItemID INT, ModuleID INT, Title VARCHAR(100), Description VARCHAR(2000), Url VARCHAR(1000),
	MobileUrl VARCHAR(100), ViewOrder INT, FavoriteModuleID VARCHAR(4), Target VARCHAR(50), UserName VARCHAR(50),
	UserPassword VARCHAR(50), Culture VARCHAR(10))
BEGIN
	INSERT INTO Links (ModuleID, CreatedDate, Title, Description, Url, MobileUrl, ViewOrder, FavoriteModuleID, Target,
		UserName, UserPassword, Culture)
	VALUES (ModuleID, NOW(3), Title, Description, Url, MobileUrl, ViewOrder, FavoriteModuleID, Target, UserName,
		UserPassword, Culture);
	SET ItemID = LAST_INSERT_ID();
END //

CREATE PROCEDURE UpdateLink(ItemID INT, Title VARCHAR(100), Description VARCHAR(2000), Url VARCHAR(1000),
	MobileUrl VARCHAR(100), ViewOrder INT, FavoriteModuleID VARCHAR(4), Target VARCHAR(50), UserName VARCHAR(50),
	UserPassword VARCHAR(50), Culture VARCHAR(10))
BEGIN
	UPDATE Links l SET l.Title = Title, l.Description = Description, l.Url = Url, l.MobileUrl = MobileUrl,
		l.ViewOrder = ViewOrder, l.FavoriteModuleID = FavoriteModuleID, l.Target = Target, l.UserName = UserName,
		l.UserPassword = UserPassword, l.Culture = IFNULL(Culture, l.Culture), l.ModifiedDate = NOW(3)
	WHERE l.ItemID = ItemID;
END //

CREATE PROCEDURE GetTopOrderLinks(ModuleID INT, Culture VARCHAR(10), OUT TopOrder INT)
BEGIN
	SET TopOrder = (SELECT IFNULL(MAX(l.ViewOrder), 0) FROM Links l WHERE l.ModuleID = ModuleID AND (Culture IS NULL OR l.Culture = Culture));
END //

CREATE PROCEDURE GetTargets()
BEGIN
	SELECT ItemID, Target, Description FROM LinkTargets ORDER BY ItemID;
END //

-- Links created or changed between the dates, with the roles LinkDB checks.
CREATE PROCEDURE GetLinksChanges(`From` DATETIME, Since DATETIME, Culture VARCHAR(10))
BEGIN
	SELECT l.ItemID, l.Title, l.Description, l.Url, l.CreatedDate, l.ModifiedDate, l.CreatedByUser, l.ModifiedByUser,
		t.AuthorizedRoles AS TabAccessRoles, m.AuthorizedAccessRoles AS ModuleAccessRoles,
		m.AuthorizedRoles AS ModuleAuthorizedRoles, d.AccessRoles AS ModuleDefAccessRoles
	FROM Links l JOIN Modules m ON m.ModuleID = l.ModuleID JOIN Tabs t ON t.TabID = m.TabID
	JOIN ModuleDefinitions d ON d.ModuleDefID = m.ModuleDefID
	WHERE (Culture IS NULL OR l.Culture = Culture)
		AND (`From` IS NULL OR IFNULL(l.ModifiedDate, l.CreatedDate) >= `From`)
		AND (Since IS NULL OR IFNULL(l.ModifiedDate, l.CreatedDate) < Since + INTERVAL 1 DAY)
	ORDER BY IFNULL(l.ModifiedDate, l.CreatedDate) DESC;
END //

-- EventsDB: events created between the dates (AuthorizedRequest: approved).
CREATE PROCEDURE GetEventsChanges(`From` DATETIME, Since DATETIME, Culture VARCHAR(10))
BEGIN
	SELECT e.ItemID, e.Title, e.Description, e.CreatedDate, NULL AS ModifiedDate, e.CreatedByUser, NULL AS ModifiedByUser,
		t.AuthorizedRoles AS TabAccessRoles, m.AuthorizedAccessRoles AS ModuleAccessRoles,
		m.AuthorizedRoles AS ModuleAuthorizedRoles, d.AccessRoles AS ModuleDefAccessRoles, e.AuthStatus AS AuthorizedRequest
	FROM Events e JOIN Modules m ON m.ModuleID = e.ModuleID JOIN Tabs t ON t.TabID = m.TabID
	JOIN ModuleDefinitions d ON d.ModuleDefID = m.ModuleDefID
	WHERE (Culture IS NULL OR e.Culture = Culture)
		AND (`From` IS NULL OR e.CreatedDate >= `From`) AND (Since IS NULL OR e.CreatedDate < Since + INTERVAL 1 DAY)
	ORDER BY e.CreatedDate DESC;
END //

-- Full-text search (FulltextTabbed): the modules holding events, and the hits of one module.
CREATE PROCEDURE GetEventModulesIdentifiers()
BEGIN
	SELECT DISTINCT e.ModuleID FROM Events e JOIN Modules m ON m.ModuleID = e.ModuleID;
END //

CREATE PROCEDURE GetEventsByFulltext(ModuleID INT, SearchText VARCHAR(1000), AuthRequest BOOLEAN, Culture VARCHAR(10))
BEGIN
	SELECT e.ItemID, e.Title, e.Description, e.ModuleID AS ModuleId FROM Events e
	WHERE e.ModuleID = ModuleID AND (Culture IS NULL OR e.Culture = Culture) AND (AuthRequest IS NULL OR e.AuthStatus = AuthRequest)
		AND (e.Title LIKE CONCAT('%', SearchText, '%') OR e.Description LIKE CONCAT('%', SearchText, '%'))
	ORDER BY e.Title;
END //

CREATE PROCEDURE GetEventsByFulltext_MSDE(ModuleID INT, SearchText VARCHAR(1000), AuthRequest BOOLEAN, Culture VARCHAR(10))
BEGIN
	CALL GetEventsByFulltext(ModuleID, SearchText, AuthRequest, Culture);
END //

CREATE PROCEDURE GetHtmlTextByFulltext(SearchText VARCHAR(1000), Culture VARCHAR(10))
BEGIN
	SELECT h.ModuleID AS IdHtmlText, h.ModuleID AS ModuleId, h.DesktopHtml AS DesktopHTML, h.Name AS CreatedByUser,
		h.CreatedDate, h.Culture, h.Category, m.TabID AS TabId, m.ModuleDefID AS ModuleDefId,
		IFNULL(mt.ModuleTitle, '') AS Title, h.DesktopHtml AS Description
	FROM HtmlText h JOIN Modules m ON m.ModuleID = h.ModuleID
	LEFT JOIN ModuleTitles mt ON mt.ModuleID = h.ModuleID AND mt.CultureName = h.Culture
	WHERE (Culture IS NULL OR h.Culture = Culture) AND h.DesktopHtml LIKE CONCAT('%', SearchText, '%');
END //

CREATE PROCEDURE GetHtmlTextByFulltext_MSDE(SearchText VARCHAR(1000), Culture VARCHAR(10))
BEGIN
	CALL GetHtmlTextByFulltext(SearchText, Culture);
END //

-- DiscussionDB.FindByFullText over the discussion messages (table of the discussion module).
CREATE PROCEDURE DiscussionFindByFulltext(SearchText VARCHAR(1000))
BEGIN
	SELECT d.ItemID, d.Title, d.Body AS Description, d.ModuleID FROM Discussion d
	WHERE d.Title LIKE CONCAT('%', SearchText, '%') OR d.Body LIKE CONCAT('%', SearchText, '%') ORDER BY d.CreatedDate DESC;
END //

CREATE PROCEDURE DiscussionFindByFulltext_MSDE(SearchText VARCHAR(1000))
BEGIN
	CALL DiscussionFindByFulltext(SearchText);
END //

-- DocumentDB.GetChangedDocuments over the documents (the columns it reads; the documents area adds
-- the rest of the table).
CREATE TABLE Documents (
	ItemID INT AUTO_INCREMENT PRIMARY KEY,
	FileFriendlyName VARCHAR(150),
	Description LONGTEXT,
	CreatedByUser VARCHAR(100),
	CreatedDate DATETIME(3),
	ModifiedByUser VARCHAR(100),
	ModifiedDate DATETIME(3)
) //
CREATE PROCEDURE proc_DOCS_GetChangedDocuments(`From` DATETIME, Since DATETIME)
BEGIN
	SELECT d.ItemID, d.FileFriendlyName AS Title, d.Description, d.CreatedDate, d.ModifiedDate, d.CreatedByUser, d.ModifiedByUser
	FROM Documents d
	WHERE (`From` IS NULL OR IFNULL(d.ModifiedDate, d.CreatedDate) >= `From`)
		AND (Since IS NULL OR IFNULL(d.ModifiedDate, d.CreatedDate) < Since + INTERVAL 1 DAY)
	ORDER BY IFNULL(d.ModifiedDate, d.CreatedDate) DESC;
END //

-- DepartmentServices (Departments module)
CREATE PROCEDURE proc_PERM_GetAllDepartments()
BEGIN
	WITH RECURSIVE tree AS (SELECT IdDepartment, IdParent, Name, 0 AS Depth FROM Departments WHERE IdParent IS NULL
		UNION ALL SELECT d.IdDepartment, d.IdParent, d.Name, tree.Depth + 1 FROM Departments d JOIN tree ON d.IdParent = tree.IdDepartment)
	SELECT IdDepartment, IdParent, Name FROM tree ORDER BY Depth, Name;
END //

CREATE PROCEDURE proc_PERM_GetDepartmentById(IdDepartment INT)
BEGIN
	SELECT d.IdDepartment, d.IdParent, d.Name FROM Departments d WHERE d.IdDepartment = IdDepartment;
END //

CREATE PROCEDURE proc_PERM_CreateDepartment(IdParent INT, Name VARCHAR(100))
BEGIN
	INSERT INTO Departments (IdParent, Name) VALUES (IdParent, Name);
	SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_PERM_UpdateDepartment(IdDepartment INT, IdParent INT, Name VARCHAR(100))
BEGIN
	UPDATE Departments d SET d.IdParent = IdParent, d.Name = Name WHERE d.IdDepartment = IdDepartment;
END //

CREATE PROCEDURE proc_PERM_DeleteDepartment(IdDepartment INT)
BEGIN
	DELETE FROM Departments WHERE Departments.IdDepartment = IdDepartment;
END //

CREATE PROCEDURE proc_PERM_IsDepartmentDeletable(IdDepartment INT)
BEGIN
	SELECT NOT EXISTS (SELECT 1 FROM Departments d WHERE d.IdParent = IdDepartment);
END //

DELIMITER ;

-- Tab 21 "Nástroje" with a menu (MainMenuModuleID 21), links of each kind, the site map, the language
-- switch, the logged user, the full-text search and the changes watcher; Departments on the admin tab.
INSERT INTO Tabs (TabID, PortalID, TabOrder, Layout, AuthorizedRoles, AuthorizedEditors, AuthorizedManagers, Visible, IsSystemPage) VALUES
	(21, 0, 21, 3, 'All Users;', 'Admins;', 'Admins;', 1, 0);
INSERT INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES
	(21, 'cs-CZ', 'Nástroje', 'Nástroje', ''), (21, 'en-GB', 'Tools', 'Tools', '');
INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(21, 21, 11, 1, 'LeftPane', 'All Users;', 'Admins;', 'All Users;'),
	(22, 1, 4, 2, 'ContentPane', 'All Users;', 'Admins;', 'All Users;'),
	(23, 21, 5, 3, 'LeftPane', 'All Users;', 'Admins;', 'All Users;'),
	(24, 21, 6, 4, 'LeftPane', 'Admins;', 'Admins;', 'Admins;'),
	(25, 21, 7, 5, 'LeftPane', 'All Users;', 'Admins;', 'All Users;'),
	(26, 21, 10, 6, 'LeftPane', 'All Users;', 'Admins;', 'All Users;'),
	(27, 21, 9, 1, 'RightPane', 'All Users;', 'Admins;', 'All Users;'),
	(28, 21, 14, 2, 'RightPane', 'All Users;', 'Admins;', 'All Users;'),
	(29, 21, 12, 3, 'RightPane', 'All Users;', 'Admins;', 'All Users;'),
	(30, 21, 13, 4, 'RightPane', 'All Users;', 'Admins;', 'All Users;'),
	(31, 3, 15, 2, 'ContentPane', 'Admins;', 'Admins;', 'Admins;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(21, 'cs-CZ', 'Menu'), (21, 'en-GB', 'Menu'),
	(22, 'cs-CZ', 'Odkazy'), (22, 'en-GB', 'Links'),
	(23, 'cs-CZ', 'Odkazy vodorovně'), (23, 'en-GB', 'Links across'),
	(24, 'cs-CZ', 'Soukromé odkazy'), (24, 'en-GB', 'Private links'),
	(25, 'cs-CZ', 'Rychlé odkazy'), (25, 'en-GB', 'Quick links'),
	(26, 'cs-CZ', 'Mapa portálu'), (26, 'en-GB', 'Site map'),
	(27, 'cs-CZ', 'Jazyk'), (27, 'en-GB', 'Language'),
	(28, 'cs-CZ', 'Přihlášený uživatel'), (28, 'en-GB', 'Logged user'),
	(29, 'cs-CZ', 'Hledání'), (29, 'en-GB', 'Search'),
	(30, 'cs-CZ', 'Změny'), (30, 'en-GB', 'Changes'),
	(31, 'cs-CZ', 'Oddělení'), (31, 'en-GB', 'Departments');
INSERT INTO Menus (MenuID, Name, Culture, NodesTrimLength) VALUES (1, 'Hlavní menu', 'cs-CZ', 0), (2, 'Main menu', 'en-GB', 0);
INSERT INTO MenuSettings (ModuleID, MenuID, Culture) VALUES (21, 1, 'cs-CZ'), (21, 2, 'en-GB');
-- Menu item ids start at 1001: the tree finds a chosen item (chosenMenuItem) by the number in its
-- NodeData, which the tab and module nodes hold too (their row number).
INSERT INTO Menu (ItemID, MenuID, ParentID, ItemOrder, DisplayName, Url, TabID) VALUES
	(1001, 1, NULL, 1, 'Úvod', NULL, 1), (1002, 1, NULL, 2, 'Nástroje', NULL, 21),
	(1003, 1, 1002, 1, 'Dorledex', 'http://www.dorledex.example/', NULL), (1004, 2, NULL, 1, 'Home', NULL, 1);
INSERT INTO LinkTargets (ItemID, Target, Description) VALUES (1, '_self', 'Same window'), (2, '_blank', 'New window');
INSERT INTO Links (ModuleID, CreatedByUser, CreatedDate, Title, Description, Url, ViewOrder, Target, UserName, UserPassword, Culture) VALUES
	(22, 'admin', NOW(3), 'Dorledex', 'Domovská stránka', 'http://www.dorledex.example/', 1, '_blank', '', '', 'cs-CZ'),
	(23, 'admin', NOW(3), 'Podpora', '', 'http://support.dorledex.example/', 1, '_blank', '', '', 'cs-CZ'),
	(24, 'admin', NOW(3), 'Intranet', '', 'http://intranet.example/', 1, '_blank', 'jana', 'heslo', 'cs-CZ'),
	(25, 'admin', NOW(3), 'Pošta', '', 'http://mail.example/', 1, '_blank', '', '', 'cs-CZ');
INSERT INTO Departments (IdDepartment, IdParent, Name) VALUES (1, NULL, 'Vedení'), (2, 1, 'Obchod');
-- Announcements, events, HTML text editing, discussion and IFrame modules:
-- tables, procedures and the modules on tab 11 "Aktuality".
CREATE TABLE Announcements (
	ItemID INT AUTO_INCREMENT PRIMARY KEY,
	ModuleID INT NOT NULL,
	CreatedByUser VARCHAR(100),
	CreatedDate DATETIME(3),
	Title VARCHAR(150),
	MoreLink VARCHAR(150),
	MobileMoreLink VARCHAR(150),
	ExpireDate DATETIME(3),
	VisibleFrom DATETIME(3),
	Description LONGTEXT,
	Category VARCHAR(50),
	Culture VARCHAR(10),
	AuthStatus BOOLEAN NOT NULL DEFAULT 0
);

-- Discussion messages; DisplayOrder is the thread path: the zero-padded ids of the message and
-- of every message above it (10 characters a level), so its first 10 characters key the thread.
CREATE TABLE Discussion (
	ItemID INT AUTO_INCREMENT PRIMARY KEY,
	ModuleID INT NOT NULL,
	ParentID INT,
	Title VARCHAR(100),
	Body LONGTEXT,
	CreatedByUser VARCHAR(100),
	CreatedDate DATETIME(3),
	DisplayOrder VARCHAR(750),
	SendResponseInfo BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE IFRAMESettings (
	ModuleID INT PRIMARY KEY,
	Height VARCHAR(50),
	HeightUnit INT NOT NULL DEFAULT 0,
	Width VARCHAR(50),
	WidthUnit INT NOT NULL DEFAULT 1,
	ScrollOption INT NOT NULL DEFAULT 0
);

DELIMITER //

-- ModuleSettingsDB: the setting's value, NULL when the module lacks it.
CREATE PROCEDURE proc_PORTAL_CheckModuleSettingsExists(ModuleID INT, SettingName VARCHAR(50), OUT SettingValue VARCHAR(256))
BEGIN
	SET SettingValue = (SELECT s.SettingValue FROM ModuleSettings s WHERE s.ModuleID = ModuleID AND s.SettingName = SettingName);
END //

-- AnnouncementsDB: the current ones (visible from .. expire), at most the module's "recordNumber"
-- when asked to check it; AuthStatus given: only approved (1) or unapproved (0) ones.
CREATE PROCEDURE proc_PORTAL_GetAllAnnouncementsByDate(ModuleID INT, Culture VARCHAR(10), CheckNumberOfDisplayedAnnouncements BOOLEAN, AuthStatus BOOLEAN)
BEGIN
	DECLARE n INT DEFAULT 1000000;
	IF CheckNumberOfDisplayedAnnouncements THEN
		SET n = IFNULL((SELECT CAST(s.SettingValue AS INT) FROM ModuleSettings s WHERE s.ModuleID = ModuleID AND s.SettingName = 'recordNumber'), n);
	END IF;
	SELECT a.ItemID, a.ModuleID, a.Title, a.MoreLink, a.Description, a.ExpireDate, a.VisibleFrom, a.Category, a.AuthStatus, a.CreatedDate
	FROM Announcements a
	WHERE (ModuleID IS NULL OR a.ModuleID = ModuleID) AND (Culture IS NULL OR a.Culture = Culture)
		AND (AuthStatus IS NULL OR a.AuthStatus = AuthStatus)
		AND (a.VisibleFrom IS NULL OR a.VisibleFrom <= NOW(3)) AND (a.ExpireDate IS NULL OR a.ExpireDate >= CURDATE())
	ORDER BY a.VisibleFrom DESC, a.ItemID DESC LIMIT n;
END //

CREATE PROCEDURE proc_PORTAL_GetAllAnnouncements(ModuleID INT, Culture VARCHAR(10))
BEGIN
	SELECT a.ItemID, a.ModuleID, a.Title, a.MoreLink, a.Description, a.ExpireDate, a.VisibleFrom, a.Category, a.AuthStatus, a.CreatedDate
	FROM Announcements a WHERE (ModuleID IS NULL OR a.ModuleID = ModuleID) AND (Culture IS NULL OR a.Culture = Culture)
	ORDER BY a.VisibleFrom DESC, a.ItemID DESC;
END //

CREATE PROCEDURE GetSingleAnnouncement(ItemId INT, Culture VARCHAR(10))
BEGIN
	SELECT a.Title, a.MoreLink, a.Description, a.ExpireDate, a.VisibleFrom, IFNULL(u.Name, IFNULL(a.CreatedByUser, '')) AS Name,
		a.CreatedDate, a.Category, a.ModuleID
	FROM Announcements a LEFT JOIN Users u ON LOWER(u.Email) = LOWER(a.CreatedByUser) WHERE a.ItemID = ItemId;
END //

CREATE PROCEDURE DeleteAnnouncement(ItemID INT)
BEGIN
	DELETE FROM Announcements WHERE Announcements.ItemID = ItemID;
END //

CREATE PROCEDURE AddAnnouncement(OUT ItemID INT, ModuleID INT, Title VARCHAR(150), MoreLink VARCHAR(150), MobileMoreLink VARCHAR(150),
	ExpireDate DATETIME, Description LONGTEXT, Culture VARCHAR(10), AuthStatus BOOLEAN, Category VARCHAR(50), VisibleFrom DATETIME)
BEGIN
	INSERT INTO Announcements (ModuleID, CreatedDate, Title, MoreLink, MobileMoreLink, ExpireDate, VisibleFrom, Description, Category, Culture, AuthStatus)
	VALUES (ModuleID, NOW(3), Title, MoreLink, MobileMoreLink, ExpireDate, VisibleFrom, Description, Category, Culture, IFNULL(AuthStatus, 0));
	SET ItemID = LAST_INSERT_ID();
END //

CREATE PROCEDURE UpdateAnnouncement(ItemID INT, ModuleID INT, Title VARCHAR(150), MoreLink VARCHAR(150), MobileMoreLink VARCHAR(150),
	ExpireDate DATETIME, Description LONGTEXT, Culture VARCHAR(10), AuthStatus BOOLEAN, Category VARCHAR(50), VisibleFrom DATETIME)
BEGIN
	UPDATE Announcements a SET a.Title = Title, a.MoreLink = MoreLink, a.MobileMoreLink = MobileMoreLink, a.ExpireDate = ExpireDate,
		a.Description = Description, a.Culture = Culture, a.AuthStatus = IFNULL(AuthStatus, a.AuthStatus), a.Category = Category,
		a.VisibleFrom = VisibleFrom
	WHERE a.ItemID = ItemID;
END //

CREATE PROCEDURE QuickUpdateAnnouncement(ItemID INT, AuthStatus BOOLEAN)
BEGIN
	UPDATE Announcements a SET a.AuthStatus = AuthStatus WHERE a.ItemID = ItemID;
END //

-- EventsDB (EditEvents): the highest order in the list, one event, add or update (ItemID 0 adds), delete.
CREATE PROCEDURE GetTopOrderEvents(ModuleID INT, Culture VARCHAR(10), OUT TopOrder INT)
BEGIN
	SET TopOrder = (SELECT IFNULL(MAX(e.OrderInList), 0) FROM Events e
		WHERE (ModuleID IS NULL OR e.ModuleID = ModuleID) AND (Culture IS NULL OR e.Culture = Culture));
END //

CREATE PROCEDURE GetSingleEvent(ItemId INT, Culture VARCHAR(10))
BEGIN
	SELECT e.Title, e.Description, IFNULL(u.Name, IFNULL(e.CreatedByUser, '')) AS Name, e.WhereWhen, e.CreatedDate, e.Category,
		e.ModuleID, e.OrderInList, e.linkType, e.linkString, e.icon, e.ExpireDate, e.VisibleFrom
	FROM Events e LEFT JOIN Users u ON LOWER(u.Email) = LOWER(e.CreatedByUser) WHERE e.ItemID = ItemId;
END //

CREATE PROCEDURE DeleteEvent(ItemID INT)
BEGIN
	DELETE FROM Events WHERE Events.ItemID = ItemID;
END //

CREATE PROCEDURE UpdateEvent(INOUT ItemID INT, ModuleID INT, OrderInList INT, Title VARCHAR(150), WhereWhen VARCHAR(150), ExpireDate DATETIME,
	Description LONGTEXT, AuthStatus BOOLEAN, Category VARCHAR(50), Culture VARCHAR(10), icon VARCHAR(256), linkType INT,
	linkString VARCHAR(256), VisibleFrom DATETIME)
BEGIN
	IF IFNULL(ItemID, 0) = 0 THEN
		INSERT INTO Events (ModuleID, CreatedDate, Title, WhereWhen, Description, ExpireDate, VisibleFrom, Category, Culture, OrderInList,
			AuthStatus, icon, linkType, linkString)
		VALUES (ModuleID, NOW(3), Title, WhereWhen, Description, ExpireDate, VisibleFrom, Category, Culture, OrderInList,
			IFNULL(AuthStatus, 0), icon, linkType, linkString);
		SET ItemID = LAST_INSERT_ID();
	ELSE
		UPDATE Events e SET e.Title = Title, e.WhereWhen = WhereWhen, e.Description = Description, e.ExpireDate = ExpireDate,
			e.VisibleFrom = VisibleFrom, e.Category = Category, e.Culture = Culture, e.OrderInList = OrderInList,
			e.AuthStatus = IFNULL(AuthStatus, e.AuthStatus), e.icon = icon, e.linkType = linkType, e.linkString = linkString
		WHERE e.ItemID = ItemID;
	END IF;
END //

-- HtmlTextDB: the text of a module in a culture, added on its first save.
CREATE PROCEDURE UpdateHtmlText(ModuleID INT, DesktopHtml LONGTEXT, MobileSummary LONGTEXT, MobileDetails LONGTEXT, UserName VARCHAR(100), Culture VARCHAR(10), Category VARCHAR(50))
BEGIN
	INSERT INTO HtmlText (ModuleID, Culture, DesktopHtml, MobileSummary, MobileDetails, CreatedDate, Category, Name)
	VALUES (ModuleID, Culture, DesktopHtml, IFNULL(MobileSummary, ''), IFNULL(MobileDetails, ''), NOW(3), IFNULL(Category, ''), IFNULL(UserName, ''))
	ON DUPLICATE KEY UPDATE DesktopHtml = VALUES(DesktopHtml), MobileSummary = VALUES(MobileSummary),
		MobileDetails = VALUES(MobileDetails), Category = VALUES(Category), Name = VALUES(Name);
END //

-- DiscussionDB
CREATE PROCEDURE GetTopLevelMessages(ModuleID INT)
BEGIN
	SELECT d.ItemID, d.DisplayOrder, LEFT(d.DisplayOrder, 10) AS Parent,
		(SELECT COUNT(*) - 1 FROM Discussion c WHERE LEFT(c.DisplayOrder, 10) = LEFT(d.DisplayOrder, 10)) AS ChildCount,
		d.Title, d.Body, d.CreatedByUser, IFNULL(u.Name, d.CreatedByUser) AS UserName, d.CreatedDate
	FROM Discussion d LEFT JOIN Users u ON LOWER(u.Email) = LOWER(d.CreatedByUser)
	WHERE d.ModuleID = ModuleID AND LENGTH(d.DisplayOrder) = 10 ORDER BY d.DisplayOrder DESC;
END //

CREATE PROCEDURE GetThreadMessages(Parent VARCHAR(750))
BEGIN
	SELECT d.ItemID, d.DisplayOrder, LENGTH(d.DisplayOrder) / 10 - 1 AS Level, d.Title, d.Body, d.CreatedByUser,
		IFNULL(u.Name, d.CreatedByUser) AS UserName, d.CreatedDate
	FROM Discussion d LEFT JOIN Users u ON LOWER(u.Email) = LOWER(d.CreatedByUser)
	WHERE LEFT(d.DisplayOrder, 10) = Parent AND LENGTH(d.DisplayOrder) > 10 ORDER BY d.DisplayOrder;
END //

CREATE PROCEDURE GetSingleMessage(ItemID INT)
BEGIN
	DECLARE myOrder VARCHAR(750);
	DECLARE myModule INT;
	SELECT d.DisplayOrder, d.ModuleID INTO myOrder, myModule FROM Discussion d WHERE d.ItemID = ItemID;
	SELECT d.ItemID, d.ModuleID, d.Title, d.Body, d.CreatedByUser, IFNULL(u.Name, d.CreatedByUser) AS UserName, d.CreatedDate,
		d.DisplayOrder, d.SendResponseInfo,
		(SELECT p.ItemID FROM Discussion p WHERE p.ModuleID = myModule AND LEFT(p.DisplayOrder, 10) = LEFT(myOrder, 10)
			AND p.DisplayOrder < myOrder ORDER BY p.DisplayOrder DESC LIMIT 1) AS PrevMessageID,
		(SELECT n.ItemID FROM Discussion n WHERE n.ModuleID = myModule AND LEFT(n.DisplayOrder, 10) = LEFT(myOrder, 10)
			AND n.DisplayOrder > myOrder ORDER BY n.DisplayOrder LIMIT 1) AS NextMessageID
	FROM Discussion d LEFT JOIN Users u ON LOWER(u.Email) = LOWER(d.CreatedByUser) WHERE d.ItemID = ItemID;
END //

-- ParentID -1 (or none) starts a thread; else the message goes below the parent in its thread.
CREATE PROCEDURE AddMessage(OUT ItemID INT, Title VARCHAR(100), Body LONGTEXT, ParentID INT, UserName VARCHAR(100), ModuleID INT, SendResponseInfo BOOLEAN)
BEGIN
	DECLARE parentOrder VARCHAR(750) DEFAULT '';
	IF ParentID > 0 THEN
		SET parentOrder = IFNULL((SELECT p.DisplayOrder FROM Discussion p WHERE p.ItemID = ParentID), '');
	END IF;
	INSERT INTO Discussion (ModuleID, ParentID, Title, Body, CreatedByUser, CreatedDate, SendResponseInfo)
	VALUES (ModuleID, IF(ParentID > 0, ParentID, NULL), Title, Body, UserName, NOW(3), IFNULL(SendResponseInfo, 0));
	SET ItemID = LAST_INSERT_ID();
	UPDATE Discussion d SET d.DisplayOrder = CONCAT(parentOrder, LPAD(ItemID, 10, '0')) WHERE d.ItemID = ItemID;
END //

-- Deletes the message with the replies below it.
CREATE PROCEDURE DeleteMessage(ItemID INT)
BEGIN
	DECLARE myOrder VARCHAR(750);
	SET myOrder = (SELECT d.DisplayOrder FROM Discussion d WHERE d.ItemID = ItemID);
	DELETE FROM Discussion WHERE LEFT(DisplayOrder, LENGTH(myOrder)) = myOrder;
END //

-- IFRAMESupport
CREATE PROCEDURE GetIFRAMESetting(ModuleID INT)
BEGIN
	SELECT s.Height, s.HeightUnit, s.Width, s.WidthUnit, s.ScrollOption FROM IFRAMESettings s WHERE s.ModuleID = ModuleID;
END //

CREATE PROCEDURE UpdateIFRAMESetting(ModuleID INT, Height VARCHAR(50), Width VARCHAR(50), HeightUnit INT, WidthUnit INT, ScrollOption INT)
BEGIN
	REPLACE INTO IFRAMESettings (ModuleID, Height, HeightUnit, Width, WidthUnit, ScrollOption)
	VALUES (ModuleID, Height, HeightUnit, Width, WidthUnit, ScrollOption);
END //

DELIMITER ;

-- The home text as EditHtml reads it (no NULL texts).
UPDATE HtmlText SET MobileSummary = IFNULL(MobileSummary, ''), MobileDetails = IFNULL(MobileDetails, ''), Category = IFNULL(Category, '');

-- Tab 11 "Aktuality": announcements, discussion, an IFrame showing a page of the site, and an Html
-- Document whose text links to the events form (no events list module exists).
INSERT INTO Tabs (TabID, PortalID, TabOrder, Layout, AuthorizedRoles, AuthorizedEditors, AuthorizedManagers, Visible, IsSystemPage) VALUES
	(11, 0, 11, 3, 'All Users;', 'Admins;', 'Admins;', 1, 0);
INSERT INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES
	(11, 'cs-CZ', 'Aktuality', 'Aktuality', ''), (11, 'en-GB', 'News', 'News', '');
INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(11, 11, 1, 1, 'LeftPane', 'All Users;', 'Admins;', 'All Users;'),
	(12, 11, 2, 1, 'RightPane', 'All Users;', 'Admins;', 'All Users;'),
	(13, 11, 8, 2, 'RightPane', 'All Users;', 'Admins;', 'All Users;'),
	(14, 11, 3, 2, 'LeftPane', 'All Users;', 'Admins;', 'All Users;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(11, 'cs-CZ', 'Oznámení'), (11, 'en-GB', 'Announcements'),
	(12, 'cs-CZ', 'Diskuse'), (12, 'en-GB', 'Discussion'),
	(13, 'cs-CZ', 'Stránka'), (13, 'en-GB', 'Page'),
	(14, 'cs-CZ', 'Události'), (14, 'en-GB', 'Events');
INSERT INTO ModuleSettings (ModuleID, SettingName, SettingValue) VALUES (13, 'source', 'Style/PortalCss.css');
INSERT INTO IFRAMESettings (ModuleID, Height, HeightUnit, Width, WidthUnit, ScrollOption) VALUES (13, '300', 0, '100', 1, 0);
INSERT INTO HtmlText (ModuleID, Culture, DesktopHtml, MobileSummary, MobileDetails, CreatedDate, Category, Name) VALUES
	(14, 'cs-CZ', '<a href="DesktopModules/EditEvents.aspx?mid=14&amp;tabid=11">Přidat událost</a>', '', '', NOW(3), '', 'Administrator'),
	(14, 'en-GB', '<a href="DesktopModules/EditEvents.aspx?mid=14&amp;tabid=11">Add an event</a>', '', '', NOW(3), '', 'Administrator');
INSERT INTO Announcements (ModuleID, CreatedByUser, CreatedDate, Title, MoreLink, MobileMoreLink, ExpireDate, VisibleFrom, Description, Category, Culture, AuthStatus) VALUES
	(11, 'admin', NOW(3), 'Nový portál', '', '', '2099-12-31', '2000-01-01', 'Portál je v provozu.', '', 'cs-CZ', 1);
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
-- The roles that the code asks for: the workflow administrators (WFStateControl) and those of
-- PortalSecurity.IsInRole(EnumRoles), by the name it checks and the EnumRoles id (UserServices.GetUserByRole
-- and the pharma reports' SQL read role 1010 by its id). Who of the seed's users holds which: README.
INSERT INTO Roles (PortalID, RoleName) VALUES (0, 'WFAdmins');
INSERT INTO Roles (RoleID, PortalID, RoleName) VALUES (1001, 0, 'CC Administrátor'), (1002, 0, 'CC Uživatel'),
	(1003, 0, 'CC Brigádník'), (1004, 0, 'SEP Vedoucí projektu'), (1005, 0, 'SEP Obchodník'), (1006, 0, 'SEP Teamleader'),
	(1007, 0, 'Sekretariát'), (1008, 0, 'Obchodní ředitel'), (1009, 0, 'Vedoucí prodeje'), (1010, 0, 'Reprezentant'),
	(1011, 0, 'Uživatel centrály'), (1013, 0, 'Obchodní oddělení');
INSERT INTO UserRoles (UserID, RoleID) SELECT u.UserID, r.RoleID FROM Users u, Roles r WHERE u.Email = 'admin' AND r.RoleName = 'WFAdmins';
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

-- Department rights of an entity (PermissionEditor) and document folder rights
-- (FolderRoles on the admin tab). A rights bit mask has bit (IdDepartment - 1) per
-- department; IdEntity is the entity's Guid or int as text.
CREATE TABLE EntityPermissions (
	EntityType INT NOT NULL,
	IdEntity VARCHAR(36) NOT NULL,
	ReadPermission BIGINT NOT NULL DEFAULT 0,
	WritePermission BIGINT NOT NULL DEFAULT 0,
	PRIMARY KEY (EntityType, IdEntity)
);

-- The document folders (a top-level one has no parent); NULL roles mean the default folder roles.
CREATE TABLE Folders (
	ItemId INT AUTO_INCREMENT PRIMARY KEY,
	FolderName VARCHAR(50) NOT NULL,
	ParentFolderId INT,
	Visible BOOLEAN NOT NULL DEFAULT 1,
	ReadRoles VARCHAR(256),
	WriteRoles VARCHAR(256),
	AdminRoles VARCHAR(256),
	Description LONGTEXT
);

DELIMITER //
CREATE PROCEDURE proc_PERM_GetBitMasks(EntityType INT, IdEntity VARCHAR(36))
BEGIN
	SELECT p.ReadPermission, p.WritePermission FROM EntityPermissions p WHERE p.EntityType = EntityType AND p.IdEntity = IdEntity;
END //

CREATE PROCEDURE proc_PERM_SaveBitMasks(EntityType INT, IdEntity VARCHAR(36), ReadPermission BIGINT, WritePermission BIGINT)
BEGIN
	REPLACE INTO EntityPermissions (EntityType, IdEntity, ReadPermission, WritePermission) VALUES (EntityType, IdEntity, ReadPermission, WritePermission);
END //

-- FolderDB.GetRootFolders (no ParentID) and GetSubfolders.
CREATE PROCEDURE GetFolder(ParentID INT)
BEGIN
	SELECT f.ItemId, f.FolderName, f.ParentFolderId FROM Folders f
	WHERE (ParentID IS NULL AND f.ParentFolderId IS NULL) OR f.ParentFolderId = ParentID ORDER BY f.FolderName;
END //

-- Found is 0 when there is no such folder.
CREATE PROCEDURE GetFolderRoles(FolderID INT, OUT ReadRoles VARCHAR(256), OUT WriteRoles VARCHAR(256), OUT AdminRoles VARCHAR(256), OUT Found BOOLEAN)
BEGIN
	SET Found = EXISTS (SELECT 1 FROM Folders f WHERE f.ItemId = FolderID);
	SELECT f.ReadRoles, f.WriteRoles, f.AdminRoles INTO ReadRoles, WriteRoles, AdminRoles FROM Folders f WHERE f.ItemId = FolderID;
END //

CREATE PROCEDURE UpdateFolderRoles(FolderID INT, ReadRoles VARCHAR(256), WriteRoles VARCHAR(256), AdminRoles VARCHAR(256))
BEGIN
	UPDATE Folders f SET f.ReadRoles = ReadRoles, f.WriteRoles = WriteRoles, f.AdminRoles = AdminRoles WHERE f.ItemId = FolderID;
END //
DELIMITER ;

INSERT INTO Folders (ItemId, FolderName, ParentFolderId) VALUES (1, 'Dokumenty', NULL), (2, 'Smlouvy', 1), (3, 'Šablony', NULL);
INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(2, 3, 16, 1, 'ContentPane', 'Admins;', 'Admins;', 'Admins;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(2, 'cs-CZ', 'Práva složek'), (2, 'en-GB', 'Folder roles');
-- 02 Portal, banner bookmarks (Components.BookmarkDB): "my" bookmarks and last visited page. The
-- procedures take no user, so they are kept per database login (the original ran under each
-- user's Windows login; under the SQL Server stand-in all portal users share its one login).
CREATE TABLE Bookmarks (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	Login VARCHAR(256) NOT NULL,
	Url VARCHAR(4000) NOT NULL,
	Name VARCHAR(50)
);
CREATE TABLE LastPages (
	Login VARCHAR(256) PRIMARY KEY,
	Url VARCHAR(4000) NOT NULL
);
DELIMITER //
CREATE FUNCTION fn_PORTAL_Login() RETURNS VARCHAR(256) NOT DETERMINISTIC
	RETURN SUBSTRING_INDEX(USER(), '@', 1) //
CREATE PROCEDURE AddBookmark(Url VARCHAR(4000), Name VARCHAR(50))
	INSERT INTO Bookmarks (Login, Url, Name) VALUES (fn_PORTAL_Login(), Url, Name) //
CREATE PROCEDURE GetMyBookmarks()
	SELECT b.Id, b.Url, b.Name FROM Bookmarks b WHERE b.Login = fn_PORTAL_Login() ORDER BY b.Id //
CREATE PROCEDURE GetMyBookmarkById(Id INT)
	SELECT b.Id, b.Url, b.Name FROM Bookmarks b WHERE b.Id = Id AND b.Login = fn_PORTAL_Login() //
CREATE PROCEDURE UpdateBookmark(Id INT, Name VARCHAR(50))
	UPDATE Bookmarks b SET b.Name = Name WHERE b.Id = Id AND b.Login = fn_PORTAL_Login() //
CREATE PROCEDURE DeleteBookmark(id INT)
	DELETE FROM Bookmarks WHERE Bookmarks.Id = id AND Bookmarks.Login = fn_PORTAL_Login() //
CREATE PROCEDURE SetLastPage(Url VARCHAR(4000))
	REPLACE INTO LastPages (Login, Url) VALUES (fn_PORTAL_Login(), Url) //
DELIMITER ;

-- What "delete all data" keeps of the portal (KeptTables, db/01-core.sql): its tabs, modules,
-- their definitions, names, titles and settings, menus and cultures as configuration, and the
-- content of its own modules (HTML texts, links, announcements, events, discussion).
INSERT INTO KeptTables (TableName, IsConfig) VALUES ('Cultures', 1), ('Tabs', 1), ('TabNames', 1), ('ModuleDefinitions', 1),
	('Modules', 1), ('ModuleTitles', 1), ('ModuleSettings', 1), ('TabModules', 1), ('Menus', 1), ('MenuSettings', 1),
	('Menu', 1), ('LinkTargets', 1), ('IFRAMESettings', 1), ('Departments', 1), ('HtmlText', 0), ('Links', 0),
	('Announcements', 0), ('Events', 0), ('Discussion', 0);
