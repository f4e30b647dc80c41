-- 15 Registers: the register plugin assembly (Registers.dll and its Registers.pdb) that
-- Talteria.CRM.Registers.Lookup.Service loads from the database (MariaDB). scripts/services.sh
-- stores the stand-in plugin of stubs/Registers here.
CREATE TABLE REG_Assembly (
	AssemblyId VARCHAR(200) PRIMARY KEY,
	Content LONGBLOB NULL
);
-- the installed plugin, which "delete all data" keeps (KeptTables, db/01-core.sql)
INSERT INTO KeptTables (TableName, IsConfig) VALUES ('REG_Assembly', 0);

DELIMITER //

-- The stored content (no row: no result, read as missing).
CREATE PROCEDURE GetAssembly(AssemblyId VARCHAR(200))
BEGIN
	SELECT a.Content FROM REG_Assembly a WHERE a.AssemblyId = AssemblyId;
END //

CREATE PROCEDURE AddAssembly(AssemblyId VARCHAR(200), Content LONGBLOB)
BEGIN
	REPLACE INTO REG_Assembly (AssemblyId, Content) VALUES (AssemblyId, Content);
END //

DELIMITER ;
