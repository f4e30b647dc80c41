-- 05 Campaigns and call centre: campaigns and their contacts (005), call-centre campaigns (004) and the
-- import wizard of the manager (009: target tables and proc_IMPORT_*) (MariaDB).

-- Marketing campaigns (005 Campaign: id_Campaign, Name, CreatedBy, Created).
CREATE TABLE CAM_Campaign (
	id_Campaign INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL,
	CreatedBy VARCHAR(100),
	Created DATETIME(3) NOT NULL
);

-- Contacts of a campaign (005 CampaignContact) and the target of the wizard's campaign import: the
-- columns with a comment are offered for mapping, the comment is their description (proc_IMPORT_GetColumns).
CREATE TABLE CAM_Contact (
	id_Contact INT AUTO_INCREMENT PRIMARY KEY,
	id_Campaign INT NOT NULL,
	Name VARCHAR(100) COMMENT 'Name',
	Street VARCHAR(50) COMMENT 'Street',
	City VARCHAR(50) COMMENT 'City',
	Country VARCHAR(200) COMMENT 'Country',
	ICO VARCHAR(20) COMMENT 'ICO',
	DIC VARCHAR(20) COMMENT 'DIC',
	ZIPCode VARCHAR(20) COMMENT 'ZIPCode',
	TitleBefore VARCHAR(50) COMMENT 'TitleBefore',
	TitleAfter VARCHAR(50) COMMENT 'TitleAfter',
	FirstName VARCHAR(50) COMMENT 'FirstName',
	LastName VARCHAR(50) COMMENT 'LastName',
	Sex VARCHAR(20) COMMENT 'Sex',
	Phone VARCHAR(50) COMMENT 'Phone',
	MobilePhone VARCHAR(50) COMMENT 'MobilePhone',
	Fax VARCHAR(50) COMMENT 'Fax',
	Email VARCHAR(50) COMMENT 'Email',
	ContactNote LONGTEXT COMMENT 'ContactNote',
	CampaignNote LONGTEXT COMMENT 'CampaignNote',
	Source VARCHAR(200) COMMENT 'Source',
	SystemId UUID,
	IsIncluded BOOLEAN NOT NULL DEFAULT 1,
	State INT NOT NULL DEFAULT 1,
	Position INT,
	KEY (id_Campaign)
);

-- States of a campaign contact (CampaignContactStates; the negative items are the list filters).
CREATE TABLE CAM_StateTypeList (
	id_Item INT PRIMARY KEY,
	Value VARCHAR(100) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);
INSERT INTO CAM_StateTypeList (id_Item, Value) VALUES
	(-2, 'Closed states'), (-1, 'Open states'), (0, 'All states'),
	(1, 'Not addressed'), (2, 'Contact later'), (3, 'Do not contact'), (4, 'Processed');
CREATE VIEW view_CAM_StateTypeList AS SELECT id_Item, Value, IsActive FROM CAM_StateTypeList;

-- Call-centre campaigns (004 Campaign: Id, Name, LookFor, MaxCalls).
CREATE TABLE CC_Campaign (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL,
	LookFor BOOLEAN NOT NULL DEFAULT 0,
	MaxCalls INT,
	IdOwner UUID,
	IsClosed BOOLEAN NOT NULL DEFAULT 0,
	Created DATETIME(3) NOT NULL
);

-- People to be called, and their place in a campaign (status = EContactStatus, 0 = NotCalled).
CREATE TABLE CC_Contact (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	LastName VARCHAR(100),
	FirstName VARCHAR(100),
	Street VARCHAR(100),
	NumberDesc VARCHAR(20),
	City VARCHAR(100),
	PhoneNumber VARCHAR(50),
	PhoneNumber2 VARCHAR(50),
	PhoneNumber3 VARCHAR(50),
	Mobile VARCHAR(50),
	ValidNumber VARCHAR(50)
);

CREATE TABLE CC_ContactInCampaign (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	IdCampaign INT NOT NULL,
	IdContact INT NOT NULL,
	IdContactStatus INT NOT NULL DEFAULT 0,
	IdOperator INT,
	OperatorComment LONGTEXT,
	Changed DATETIME(3),
	BackCall DATETIME(3),
	KEY (IdCampaign)
);

