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
	ADD BOID INT NULL;

CREATE TABLE DOC_Template (
	id_Template INT AUTO_INCREMENT PRIMARY KEY,
	id_DocumentTemplateType INT NOT NULL,
	Name VARCHAR(150) NOT NULL,
	Path VARCHAR(250) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE DOC_ModuleDefaultFolder (
	ModuleID INT PRIMARY KEY,
	FolderID INT NOT NULL
);

DELIMITER //

-- The document rows the lists bind: Extension with the dot.
CREATE PROCEDURE proc_DOCS_GetDocuments(ModuleID INT, FolderID INT, DocumentTypeID INT, ProjectID INT,
	ContactID UUID, ActivityID INT, BOID INT)
BEGIN
	SELECT d.*, CONCAT('.', SUBSTRING_INDEX(d.FileNameUrl, '.', -1)) AS Extension
	FROM Documents d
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
	SELECT d.* FROM Documents d WHERE d.ItemID = ItemID;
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

CREATE PROCEDURE proc_DOCS_GetDocumentTemplates(IdDocumentTemplateType INT, OnlyActive BOOLEAN)
BEGIN
	SELECT * FROM DOC_Template t
	WHERE (IdDocumentTemplateType = -1 OR t.id_DocumentTemplateType = IdDocumentTemplateType) AND (OnlyActive = 0 OR t.IsActive = 1)
	ORDER BY t.Name;
END //

CREATE PROCEDURE proc_DOCS_GetFolderById(FolderID INT)
BEGIN
	SELECT f.* FROM Folders f WHERE f.ItemId = FolderID;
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
