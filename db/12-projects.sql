-- 12 Projects (SEP): project types and projects (Dorledex.Projects), the projects of a firm for the
-- firm detail's projects tab and for the invoicing request, and the project leaders: the users of the
-- role that PortalSecurity.IsInRole(EnumRoles.SEP_ProjectManager) asks for by its name, "SEP Vedoucí
-- projektu" (1004 of db/02-portal.sql; the seed's svobodova holds it). A project's businessman is a portal user.
CREATE TABLE dorledex0_sep_typprojektu (
	id INT PRIMARY KEY,
	typprojektu VARCHAR(100) NOT NULL,
	popis VARCHAR(500) NULL
);
INSERT INTO dorledex0_sep_typprojektu (id, typprojektu, popis) VALUES
	(1200, 'Zakázka', 'Práce na zakázku zákazníka'),
	(1201, 'Interní', 'Interní projekt');

CREATE TABLE dorledex0_sep_projekt (
	id INT AUTO_INCREMENT PRIMARY KEY,
	idTypprojektu INT NOT NULL,
	idObchodnik INT NOT NULL,
	nazev VARCHAR(200) NOT NULL,
	popis LONGTEXT NULL,
	rozpocet DECIMAL(19,4) NOT NULL DEFAULT 0,
	cerpano DECIMAL(19,4) NOT NULL DEFAULT 0,
	cerpanoNaklady DECIMAL(19,4) NOT NULL DEFAULT 0,
	aktivni BOOLEAN NOT NULL DEFAULT 1,
	idFirma UUID NULL,
	firmName VARCHAR(200) NULL,
	idReference INT NULL,
	idObchodniPripad INT NULL,
	obchodniPripadNazev VARCHAR(256) NULL,
	idPrimarniSkupina INT NULL,
	terminZakazky DATETIME(3) NULL,
	zakazkaId INT NULL,
	vytvoreno DATETIME(3) NOT NULL,
	vytvoril VARCHAR(100) NULL,
	zmeneno DATETIME(3) NOT NULL,
	zmenil VARCHAR(100) NULL,
	KEY (idFirma)
);

-- A project as Dorledex.Projects.Entities.Project reads it.
CREATE VIEW dorledex0_sep_vprojekt AS
SELECT p.id AS IdProject, p.vytvoreno AS CreatedDate, p.vytvoril AS Creator,
	p.idTypprojektu AS IdProjectType, t.typprojektu AS ProjectType, t.popis AS ProjectTypeDescription,
	p.idObchodnik AS IdBusinessman, u.Email AS BusinessmanUserName, u.InternalEmail AS BusinessmanEmail,
	u.Name AS BusinessmanUserFriendlyName, p.nazev AS Name, p.popis AS Description, p.rozpocet AS Budget,
	p.cerpano AS UsedBudget, p.cerpanoNaklady AS UsedBudgetBurden, p.aktivni AS IsActive,
	p.zmeneno AS ModifiedDate, p.zmenil AS ModifiedBy, p.idFirma AS IdCustomer, p.firmName AS CustomerName,
	p.zakazkaId AS OrderID, p.idReference AS IdReference, p.idPrimarniSkupina AS IdPrimaryGroup,
	p.idObchodniPripad AS IdBusinessOpportunity, p.obchodniPripadNazev AS BusinessOpportunityName,
	p.terminZakazky AS FinishDate
FROM dorledex0_sep_projekt p
	LEFT JOIN dorledex0_sep_typprojektu t ON t.id = p.idTypprojektu
	LEFT JOIN Users u ON u.UserID = p.idObchodnik;

DELIMITER //

CREATE PROCEDURE proc_SEP_GetProjectsForFirm(IdCustomer UUID)
BEGIN
	SELECT p.IdProject, p.Name, p.Description, p.CreatedDate, p.Budget, p.IsActive
	FROM dorledex0_sep_vprojekt p WHERE p.IdCustomer = IdCustomer ORDER BY p.CreatedDate DESC;
END //

CREATE PROCEDURE proc_SEP_GetOpenProjectsForFirm(IdCustomer UUID)
BEGIN
	SELECT * FROM dorledex0_sep_vprojekt p WHERE p.IdCustomer = IdCustomer AND p.IsActive = 1 ORDER BY p.Name;
END //

-- The projects of a businessman, or all projects (IdBusinessman = -1).
CREATE PROCEDURE proc_SEP_GetProjects(IdBusinessman INT)
BEGIN
	SELECT * FROM dorledex0_sep_vprojekt p WHERE IdBusinessman = -1 OR p.IdBusinessman = IdBusinessman
	ORDER BY p.IsActive DESC, p.CreatedDate DESC, p.IdProject DESC;
END //

CREATE PROCEDURE proc_SEP_GetProjectById(IdProject INT)
BEGIN
	SELECT * FROM dorledex0_sep_vprojekt p WHERE p.IdProject = IdProject;
END //