-- Import wizard targets (ImporterServices.ImportedTable). A comment marks a column offered for mapping.
CREATE TABLE ImportedContact (
	FirmName VARCHAR(100) COMMENT 'FirmName',
	ICO VARCHAR(20) COMMENT 'ICO',
	DIC VARCHAR(20) COMMENT 'DIC',
	FirmPhone VARCHAR(50) COMMENT 'FirmPhone',
	FirmEmail VARCHAR(100) COMMENT 'FirmEmail',
	WWW VARCHAR(100) COMMENT 'WWW',
	TitleBefore VARCHAR(50) COMMENT 'TitleBefore',
	FirstName VARCHAR(50) COMMENT 'FirstName',
	LastName VARCHAR(50) COMMENT 'LastName',
	TitleAfter VARCHAR(50) COMMENT 'TitleAfter',
	Position VARCHAR(100) COMMENT 'Position',
	Phone VARCHAR(50) COMMENT 'Phone',
	MobilePhone VARCHAR(50) COMMENT 'MobilePhone',
	Email VARCHAR(100) COMMENT 'Email',
	Note LONGTEXT COMMENT 'Note'
);

CREATE TABLE CC_ImportedContacts (
	LastName VARCHAR(100) COMMENT 'LastName',
	FirstName VARCHAR(100) COMMENT 'FirstName',
	Street VARCHAR(100) COMMENT 'Street',
	NumberDesc VARCHAR(20) COMMENT 'NumberDesc',
	City VARCHAR(100) COMMENT 'City',
	PhoneNumber VARCHAR(50) COMMENT 'PhoneNumber',
	PhoneNumber2 VARCHAR(50) COMMENT 'PhoneNumber2',
	PhoneNumber3 VARCHAR(50) COMMENT 'PhoneNumber3',
	Mobile VARCHAR(50) COMMENT 'Mobile'
);

CREATE TABLE PL_ProductImport (
	ProductName VARCHAR(100) COMMENT 'ProductName',
	Code VARCHAR(50) COMMENT 'Code',
	Price DECIMAL(19,4) COMMENT 'Price',
	Description LONGTEXT COMMENT 'Description'
);

