-- 11 Customization: the user fields of firms, persons and business opportunities (MariaDB). The
-- values stay in UserField (one column per field, one row per entity; created in 08); UF_Column
-- describes each column (entity type, name shown, editor control paths, group, placement),
-- UF_Group the groups and UF_LookupItem the choices of list fields.
CREATE TABLE UF_Group (
	Group_Id INT AUTO_INCREMENT PRIMARY KEY,
	GroupName VARCHAR(200) NOT NULL,
	GroupOrderBy INT NOT NULL DEFAULT 0
);

CREATE TABLE UF_Column (
	ColumnName VARCHAR(50) PRIMARY KEY,
	ExternalType INT NOT NULL,
	ExternalSubType INT NOT NULL DEFAULT 0,
	FieldName VARCHAR(200) NOT NULL,
	EditorPath VARCHAR(400) NULL,
	SearchEditorPath VARCHAR(400) NULL,
	Required BOOLEAN NOT NULL DEFAULT 0,
	Group_Id INT NULL,
	PlacementType INT NOT NULL DEFAULT 0,
	OrderBy INT NOT NULL DEFAULT 0,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE UF_LookupItem (
	ColumnName VARCHAR(50) NOT NULL,
	id_Item INT NOT NULL,
	Value VARCHAR(200) NOT NULL,
	PRIMARY KEY (ColumnName, id_Item)
);

-- The user-field columns the code writes by name besides those of 08: the catalogue order's
-- flag and codes (NewCustomer: UserField2-4, FirmCategory), the pharma person and visit fields,
-- and the fields described below.
ALTER TABLE UserField
	ADD COLUMN IF NOT EXISTS UserField2 VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS UserField3 VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS UserField4 VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS FirmCategory VARCHAR(400) NULL,
	ADD COLUMN IF NOT EXISTS PersonCategory VARCHAR(400) NULL,
	ADD COLUMN IF NOT EXISTS PharmaActivityProductNum VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS PharmaPersPublic VARCHAR(10) NULL,
	ADD COLUMN IF NOT EXISTS PharmaPersNewsletter VARCHAR(10) NULL,
	ADD COLUMN IF NOT EXISTS PharmaPersSubResource VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS Velikost VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS Zajmy VARCHAR(400) NULL,
	ADD COLUMN IF NOT EXISTS Riziko VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS Smlouva VARCHAR(10) NULL,
	ADD COLUMN IF NOT EXISTS ContractName VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS Division VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS ContractAmount VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS ContractStartDate VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS ContractEndDate VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS ContractStartWorkDate VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS ContractEndWorkDate VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS ContractInvoicing VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS ContractInvoicingAmount VARCHAR(50) NULL,
	ADD COLUMN IF NOT EXISTS ContractRisk VARCHAR(50) NULL;

-- The fields of a firm (ExternalType 3), a person (1) and a business opportunity (4), in groups,
-- and the contract fields of a business opportunity (those of the activity type 5, shown one by
-- one by UserFieldLoaderControl with ColumnName = the control's id less "UserField"). The Money
-- S3 partner codes are those of the appSettings UFRelatedField, UFRelatedFieldPerson.
INSERT INTO UF_Group (Group_Id, GroupName, GroupOrderBy) VALUES
	(1, 'Money S3', 1),
	(2, 'Obchodní údaje', 2),
	(3, 'Zájmy', 3),
	(4, 'Zakázka', 4),
	(5, 'Smlouva', 5);
INSERT INTO UF_Column (ColumnName, ExternalType, FieldName, EditorPath, SearchEditorPath, Group_Id, OrderBy) VALUES
	('KodPartn', 3, 'Kód partnera Money S3', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionTextBoxControl.ascx', NULL, 1, 1),
	('AdrKlice', 3, 'Adresní klíče Money S3', NULL, NULL, 1, 2),
	('Velikost', 3, 'Velikost firmy', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionDropDownControl.ascx', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionDropDownControl.ascx', 2, 1),
	('UserField2', 3, 'Zasílat katalog', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionBoolControl.ascx', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionBoolCheckBoxControl.ascx', 2, 2),
	('KodPartnOsoba', 1, 'Kód partnera Money S3', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionTextBoxControl.ascx', NULL, 1, 1),
	('Zajmy', 1, 'Zájmy', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionListBoxExControl.ascx', NULL, 3, 1),
	('PharmaPersNewsletter', 1, 'Newsletter', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionBoolCheckBoxControl.ascx', NULL, 3, 2),
	('Riziko', 4, 'Riziko zakázky', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionDropDownControl.ascx', NULL, 4, 1),
	('Smlouva', 4, 'Smlouva podepsána', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionBoolCheckBoxControl.ascx', NULL, 4, 2),
	('ContractName', 5, 'Název zakázky', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionTextBoxControl.ascx', NULL, 5, 1),
	('Division', 5, 'Divize', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionTextBoxControl.ascx', NULL, 5, 2),
	('ContractAmount', 5, 'Částka zakázky', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionTextBoxControl.ascx', NULL, 5, 3),
	('ContractStartDate', 5, 'Začátek smlouvy', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionTextBoxControl.ascx', NULL, 5, 4),
	('ContractEndDate', 5, 'Konec smlouvy', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionTextBoxControl.ascx', NULL, 5, 5),
	('ContractStartWorkDate', 5, 'Začátek prací', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionTextBoxControl.ascx', NULL, 5, 6),
	('ContractEndWorkDate', 5, 'Konec prací', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionTextBoxControl.ascx', NULL, 5, 7),
	('ContractInvoicing', 5, 'Fakturace', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionTextBoxControl.ascx', NULL, 5, 8),
	('ContractInvoicingAmount', 5, 'Fakturovaná částka', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionTextBoxControl.ascx', NULL, 5, 9),
	('ContractRisk', 5, 'Riziko', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionTextBoxControl.ascx', NULL, 5, 10);
INSERT INTO UF_LookupItem (ColumnName, id_Item, Value) VALUES
	('Velikost', 1, 'Malá firma'), ('Velikost', 2, 'Střední firma'), ('Velikost', 3, 'Velká firma'),
	('Zajmy', 1, 'Sport'), ('Zajmy', 2, 'Kultura'), ('Zajmy', 3, 'Technika'),
	('Riziko', 1, 'Nízké'), ('Riziko', 2, 'Střední'), ('Riziko', 3, 'Vysoké');

-- The mandatory-field switches of the standard fields (RequireSwitch); a field without a row is
-- not mandatory. Those of the user fields are UF_Column.Required.
CREATE TABLE UF_RequireSwitchField (
	FieldName VARCHAR(50) PRIMARY KEY,
	`Require` BOOLEAN NOT NULL DEFAULT 0
);

DELIMITER //

-- One row whose columns are the active user fields of the entity type (all placements for
-- PlacementType 0, fields of every subtype and of the one asked for; one column if ColumnName is
-- given), with the entity's values (NULL when it has none yet); no result when the type has no
-- fields.
CREATE PROCEDURE proc_UF_GetUserFieldsByExternalTypeAndExternalId(ExternalType INT, ExternalId VARCHAR(50),
	ExternalSubType INT, PlacementType INT, ColumnName VARCHAR(50), WithCustomUserFields BOOLEAN)
BEGIN
	SET @uf_cols = NULL;
	SELECT GROUP_CONCAT(CONCAT('u.`', c.ColumnName, '` AS `', c.ColumnName, '`') ORDER BY c.OrderBy, c.ColumnName SEPARATOR ', ')
		INTO @uf_cols
		FROM UF_Column c
		WHERE c.IsActive = 1 AND c.ExternalType = ExternalType
			AND (ColumnName IS NULL OR c.ColumnName = ColumnName)
			AND (IFNULL(ExternalSubType, 0) = 0 OR c.ExternalSubType IN (0, ExternalSubType))
			AND (IFNULL(PlacementType, 0) = 0 OR c.PlacementType = PlacementType);
	IF @uf_cols IS NOT NULL THEN
		SET @uf_ExternalId = ExternalId;
		SET @uf_ExternalType = ExternalType;
		SET @uf_sql = CONCAT('SELECT ', @uf_cols, ' FROM (SELECT 1 AS x) d LEFT JOIN UserField u ON u.ExternalId = ? AND u.ExternalType = ?');
		PREPARE uf_statement FROM @uf_sql;
		EXECUTE uf_statement USING @uf_ExternalId, @uf_ExternalType;
		DEALLOCATE PREPARE uf_statement;
	END IF;
END //

-- Stores one value (NULL clears it) of a described column; the caller has doubled the quotes.
CREATE PROCEDURE proc_UF_UpdateUserFieldById(ExternalType INT, ExternalId VARCHAR(4000), ColumnName VARCHAR(4000), NewValue VARCHAR(4000))
BEGIN
	IF EXISTS (SELECT 1 FROM UF_Column c WHERE c.ColumnName = ColumnName) THEN
		INSERT IGNORE INTO UserField (ExternalId, ExternalType) VALUES (ExternalId, ExternalType);
		SET @uf_Value = REPLACE(NewValue, '''''', '''');
		SET @uf_ExternalId = ExternalId;
		SET @uf_ExternalType = ExternalType;
		SET @uf_sql = CONCAT('UPDATE UserField SET `', ColumnName, '` = ? WHERE ExternalId = ? AND ExternalType = ?');
		PREPARE uf_statement FROM @uf_sql;
		EXECUTE uf_statement USING @uf_Value, @uf_ExternalId, @uf_ExternalType;
		DEALLOCATE PREPARE uf_statement;
	END IF;
END //

CREATE PROCEDURE proc_UF_GetPathControlByColumnName(ColumnName VARCHAR(50))
BEGIN
	SELECT IFNULL(c.EditorPath, '') FROM UF_Column c WHERE c.ColumnName = ColumnName;
END //

CREATE PROCEDURE proc_UF_GetPathControlSearchByColumnName(ColumnName VARCHAR(50))
BEGIN
	SELECT IFNULL(c.SearchEditorPath, '') FROM UF_Column c WHERE c.ColumnName = ColumnName;
END //

-- A field without a group gets the last group order.
CREATE PROCEDURE proc_UF_GetColumnPropertiesByColumnName(ColumnName VARCHAR(50))
BEGIN
	SELECT c.Required, c.FieldName, c.Group_Id, g.GroupName, IFNULL(g.GroupOrderBy, 2147483647) AS GroupOrderBy, c.PlacementType
		FROM UF_Column c LEFT JOIN UF_Group g ON g.Group_Id = c.Group_Id
		WHERE c.ColumnName = ColumnName;
END //

-- The choices of a list field: key, text.
CREATE PROCEDURE proc_UF_GetLookUpTablesByColumnName(ColumnName VARCHAR(50))
BEGIN
	SELECT i.id_Item, i.Value FROM UF_LookupItem i WHERE i.ColumnName = ColumnName ORDER BY i.Value;
END //

-- The fields that have a search editor.
CREATE PROCEDURE proc_UF_GetColumnsPropertiesForSearch()
BEGIN
	SELECT c.ColumnName, c.Required, c.FieldName, g.GroupName
		FROM UF_Column c LEFT JOIN UF_Group g ON g.Group_Id = c.Group_Id
		WHERE c.IsActive = 1 AND c.SearchEditorPath IS NOT NULL
		ORDER BY g.GroupOrderBy, c.OrderBy;
END //

-- The entities whose user fields meet the condition of the user-field search (UserFieldXML, built
-- by UserFieldsLoaderControl.GetXMLFromUserFields: a condition over UserField's columns as SQL
-- Server writes it), into the temporary table tmp_UF_Found that the contact search reads.
CREATE PROCEDURE proc_UF_FindExternalIds(UserFieldXML LONGTEXT)
BEGIN
	CREATE TEMPORARY TABLE IF NOT EXISTS tmp_UF_Found (ExternalId VARCHAR(50) PRIMARY KEY);
	DELETE FROM tmp_UF_Found;
	IF IFNULL(UserFieldXML, '') <> '' THEN
		SET @uf_sql = CONCAT('INSERT IGNORE INTO tmp_UF_Found SELECT u.ExternalId FROM UserField u WHERE ',
			REPLACE(REPLACE(UserFieldXML, 'isnull(', 'IFNULL('), ' AS nvarchar(', ' AS CHAR('));
		PREPARE uf_statement FROM @uf_sql;
		EXECUTE uf_statement;
		DEALLOCATE PREPARE uf_statement;
	END IF;
END //

-- The expected receipt of a business opportunity (ExternalId = its id).
CREATE PROCEDURE proc_UF_GetExpectedReceipt(ExternalId VARCHAR(50))
BEGIN
	SELECT b.ExpectedReceipts FROM ACT_BusinessOpportunity b WHERE b.id_BusinessOpportunity = ExternalId;
END //

-- The active user-field columns of an entity type.
CREATE PROCEDURE proc_UF_GetColumnsByExternalType(ExternalType INT)
BEGIN
	SELECT c.ColumnName, c.FieldName, c.Required, c.Group_Id, c.PlacementType
		FROM UF_Column c WHERE c.IsActive = 1 AND c.ExternalType = ExternalType ORDER BY c.Group_Id, c.OrderBy;
END //

-- The mandatory-field switch of a standard field (a row always: not mandatory without one).
CREATE PROCEDURE sp_GetRequireSwitchField(FieldName VARCHAR(50))
BEGIN
	INSERT IGNORE INTO UF_RequireSwitchField (FieldName) VALUES (FieldName);
	SELECT r.`Require` FROM UF_RequireSwitchField r WHERE r.FieldName = FieldName;
END //

CREATE PROCEDURE sp_SetRequireSwitchField(FieldName VARCHAR(50), `Require` BOOLEAN)
BEGIN
	REPLACE INTO UF_RequireSwitchField (FieldName, `Require`) VALUES (FieldName, `Require`);
END //

-- The mandatory-field switch of a user field (its UF_Column.Required; not mandatory when the
-- column is not described).
CREATE PROCEDURE sp_GetUFRequireSwitchField(ColumnName VARCHAR(50))
BEGIN
	DECLARE r BOOLEAN DEFAULT FALSE;
	SELECT c.Required INTO r FROM UF_Column c WHERE c.ColumnName = ColumnName;
	SELECT r AS Required;
END //

CREATE PROCEDURE sp_SetUFRequireSwitchField(ColumnName VARCHAR(50), `Require` BOOLEAN)
BEGIN
	UPDATE UF_Column c SET c.Required = `Require` WHERE c.ColumnName = ColumnName;
END //

DELIMITER ;