CREATE PROCEDURE proc_SEP_InsertProject(IdProjectType INT, IdBusinessman INT, Name VARCHAR(200),
	Description LONGTEXT, Budget DECIMAL(19,4), IsActive BOOLEAN, IdCustomer UUID, CustomerName VARCHAR(200),
	IdReference INT, IdBusinessOpportunity INT, BusinessOpportunityName VARCHAR(256), IdPrimaryGroup INT,
	FinishDate DATETIME(3), ModifiedDate DATETIME(3), ModifiedBy VARCHAR(100))
BEGIN
	INSERT INTO dorledex0_sep_projekt (idTypprojektu, idObchodnik, nazev, popis, rozpocet, aktivni, idFirma,
		firmName, idReference, idObchodniPripad, obchodniPripadNazev, idPrimarniSkupina, terminZakazky,
		vytvoreno, vytvoril, zmeneno, zmenil)
	VALUES (IdProjectType, IdBusinessman, Name, Description, Budget, IsActive, IdCustomer, CustomerName,
		IdReference, IdBusinessOpportunity, BusinessOpportunityName, IdPrimaryGroup, FinishDate,
		NOW(3), ModifiedBy, ModifiedDate, ModifiedBy);
	SELECT * FROM dorledex0_sep_vprojekt p WHERE p.IdProject = LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_SEP_UpdateProject(IdProject INT, IdProjectType INT, IdBusinessman INT, Name VARCHAR(200),
	Description LONGTEXT, Budget DECIMAL(19,4), IsActive BOOLEAN, IdCustomer UUID, CustomerName VARCHAR(200),
	IdReference INT, IdBusinessOpportunity INT, BusinessOpportunityName VARCHAR(256), IdPrimaryGroup INT,
	FinishDate DATETIME(3), ModifiedDate DATETIME(3), ModifiedBy VARCHAR(100))
BEGIN
	UPDATE dorledex0_sep_projekt p SET p.idTypprojektu = IdProjectType, p.idObchodnik = IdBusinessman,
		p.nazev = Name, p.popis = Description, p.rozpocet = Budget, p.aktivni = IsActive, p.idFirma = IdCustomer,
		p.firmName = CustomerName, p.idReference = IdReference, p.idObchodniPripad = IdBusinessOpportunity,
		p.obchodniPripadNazev = BusinessOpportunityName, p.idPrimarniSkupina = IdPrimaryGroup,
		p.terminZakazky = FinishDate, p.zmeneno = ModifiedDate, p.zmenil = ModifiedBy
	WHERE p.id = IdProject;
	SELECT * FROM dorledex0_sep_vprojekt p WHERE p.IdProject = IdProject;
END //

CREATE PROCEDURE proc_SEP_GetDefaultProjectTypeId()
BEGIN
	SELECT MIN(id) FROM dorledex0_sep_typprojektu;
END //

CREATE PROCEDURE proc_SEP_GetActiveProjectLeaders()
BEGIN
	SELECT u.UserID AS Id, u.Email AS UserName, u.Name AS UserFriendlyName, u.InternalEmail
	FROM Users u JOIN UserRoles ur ON ur.UserID = u.UserID
		JOIN Roles r ON r.RoleID = ur.RoleID AND r.RoleName = 'SEP Vedoucí projektu'
	WHERE u.IsActive = 1 ORDER BY u.Name;
END //

DELIMITER ;

-- The SEP menu entries' tabs (FirmsNavigation, appSettings SEPSummaryForUserURL/SEPSummaryForAdminURL):
-- the projects summary of the signed-in businessman (1200, every user) and of all projects (1210,
-- the administrators).
INSERT INTO Tabs (TabID, PortalID, TabOrder, Layout, AuthorizedRoles, AuthorizedEditors, AuthorizedManagers, Visible, IsSystemPage) VALUES
	(1200, 0, 1200, 1, 'All Users;', 'Admins;', 'Admins;', 1, 1),
	(1210, 0, 1210, 1, 'Admins;', 'Admins;', 'Admins;', 1, 1);
INSERT INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES
	(1200, 'cs-CZ', 'Projekty', 'Projekty', ''), (1200, 'en-GB', 'Projects', 'Projects', ''),
	(1210, 'cs-CZ', 'Správa projektů', 'Správa projektů', ''), (1210, 'en-GB', 'Project administration', 'Project administration', '');
INSERT INTO ModuleDefinitions (ModuleDefID, PortalID, FriendlyName, DesktopSrc, AccessRoles, EditRoles, ManagingRoles) VALUES
	(1200, 0, 'Projects', '~/DesktopModules/SEP/SEPSummaryControl.ascx', 'All Users;', 'Admins;', 'Admins;');
INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(1200, 1200, 1200, 1, 'ContentPane', 'All Users;', 'Admins;', 'Admins;'),
	(1210, 1210, 1200, 1, 'ContentPane', 'Admins;', 'Admins;', 'Admins;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(1200, 'cs-CZ', 'Moje projekty'), (1200, 'en-GB', 'My projects'),
	(1210, 'cs-CZ', 'Všechny projekty'), (1210, 'en-GB', 'All projects');
INSERT INTO ModuleSettings (ModuleID, SettingName, SettingValue) VALUES (1210, 'AllProjects', 'true');
