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

-- The Money S3 partner codes (appSettings UFRelatedField, UFRelatedFieldPerson).
INSERT INTO UF_Group (Group_Id, GroupName, GroupOrderBy) VALUES (1, 'Money S3', 1);
INSERT INTO UF_Column (ColumnName, ExternalType, FieldName, Group_Id, OrderBy) VALUES
	('KodPartn', 0, 'Kód partnera Money S3', 1, 1),
	('KodPartnOsoba', 1, 'Kód partnera Money S3', 1, 1);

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

DELIMITER ;
