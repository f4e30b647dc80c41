-- 06 Documents: the rest of the documents table (02 holds its changes-watcher columns), the
-- document procedures of DocumentDB (document lists of a module folder or of a contact, activity
-- or business opportunity; one document; copy; delete), the folder procedures of FolderDB that
-- the lists call, and the document templates (MariaDB).
ALTER TABLE Documents
	ADD ModuleID INT NULL,
	ADD FolderID INT NULL,
	ADD FileNameUrl VARCHAR(250) NULL,
	ADD IsShortcut BOOLEAN NOT NULL DEFAULT 0,
	ADD showInNewWindow BOOLEAN NOT NULL DEFAULT 0,
	ADD ContentSize INT NOT NULL DEFAULT 0,
	ADD DocumentTypeID INT NULL,
	ADD ProjectID INT NULL,
	ADD ContactID UUID NULL,
	ADD ActivityID INT NULL,
	ADD BOID INT NULL,
	ADD Content LONGBLOB NULL,
	ADD ContentType VARCHAR(100) NULL;

-- The kinds of document (DocTypes picker of the document pages).
CREATE TABLE DocumentTypes (
	DocumentTypeID INT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL
);

CREATE TABLE DOC_Template (
	id_Template INT AUTO_INCREMENT PRIMARY KEY,
	id_DocumentTemplateType INT NOT NULL,
	Name VARCHAR(150) NOT NULL,
	Path VARCHAR(250) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE DOC_DocumentTemplateType (
	id_DocumentTemplateType INT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL
);

CREATE TABLE DOC_ModuleDefaultFolder (
	ModuleID INT PRIMARY KEY,
	FolderID INT NOT NULL
);

DELIMITER //

-- The columns of a document row that the lists bind (all but the stored content); Extension with
-- the dot.
CREATE VIEW DocumentRows AS
	SELECT d.ItemID, d.ModuleID, d.FolderID, d.FileFriendlyName, d.Description, d.FileNameUrl, d.IsShortcut, d.showInNewWindow,
		d.ContentSize, d.ContentType, d.DocumentTypeID, d.ProjectID, d.ContactID, d.ActivityID, d.BOID, d.CreatedByUser, d.CreatedDate,
		d.ModifiedByUser, d.ModifiedDate, CONCAT('.', SUBSTRING_INDEX(d.FileNameUrl, '.', -1)) AS Extension
	FROM Documents d //

CREATE PROCEDURE proc_DOCS_GetDocuments(ModuleID INT, FolderID INT, DocumentTypeID INT, ProjectID INT,
	ContactID UUID, ActivityID INT, BOID INT)
BEGIN
	SELECT d.* FROM DocumentRows d
	WHERE (ModuleID = -1 OR d.ModuleID = ModuleID) AND (FolderID = -1 OR d.FolderID = FolderID)
		AND (DocumentTypeID = -1 OR d.DocumentTypeID = DocumentTypeID) AND (ProjectID = -1 OR d.ProjectID = ProjectID)
		AND (ContactID IS NULL OR d.ContactID = ContactID) AND (ActivityID = -1 OR d.ActivityID = ActivityID)
		AND (BOID = -1 OR d.BOID = BOID)
	ORDER BY d.FileFriendlyName;
END //

CREATE PROCEDURE proc_DOCS_FindDocuments(ModuleID INT, SearchText VARCHAR(1000))
BEGIN
	SELECT d.ItemID FROM Documents d
	WHERE (ModuleID = -1 OR d.ModuleID = ModuleID)
		AND (d.FileFriendlyName LIKE CONCAT('%', SearchText, '%') OR d.Description LIKE CONCAT('%', SearchText, '%'));
END //

CREATE PROCEDURE proc_DOCS_GetSingleDocument(ItemID INT)
BEGIN
	SELECT d.* FROM DocumentRows d WHERE d.ItemID = ItemID;
END //

CREATE PROCEDURE proc_DOCS_DeleteDocument(ItemID INT)
BEGIN
	DELETE FROM Documents WHERE Documents.ItemID = ItemID;
END //

CREATE PROCEDURE proc_DOCS_CreateDocument(ModuleID INT, FolderID INT, FileFriendlyName VARCHAR(150), Description LONGTEXT,
	FileNameUrl VARCHAR(250), ContentSize INT, DocumentTypeID INT, ProjectID INT, ActivityID INT, ContactID UUID,
	CreatedByUser VARCHAR(100))
BEGIN
	INSERT INTO Documents (ModuleID, FolderID, FileFriendlyName, Description, FileNameUrl, ContentSize, DocumentTypeID,
		ProjectID, ActivityID, ContactID, CreatedByUser, CreatedDate)
	VALUES (ModuleID, FolderID, FileFriendlyName, Description, FileNameUrl, IFNULL(ContentSize, 0), DocumentTypeID,
		ProjectID, ActivityID, ContactID, CreatedByUser, NOW(3));
	SELECT LAST_INSERT_ID();
END //

-- A new document (ItemID 0) or a change of one; an empty FileNameUrl keeps the file, -1 keeps a kind.
CREATE PROCEDURE proc_DOCS_SaveDocument(ItemID INT, ModuleID INT, FolderID INT, FileFriendlyName VARCHAR(150), Description LONGTEXT,
	FileNameUrl VARCHAR(250), Content LONGBLOB, ContentSize INT, ContentType VARCHAR(100), DocumentTypeID INT, ProjectID INT,
	ContactID UUID, ActivityID INT, BOID INT, UserName VARCHAR(100))
BEGIN
	IF ItemID > 0 THEN
		UPDATE Documents d SET d.FileFriendlyName = FileFriendlyName, d.Description = IFNULL(Description, d.Description),
			d.FileNameUrl = IF(FileNameUrl = '', d.FileNameUrl, FileNameUrl), d.Content = IF(FileNameUrl = '', d.Content, Content),
			d.ContentSize = IF(FileNameUrl = '', d.ContentSize, ContentSize), d.ContentType = IF(FileNameUrl = '', d.ContentType, ContentType),
			d.DocumentTypeID = IF(DocumentTypeID = -1, d.DocumentTypeID, DocumentTypeID), d.ModifiedByUser = UserName, d.ModifiedDate = NOW(3)
		WHERE d.ItemID = ItemID;
		SELECT ItemID;
	ELSE
		INSERT INTO Documents (ModuleID, FolderID, FileFriendlyName, Description, FileNameUrl, Content, ContentSize, ContentType,
			DocumentTypeID, ProjectID, ContactID, ActivityID, BOID, CreatedByUser, CreatedDate)
		VALUES (ModuleID, FolderID, FileFriendlyName, Description, FileNameUrl, Content, ContentSize, ContentType,
			DocumentTypeID, ProjectID, ContactID, ActivityID, BOID, UserName, NOW(3));
		SELECT LAST_INSERT_ID();
	END IF;
END //

CREATE PROCEDURE proc_DOCS_GetDocumentTypes()
BEGIN
	SELECT t.DocumentTypeID, t.Name FROM DocumentTypes t ORDER BY t.Name;
END //

-- The advanced search; Location 0 title, 1 title and description, 2 also the content. Empty
-- texts and NULL dates leave a criterion out.
CREATE PROCEDURE proc_DOCS_SearchDocuments(SearchedText VARCHAR(1000), Location INT, ContactName VARCHAR(200), ProjectName VARCHAR(200),
	Author VARCHAR(100), CreatedAfter DATETIME, CreatedBefore DATETIME, ModifiedAfter DATETIME, ModifiedBefore DATETIME, DocumentTypeID INT)
BEGIN
	SELECT r.*, c.Name AS ContactName FROM DocumentRows r JOIN Documents d ON d.ItemID = r.ItemID LEFT JOIN Contact c ON c.id_Contact = r.ContactID
	WHERE (SearchedText = '' OR r.FileFriendlyName LIKE CONCAT('%', SearchedText, '%')
			OR (Location >= 1 AND r.Description LIKE CONCAT('%', SearchedText, '%'))
			OR (Location >= 2 AND CONVERT(d.Content USING utf8mb4) COLLATE utf8mb4_unicode_ci LIKE CONCAT('%', SearchedText, '%')))
		AND (ContactName = '' OR c.Name LIKE CONCAT('%', ContactName, '%'))
		AND (ProjectName = '' OR r.ProjectID IN (SELECT p.id FROM dorledex0_sep_projekt p WHERE p.nazev LIKE CONCAT('%', ProjectName, '%')))
		AND (Author = '' OR r.CreatedByUser = Author)
		AND (CreatedAfter IS NULL OR r.CreatedDate >= CreatedAfter) AND (CreatedBefore IS NULL OR r.CreatedDate < CreatedBefore + INTERVAL 1 DAY)
		AND (ModifiedAfter IS NULL OR r.ModifiedDate >= ModifiedAfter) AND (ModifiedBefore IS NULL OR r.ModifiedDate < ModifiedBefore + INTERVAL 1 DAY)
		AND (DocumentTypeID < 0 OR r.DocumentTypeID = DocumentTypeID)
	ORDER BY r.FileFriendlyName;
END //

CREATE PROCEDURE proc_DOCS_GetDocumentTemplates(IdDocumentTemplateType INT, OnlyActive BOOLEAN)
BEGIN
	SELECT * FROM DOC_Template t
	WHERE (IdDocumentTemplateType = -1 OR t.id_DocumentTemplateType = IdDocumentTemplateType) AND (OnlyActive = 0 OR t.IsActive = 1)
	ORDER BY t.Name;
END //

-- Template services (TALTERIA.CRM.Documents): template types and templates of a type.
CREATE PROCEDURE proc_DOC_GetAllTemplateTypes()
BEGIN
	SELECT t.id_DocumentTemplateType, t.Name FROM DOC_DocumentTemplateType t ORDER BY t.id_DocumentTemplateType;
END //

CREATE PROCEDURE proc_DOC_GetTemplateById(id_Template INT)
BEGIN
	SELECT t.id_Template, t.Name, t.Path FROM DOC_Template t WHERE t.id_Template = id_Template;
END //

CREATE PROCEDURE proc_DOC_GetAllTemplates(IdDocumentTemplateType INT)
BEGIN
	SELECT t.id_Template, t.Name, t.Path FROM DOC_Template t
	WHERE t.id_DocumentTemplateType = IdDocumentTemplateType AND t.IsActive = 1 ORDER BY t.Name;
END //

CREATE PROCEDURE proc_DOCS_GetFolderById(FolderID INT)
BEGIN
	SELECT f.* FROM Folders f WHERE f.ItemId = FolderID;
END //

-- The folder settings pop-up (FolderChooser.aspx): a folder's name and description, a new folder.
CREATE PROCEDURE proc_DOCS_UpDateFolder(FolderID INT, FolderName VARCHAR(50), Visible BOOLEAN, ReadRoles VARCHAR(256),
	WriteRoles VARCHAR(256), AdminRoles VARCHAR(256), Description LONGTEXT)
BEGIN
	UPDATE Folders f SET f.FolderName = FolderName, f.Visible = Visible, f.ReadRoles = ReadRoles, f.WriteRoles = WriteRoles,
		f.AdminRoles = AdminRoles, f.Description = Description
	WHERE f.ItemId = FolderID;
	SELECT f.* FROM Folders f WHERE f.ItemId = FolderID;
END //

CREATE PROCEDURE proc_DOCS_CreateFolder(FolderName VARCHAR(50), Visible BOOLEAN, ReadRoles VARCHAR(256), WriteRoles VARCHAR(256),
	AdminRoles VARCHAR(256), ParentFolderID INT, Description LONGTEXT)
BEGIN
	INSERT INTO Folders (FolderName, ParentFolderId, Visible, ReadRoles, WriteRoles, AdminRoles, Description)
	VALUES (FolderName, ParentFolderID, Visible, ReadRoles, WriteRoles, AdminRoles, Description);
	SELECT f.* FROM Folders f WHERE f.ItemId = LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_DOCS_IsFolderExisting(FolderName VARCHAR(50), ParentFolderID INT, currentID INT)
BEGIN
	SELECT COUNT(*) FROM Folders f
	WHERE f.FolderName = FolderName AND f.ParentFolderId <=> ParentFolderID AND f.ItemId <> currentID;
END //

CREATE PROCEDURE sp_GetDefaultFolderIdForDocuments(ModuleID INT, OUT FolderID VARCHAR(256))
BEGIN
	SET FolderID = (SELECT CAST(m.FolderID AS CHAR) FROM DOC_ModuleDefaultFolder m WHERE m.ModuleID = ModuleID);
END //

CREATE PROCEDURE sp_GetFolderNameById(FolderID INT, OUT FolderName VARCHAR(50))
BEGIN
	SET FolderName = (SELECT f.FolderName FROM Folders f WHERE f.ItemId = FolderID);
END //

DELIMITER ;

-- Seed: template types (TemplateServices.ETypeOfTemplate), a document template (its file in
-- web/data/templates), the document types, two folders (one with an HTML description, one that
-- only the administrators write to), and the Documents tab 600 with the folder's document list
-- (module 600 on folder 600), the folder-tree browser (601) and the advanced search (602).
INSERT INTO DOC_DocumentTemplateType (id_DocumentTemplateType, Name) VALUES (1, 'Document'), (2, 'Offer'), (3, 'Activity');
INSERT INTO DOC_Template (id_Template, id_DocumentTemplateType, Name, Path) VALUES (600, 1, 'Dopis', '~/data/templates/dopis.htm');
INSERT INTO DocumentTypes (DocumentTypeID, Name) VALUES (600, 'Smlouva'), (601, 'Nabídka'), (602, 'Dopis');
INSERT INTO Folders (ItemId, FolderName, ParentFolderId, WriteRoles, Description) VALUES
	(600, 'Projekty', NULL, 'All Users;', NULL),
	(601, 'Příručka', NULL, 'Admins;', '<h3>Příručka</h3><p>Pokyny pro práci s dokumenty.</p>');
INSERT INTO Documents (ItemID, ModuleID, FolderID, FileFriendlyName, Description, FileNameUrl, ContentSize, ContentType, CreatedByUser, CreatedDate)
	VALUES (600, 600, 600, 'Návod', 'Jak zakládat dokumenty.', '~/data/documents/navod.htm', 63, 'text/html', 'admin', NOW(3));
INSERT INTO DOC_ModuleDefaultFolder (ModuleID, FolderID) VALUES (600, 600), (601, 600);

INSERT INTO Tabs (TabID, PortalID, TabOrder, Layout, AuthorizedRoles, AuthorizedEditors, AuthorizedManagers, Visible, IsSystemPage) VALUES
	(600, 0, 600, 1, 'All Users;', 'Admins;', 'Admins;', 1, 0);
INSERT INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES
	(600, 'cs-CZ', 'Dokumenty', 'Dokumenty', ''), (600, 'en-GB', 'Documents', 'Documents', '');
INSERT INTO ModuleDefinitions (ModuleDefID, PortalID, FriendlyName, DesktopSrc, AccessRoles, EditRoles, ManagingRoles) VALUES
	(600, 0, 'Documents', '~/DesktopModules/Documents/Document.ascx', 'All Users;', 'All Users;', 'Admins;'),
	(601, 0, 'Documents in folders', '~/DesktopModules/Documents/DocumentsIntegrated.ascx', 'All Users;', 'All Users;', 'Admins;'),
	(602, 0, 'Documents search', '~/DesktopModules/Documents/AdvancedSearch.ascx', 'All Users;', 'All Users;', 'Admins;');
INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(600, 600, 600, 1, 'ContentPane', 'All Users;', 'All Users;', 'All Users;'),
	(601, 600, 601, 2, 'ContentPane', 'All Users;', 'All Users;', 'All Users;'),
	(602, 600, 602, 3, 'ContentPane', 'All Users;', 'All Users;', 'All Users;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(600, 'cs-CZ', 'Dokumenty'), (600, 'en-GB', 'Documents'),
	(601, 'cs-CZ', 'Složky dokumentů'), (601, 'en-GB', 'Document folders'),
	(602, 'cs-CZ', 'Hledání dokumentů'), (602, 'en-GB', 'Document search');
