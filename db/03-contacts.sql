-- 03 Contacts: firms (ContactType 0), persons (1) and centres (2) in one table Contact, their
-- addresses, person-firm links, countries and territories; the procedures of the contacts library
-- (ContactsDB, AddressesDB, CountryDataServices, TerritoryDataServices) on the paths create,
-- read, update, find by example, countries, territories and last contact.

CREATE TABLE Country (
	id_Country UUID PRIMARY KEY,
	id INT AUTO_INCREMENT UNIQUE,
	Name VARCHAR(100) NOT NULL,
	ISOCODE3 CHAR(3),
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE Territory (
	id_Territory INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL
);

CREATE TABLE Contact (
	id_Contact UUID PRIMARY KEY,
	ContactType TINYINT NOT NULL,
	id_PrimaryHQ UUID,
	Name VARCHAR(80),
	BusinessName VARCHAR(80),
	ICO VARCHAR(20),
	DIC VARCHAR(20),
	Phone VARCHAR(50),
	Fax VARCHAR(50),
	Email VARCHAR(100),
	WWW VARCHAR(120),
	Category VARCHAR(80),
	id_Territory INT,
	Note LONGTEXT,
	IsNoteVisible BOOLEAN NOT NULL DEFAULT 1,
	Id_Manager VARCHAR(100),
	IsActive BOOLEAN NOT NULL DEFAULT 1,
	OwnerName VARCHAR(100),
	ModuleId INT,
	CreatedDate DATETIME(3),
	ModifiedBy VARCHAR(100),
	ModifiedDate DATETIME(3),
	DeletedBy VARCHAR(100),
	DeletedDate DATETIME(3),
	ExternalId VARCHAR(1000),
	OmegaId INT,
	ImportedId INT,
	Id_OfficeAddress UUID,
	Id_ResidencyAddress UUID,
	Id_HomeAddress UUID,
	id_PrimaryAddress UUID,
	Street VARCHAR(60),
	ZIPCode VARCHAR(8),
	City VARCHAR(50),
	id_Country UUID,
	FirstName VARCHAR(50),
	LastName VARCHAR(50),
	Born DATETIME(3),
	NameDay DATETIME(3),
	Position VARCHAR(40),
	Sex INT,
	id_TitleBefore UUID,
	id_TitleAfter UUID,
	id_LetterApostroph UUID,
	Title VARCHAR(100),
	TitleAfter VARCHAR(100),
	OfficePhone VARCHAR(50),
	MobilePhone VARCHAR(50),
	HomePhone VARCHAR(50),
	OfficeEmail VARCHAR(100),
	HomeEmail VARCHAR(100),
	OfficeWWW VARCHAR(120),
	HomeWWW VARCHAR(120),
	Phone_Pos INT,
	Email_Pos INT,
	WWW_Pos INT,
	IsPreferred BOOLEAN,
	IsTALTERIANewsWanted BOOLEAN NOT NULL DEFAULT 0,
	IsAgent BOOLEAN NOT NULL DEFAULT 0,
	KEY (id_PrimaryHQ),
	KEY (Name)
);

-- A contact's addresses; the contact's Id_*Address columns say which is which.
CREATE TABLE Address (
	id_Address UUID PRIMARY KEY,
	id_Contact UUID,
	Street VARCHAR(60),
	ZIPCode VARCHAR(8),
	City VARCHAR(50),
	id_Country UUID,
	Note VARCHAR(150),
	Type TINYINT,
	KEY (id_Contact)
);

-- Persons in firms and centres, with the data of the link.
CREATE TABLE ContactRelation (
	id_Person UUID NOT NULL,
	id_HQ UUID NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1,
	Note VARCHAR(1000),
	Position VARCHAR(200),
	Phone VARCHAR(50),
	Fax VARCHAR(50),
	Email VARCHAR(100),
	MobilePhone VARCHAR(50),
	PRIMARY KEY (id_Person, id_HQ)
);

-- The contacts opened last (GetLastContact gives the latest).
CREATE TABLE LastContact (
	id_Contact UUID PRIMARY KEY,
	MarkedDate DATETIME(3) NOT NULL
);

-- Contact rows as the entities read them.
CREATE VIEW vw_Contact AS
	SELECT c.*, c.DeletedDate IS NOT NULL AS IsDeleted, hq.Name AS PrimaryHQName, CAST(NULL AS CHAR(50)) AS Salutation,
		co.Name AS Country, t.Name AS TerritoryName
	FROM Contact c
	LEFT JOIN Contact hq ON hq.id_Contact = c.id_PrimaryHQ
	LEFT JOIN Country co ON co.id_Country = c.id_Country
	LEFT JOIN Territory t ON t.id_Territory = c.id_Territory;

INSERT INTO Country (id_Country, Name, ISOCODE3, IsActive) VALUES
	('6f1c2a10-0000-4000-8000-000000000203', 'Česká republika', 'CZE', 1),
	('6f1c2a10-0000-4000-8000-000000000703', 'Slovensko', 'SVK', 1),
	('6f1c2a10-0000-4000-8000-000000000276', 'Deutschland', 'DEU', 1),
	('6f1c2a10-0000-4000-8000-000000000040', 'Österreich', 'AUT', 1),
	('6f1c2a10-0000-4000-8000-000000000826', 'United Kingdom', 'GBR', 1);
-- the countries are a list of the installation, which "delete all data" keeps (KeptTables, db/01-core.sql)
INSERT INTO KeptTables (TableName, IsConfig) VALUES ('Country', 1);

DELIMITER //

-- Creating

CREATE PROCEDURE sp_CreateFirm(id_PrimaryHQ UUID, Fax VARCHAR(50), Category VARCHAR(80), BusinessName VARCHAR(80),
	id_Territory INT, Note LONGTEXT, Id_Manager VARCHAR(100), IsActive BOOLEAN, ICO VARCHAR(20), DIC VARCHAR(20),
	Phone VARCHAR(50), Email VARCHAR(100), WWW VARCHAR(120), IsNoteVisible BOOLEAN, Name VARCHAR(80),
	OwnerName VARCHAR(100), ModuleId INT, INOUT id_Contact UUID)
BEGIN
	IF id_Contact IS NULL THEN SET id_Contact = UUID(); END IF;
	INSERT INTO Contact (id_Contact, ContactType, id_PrimaryHQ, Fax, Category, BusinessName, id_Territory, Note, Id_Manager,
		IsActive, ICO, DIC, Phone, Email, WWW, IsNoteVisible, Name, OwnerName, ModuleId, CreatedDate)
	VALUES (id_Contact, 0, id_PrimaryHQ, Fax, Category, BusinessName, id_Territory, Note, Id_Manager,
		IFNULL(IsActive, 1), ICO, DIC, Phone, Email, WWW, IFNULL(IsNoteVisible, 1), Name, OwnerName, ModuleId, NOW(3));
END //

CREATE PROCEDURE sp_CreateCenter(id_PrimaryHQ UUID, Fax VARCHAR(50), Category VARCHAR(80),
	id_Territory INT, Note LONGTEXT, Id_Manager VARCHAR(100), IsActive BOOLEAN, ICO VARCHAR(20), DIC VARCHAR(20),
	Phone VARCHAR(50), Email VARCHAR(100), WWW VARCHAR(120), IsNoteVisible BOOLEAN, Name VARCHAR(80),
	OwnerName VARCHAR(100), ModuleId INT, INOUT id_Contact UUID)
BEGIN
	IF id_Contact IS NULL THEN SET id_Contact = UUID(); END IF;
	INSERT INTO Contact (id_Contact, ContactType, id_PrimaryHQ, Fax, Category, id_Territory, Note, Id_Manager,
		IsActive, ICO, DIC, Phone, Email, WWW, IsNoteVisible, Name, OwnerName, ModuleId, CreatedDate)
	VALUES (id_Contact, 2, id_PrimaryHQ, Fax, Category, id_Territory, Note, Id_Manager,
		IFNULL(IsActive, 1), ICO, DIC, Phone, Email, WWW, IFNULL(IsNoteVisible, 1), Name, OwnerName, ModuleId, NOW(3));
END //

CREATE PROCEDURE sp_CreatePerson(IsAgent INT, id_PrimaryHQ UUID, Fax VARCHAR(50), Category VARCHAR(80), id_Territory INT,
	Note LONGTEXT, IsNoteVisible BOOLEAN, Id_Manager VARCHAR(100), IsActive BOOLEAN, Phone_Pos INT, Email_Pos INT, WWW_Pos INT,
	Sex INT, id_TitleBefore UUID, id_TitleAfter UUID, id_LetterApostroph UUID, FirstName VARCHAR(50), LastName VARCHAR(50),
	Name VARCHAR(80), Born DATETIME(3), NameDay DATETIME(3), Position VARCHAR(40), OfficePhone VARCHAR(50),
	MobilePhone VARCHAR(50), HomePhone VARCHAR(50), OfficeEmail VARCHAR(100), HomeEmail VARCHAR(100), OfficeWWW VARCHAR(120),
	HomeWWW VARCHAR(120), IsPreferred BOOLEAN, Phone VARCHAR(50), Email VARCHAR(100), WWW VARCHAR(120), OwnerName VARCHAR(100),
	ModuleId INT, TitleBefore VARCHAR(100), TitleAfter VARCHAR(100), IsTALTERIANewsWanted BOOLEAN, INOUT id_Contact UUID)
BEGIN
	IF id_Contact IS NULL THEN SET id_Contact = UUID(); END IF;
	INSERT INTO Contact (id_Contact, ContactType, IsAgent, id_PrimaryHQ, Fax, Category, id_Territory, Note, IsNoteVisible,
		Id_Manager, IsActive, Phone_Pos, Email_Pos, WWW_Pos, Sex, id_TitleBefore, id_TitleAfter, id_LetterApostroph, FirstName,
		LastName, Name, Born, NameDay, Position, OfficePhone, MobilePhone, HomePhone, OfficeEmail, HomeEmail, OfficeWWW, HomeWWW,
		IsPreferred, Phone, Email, WWW, OwnerName, ModuleId, Title, TitleAfter, IsTALTERIANewsWanted, CreatedDate)
	VALUES (id_Contact, 1, IFNULL(IsAgent, 0), id_PrimaryHQ, Fax, Category, id_Territory, Note, IFNULL(IsNoteVisible, 1),
		Id_Manager, IFNULL(IsActive, 1), Phone_Pos, Email_Pos, WWW_Pos, Sex, id_TitleBefore, id_TitleAfter, id_LetterApostroph, FirstName,
		LastName, Name, Born, NameDay, Position, OfficePhone, MobilePhone, HomePhone, OfficeEmail, HomeEmail, OfficeWWW, HomeWWW,
		IsPreferred, Phone, Email, WWW, OwnerName, ModuleId, TitleBefore, TitleAfter, IFNULL(IsTALTERIANewsWanted, 0), NOW(3));
	IF id_PrimaryHQ IS NOT NULL THEN
		INSERT IGNORE INTO ContactRelation (id_Person, id_HQ) VALUES (id_Contact, id_PrimaryHQ);
	END IF;
END //

-- Updating

CREATE PROCEDURE sp_UpdateFirm(Id_Contact UUID, Id_PrimaryHQ UUID, Fax VARCHAR(50), Category VARCHAR(80), id_Territory INT,
	Note LONGTEXT, Id_Manager VARCHAR(100), IsActive BOOLEAN, ICO VARCHAR(20), DIC VARCHAR(20), Phone VARCHAR(50),
	Email VARCHAR(100), WWW VARCHAR(120), IsNoteVisible BOOLEAN, Name VARCHAR(80), BusinessName VARCHAR(80), Owner VARCHAR(100))
BEGIN
	UPDATE Contact c SET c.id_PrimaryHQ = Id_PrimaryHQ, c.Fax = Fax, c.Category = Category, c.id_Territory = id_Territory,
		c.Note = Note, c.Id_Manager = Id_Manager, c.IsActive = IsActive, c.ICO = ICO, c.DIC = DIC, c.Phone = Phone, c.Email = Email,
		c.WWW = WWW, c.IsNoteVisible = IsNoteVisible, c.Name = Name, c.BusinessName = BusinessName,
		c.ModifiedBy = Owner, c.ModifiedDate = NOW(3)
	WHERE c.id_Contact = Id_Contact;
END //

CREATE PROCEDURE sp_UpdatePerson(IsAgent INT, Id_Contact UUID, Id_PrimaryHQ UUID, Fax VARCHAR(100), Category VARCHAR(100),
	id_Territory INT, Note LONGTEXT, IsNoteVisible BOOLEAN, Id_Manager VARCHAR(100), IsActive BOOLEAN, Phone VARCHAR(50),
	Email VARCHAR(100), WWW VARCHAR(120), Name VARCHAR(80), Owner VARCHAR(100), Sex INT, id_TitleBefore UUID, id_TitleAfter UUID,
	id_LetterApostroph UUID, Firstname VARCHAR(50), Lastname VARCHAR(50), Born DATETIME(3), NameDay DATETIME(3),
	Position VARCHAR(40), OfficePhone VARCHAR(50), HomePhone VARCHAR(50), MobilePhone VARCHAR(50), OfficeEmail VARCHAR(100),
	HomeEmail VARCHAR(100), OfficeWWW VARCHAR(120), HomeWWW VARCHAR(120), Email_Pos INT, WWW_Pos INT, Phone_Pos INT,
	TitleBefore VARCHAR(100), TitleAfter VARCHAR(100), IsTALTERIANewsWanted BOOLEAN)
BEGIN
	UPDATE Contact c SET c.IsAgent = IFNULL(IsAgent, 0), c.id_PrimaryHQ = Id_PrimaryHQ, c.Fax = Fax, c.Category = Category,
		c.id_Territory = id_Territory, c.Note = Note, c.IsNoteVisible = IsNoteVisible, c.Id_Manager = Id_Manager,
		c.IsActive = IsActive, c.Phone = Phone, c.Email = Email, c.WWW = WWW, c.Name = Name, c.Sex = Sex,
		c.id_TitleBefore = id_TitleBefore, c.id_TitleAfter = id_TitleAfter, c.id_LetterApostroph = id_LetterApostroph,
		c.FirstName = Firstname, c.LastName = Lastname, c.Born = Born, c.NameDay = NameDay, c.Position = Position,
		c.OfficePhone = OfficePhone, c.HomePhone = HomePhone, c.MobilePhone = MobilePhone, c.OfficeEmail = OfficeEmail,
		c.HomeEmail = HomeEmail, c.OfficeWWW = OfficeWWW, c.HomeWWW = HomeWWW, c.Email_Pos = Email_Pos, c.WWW_Pos = WWW_Pos,
		c.Phone_Pos = Phone_Pos, c.Title = TitleBefore, c.TitleAfter = TitleAfter,
		c.IsTALTERIANewsWanted = IFNULL(IsTALTERIANewsWanted, 0), c.ModifiedBy = Owner, c.ModifiedDate = NOW(3)
	WHERE c.id_Contact = Id_Contact;
	-- the office phone and fax are those of the person in the primary firm (the detail reads them from the link)
	IF Id_PrimaryHQ IS NOT NULL THEN
		INSERT IGNORE INTO ContactRelation (id_Person, id_HQ) VALUES (Id_Contact, Id_PrimaryHQ);
		UPDATE ContactRelation r SET r.Phone = OfficePhone, r.Fax = Fax WHERE r.id_Person = Id_Contact AND r.id_HQ = Id_PrimaryHQ;
	END IF;
END //

CREATE PROCEDURE sp_UpdateContactExternalId(IdContact UUID, ExternalId VARCHAR(1000))
BEGIN
	UPDATE Contact c SET c.ExternalId = ExternalId WHERE c.id_Contact = IdContact;
END //

-- A person's primary firm is one of the firms the person is linked to.
CREATE PROCEDURE sp_SetPrimaryHQForContact(ID_Contact UUID, ID_PrimaryHQ UUID)
BEGIN
	UPDATE Contact c SET c.id_PrimaryHQ = ID_PrimaryHQ WHERE c.id_Contact = ID_Contact;
	IF ID_PrimaryHQ IS NOT NULL AND EXISTS (SELECT 1 FROM Contact c WHERE c.id_Contact = ID_Contact AND c.ContactType = 1) THEN
		INSERT IGNORE INTO ContactRelation (id_Person, id_HQ) VALUES (ID_Contact, ID_PrimaryHQ);
	END IF;
END //

CREATE PROCEDURE sp_DeleteContact(ID_Contact UUID, DeletedBy VARCHAR(100))
BEGIN
	UPDATE Contact c SET c.DeletedBy = DeletedBy, c.DeletedDate = NOW(3) WHERE c.id_Contact = ID_Contact;
END //

-- The detail's refresh (restore) of a deleted contact: the contact is no longer deleted; a person keeps its link
-- to the primary firm given.
CREATE PROCEDURE sp_RefreshContact(idContactPerson UUID, idFirm UUID)
BEGIN
	UPDATE Contact c SET c.DeletedBy = NULL, c.DeletedDate = NULL WHERE c.id_Contact = idContactPerson;
	IF idFirm IS NOT NULL THEN
		INSERT IGNORE INTO ContactRelation (id_Person, id_HQ) VALUES (idContactPerson, idFirm);
	END IF;
END //

CREATE PROCEDURE sp_PurgeContact(id_Contact UUID)
BEGIN
	DELETE FROM ContactRelation WHERE id_Person = id_Contact OR id_HQ = id_Contact;
	DELETE FROM Address WHERE Address.id_Contact = id_Contact;
	DELETE FROM LastContact WHERE LastContact.id_Contact = id_Contact;
	UPDATE Contact c SET c.id_PrimaryHQ = NULL WHERE c.id_PrimaryHQ = id_Contact;
	DELETE FROM Contact WHERE Contact.id_Contact = id_Contact;
END //

CREATE PROCEDURE sp_CreateSubordPersonRelationship(IdPerson UUID, IdHq UUID)
BEGIN
	INSERT IGNORE INTO ContactRelation (id_Person, id_HQ) VALUES (IdPerson, IdHq);
END //

CREATE PROCEDURE sp_DeleteSubordPersonRelationship(IdPerson UUID, IdHq UUID)
BEGIN
	DELETE FROM ContactRelation WHERE id_Person = IdPerson AND id_HQ = IdHq;
	UPDATE Contact c SET c.id_PrimaryHQ = NULL WHERE c.id_Contact = IdPerson AND c.id_PrimaryHQ = IdHq;
END //

-- Addresses (Type: 1 office, 2 residency, 3 home; the link procedures take 'office', 'residency', 'home')

CREATE PROCEDURE sp_CreateAddress(Street VARCHAR(60), ZIPCode VARCHAR(8), City VARCHAR(50), CountryId UUID, Note VARCHAR(150),
	Type TINYINT, OUT IDAddress UUID)
BEGIN
	SET IDAddress = UUID();
	INSERT INTO Address (id_Address, Street, ZIPCode, City, id_Country, Note, Type)
	VALUES (IDAddress, Street, ZIPCode, City, CountryId, Note, Type);
END //

CREATE PROCEDURE sp_CreateAddressForContact(ID_Contact UUID, ID_Address UUID, Type VARCHAR(10))
BEGIN
	UPDATE Address a SET a.id_Contact = ID_Contact WHERE a.id_Address = ID_Address;
	UPDATE Contact c SET
		c.Id_OfficeAddress = IF(Type = 'office', ID_Address, c.Id_OfficeAddress),
		c.Id_ResidencyAddress = IF(Type = 'residency', ID_Address, c.Id_ResidencyAddress),
		c.Id_HomeAddress = IF(Type = 'home', ID_Address, c.Id_HomeAddress)
	WHERE c.id_Contact = ID_Contact;
END //

-- The primary address is copied into the contact row, where lists read it.
CREATE PROCEDURE sp_SetPrimaryAddressForContact(ID_Contact UUID, ID_Address UUID, Street VARCHAR(60), ZIPCode VARCHAR(8),
	City VARCHAR(50), CountryId UUID, Note VARCHAR(150))
BEGIN
	UPDATE Contact c SET c.id_PrimaryAddress = ID_Address, c.Street = Street, c.ZIPCode = ZIPCode, c.City = City,
		c.id_Country = CountryId
	WHERE c.id_Contact = ID_Contact;
END //

CREATE PROCEDURE sp_UpdateAddress(ID_Contact UUID, ID_Address UUID, Street VARCHAR(60), ZIPCode VARCHAR(8), City VARCHAR(50),
	Note VARCHAR(150), CountryId UUID)
BEGIN
	UPDATE Address a SET a.Street = Street, a.ZIPCode = ZIPCode, a.City = City, a.Note = Note, a.id_Country = CountryId
	WHERE a.id_Address = ID_Address;
	UPDATE Contact c SET c.Street = Street, c.ZIPCode = ZIPCode, c.City = City, c.id_Country = CountryId
	WHERE c.id_Contact = ID_Contact AND c.id_PrimaryAddress = ID_Address;
END //

CREATE PROCEDURE sp_DeleteAddressForContact(ID_Contact UUID, ID_Address UUID, Type VARCHAR(20))
BEGIN
	UPDATE Contact c SET
		c.Id_OfficeAddress = IF(Type = 'office', NULL, c.Id_OfficeAddress),
		c.Id_ResidencyAddress = IF(Type = 'residency', NULL, c.Id_ResidencyAddress),
		c.Id_HomeAddress = IF(Type = 'home', NULL, c.Id_HomeAddress)
	WHERE c.id_Contact = ID_Contact;
	DELETE FROM Address WHERE Address.id_Address = ID_Address;
END //

-- Reading

CREATE PROCEDURE sp_GetContactDetail(IdContact UUID)
BEGIN
	SELECT * FROM vw_Contact WHERE id_Contact = IdContact;
	SELECT hq.* FROM vw_Contact hq JOIN Contact c ON c.id_PrimaryHQ = hq.id_Contact WHERE c.id_Contact = IdContact;
	SELECT a.id_Address, a.Street, a.ZIPCode, a.City, co.Name AS Country, a.id_Country, a.Note, a.Type
	FROM Address a LEFT JOIN Country co ON co.id_Country = a.id_Country WHERE a.id_Contact = IdContact;
	SELECT p.* FROM vw_Contact p JOIN ContactRelation r ON r.id_Person = p.id_Contact WHERE r.id_HQ = IdContact ORDER BY p.Name;
	SELECT hq.* FROM vw_Contact hq JOIN ContactRelation r ON r.id_HQ = hq.id_Contact WHERE r.id_Person = IdContact ORDER BY hq.Name;
	SELECT hq.* FROM vw_Contact hq WHERE hq.id_PrimaryHQ = IdContact AND hq.ContactType <> 1 ORDER BY hq.Name;
END //

CREATE PROCEDURE sp_GetContactById(IdContact UUID)
BEGIN
	CALL sp_GetContactDetail(IdContact);
END //

CREATE PROCEDURE sp_GetContactByExternalId(ExternalId VARCHAR(1000))
BEGIN
	DECLARE id UUID;
	SELECT c.id_Contact INTO id FROM Contact c WHERE c.ExternalId = ExternalId LIMIT 1;
	CALL sp_GetContactDetail(id);
END //

CREATE PROCEDURE sp_GetBasicContactByPrimaryKey(Id_Contact UUID, ContactType INT)
BEGIN
	SELECT * FROM vw_Contact v WHERE v.id_Contact = Id_Contact AND (ContactType IS NULL OR v.ContactType = ContactType);
END //

CREATE PROCEDURE proc_CON_GetSuperiorHQForPerson(IdPerson UUID, IdHQ UUID)
BEGIN
	SELECT r.id_HQ AS Id_HQ, r.id_Person AS Id_Person, r.IsActive, r.Note, r.Position, r.Phone, r.Fax, r.Email, r.MobilePhone,
		p.id_PrimaryHQ <=> r.id_HQ AS IsPrimaryHQ, hq.Name AS HQName, p.Category, hq.Category AS HQCategory,
		hq.ContactType AS HQType, p.Name AS PersonName, p.Category AS PersonCategory,
		p.DeletedDate IS NOT NULL AS IsDeleted, hq.DeletedDate IS NOT NULL AS IsHQDeleted
	FROM ContactRelation r JOIN Contact p ON p.id_Contact = r.id_Person JOIN Contact hq ON hq.id_Contact = r.id_HQ
	WHERE r.id_Person = IdPerson AND r.id_HQ = IdHQ;
END //

-- Search by example: the condition (" WHERE ...") is made by the library from the example.
-- Created without backslash escapes, so quotes doubled by the library are the only escape. Its LIKE patterns
-- come escaped as SQL Server's ("[.]", "[%]": a class of one character, SqlFunctions.FilterSearchedText); each
-- becomes MariaDB's escape of the character ("\.", "\%").
SET @contacts_saved_mode = @@sql_mode //
SET sql_mode = CONCAT(@@sql_mode, ',NO_BACKSLASH_ESCAPES') //
CREATE PROCEDURE sp_GetDataForBasicEntitiesByExample(`Condition` VARCHAR(4000), firmId VARCHAR(40))
BEGIN
	SET @contacts_firm = IF(firmId IS NULL OR firmId = '' OR firmId = '00000000-0000-0000-0000-000000000000', NULL, firmId);
	SET @contacts_sql = CONCAT('SELECT * FROM vw_Contact', REGEXP_REPLACE(`Condition`, '\[(.)\]', '\\\1'),
		IF(@contacts_firm IS NULL, '', ' AND id_Contact IN (SELECT id_Person FROM ContactRelation WHERE id_HQ = ?)'),
		' ORDER BY Name');
	PREPARE contacts_stmt FROM @contacts_sql;
	IF @contacts_firm IS NULL THEN EXECUTE contacts_stmt; ELSE EXECUTE contacts_stmt USING @contacts_firm; END IF;
	DEALLOCATE PREPARE contacts_stmt;
END //
SET sql_mode = @contacts_saved_mode //

-- Last contact

CREATE PROCEDURE MarkLastContact(idContact UUID)
BEGIN
	REPLACE INTO LastContact (id_Contact, MarkedDate) VALUES (idContact, NOW(3));
END //

CREATE PROCEDURE GetLastContact()
BEGIN
	SELECT l.id_Contact FROM LastContact l JOIN Contact c ON c.id_Contact = l.id_Contact
	WHERE c.DeletedDate IS NULL ORDER BY l.MarkedDate DESC LIMIT 1;
END //

-- Countries

CREATE PROCEDURE proc_CON_GetCountries(IsActive BOOLEAN)
BEGIN
	SELECT c.id_Country, c.Name, c.IsActive, c.id, c.ISOCODE3 FROM Country c
	WHERE IsActive IS NULL OR c.IsActive = IsActive ORDER BY c.Name;
END //

CREATE PROCEDURE sp_GetAllCountries()
BEGIN
	SELECT id_Country, Name, IsActive, id, ISOCODE3 FROM Country ORDER BY Name;
END //

CREATE PROCEDURE proc_CON_GetCountryById(idCountry UUID)
BEGIN
	SELECT id_Country, Name, IsActive, id, ISOCODE3 FROM Country WHERE id_Country = idCountry;
END //

CREATE PROCEDURE proc_CON_GetCountryByISOCode(ISOCODE3 CHAR(3))
BEGIN
	SELECT c.id_Country, c.Name, c.IsActive, c.id, c.ISOCODE3 FROM Country c WHERE c.ISOCODE3 = ISOCODE3;
END //

CREATE PROCEDURE proc_CON_CheckExistenceOfImportedCountryByName(Country VARCHAR(100), OUT id_Country UUID)
BEGIN
	SET id_Country = (SELECT c.id_Country FROM Country c WHERE c.Name = Country LIMIT 1);
END //

CREATE PROCEDURE proc_CON_CountryISOCodeExists(ISOCODE3 CHAR(3))
BEGIN
	SELECT COUNT(*) FROM Country c WHERE c.ISOCODE3 = ISOCODE3;
END //

CREATE PROCEDURE proc_CON_SaveCountry(id_Country UUID, CountryName VARCHAR(100), IsActive BOOLEAN, ISOCODE3 CHAR(3))
BEGIN
	IF EXISTS (SELECT 1 FROM Country c WHERE c.id_Country = id_Country) THEN
		UPDATE Country c SET c.Name = CountryName, c.IsActive = IsActive, c.ISOCODE3 = ISOCODE3 WHERE c.id_Country = id_Country;
	ELSE
		INSERT INTO Country (id_Country, Name, IsActive, ISOCODE3) VALUES (IFNULL(id_Country, UUID()), CountryName, IsActive, ISOCODE3);
	END IF;
END //

-- A country still used by an address or contact is not deleted.
CREATE PROCEDURE proc_CON_DeleteCountry(IDCountry UUID, OUT deleteSucceeded BOOLEAN)
BEGIN
	IF EXISTS (SELECT 1 FROM Address WHERE id_Country = IDCountry) OR EXISTS (SELECT 1 FROM Contact WHERE id_Country = IDCountry) THEN
		SET deleteSucceeded = 0;
	ELSE
		DELETE FROM Country WHERE id_Country = IDCountry;
		SET deleteSucceeded = 1;
	END IF;
END //

-- Territories

CREATE PROCEDURE proc_CON_GetAllTerritories()
BEGIN
	SELECT id_Territory, Name FROM Territory ORDER BY Name;
END //

CREATE PROCEDURE proc_CON_CheckExistenceOfImportedTerritoryByName(Territory VARCHAR(512), OUT id_Territory INT)
BEGIN
	SET id_Territory = IFNULL((SELECT t.id_Territory FROM Territory t WHERE t.Name = Territory LIMIT 1), -1);
END //

DELIMITER ;

-- Firm detail (ShowFirmDetail.aspx): the customer's own tabs, the ABRA invoice totals of the
-- firm, its software products; a firm to open.
CREATE TABLE CustomTab (
	Name VARCHAR(50) PRIMARY KEY,
	Text VARCHAR(100) NOT NULL,
	ToolTip VARCHAR(200),
	Width INT NOT NULL DEFAULT 100,
	URL VARCHAR(500) NOT NULL,
	BindImmediately BOOLEAN NOT NULL DEFAULT 0,
	TabOrder INT NOT NULL DEFAULT 0
);
CREATE TABLE SW_Lookup (
	Kind VARCHAR(20) NOT NULL,
	Id INT NOT NULL,
	Name VARCHAR(100) NOT NULL,
	PRIMARY KEY (Kind, Id)
);
CREATE TABLE SW_Product (
	Id_Product INT AUTO_INCREMENT PRIMARY KEY,
	Id_ProductLine INT NOT NULL, Id_ProductName INT NOT NULL, Id_LicenseType INT NOT NULL,
	Id_ProductMaintainance INT NOT NULL, Id_ProductSupport INT NOT NULL,
	NumberOfLicence INT NOT NULL DEFAULT 1, Version VARCHAR(50),
	MaintainanceExpiration DATETIME(3), AuthorizationNumber VARCHAR(100), AuthorizationNumberExpiration DATETIME(3),
	SupportExpiration DATETIME(3), LoginName VARCHAR(100), Password VARCHAR(100), ContactInternalID VARCHAR(100),
	OperationSystemId INT, NumberOfCPU INT, ProductLineSubCategories VARCHAR(500)
);
CREATE TABLE SW_ContactForProduct (
	Id_Product INT NOT NULL,
	Id_Contact UUID NOT NULL,
	PRIMARY KEY (Id_Product, Id_Contact)
);
INSERT INTO Contact (id_Contact, ContactType, Name, BusinessName, ICO, Phone, Email, Category, Street, ZIPCode, City, IsNoteVisible, Note, OwnerName, CreatedDate)
	VALUES ('3b0c5e7a-0000-4000-8000-000000000001', 0, 'Pekárna Novák s.r.o.', 'Pekárna Novák s.r.o.', '12345678', '+420 222 333 444',
		'info@pekarna-novak.example', 'A', 'Dlouhá 12', '110 00', 'Praha', 1, 'Dodává pečivo do kantýny.', 'Administrator', NOW(3));
INSERT INTO Contact (id_Contact, ContactType, id_PrimaryHQ, Name, FirstName, LastName, Sex, IsNoteVisible, Note, OwnerName, CreatedDate)
	VALUES ('3b0c5e7a-0000-4000-8000-000000000002', 1, '3b0c5e7a-0000-4000-8000-000000000001', 'Novák Jan', 'Jan', 'Novák', 0, 1,
		'Objednává každé pondělí.', 'Administrator', NOW(3));
INSERT INTO ContactRelation (id_Person, id_HQ, Position) VALUES ('3b0c5e7a-0000-4000-8000-000000000002', '3b0c5e7a-0000-4000-8000-000000000001', 'jednatel');
DELIMITER //
CREATE PROCEDURE GetCustomTabs()
BEGIN
	SELECT Name, Text, ToolTip, Width, URL, BindImmediately FROM CustomTab ORDER BY TabOrder, Name;
END //

-- Products of a contact (its own or linked to it), of a person, or one product.
CREATE PROCEDURE proc_SW_GetProducts(Id_Contact UUID, Id_Person UUID, Id_Product INT)
BEGIN
	SELECT p.*, pl.Name AS ProductLine, pm.Name AS ProductMaintainance, pn.Name AS ProductName, ps.Name AS ProductSupport, lt.Name AS ProductLicenseType
	FROM SW_Product p
		LEFT JOIN SW_Lookup pl ON pl.Kind = 'ProductLine' AND pl.Id = p.Id_ProductLine
		LEFT JOIN SW_Lookup pm ON pm.Kind = 'Maintainance' AND pm.Id = p.Id_ProductMaintainance
		LEFT JOIN SW_Lookup pn ON pn.Kind = 'ProductName' AND pn.Id = p.Id_ProductName
		LEFT JOIN SW_Lookup ps ON ps.Kind = 'Support' AND ps.Id = p.Id_ProductSupport
		LEFT JOIN SW_Lookup lt ON lt.Kind = 'LicenseType' AND lt.Id = p.Id_LicenseType
	WHERE (Id_Product IS NULL OR p.Id_Product = Id_Product)
		AND (Id_Contact IS NULL OR p.Id_Product IN (SELECT cp.Id_Product FROM SW_ContactForProduct cp WHERE cp.Id_Contact = Id_Contact))
		AND (Id_Person IS NULL OR p.Id_Product IN (SELECT cp.Id_Product FROM SW_ContactForProduct cp WHERE cp.Id_Contact = Id_Person))
	ORDER BY pl.Name, pn.Name;
END //
DELIMITER ;

-- Towns with their ZIP codes (the address input's ZIP <-> city lookup, WebService/CityZipCode.asmx).
CREATE TABLE Location (
	id_Location INT AUTO_INCREMENT PRIMARY KEY,
	City VARCHAR(200) NOT NULL,
	ZIPCode VARCHAR(20) NOT NULL,
	CountryId UUID,
	KEY (City),
	KEY (ZIPCode)
);
INSERT INTO Location (City, ZIPCode, CountryId) VALUES
	('Praha 1', '110 00', '6f1c2a10-0000-4000-8000-000000000203'),
	('Praha 2', '120 00', '6f1c2a10-0000-4000-8000-000000000203'),
	('Brno', '602 00', '6f1c2a10-0000-4000-8000-000000000203'),
	('Ostrava', '702 00', '6f1c2a10-0000-4000-8000-000000000203'),
	('Plzeň', '301 00', '6f1c2a10-0000-4000-8000-000000000203'),
	('Bratislava', '811 01', '6f1c2a10-0000-4000-8000-000000000703');

-- Firm and person categories: one-character codes, stored in a contact's Category.
CREATE TABLE FirmCategory (
	value VARCHAR(1) PRIMARY KEY,
	Description VARCHAR(200),
	Color VARCHAR(50),
	IsActive BOOLEAN NOT NULL DEFAULT 1
);
CREATE TABLE PersonCategory (
	value VARCHAR(1) PRIMARY KEY,
	Description VARCHAR(200),
	Color VARCHAR(50),
	IsActive BOOLEAN NOT NULL DEFAULT 1
);
INSERT INTO FirmCategory (value, Description, Color, IsActive) VALUES ('A', 'Klíčový zákazník', 'Red', 1), ('B', 'Zákazník', 'Blue', 1), ('I', 'Zájemce', 'Green', 1);
INSERT INTO PersonCategory (value, Description, Color, IsActive) VALUES ('R', 'Rozhoduje', 'Red', 1), ('K', 'Kontakt', 'Blue', 1);

DELIMITER //
CREATE PROCEDURE proc_CON_ListLocationByZIPCode(ZIPCodeSearchFilter VARCHAR(20))
BEGIN
	-- typed with or without the space ("110 00", "11000")
	SELECT City, ZIPCode, CountryId FROM Location WHERE REPLACE(ZIPCode, ' ', '') LIKE REPLACE(ZIPCodeSearchFilter, ' ', '') ORDER BY ZIPCode, City;
END //

CREATE PROCEDURE proc_CON_ListLocationByCity(CitySearchFilter VARCHAR(200))
BEGIN
	SELECT City, ZIPCode, CountryId FROM Location WHERE City LIKE CitySearchFilter ORDER BY City, ZIPCode;
END //

CREATE PROCEDURE proc_CON_GetFirmCategories()
BEGIN
	SELECT value, Description, Color, IsActive FROM FirmCategory ORDER BY value;
END //

CREATE PROCEDURE proc_CON_GetAllActiveFirmCategories()
BEGIN
	SELECT value, Description, Color, IsActive FROM FirmCategory WHERE IsActive = 1 ORDER BY value;
END //

CREATE PROCEDURE proc_CON_GetFirmCategoryById(Code VARCHAR(1))
BEGIN
	SELECT value, Description, Color, IsActive FROM FirmCategory WHERE value = Code;
END //

CREATE PROCEDURE proc_CON_CreateFirmCategory(Code VARCHAR(1), Description VARCHAR(200), Color VARCHAR(50), IsActive BOOLEAN)
BEGIN
	INSERT INTO FirmCategory (value, Description, Color, IsActive) VALUES (Code, Description, Color, IsActive);
END //

CREATE PROCEDURE proc_CON_UpdateFirmCategory(Code VARCHAR(1), OldCode VARCHAR(1), Description VARCHAR(200), Color VARCHAR(50), IsActive BOOLEAN)
BEGIN
	UPDATE FirmCategory f SET f.value = Code, f.Description = Description, f.Color = Color, f.IsActive = IsActive WHERE f.value = OldCode;
END //

CREATE PROCEDURE proc_CON_FirmCategoryExists(Code VARCHAR(1))
BEGIN
	SELECT COUNT(*) FROM FirmCategory WHERE value = Code;
END //

CREATE PROCEDURE proc_CON_DeleteFirmCategory(Code VARCHAR(1))
BEGIN
	DELETE FROM FirmCategory WHERE value = Code;
END //

CREATE PROCEDURE proc_CON_GetPersonCategories()
BEGIN
	SELECT value, Description, Color, IsActive FROM PersonCategory ORDER BY value;
END //

CREATE PROCEDURE proc_CON_GetAllActivePersonCategories()
BEGIN
	SELECT value, Description, Color, IsActive FROM PersonCategory WHERE IsActive = 1 ORDER BY value;
END //

CREATE PROCEDURE proc_CON_GetPersonCategoryById(Code VARCHAR(1))
BEGIN
	SELECT value, Description, Color, IsActive FROM PersonCategory WHERE value = Code;
END //

CREATE PROCEDURE proc_CON_CreatePersonCategory(Code VARCHAR(1), Description VARCHAR(200), Color VARCHAR(50), IsActive BOOLEAN)
BEGIN
	INSERT INTO PersonCategory (value, Description, Color, IsActive) VALUES (Code, Description, Color, IsActive);
END //

CREATE PROCEDURE proc_CON_UpdatePersonCategory(Code VARCHAR(1), OldCode VARCHAR(1), Description VARCHAR(200), Color VARCHAR(50), IsActive BOOLEAN)
BEGIN
	UPDATE PersonCategory p SET p.value = Code, p.Description = Description, p.Color = Color, p.IsActive = IsActive WHERE p.value = OldCode;
END //

CREATE PROCEDURE proc_CON_PersonCategoryExists(Code VARCHAR(1))
BEGIN
	SELECT COUNT(*) FROM PersonCategory WHERE value = Code;
END //

CREATE PROCEDURE proc_CON_DeletePersonCategory(Code VARCHAR(1))
BEGIN
	DELETE FROM PersonCategory WHERE value = Code;
END //
DELIMITER ;

-- The contact search (ContactsDB.GetContactsForAdvancedSearch): name (or its sound), IČ, city, firms
-- and/or persons, deleted too; the excluded contacts come as <Root><Item Id_Contact="..."/></Root>;
-- the user-field search's condition (UserFieldXML) picks the contacts proc_UF_FindExternalIds
-- (db/11-customization.sql) finds. The licence picks the procedure (automotive, pharma, SPSS); each searches the same way here.
DELIMITER //
CREATE PROCEDURE proc_CON_GetContactsForAdvancedSearch(ContactName VARCHAR(80), BySoundex BOOLEAN, IncludeHQs BOOLEAN,
	IncludePersons BOOLEAN, WithDeleted BOOLEAN, IC VARCHAR(20), City VARCHAR(50), ExcludedContacts LONGTEXT, `RowCount` INT, UserFieldXML LONGTEXT)
BEGIN
	CALL proc_UF_FindExternalIds(UserFieldXML);
	SELECT * FROM vw_Contact v
	WHERE ((IncludeHQs AND v.ContactType <> 1) OR (IncludePersons AND v.ContactType = 1))
		AND (WithDeleted OR v.DeletedDate IS NULL)
		AND (IFNULL(ContactName, '') = '' OR (IFNULL(BySoundex, 0) AND SOUNDEX(v.Name) = SOUNDEX(ContactName))
			OR (NOT IFNULL(BySoundex, 0) AND v.Name LIKE CONCAT('%', ContactName, '%')))
		AND (IFNULL(IC, '') = '' OR v.ICO LIKE CONCAT(IC, '%'))
		AND (IFNULL(City, '') = '' OR v.City LIKE CONCAT(City, '%'))
		AND (ExcludedContacts IS NULL OR LOCATE(CONCAT('"', v.id_Contact, '"'), ExcludedContacts) = 0)
		AND (IFNULL(UserFieldXML, '') = '' OR v.id_Contact IN (SELECT f.ExternalId FROM tmp_UF_Found f))
	ORDER BY v.Name
	LIMIT 1000;
END //

CREATE PROCEDURE proc_AUTOMOTIVE_GetContactsForAdvancedSearch(ContactName VARCHAR(80), BySoundex BOOLEAN, IncludeHQs BOOLEAN,
	IncludePersons BOOLEAN, WithDeleted BOOLEAN, IC VARCHAR(20), City VARCHAR(50), ExcludedContacts LONGTEXT, `RowCount` INT, UserFieldXML LONGTEXT)
BEGIN
	CALL proc_CON_GetContactsForAdvancedSearch(ContactName, BySoundex, IncludeHQs, IncludePersons, WithDeleted, IC, City, ExcludedContacts, `RowCount`, UserFieldXML);
END //

CREATE PROCEDURE proc_PHARMA_GetContactsForAdvancedSearch(ContactName VARCHAR(80), BySoundex BOOLEAN, IncludeHQs BOOLEAN,
	IncludePersons BOOLEAN, WithDeleted BOOLEAN, IC VARCHAR(20), City VARCHAR(50), ExcludedContacts LONGTEXT, `RowCount` INT, UserFieldXML LONGTEXT)
BEGIN
	CALL proc_CON_GetContactsForAdvancedSearch(ContactName, BySoundex, IncludeHQs, IncludePersons, WithDeleted, IC, City, ExcludedContacts, `RowCount`, UserFieldXML);
END //

CREATE PROCEDURE proc_PHARMA_GetContactsForAdvancedSearchTargeting(ContactName VARCHAR(80), BySoundex BOOLEAN, IncludeHQs BOOLEAN,
	IncludePersons BOOLEAN, WithDeleted BOOLEAN, IC VARCHAR(20), City VARCHAR(50), ExcludedContacts LONGTEXT, `RowCount` INT, Id_Owner INT, UserFieldXML LONGTEXT)
BEGIN
	CALL proc_CON_GetContactsForAdvancedSearch(ContactName, BySoundex, IncludeHQs, IncludePersons, WithDeleted, IC, City, ExcludedContacts, `RowCount`, UserFieldXML);
END //

CREATE PROCEDURE proc_CON_GetContactsForAdvancedSearchSPSS(ContactName VARCHAR(80), BySoundex BOOLEAN, IncludeHQs BOOLEAN,
	IncludePersons BOOLEAN, WithDeleted BOOLEAN, IC VARCHAR(20), City VARCHAR(50), ExcludedContacts LONGTEXT, `RowCount` INT, UserFieldXML LONGTEXT)
BEGIN
	CALL proc_CON_GetContactsForAdvancedSearch(ContactName, BySoundex, IncludeHQs, IncludePersons, WithDeleted, IC, City, ExcludedContacts, `RowCount`, UserFieldXML);
END //
DELIMITER ;

-- Merging two contacts (MergeContactsPage): the records of the deleted (right) contact pass to the
-- changed (left) one: its persons and firms, the contacts under it, its activities, business
-- opportunities, documents and software products; the right one is then deleted.
DELIMITER //
CREATE PROCEDURE sp_AssignRecordsToFirm(idDeletedContact UUID, idChangedContact UUID)
BEGIN
	INSERT IGNORE INTO ContactRelation (id_Person, id_HQ, IsActive, Note, Position, Phone, Fax, Email, MobilePhone)
		SELECT r.id_Person, idChangedContact, r.IsActive, r.Note, r.Position, r.Phone, r.Fax, r.Email, r.MobilePhone
		FROM ContactRelation r WHERE r.id_HQ = idDeletedContact AND r.id_Person <> idChangedContact;
	INSERT IGNORE INTO ContactRelation (id_Person, id_HQ, IsActive, Note, Position, Phone, Fax, Email, MobilePhone)
		SELECT idChangedContact, r.id_HQ, r.IsActive, r.Note, r.Position, r.Phone, r.Fax, r.Email, r.MobilePhone
		FROM ContactRelation r WHERE r.id_Person = idDeletedContact AND r.id_HQ <> idChangedContact;
	DELETE FROM ContactRelation WHERE id_HQ = idDeletedContact OR id_Person = idDeletedContact;
	UPDATE Contact c SET c.id_PrimaryHQ = idChangedContact WHERE c.id_PrimaryHQ = idDeletedContact AND c.id_Contact <> idChangedContact;
	UPDATE ACT_Activity a SET a.CustomerId = idChangedContact WHERE a.CustomerId = idDeletedContact;
	UPDATE ACT_BusinessOpportunity b SET b.CustomerId = idChangedContact WHERE b.CustomerId = idDeletedContact;
	UPDATE Documents d SET d.ContactID = idChangedContact WHERE d.ContactID = idDeletedContact;
	UPDATE IGNORE SW_ContactForProduct p SET p.Id_Contact = idChangedContact WHERE p.Id_Contact = idDeletedContact;
	UPDATE Contact c SET c.DeletedBy = c.OwnerName, c.DeletedDate = NOW(3) WHERE c.id_Contact = idDeletedContact;
END //
DELIMITER ;

-- Departments and divisions of contacts (lists edited on AdminContactDepartment/Division.aspx).
CREATE TABLE CON_ContactDepartment (
	id_Item INT AUTO_INCREMENT PRIMARY KEY,
	Value VARCHAR(512) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);
CREATE TABLE CON_ContactDivision (
	id_Item INT AUTO_INCREMENT PRIMARY KEY,
	Value VARCHAR(512) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);
INSERT INTO CON_ContactDepartment (Value, IsActive) VALUES ('Nákup', 1), ('Obchod', 1), ('Účtárna', 1);
INSERT INTO CON_ContactDivision (Value, IsActive) VALUES ('Praha', 1), ('Morava', 1);

-- The contacts administration (FirmsNavigation's MenuFirmsAdministration, admins): countries, firm
-- categories, and links to the person categories, the contact departments and divisions and the
-- merging of two firms.
INSERT INTO Tabs (TabID, PortalID, TabOrder, Layout, AuthorizedRoles, AuthorizedEditors, AuthorizedManagers, Visible, IsSystemPage) VALUES
	(310, 0, 310, 1, 'Admins;', 'Admins;', 'Admins;', 1, 1);
INSERT INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES
	(310, 'cs-CZ', 'Správa kontaktů', 'Správa kontaktů', ''), (310, 'en-GB', 'Contacts administration', 'Contacts administration', '');
INSERT INTO ModuleDefinitions (ModuleDefID, PortalID, FriendlyName, DesktopSrc, AccessRoles, EditRoles, ManagingRoles) VALUES
	(310, 0, 'Countries', '~/DesktopModules/Contacts/AdminCountriesListControl.ascx', 'Admins;', 'Admins;', 'Admins;'),
	(311, 0, 'Firm categories', '~/DesktopModules/Contacts/FirmCategoryListControl.ascx', 'Admins;', 'Admins;', 'Admins;');
INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(310, 310, 310, 1, 'ContentPane', 'Admins;', 'Admins;', 'Admins;'),
	(311, 310, 311, 2, 'ContentPane', 'Admins;', 'Admins;', 'Admins;'),
	(312, 310, 4, 3, 'ContentPane', 'Admins;', 'Admins;', 'Admins;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(310, 'cs-CZ', 'Země'), (310, 'en-GB', 'Countries'),
	(311, 'cs-CZ', 'Kategorie firem'), (311, 'en-GB', 'Firm categories'),
	(312, 'cs-CZ', 'Další číselníky kontaktů'), (312, 'en-GB', 'More contact lists');
INSERT INTO Links (ModuleID, CreatedByUser, CreatedDate, Title, Description, Url, ViewOrder, Target, UserName, UserPassword, Culture) VALUES
	(312, 'admin', NOW(3), 'Nová kategorie osob', '', '~/DesktopModules/Contacts/EditPersonCategory.aspx', 1, '_self', '', '', 'cs-CZ'),
	(312, 'admin', NOW(3), 'Kategorie osob R – Rozhoduje', '', '~/DesktopModules/Contacts/EditPersonCategory.aspx?Code=R', 2, '_self', '', '', 'cs-CZ'),
	(312, 'admin', NOW(3), 'Kategorie osob K – Kontakt', '', '~/DesktopModules/Contacts/EditPersonCategory.aspx?Code=K', 3, '_self', '', '', 'cs-CZ'),
	(312, 'admin', NOW(3), 'Oddělení kontaktů', '', '~/DesktopModules/Contacts/AdminContactDepartment.aspx', 4, '_self', '', '', 'cs-CZ'),
	(312, 'admin', NOW(3), 'Divize kontaktů', '', '~/DesktopModules/Contacts/AdminContactDivision.aspx', 5, '_self', '', '', 'cs-CZ'),
	(312, 'admin', NOW(3), 'Sloučení dvou firem', '', '~/DesktopModules/Contacts/MergeContactsPage.aspx', 6, '_self', '', '', 'cs-CZ'),
	(312, 'admin', NOW(3), 'New person category', '', '~/DesktopModules/Contacts/EditPersonCategory.aspx', 1, '_self', '', '', 'en-GB'),
	(312, 'admin', NOW(3), 'Person category R', '', '~/DesktopModules/Contacts/EditPersonCategory.aspx?Code=R', 2, '_self', '', '', 'en-GB'),
	(312, 'admin', NOW(3), 'Person category K', '', '~/DesktopModules/Contacts/EditPersonCategory.aspx?Code=K', 3, '_self', '', '', 'en-GB'),
	(312, 'admin', NOW(3), 'Contact departments', '', '~/DesktopModules/Contacts/AdminContactDepartment.aspx', 4, '_self', '', '', 'en-GB'),
	(312, 'admin', NOW(3), 'Contact divisions', '', '~/DesktopModules/Contacts/AdminContactDivision.aspx', 5, '_self', '', '', 'en-GB'),
	(312, 'admin', NOW(3), 'Merging two firms', '', '~/DesktopModules/Contacts/MergeContactsPage.aspx', 6, '_self', '', '', 'en-GB');

-- Name lookups of the contact web services: firms and the persons in them ("firm|person"), any
-- contacts, persons with their primary firm.
DELIMITER //
CREATE PROCEDURE proc_CON_GetContactsByName(Name VARCHAR(80))
BEGIN
	SELECT c.id_Contact AS Id_Contact, CAST(NULL AS CHAR(36)) AS IdPerson, c.Name
	FROM Contact c WHERE c.ContactType <> 1 AND c.DeletedDate IS NULL AND c.Name LIKE CONCAT(Name, '%')
	UNION ALL
	SELECT hq.id_Contact, p.id_Contact, CONCAT(p.Name, ' (', hq.Name, ')')
	FROM Contact p JOIN ContactRelation r ON r.id_Person = p.id_Contact JOIN Contact hq ON hq.id_Contact = r.id_HQ
	WHERE p.ContactType = 1 AND p.DeletedDate IS NULL AND hq.DeletedDate IS NULL AND p.Name LIKE CONCAT(Name, '%')
	ORDER BY 3;
END //

CREATE PROCEDURE proc_CON_GetContactsByNameV2(Name VARCHAR(80))
BEGIN
	SELECT c.id_Contact, c.Name FROM Contact c WHERE c.DeletedDate IS NULL AND c.Name LIKE CONCAT(Name, '%') ORDER BY c.Name;
END //

CREATE PROCEDURE proc_CON_GetContactsByNameV2Top(Name VARCHAR(80))
BEGIN
	SELECT c.id_Contact, c.Name FROM Contact c WHERE c.DeletedDate IS NULL AND c.Name LIKE CONCAT(Name, '%') ORDER BY c.Name LIMIT 20;
END //

CREATE PROCEDURE proc_CON_GetPersonsByName(Name VARCHAR(80))
BEGIN
	SELECT p.id_Contact AS Id_Contact, p.id_PrimaryHQ AS Id_PrimaryHQ, p.Name
	FROM Contact p WHERE p.ContactType = 1 AND p.DeletedDate IS NULL AND p.Name LIKE CONCAT(Name, '%') ORDER BY p.Name;
END //
DELIMITER ;

-- Academic titles before and after a name (the lists a person form fills through Other.FillListBox).
CREATE TABLE CON_Title (
	id_Title UUID PRIMARY KEY,
	Title VARCHAR(100) NOT NULL,
	TitlePosition TINYINT NOT NULL
);
INSERT INTO CON_Title (id_Title, Title, TitlePosition) VALUES
	(UUID(), 'Bc.', 1), (UUID(), 'Ing.', 1), (UUID(), 'Mgr.', 1), (UUID(), 'MUDr.', 1), (UUID(), 'JUDr.', 1), (UUID(), 'PhDr.', 1),
	(UUID(), 'Ph.D.', 2), (UUID(), 'CSc.', 2), (UUID(), 'MBA', 2);

-- Patterns that contact properties' values must match in the browser (Other.SetValidator).
CREATE TABLE CON_RegularExpression (
	PropertyName VARCHAR(50) PRIMARY KEY,
	`RegExp` VARCHAR(500) NOT NULL,
	ErrorMessage VARCHAR(500) NOT NULL
);
INSERT INTO CON_RegularExpression (PropertyName, `RegExp`, ErrorMessage) VALUES
	('email', '^[^@\\s]+@[^@\\s]+\\.[^@\\s]+$', 'E-mail není platný.'),
	('phone', '^\\+?[0-9 ()/-]*$', 'Telefon smí obsahovat jen číslice, mezery a znaky + ( ) / -.'),
	('zipcode', '^[0-9]{3} ?[0-9]{2}$', 'PSČ má tvar 123 45.'),
	('ico', '^[0-9]{8}$', 'IČ má 8 číslic.');

DELIMITER //
CREATE PROCEDURE proc_CON_GetTitlesBefore()
BEGIN
	SELECT id_Title, Title FROM CON_Title WHERE TitlePosition = 1 ORDER BY Title;
END //

CREATE PROCEDURE proc_CON_GetTitlesAfter()
BEGIN
	SELECT id_Title, Title FROM CON_Title WHERE TitlePosition = 2 ORDER BY Title;
END //

CREATE PROCEDURE proc_CON_GetRegularExpression(PropertyName VARCHAR(50))
BEGIN
	SELECT r.`RegExp`, r.ErrorMessage FROM CON_RegularExpression r WHERE r.PropertyName = PropertyName;
END //
DELIMITER ;

-- Print-outs (PrintSettings.aspx): named searches of contacts, their example as XML.
CREATE TABLE CON_PrintOut (
	id_PrintOut UUID PRIMARY KEY,
	Name VARCHAR(100) NOT NULL,
	SearchCriteria LONGTEXT NOT NULL,
	SearchOperator VARCHAR(10) NOT NULL DEFAULT 'AND',
	`Order` INT NOT NULL DEFAULT 0,
	IsPrivate BOOLEAN NOT NULL DEFAULT 0
);
INSERT INTO CON_PrintOut (id_PrintOut, Name, SearchCriteria, SearchOperator, `Order`, IsPrivate) VALUES
	('3b0c5e7a-0000-4000-8000-000000000310', 'Pekárny', '<?xml version="1.0" encoding="utf-16"?><BasicFirmSearchExample xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance"><Name>Pekárna</Name><OmegaId>0</OmegaId></BasicFirmSearchExample>', 'AND', 1, 0);
INSERT INTO Links (ModuleID, CreatedByUser, CreatedDate, Title, Description, Url, ViewOrder, Target, UserName, UserPassword, Culture) VALUES
	(312, 'admin', NOW(3), 'Tisk: Pekárny', '', '~/DesktopModules/Contacts/PrintSettings.aspx?printOut=False&printOutId=3b0c5e7a-0000-4000-8000-000000000310', 7, '_blank', '', '', 'cs-CZ'),
	(312, 'admin', NOW(3), 'Print: bakeries', '', '~/DesktopModules/Contacts/PrintSettings.aspx?printOut=False&printOutId=3b0c5e7a-0000-4000-8000-000000000310', 7, '_blank', '', '', 'en-GB');
DELIMITER //
CREATE PROCEDURE proc_CON_GetPrintOutById(id_PrintOut UUID)
BEGIN
	SELECT p.Name, p.id_PrintOut, p.SearchCriteria, p.SearchOperator, p.`Order`, p.IsPrivate FROM CON_PrintOut p WHERE p.id_PrintOut = id_PrintOut;
END //
DELIMITER ;

-- The contact utility (Utility.exe): duplicate firms found by IČO and/or business name, one row per
-- firm to merge away: column 0 that firm (source), column 1 the firm of its group that is kept (target),
-- the oldest one (Newest: the newest); Stripped compares IČO without spaces (the "cs" switch).
DELIMITER //
CREATE PROCEDURE proc_CON_SearchDuplicity(ByIco BOOLEAN, ByBN BOOLEAN, Stripped BOOLEAN, Newest BOOLEAN)
BEGIN
	SELECT s.id_Contact AS IdSourceContact, t.id_Contact AS IdTargetContact
	FROM Contact s JOIN Contact t ON t.id_Contact <> s.id_Contact
	WHERE s.ContactType = 0 AND t.ContactType = 0 AND s.DeletedDate IS NULL AND t.DeletedDate IS NULL
		AND (NOT ByIco OR (IFNULL(s.ICO, '') <> '' AND IF(Stripped, REPLACE(s.ICO, ' ', ''), s.ICO) = IF(Stripped, REPLACE(t.ICO, ' ', ''), t.ICO)))
		AND (NOT ByBN OR (IFNULL(s.BusinessName, '') <> '' AND s.BusinessName = t.BusinessName))
		AND NOT EXISTS (SELECT 1 FROM Contact o WHERE o.ContactType = 0 AND o.DeletedDate IS NULL AND o.id_Contact <> t.id_Contact
			AND (NOT ByIco OR IF(Stripped, REPLACE(o.ICO, ' ', ''), o.ICO) = IF(Stripped, REPLACE(t.ICO, ' ', ''), t.ICO))
			AND (NOT ByBN OR o.BusinessName = t.BusinessName)
			AND (IF(Newest, o.CreatedDate > t.CreatedDate, o.CreatedDate < t.CreatedDate)
				OR (o.CreatedDate = t.CreatedDate AND o.id_Contact < t.id_Contact)));
END //
CREATE PROCEDURE proc_CON_SearchDuplicityByICOauto() BEGIN CALL proc_CON_SearchDuplicity(1, 0, 0, 0); END //
CREATE PROCEDURE proc_CON_SearchDuplicityByICOautoCS() BEGIN CALL proc_CON_SearchDuplicity(1, 0, 1, 0); END //
CREATE PROCEDURE proc_CON_SearchDuplicityByICOoldest() BEGIN CALL proc_CON_SearchDuplicity(1, 0, 0, 0); END //
CREATE PROCEDURE proc_CON_SearchDuplicityByICOnewest() BEGIN CALL proc_CON_SearchDuplicity(1, 0, 0, 1); END //
CREATE PROCEDURE proc_CON_SearchDuplicityByICOBN() BEGIN CALL proc_CON_SearchDuplicity(1, 1, 0, 0); END //
CREATE PROCEDURE proc_CON_SearchDuplicityByICOBNoldest() BEGIN CALL proc_CON_SearchDuplicity(1, 1, 0, 0); END //
CREATE PROCEDURE proc_CON_SearchDuplicityByICOBNnewest() BEGIN CALL proc_CON_SearchDuplicity(1, 1, 0, 1); END //
CREATE PROCEDURE proc_CON_SearchDuplicityByBNauto() BEGIN CALL proc_CON_SearchDuplicity(0, 1, 0, 0); END //

-- the source's records pass to the target, which is kept; the source is deleted (as on MergeContactsPage)
CREATE PROCEDURE proc_CON_MergeContacts(idSourceContact UUID, idTargetContact UUID)
BEGIN
	CALL sp_AssignRecordsToFirm(idSourceContact, idTargetContact);
END //
DELIMITER ;

-- The auto-categories of the utility's plugins (updateautocategory): a category per plugin class
-- (Id "Namespace.Type,File.dll") and the contacts it marks.
CREATE TABLE UTL_AutoCategory (
	Id VARCHAR(250) NOT NULL PRIMARY KEY,
	Color VARCHAR(50) NULL,
	Name VARCHAR(50) NULL,
	Description VARCHAR(500) NULL
);
CREATE TABLE UTL_AutoCategoryCRM (
	IdContact UUID NOT NULL,
	IdCategory VARCHAR(250) NOT NULL,
	PRIMARY KEY (IdContact, IdCategory)
);
DELIMITER //
CREATE PROCEDURE proc_UTL_GetAutoCategoryForContact(Id UUID)
BEGIN
	SELECT a.Id, a.Color, a.Name, a.Description FROM UTL_AutoCategory a
	JOIN UTL_AutoCategoryCRM c ON c.IdCategory = a.Id WHERE c.IdContact = Id ORDER BY a.Name;
END //
CREATE PROCEDURE proc_UTL_CreateAutoCategory(Id VARCHAR(250), Color VARCHAR(50), Name VARCHAR(50), Description VARCHAR(500))
BEGIN
	REPLACE INTO UTL_AutoCategory (Id, Color, Name, Description) VALUES (Id, Color, Name, Description);
END //
CREATE PROCEDURE proc_UTL_SetAutoCategory(IdContact UUID, IdCategory VARCHAR(250))
BEGIN
	INSERT IGNORE INTO UTL_AutoCategoryCRM (IdContact, IdCategory) VALUES (IdContact, IdCategory);
END //
CREATE PROCEDURE proc_UTL_DeleteAllAutoCategory(Id VARCHAR(250))
BEGIN
	DELETE FROM UTL_AutoCategoryCRM WHERE IdCategory = Id;
END //
DELIMITER ;

-- The jubilee window (ShowJubilee.aspx): the persons whose birthday anniversary (Jubilee, Years reached)
-- falls from From to To.
DELIMITER //
CREATE PROCEDURE proc_CON_GetContactsJubilee(`From` DATETIME(3), `To` DATETIME(3))
BEGIN
	SELECT j.id_Contact AS Id_Contact, j.Name, j.Born, j.Jubilee, TIMESTAMPDIFF(YEAR, j.Born, j.Jubilee) AS Years
	FROM (SELECT c.id_Contact, c.Name, DATE(c.Born) AS Born,
			DATE(c.Born) + INTERVAL (TIMESTAMPDIFF(YEAR, DATE(c.Born), DATE(`From`))
				+ IF(DATE(c.Born) + INTERVAL TIMESTAMPDIFF(YEAR, DATE(c.Born), DATE(`From`)) YEAR < DATE(`From`), 1, 0)) YEAR AS Jubilee
		FROM Contact c WHERE c.ContactType = 1 AND c.DeletedDate IS NULL AND c.Born IS NOT NULL) j
	WHERE j.Jubilee <= `To`
	ORDER BY j.Jubilee, j.Name;
END //
DELIMITER ;

-- A person's titles (TitlesServices.InsertTitleForPerson: the title, its position, its order among
-- that position's).
CREATE TABLE CON_ContactTitle (
	id_Contact UUID NOT NULL,
	id_Title UUID NOT NULL,
	TitlePosition INT NOT NULL,
	TitleOrder INT NOT NULL,
	PRIMARY KEY (id_Contact, id_Title)
);

DELIMITER //

CREATE PROCEDURE proc_CON_InsertTitleForContact(IdContact UUID, IdTitle UUID, TitlePosition INT, TitleOrder INT)
BEGIN
	INSERT INTO CON_ContactTitle (id_Contact, id_Title, TitlePosition, TitleOrder) VALUES (IdContact, IdTitle, TitlePosition, TitleOrder);
END //

DELIMITER ;