-- The product list that the product import fills.
CREATE TABLE IF NOT EXISTS PL_Product (
	id_Product INT AUTO_INCREMENT PRIMARY KEY,
	ProductName VARCHAR(100) NOT NULL,
	Code VARCHAR(50),
	Price DECIMAL(19,4),
	Description LONGTEXT,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

DELIMITER //

-- CampaignDataServices (005)
CREATE PROCEDURE proc_CAMPAIGN_CampaignExists(Name VARCHAR(100))
BEGIN
	SELECT COUNT(*) FROM CAM_Campaign c WHERE c.Name = Name;
END //

CREATE PROCEDURE proc_CAMPAIGN_GetCampaignById(Id INT)
BEGIN
	SELECT c.id_Campaign, c.Name, c.CreatedBy, u.Name AS CreatedByUser, c.Created
	FROM CAM_Campaign c LEFT JOIN Users u ON u.Email = c.CreatedBy
	WHERE c.id_Campaign = Id;
END //

CREATE PROCEDURE proc_CAMPAIGN_CreateCampaign(Name VARCHAR(100), CreatedBy VARCHAR(100))
BEGIN
	INSERT INTO CAM_Campaign (Name, CreatedBy, Created) VALUES (Name, CreatedBy, NOW(3));
	CALL proc_CAMPAIGN_GetCampaignById(LAST_INSERT_ID());
END //

CREATE PROCEDURE proc_CAMPAIGN_GetAllCampaign()
BEGIN
	SELECT c.id_Campaign, c.Name, c.CreatedBy, u.Name AS CreatedByUser, c.Created
	FROM CAM_Campaign c LEFT JOIN Users u ON u.Email = c.CreatedBy
	ORDER BY c.Created DESC, c.id_Campaign DESC;
END //

CREATE PROCEDURE proc_CAMPAIGN_DeleteCampaign(id INT)
BEGIN
	DELETE FROM CAM_Contact WHERE id_Campaign = id;
	DELETE FROM CAM_Campaign WHERE id_Campaign = id;
END //

-- numbers the contacts of a campaign by name (0, 1, ...) for next/previous in the list
CREATE PROCEDURE proc_CAMPAIGN_SetPositions(IdCampaign INT)
BEGIN
	SET @p = -1;
	UPDATE CAM_Contact c SET c.Position = (@p := @p + 1)
	WHERE c.id_Campaign = IdCampaign ORDER BY c.Name, c.LastName, c.id_Contact;
END //

-- CampaignContactDataServices counters (005): states 1-4 as CampaignContactStates, included contacts only
CREATE PROCEDURE proc_CAMPAIGN_GetNumberOfNeoslovenoInCampaign(Id INT)
BEGIN
	SELECT COUNT(*) FROM CAM_Contact c WHERE c.id_Campaign = Id AND c.IsIncluded = 1 AND c.State = 1;
END //

CREATE PROCEDURE proc_CAMPAIGN_GetNumberOfKontaktovatPozdejiInCampaign(Id INT)
BEGIN
	SELECT COUNT(*) FROM CAM_Contact c WHERE c.id_Campaign = Id AND c.IsIncluded = 1 AND c.State = 2;
END //

CREATE PROCEDURE proc_CAMPAIGN_GetNumberOfJizNekontaktovatInCampaign(Id INT)
BEGIN
	SELECT COUNT(*) FROM CAM_Contact c WHERE c.id_Campaign = Id AND c.IsIncluded = 1 AND c.State = 3;
END //

CREATE PROCEDURE proc_CAMPAIGN_GetNumberOfZpracovanoInCampaign(Id INT)
BEGIN
	SELECT COUNT(*) FROM CAM_Contact c WHERE c.id_Campaign = Id AND c.IsIncluded = 1 AND c.State = 4;
END //

CREATE PROCEDURE proc_CAMPAIGN_GetNumberOfOpenStatesInCampaign(Id INT)
BEGIN
	SELECT COUNT(*) FROM CAM_Contact c WHERE c.id_Campaign = Id AND c.IsIncluded = 1 AND c.State IN (1, 2);
END //

CREATE PROCEDURE proc_CAMPAIGN_GetNumberOfClosedStatesInCampaign(Id INT)
BEGIN
	SELECT COUNT(*) FROM CAM_Contact c WHERE c.id_Campaign = Id AND c.IsIncluded = 1 AND c.State IN (3, 4);
END //

CREATE PROCEDURE proc_CAMPAIGN_GetNumberOfContactsInCampaign(Id INT)
BEGIN
	SELECT COUNT(*) FROM CAM_Contact c WHERE c.id_Campaign = Id AND c.IsIncluded = 1;
END //

-- CampaignDataLayer (004)
CREATE PROCEDURE proc_CC_GetCampaignById(Id INT)
BEGIN
	SELECT * FROM CC_Campaign c WHERE c.Id = Id;
END //

CREATE PROCEDURE proc_CC_GetAllCampaigns(WithClosed BOOLEAN)
BEGIN
	SELECT * FROM CC_Campaign c WHERE IFNULL(WithClosed, 0) = 1 OR c.IsClosed = 0 ORDER BY c.Name;
END //

-- campaigns in which the operator has contacts (WithClosed NULL: closed ones too)
CREATE PROCEDURE proc_CC_GetCampaignsForUser(IdOperator INT, WithClosed BOOLEAN)
BEGIN
	SELECT * FROM CC_Campaign c
	WHERE (WithClosed IS NULL OR WithClosed = 1 OR c.IsClosed = 0)
		AND EXISTS (SELECT 1 FROM CC_ContactInCampaign cc WHERE cc.IdCampaign = c.Id AND cc.IdOperator = IdOperator)
	ORDER BY c.Name;
END //

CREATE PROCEDURE proc_CC_GetCampaignsForOwner(IdOwner UUID, WithClosed BOOLEAN)
BEGIN
	SELECT * FROM CC_Campaign c WHERE c.IdOwner = IdOwner AND (WithClosed = 1 OR c.IsClosed = 0) ORDER BY c.Name;
END //

CREATE PROCEDURE proc_CC_CreateCampaign(Name VARCHAR(100), LookFor BOOLEAN, MaxCalls INT)
BEGIN
	INSERT INTO CC_Campaign (Name, LookFor, MaxCalls, Created) VALUES (Name, IFNULL(LookFor, 0), MaxCalls, NOW(3));
END //

CREATE PROCEDURE proc_CC_UpdateCampaign(Id INT, Name VARCHAR(100), LookFor BOOLEAN, MaxCalls INT)
BEGIN
	UPDATE CC_Campaign c SET c.Name = Name, c.LookFor = IFNULL(LookFor, 0), c.MaxCalls = MaxCalls WHERE c.Id = Id;
END //

CREATE PROCEDURE proc_CC_DeleteCampaign(Id INT)
BEGIN
	DELETE FROM CC_ContactInCampaign WHERE IdCampaign = Id;
	DELETE FROM CC_Campaign WHERE CC_Campaign.Id = Id;
END //

CREATE PROCEDURE proc_CC_CampaignExport(Id INT)
BEGIN
	SELECT k.LastName, k.FirstName, k.Street, k.NumberDesc, k.City, k.PhoneNumber, k.PhoneNumber2, k.PhoneNumber3,
		k.Mobile, k.ValidNumber, cc.IdContactStatus, cc.IdOperator, cc.Changed, cc.BackCall, cc.OperatorComment
	FROM CC_ContactInCampaign cc JOIN CC_Contact k ON k.Id = cc.IdContact
	WHERE cc.IdCampaign = Id ORDER BY cc.Id;
END //

-- Import wizard (009 ImporterDataLayer): the columns of a target table with their descriptions
CREATE PROCEDURE proc_IMPORT_GetColumns(TableName VARCHAR(128))
BEGIN
	SELECT COLUMN_NAME AS Name, COLUMN_COMMENT AS Description FROM information_schema.COLUMNS
	WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = LOWER(TableName) AND EXTRA NOT LIKE '%auto_increment%'
		AND COLUMN_COMMENT <> ''
	ORDER BY ORDINAL_POSITION;
END //

-- rows of ImportedContact become firms and their persons through the contacts procedures (03; called with
-- their parameters in the order ContactsDB passes them); rows of one firm name share the firm
CREATE PROCEDURE proc_IMPORT_ImportContacts()
BEGIN
	DECLARE done INT DEFAULT 0;
	DECLARE vFirm, vPosition, vWWW, vFirmEmail, vEmail VARCHAR(100);
	DECLARE vICO, vDIC VARCHAR(20);
	DECLARE vFirmPhone, vPhone, vMobile, vTitleBefore, vFirst, vLast, vTitleAfter VARCHAR(50);
	DECLARE vNote LONGTEXT;
	DECLARE rows_ CURSOR FOR SELECT FirmName, ICO, DIC, FirmPhone, FirmEmail, WWW, TitleBefore, FirstName, LastName,
		TitleAfter, Position, Phone, MobilePhone, Email, Note FROM ImportedContact;
	DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
	CREATE TEMPORARY TABLE IF NOT EXISTS ImportedFirms (FirmName VARCHAR(100) PRIMARY KEY, id_Contact UUID);
	DELETE FROM ImportedFirms;
	OPEN rows_;
	read_loop: LOOP
		FETCH rows_ INTO vFirm, vICO, vDIC, vFirmPhone, vFirmEmail, vWWW, vTitleBefore, vFirst, vLast, vTitleAfter,
			vPosition, vPhone, vMobile, vEmail, vNote;
		IF done THEN LEAVE read_loop; END IF;
		SET @firm = NULL, @person = NULL;
		IF IFNULL(TRIM(vFirm), '') <> '' THEN
			SELECT f.id_Contact INTO @firm FROM ImportedFirms f WHERE f.FirmName = vFirm;
			SET done = 0;
			IF @firm IS NULL THEN
				CALL sp_CreateFirm(NULL, NULL, NULL, vFirm, NULL, NULL, NULL, 1, vICO, vDIC, vFirmPhone, vFirmEmail, vWWW,
					0, vFirm, NULL, NULL, @firm);
				INSERT INTO ImportedFirms (FirmName, id_Contact) VALUES (vFirm, @firm);
			END IF;
		END IF;
		IF IFNULL(TRIM(vLast), '') <> '' THEN
			CALL sp_CreatePerson(0, @firm, NULL, NULL, NULL, vNote, 0, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL,
				vFirst, vLast, TRIM(CONCAT(vLast, ' ', IFNULL(vFirst, ''))), NULL, NULL, vPosition, vPhone, vMobile, NULL,
				vEmail, NULL, NULL, NULL, 0, IFNULL(vPhone, vMobile), vEmail, NULL, NULL, NULL, vTitleBefore, vTitleAfter, 0, @person);
			IF @firm IS NOT NULL THEN
				CALL sp_CreateSubordPersonRelationship(@person, @firm);
			END IF;
		END IF;
	END LOOP;
	CLOSE rows_;
	DELETE FROM ImportedContact;
END //

-- rows of CC_ImportedContacts become contacts of the call-centre campaign
CREATE PROCEDURE proc_IMPORT_ImportCallCentrumContacts(IdCampaign INT)
BEGIN
	DECLARE done INT DEFAULT 0;
	DECLARE vLast, vFirst, vStreet, vCity VARCHAR(100);
	DECLARE vNumber VARCHAR(20);
	DECLARE vPhone, vPhone2, vPhone3, vMobile VARCHAR(50);
	DECLARE rows_ CURSOR FOR SELECT LastName, FirstName, Street, NumberDesc, City, PhoneNumber, PhoneNumber2, PhoneNumber3, Mobile
		FROM CC_ImportedContacts;
	DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
	OPEN rows_;
	read_loop: LOOP
		FETCH rows_ INTO vLast, vFirst, vStreet, vNumber, vCity, vPhone, vPhone2, vPhone3, vMobile;
		IF done THEN LEAVE read_loop; END IF;
		INSERT INTO CC_Contact (LastName, FirstName, Street, NumberDesc, City, PhoneNumber, PhoneNumber2, PhoneNumber3, Mobile)
		VALUES (vLast, vFirst, vStreet, vNumber, vCity, vPhone, vPhone2, vPhone3, vMobile);
		INSERT INTO CC_ContactInCampaign (IdCampaign, IdContact, IdContactStatus) VALUES (IdCampaign, LAST_INSERT_ID(), 0);
	END LOOP;
	CLOSE rows_;
	DELETE FROM CC_ImportedContacts;
END //

-- rows of PL_ProductImport join the product list (a product already listed by name gets the new values)
CREATE PROCEDURE proc_IMPORT_ImportProducts()
BEGIN
	UPDATE PL_Product p JOIN PL_ProductImport i ON i.ProductName = p.ProductName
	SET p.Code = IFNULL(i.Code, p.Code), p.Price = IFNULL(i.Price, p.Price), p.Description = IFNULL(i.Description, p.Description);
	INSERT INTO PL_Product (ProductName, Code, Price, Description)
	SELECT i.ProductName, i.Code, i.Price, i.Description FROM PL_ProductImport i
	WHERE i.ProductName IS NOT NULL AND NOT EXISTS (SELECT 1 FROM PL_Product p WHERE p.ProductName = i.ProductName);
	DELETE FROM PL_ProductImport;
END //

DELIMITER ;

-- Sales statistics of a contact (SalesStatistics tab of the firm detail): what was sold to the
-- contact, per product.
CREATE TABLE PHARMA_Sale (
	id_Sale INT AUTO_INCREMENT PRIMARY KEY,
	ContactId UUID NOT NULL,
	ProductName VARCHAR(50) NOT NULL,
	DistributorId VARCHAR(5) NULL,
	SaleDate DATETIME(3) NOT NULL,
	Count INT NOT NULL DEFAULT 0,
	Total DECIMAL(19,4) NOT NULL DEFAULT 0
);

DELIMITER //
CREATE PROCEDURE proc_PHARMA_GetSalesForContact(ContactId UUID)
BEGIN
	SELECT s.ProductName, SUM(s.Count) AS Count, SUM(s.Total) AS Total
	FROM PHARMA_Sale s WHERE s.ContactId = ContactId GROUP BY s.ProductName ORDER BY s.ProductName;
END //
DELIMITER ;
