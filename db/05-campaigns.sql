-- 05 Campaigns and call centre: campaigns and their contacts (ASPNetPortal.Components.Campaigns), call-centre campaigns (CallCentrum) and the
-- import wizard of the manager (CRMS3Manager: target tables and proc_IMPORT_*) (MariaDB).

-- Marketing campaigns (ASPNetPortal.Components.Campaigns.Entities.Campaign: id_Campaign, Name, CreatedBy, Created).
CREATE TABLE CAM_Campaign (
	id_Campaign INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL,
	CreatedBy VARCHAR(100),
	Created DATETIME(3) NOT NULL
);

-- Contacts of a campaign (CampaignContact) and the target of the wizard's campaign import: the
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

-- Call-centre campaigns (CallCentrum.Entities.Campaign: Id, Name, LookFor, MaxCalls).
CREATE TABLE CC_Campaign (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL,
	LookFor BOOLEAN NOT NULL DEFAULT 0,
	MaxCalls INT,
	IdOwner UUID,
	IsClosed BOOLEAN NOT NULL DEFAULT 0,
	Created DATETIME(3) NOT NULL
);

-- People and firms to be called (CallCentrum.Entities.Contact; the operator corrects them during the call, SystemId is
-- the CRM contact made from a lead), and their place in a campaign (IdContactStatus = EContactStatus,
-- 0 = NotCalled; IdOperator is the operator the contact is given to, IdProcessedBy of the entity).
CREATE TABLE CC_Contact (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	LastName VARCHAR(100),
	FirstName VARCHAR(100),
	DegreeBefore VARCHAR(50),
	DegreeAfter VARCHAR(50),
	Job VARCHAR(100),
	Email VARCHAR(100),
	FaxNumber VARCHAR(50),
	Company VARCHAR(200),
	LegalForm VARCHAR(50),
	Street VARCHAR(100),
	NumberDesc VARCHAR(20),
	ZIP VARCHAR(20),
	City VARCHAR(100),
	Territory VARCHAR(100),
	ICO VARCHAR(20),
	DIC VARCHAR(20),
	Employees INT,
	OKEC VARCHAR(20),
	Revenue INT,
	PhoneNumber VARCHAR(50),
	PhoneNumber2 VARCHAR(50),
	PhoneNumber3 VARCHAR(50),
	Mobile VARCHAR(50),
	ValidNumber VARCHAR(50),
	SystemId UUID
);

CREATE TABLE CC_ContactInCampaign (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	IdCampaign INT NOT NULL,
	IdContact INT NOT NULL,
	IdContactStatus INT NOT NULL DEFAULT 0,
	IdOperator INT,
	IdValidation INT,
	IdQuestion INT,
	OperatorComment LONGTEXT,
	Changed BOOLEAN NOT NULL DEFAULT 0,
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

-- CampaignDataServices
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

-- CampaignContactDataServices counters: states 1-4 as CampaignContactStates, included contacts only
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

-- CampaignDataLayer
CREATE PROCEDURE proc_CC_GetCampaignById(Id INT)
BEGIN
	SELECT * FROM CC_Campaign c WHERE c.Id = Id;
END //

CREATE PROCEDURE proc_CC_GetAllCampaigns(WithClosed BOOLEAN)
BEGIN
	SELECT * FROM CC_Campaign c WHERE IFNULL(WithClosed, 0) = 1 OR c.IsClosed = 0 ORDER BY c.Name;
END //

-- campaigns in which the operator has contacts, or contacts given to nobody (WithClosed NULL: closed ones too)
CREATE PROCEDURE proc_CC_GetCampaignsForUser(IdOperator INT, WithClosed BOOLEAN)
BEGIN
	SELECT * FROM CC_Campaign c
	WHERE (WithClosed IS NULL OR WithClosed = 1 OR c.IsClosed = 0)
		AND EXISTS (SELECT 1 FROM CC_ContactInCampaign cc WHERE cc.IdCampaign = c.Id AND IFNULL(cc.IdOperator, IdOperator) = IdOperator)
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

-- Import wizard (ImporterDataLayer): the columns of a target table with their descriptions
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

-- Call centre (CallCentrum): state and call-result names, calls, the campaign's form (questions, options of a
-- multiple choice, the contacts' answers) and the numbers found in validation.
CREATE TABLE CC_ContactStatus (
	Id INT PRIMARY KEY,
	StatusName VARCHAR(100) NOT NULL
);
INSERT INTO CC_ContactStatus (Id, StatusName) VALUES
	(0, 'Nevoláno'), (1, 'Voláno'), (2, 'Volat zpět'), (3, 'Ověření čísla'), (4, 'Zájemce'), (5, 'Ignorovat'), (6, 'Archivováno');

CREATE TABLE CC_StatusCallHistory (
	Id INT PRIMARY KEY,
	StatusName VARCHAR(100) NOT NULL
);
INSERT INTO CC_StatusCallHistory (Id, StatusName) VALUES
	(0, 'Hovor probíhá'), (1, 'Ukončeno uživatelem'), (2, 'Obsazeno'), (3, 'Nedostupný'), (4, 'Volat zpět'),
	(5, 'Neplatné číslo'), (6, 'Platné číslo'), (7, 'Nemá zájem'), (8, 'Přerušeno'), (9, 'Rozpracováno');

CREATE TABLE CC_CallHistory (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	IdContactInCampaign INT NOT NULL,
	PhoneNumber VARCHAR(50),
	CallDtStart DATETIME(3) NOT NULL,
	CallDtEnd DATETIME(3),
	IdStatusCH INT NOT NULL DEFAULT 0,
	KEY (IdContactInCampaign)
);

CREATE TABLE CC_FormQuestion (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	IdCampaign INT NOT NULL,
	QuestNumber INT NOT NULL,
	QuestText VARCHAR(2000),
	IsReport BOOLEAN NOT NULL DEFAULT 0,
	BooleanVisible BOOLEAN NOT NULL DEFAULT 0,
	NumberVisible BOOLEAN NOT NULL DEFAULT 0,
	TextVisible BOOLEAN NOT NULL DEFAULT 0,
	BooleanTrue INT,
	BooleanFalse INT,
	NextStep INT,
	KEY (IdCampaign)
);

CREATE TABLE CC_MultiSelectResponse (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	IdQuestion INT NOT NULL,
	ResponseNumber INT NOT NULL,
	Response VARCHAR(64),
	KEY (IdQuestion)
);

CREATE TABLE CC_MultiSelectContactResponse (
	IdMultiSelectResponse INT NOT NULL,
	IdContInCamp INT NOT NULL,
	Response BOOLEAN NOT NULL DEFAULT 0,
	PRIMARY KEY (IdMultiSelectResponse, IdContInCamp)
);

CREATE TABLE CC_Response (
	IdContInCamp INT NOT NULL,
	IdQuestion INT NOT NULL,
	RespBoolean BOOLEAN,
	RespNumeric INT,
	RespText VARCHAR(256),
	EvalQuestion VARCHAR(256),
	PRIMARY KEY (IdContInCamp, IdQuestion)
);

CREATE TABLE CC_ValidNumber (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	IdContactInCampaign INT NOT NULL,
	LookForNumber VARCHAR(50),
	Created DATETIME(3) NOT NULL
);

-- the contact in campaign as ContactInCampaign reads it
CREATE VIEW view_CC_ContactInCampaign AS
	SELECT cc.Id, cc.IdCampaign, cc.IdContact, cc.IdContactStatus, cc.IdOperator AS IdProcessedBy, cc.IdValidation, cc.IdQuestion,
		cc.Changed, cc.OperatorComment, cc.BackCall, k.LastName, k.FirstName, k.Company, k.City, k.PhoneNumber, k.Mobile
	FROM CC_ContactInCampaign cc JOIN CC_Contact k ON k.Id = cc.IdContact;

DELIMITER //

-- ContactInCampaignDataLayer: the contacts an operator steps through, those given to the operator and
-- those given to nobody yet (open: not called yet or called without a result; call-back: by the
-- call-back time; validation: of every operator)
CREATE PROCEDURE proc_CC_GetOpenContactInCampaign(IdCampaign INT, IdUser INT)
BEGIN
	SELECT * FROM view_CC_ContactInCampaign v
	WHERE v.IdCampaign = IdCampaign AND IFNULL(v.IdProcessedBy, IdUser) = IdUser AND v.IdContactStatus IN (0, 1) ORDER BY v.Id;
END //

CREATE PROCEDURE proc_CC_GetBackCallContactInCampaign(IdCampaign INT, IdUser INT)
BEGIN
	SELECT * FROM view_CC_ContactInCampaign v
	WHERE v.IdCampaign = IdCampaign AND IFNULL(v.IdProcessedBy, IdUser) = IdUser AND v.IdContactStatus = 2 ORDER BY v.BackCall, v.Id;
END //

CREATE PROCEDURE proc_CC_GetContactInCampaignForValidation(IdCampaign INT, IdUser INT)
BEGIN
	SELECT * FROM view_CC_ContactInCampaign v WHERE v.IdCampaign = IdCampaign AND v.IdContactStatus = 3 ORDER BY v.Id;
END //

CREATE PROCEDURE proc_CC_GetAllContactInCampaign(IdCampaign INT, IdUser INT)
BEGIN
	SELECT * FROM view_CC_ContactInCampaign v WHERE v.IdCampaign = IdCampaign AND IFNULL(v.IdProcessedBy, IdUser) = IdUser ORDER BY v.Id;
END //

CREATE PROCEDURE proc_CC_GetNumberOfContactsInCampaign(IdCampaign INT, IdUser INT)
BEGIN
	SELECT COUNT(*) FROM CC_ContactInCampaign cc WHERE cc.IdCampaign = IdCampaign AND IFNULL(cc.IdOperator, IdUser) = IdUser;
END //

CREATE PROCEDURE proc_CC_GetNumberOfOpenContactsInCampaign(IdCampaign INT, IdUser INT)
BEGIN
	SELECT COUNT(*) FROM CC_ContactInCampaign cc WHERE cc.IdCampaign = IdCampaign AND IFNULL(cc.IdOperator, IdUser) = IdUser AND cc.IdContactStatus IN (0, 1);
END //

CREATE PROCEDURE proc_CC_GetContactInCampaignById(Id INT)
BEGIN
	SELECT * FROM view_CC_ContactInCampaign v WHERE v.Id = Id;
END //

-- only the values sent are written (a NULL leaves the column as it is)
CREATE PROCEDURE proc_CC_SaveContactInCampaign(Id INT, IdValidation INT, IdProcessedBy INT, IdQuestion INT, IdContactStatus INT,
	Changed BOOLEAN, OperatorComment VARCHAR(500), BackCall DATETIME(3))
BEGIN
	UPDATE CC_ContactInCampaign cc SET cc.IdValidation = IFNULL(IdValidation, cc.IdValidation),
		cc.IdOperator = IFNULL(IdProcessedBy, cc.IdOperator), cc.IdQuestion = IFNULL(IdQuestion, cc.IdQuestion),
		cc.IdContactStatus = IFNULL(IdContactStatus, cc.IdContactStatus), cc.Changed = IFNULL(Changed, cc.Changed),
		cc.OperatorComment = IFNULL(OperatorComment, cc.OperatorComment), cc.BackCall = IFNULL(BackCall, cc.BackCall)
	WHERE cc.Id = Id;
END //

CREATE PROCEDURE proc_CC_ChangeStatusForContactInCampaign(Id INT, IdContactStatus INT)
BEGIN
	UPDATE CC_ContactInCampaign cc SET cc.IdContactStatus = IdContactStatus WHERE cc.Id = Id;
END //

-- the contacts matching every criterion sent: a text in the name, company, city or numbers, a state,
-- an operator, a campaign
CREATE PROCEDURE proc_CC_GetContactsByCriteria(`FullText` VARCHAR(128), IdContactState INT, IdOperator INT, IdCampaign INT)
BEGIN
	SELECT v.* FROM view_CC_ContactInCampaign v JOIN CC_Contact k ON k.Id = v.IdContact
	WHERE (IFNULL(`FullText`, '') = '' OR CONCAT_WS(' ', k.LastName, k.FirstName, k.Company, k.City, k.PhoneNumber, k.PhoneNumber2,
			k.PhoneNumber3, k.Mobile, k.ValidNumber) LIKE CONCAT('%', `FullText`, '%'))
		AND (IdContactState IS NULL OR v.IdContactStatus = IdContactState)
		AND (IdOperator IS NULL OR v.IdProcessedBy = IdOperator)
		AND (IdCampaign IS NULL OR v.IdCampaign = IdCampaign)
	ORDER BY v.LastName, v.FirstName, v.Id;
END //

-- gives the contacts in campaign of the comma list to the operator
CREATE PROCEDURE proc_CC_AssignContacts(IdAssignOperator INT, MarkedContacts VARCHAR(4000))
BEGIN
	UPDATE CC_ContactInCampaign cc SET cc.IdOperator = IdAssignOperator
	WHERE FIND_IN_SET(cc.Id, REPLACE(MarkedContacts, ' ', '')) > 0;
END //

-- the contacts that showed interest (Prospective), in every campaign
CREATE PROCEDURE proc_CC_GetLeads()
BEGIN
	SELECT * FROM view_CC_ContactInCampaign v WHERE v.IdContactStatus = 4 ORDER BY v.Id;
END //

CREATE PROCEDURE proc_CC_GetContactStatus(Id INT)
BEGIN
	SELECT * FROM CC_ContactStatus s WHERE s.Id = Id;
END //

CREATE PROCEDURE proc_CC_GetAllContactStatus()
BEGIN
	SELECT * FROM CC_ContactStatus ORDER BY Id;
END //

CREATE PROCEDURE proc_CC_StatusCallHistory(Id INT)
BEGIN
	SELECT * FROM CC_StatusCallHistory s WHERE s.Id = Id;
END //

-- the contacts (ContactServices)
CREATE PROCEDURE proc_CC_GetContactById(Id INT)
BEGIN
	SELECT * FROM CC_Contact k WHERE k.Id = Id;
END //

CREATE PROCEDURE proc_CC_UpdateContact(Id INT, LastName VARCHAR(100), FirstName VARCHAR(100), DegreeBefore VARCHAR(50),
	DegreeAfter VARCHAR(50), Job VARCHAR(100), Email VARCHAR(100), FaxNumber VARCHAR(50), Company VARCHAR(200), LegalForm VARCHAR(50),
	Street VARCHAR(100), NumberDesc VARCHAR(20), ZIP VARCHAR(20), City VARCHAR(100), Territory VARCHAR(100), ICO VARCHAR(20),
	DIC VARCHAR(20), OKEC VARCHAR(20), ValidNumber VARCHAR(50), Employees INT, Revenue INT, SystemId UUID)
BEGIN
	UPDATE CC_Contact k SET k.LastName = LastName, k.FirstName = FirstName, k.DegreeBefore = DegreeBefore, k.DegreeAfter = DegreeAfter,
		k.Job = Job, k.Email = Email, k.FaxNumber = FaxNumber, k.Company = Company, k.LegalForm = LegalForm, k.Street = Street,
		k.NumberDesc = NumberDesc, k.ZIP = ZIP, k.City = City, k.Territory = Territory, k.ICO = ICO, k.DIC = DIC, k.OKEC = OKEC,
		k.ValidNumber = ValidNumber, k.Employees = Employees, k.Revenue = Revenue, k.SystemId = SystemId
	WHERE k.Id = Id;
END //

-- the operators: users of the call-centre roles and the administrators
CREATE PROCEDURE proc_CC_GetCallCentrumOperators()
BEGIN
	SELECT DISTINCT u.UserID AS UserId, u.Name FROM Users u JOIN UserRoles ur ON ur.UserID = u.UserID JOIN Roles r ON r.RoleID = ur.RoleID
	WHERE r.RoleName IN ('CC Administrátor', 'CC Uživatel', 'CC Brigádník', 'Admins') ORDER BY u.Name;
END //

CREATE PROCEDURE proc_CC_GetOperatorById(Id INT)
BEGIN
	SELECT u.Name FROM Users u WHERE u.UserID = Id;
END //

-- the calls (CallHistoryDataLayer); an unfinished call has no end
CREATE PROCEDURE proc_CC_CallStart(IdContactInCampaign INT, PhoneNumber VARCHAR(50))
BEGIN
	INSERT INTO CC_CallHistory (IdContactInCampaign, PhoneNumber, CallDtStart, IdStatusCH) VALUES (IdContactInCampaign, PhoneNumber, NOW(3), 0);
END //

CREATE PROCEDURE proc_CC_CallEnd(Id INT, IdStatusCH INT)
BEGIN
	UPDATE CC_CallHistory h SET h.CallDtEnd = NOW(3), h.IdStatusCH = IdStatusCH WHERE h.Id = Id;
END //

CREATE PROCEDURE proc_CC_GetCallHistory(IdContactInCampaign INT)
BEGIN
	SELECT * FROM CC_CallHistory h WHERE h.IdContactInCampaign = IdContactInCampaign ORDER BY h.CallDtStart, h.Id;
END //

CREATE PROCEDURE proc_CC_GetLastCall(IdContactInCampaign INT, PhoneNumber VARCHAR(50))
BEGIN
	SELECT * FROM CC_CallHistory h WHERE h.IdContactInCampaign = IdContactInCampaign AND (PhoneNumber IS NULL OR h.PhoneNumber = PhoneNumber)
	ORDER BY h.CallDtStart DESC, h.Id DESC LIMIT 1;
END //

CREATE PROCEDURE proc_CC_GetLastUnFinishedCall(IdContactInCampaign INT)
BEGIN
	SELECT * FROM CC_CallHistory h WHERE h.IdContactInCampaign = IdContactInCampaign AND h.CallDtEnd IS NULL
	ORDER BY h.CallDtStart DESC, h.Id DESC LIMIT 1;
END //

CREATE PROCEDURE proc_CC_GetNumberOfCalls(IdContactInCampaign INT)
BEGIN
	SELECT COUNT(*) FROM CC_CallHistory h WHERE h.IdContactInCampaign = IdContactInCampaign;
END //

CREATE PROCEDURE proc_CC_CreateValidNumber(IdContactInCampaign INT, LookForNumber VARCHAR(50))
BEGIN
	INSERT INTO CC_ValidNumber (IdContactInCampaign, LookForNumber, Created) VALUES (IdContactInCampaign, LookForNumber, NOW(3));
END //

-- the form of a campaign (Id: the campaign of a question, the question of an option)
CREATE PROCEDURE proc_CC_CreateFormQuestion(Id INT, QuestNumber INT)
BEGIN
	INSERT INTO CC_FormQuestion (IdCampaign, QuestNumber) VALUES (Id, QuestNumber);
END //

CREATE PROCEDURE proc_CC_UpdateFormQuestion(Id INT, QuestText VARCHAR(2000), IsReport BOOLEAN, BooleanVisible BOOLEAN, NumberVisible BOOLEAN,
	TextVisible BOOLEAN, BooleanTrue INT, BooleanFalse INT, NextStep INT)
BEGIN
	UPDATE CC_FormQuestion q SET q.QuestText = QuestText, q.IsReport = IsReport, q.BooleanVisible = BooleanVisible,
		q.NumberVisible = NumberVisible, q.TextVisible = TextVisible, q.BooleanTrue = BooleanTrue, q.BooleanFalse = BooleanFalse,
		q.NextStep = NextStep
	WHERE q.Id = Id;
END //

CREATE PROCEDURE proc_CC_GetQuestionsForCampaign(Id INT)
BEGIN
	SELECT * FROM CC_FormQuestion q WHERE q.IdCampaign = Id ORDER BY q.QuestNumber, q.Id;
END //

CREATE PROCEDURE proc_CC_GetNonEmptyQuestionsForCampaign(Id INT)
BEGIN
	SELECT * FROM CC_FormQuestion q WHERE q.IdCampaign = Id AND IFNULL(TRIM(q.QuestText), '') <> '' ORDER BY q.QuestNumber, q.Id;
END //

CREATE PROCEDURE proc_CC_CreateResponseForQuestion(Id INT, ResponseNumber INT)
BEGIN
	INSERT INTO CC_MultiSelectResponse (IdQuestion, ResponseNumber) VALUES (Id, ResponseNumber);
END //

CREATE PROCEDURE proc_CC_UpdateResponseForQuestion(Id INT, Response VARCHAR(64))
BEGIN
	UPDATE CC_MultiSelectResponse r SET r.Response = Response WHERE r.Id = Id;
END //

CREATE PROCEDURE proc_CC_GetResponsesForQuestion(Id INT)
BEGIN
	SELECT * FROM CC_MultiSelectResponse r WHERE r.IdQuestion = Id ORDER BY r.ResponseNumber, r.Id;
END //

CREATE PROCEDURE proc_CC_GetNonEmptyResponsesForQuestion(Id INT)
BEGIN
	SELECT * FROM CC_MultiSelectResponse r WHERE r.IdQuestion = Id AND IFNULL(TRIM(r.Response), '') <> '' ORDER BY r.ResponseNumber, r.Id;
END //

CREATE PROCEDURE proc_CC_GetNonEmptyResponsesForQuestionAndContact(IdQuestion INT, IdContactInCampaign INT)
BEGIN
	SELECT r.*, IFNULL(c.Response, 0) AS ContactResponse FROM CC_MultiSelectResponse r
		LEFT JOIN CC_MultiSelectContactResponse c ON c.IdMultiSelectResponse = r.Id AND c.IdContInCamp = IdContactInCampaign
	WHERE r.IdQuestion = IdQuestion AND IFNULL(TRIM(r.Response), '') <> '' ORDER BY r.ResponseNumber, r.Id;
END //

CREATE PROCEDURE proc_CC_SaveMultiSelectContactResponse(IdMultiSelectResponse INT, Response BOOLEAN, IdContInCamp INT)
BEGIN
	INSERT INTO CC_MultiSelectContactResponse (IdMultiSelectResponse, IdContInCamp, Response) VALUES (IdMultiSelectResponse, IdContInCamp, Response)
	ON DUPLICATE KEY UPDATE Response = VALUES(Response);
END //

CREATE PROCEDURE proc_CC_GetMultiSelectContactResponses(IdQuestion INT, IdContInCamp INT)
BEGIN
	SELECT c.* FROM CC_MultiSelectContactResponse c JOIN CC_MultiSelectResponse r ON r.Id = c.IdMultiSelectResponse
	WHERE r.IdQuestion = IdQuestion AND c.IdContInCamp = IdContInCamp;
END //

CREATE PROCEDURE proc_CC_SaveResponse(IdContInCamp INT, IdQuestion INT, RespBoolean BOOLEAN, RespNumeric INT, RespText VARCHAR(256),
	EvalQuestion VARCHAR(256))
BEGIN
	INSERT INTO CC_Response (IdContInCamp, IdQuestion, RespBoolean, RespNumeric, RespText, EvalQuestion)
	VALUES (IdContInCamp, IdQuestion, RespBoolean, RespNumeric, RespText, EvalQuestion)
	ON DUPLICATE KEY UPDATE RespBoolean = VALUES(RespBoolean), RespNumeric = VALUES(RespNumeric), RespText = VALUES(RespText),
		EvalQuestion = VALUES(EvalQuestion);
END //

-- the answers of a contact in campaign, in the order of the form's questions
CREATE PROCEDURE proc_CC_GetResponses(IdContInCamp INT)
BEGIN
	SELECT r.* FROM CC_Response r JOIN CC_FormQuestion q ON q.Id = r.IdQuestion
	WHERE r.IdContInCamp = IdContInCamp ORDER BY q.QuestNumber, q.Id;
END //

DELIMITER ;

-- Campaign contacts as the lists, the export (ViewOCD) and the views of a campaign read them.
CREATE VIEW view_CAM_Contact AS
	SELECT c.*, s.Value AS StateName FROM CAM_Contact c LEFT JOIN CAM_StateTypeList s ON s.id_Item = c.State;

-- The CRM contacts that the next import of the dependencies browser takes into a campaign.
CREATE TABLE CAM_ContactsForCampaign (
	Id UUID NOT NULL PRIMARY KEY
);

-- The CRM contacts as a campaign import reads them (the dependencies browser's source; Type 1 is a
-- person, whose campaign contact takes the name of its primary firm, PrimaryHQName).
CREATE VIEW view_CON_Contacts AS
	SELECT c.id_Contact, c.ContactType AS Type, c.Name, hq.Name AS PrimaryHQName, c.Street, c.City, co.Name AS Country, c.ICO, c.DIC,
		c.ZIPCode, c.Title AS TitleBefore, c.TitleAfter, c.FirstName, c.LastName, IFNULL(c.Phone, c.OfficePhone) AS Phone, c.MobilePhone,
		c.Fax, IFNULL(c.Email, c.OfficeEmail) AS Email, c.Note
	FROM Contact c LEFT JOIN Contact hq ON hq.id_Contact = c.id_PrimaryHQ LEFT JOIN Country co ON co.id_Country = c.id_Country
	WHERE c.DeletedDate IS NULL;

DELIMITER //

-- CampaignContactDataServices: a contact of a campaign, the lists of a campaign (State 0 all,
-- -1 open (1, 2), -2 closed (3, 4), else that state; Included 1 only the included, else all) and the
-- next and previous contact of such a list by Position
CREATE FUNCTION fn_CAM_InList(State INT, IsIncluded BOOLEAN, ListState INT, Included INT) RETURNS BOOLEAN DETERMINISTIC
	RETURN (ListState = 0 OR (ListState = -1 AND State IN (1, 2)) OR (ListState = -2 AND State IN (3, 4)) OR State = ListState)
		AND (IFNULL(Included, -1) <> 1 OR IsIncluded = 1) //

CREATE PROCEDURE proc_CAMPAIGN_GetContactById(Id INT)
BEGIN
	SELECT * FROM CAM_Contact c WHERE c.id_Contact = Id;
END //

CREATE PROCEDURE proc_CAMPAIGN_CreateContact(Name VARCHAR(100), City VARCHAR(50), Street VARCHAR(50), Country VARCHAR(200), ICO VARCHAR(20),
	DIC VARCHAR(20), ZIPCode VARCHAR(20), TitleBefore VARCHAR(50), TitleAfter VARCHAR(50), FirstName VARCHAR(50), LastName VARCHAR(50),
	Sex VARCHAR(20), Phone VARCHAR(50), MobilePhone VARCHAR(50), Fax VARCHAR(50), Email VARCHAR(50), ContactNote LONGTEXT,
	CampaignNote LONGTEXT, Source VARCHAR(200), SystemId UUID, IdCampaign INT, IsIncluded BOOLEAN, State INT)
BEGIN
	INSERT INTO CAM_Contact (Name, City, Street, Country, ICO, DIC, ZIPCode, TitleBefore, TitleAfter, FirstName, LastName, Sex, Phone,
		MobilePhone, Fax, Email, ContactNote, CampaignNote, Source, SystemId, id_Campaign, IsIncluded, State, Position)
	SELECT Name, City, Street, Country, ICO, DIC, ZIPCode, TitleBefore, TitleAfter, FirstName, LastName, Sex, Phone, MobilePhone, Fax,
		Email, ContactNote, CampaignNote, Source, SystemId, IdCampaign, IFNULL(IsIncluded, 1), IFNULL(State, 1),
		(SELECT IFNULL(MAX(x.Position) + 1, 0) FROM CAM_Contact x WHERE x.id_Campaign = IdCampaign);
	SELECT * FROM CAM_Contact c WHERE c.id_Contact = LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_CAMPAIGN_UpdateContact(Id INT, Name VARCHAR(100), City VARCHAR(50), Street VARCHAR(50), Country VARCHAR(200),
	ICO VARCHAR(20), DIC VARCHAR(20), ZIPCode VARCHAR(20), TitleBefore VARCHAR(50), TitleAfter VARCHAR(50), FirstName VARCHAR(50),
	LastName VARCHAR(50), Sex VARCHAR(20), Phone VARCHAR(50), MobilePhone VARCHAR(50), Fax VARCHAR(50), Email VARCHAR(50),
	ContactNote LONGTEXT, CampaignNote LONGTEXT, Source VARCHAR(200), SystemId UUID, IdCampaign INT, IsIncluded BOOLEAN, State INT)
BEGIN
	UPDATE CAM_Contact c SET c.Name = Name, c.City = City, c.Street = Street, c.Country = Country, c.ICO = ICO, c.DIC = DIC,
		c.ZIPCode = ZIPCode, c.TitleBefore = TitleBefore, c.TitleAfter = TitleAfter, c.FirstName = FirstName, c.LastName = LastName,
		c.Sex = Sex, c.Phone = Phone, c.MobilePhone = MobilePhone, c.Fax = Fax, c.Email = Email, c.ContactNote = ContactNote,
		c.CampaignNote = CampaignNote, c.Source = Source, c.SystemId = SystemId, c.id_Campaign = IFNULL(IdCampaign, c.id_Campaign),
		c.IsIncluded = IFNULL(IsIncluded, c.IsIncluded), c.State = IFNULL(State, c.State)
	WHERE c.id_Contact = Id;
	SELECT * FROM CAM_Contact c WHERE c.id_Contact = Id;
END //

-- the contacts of the campaign that the event is about (its customer or contact person)
CREATE PROCEDURE proc_CAMPAIGN_GetCampaignContactsByCampaignIdAndEventId(CampaignId INT, EventId INT)
BEGIN
	SELECT c.* FROM CAM_Contact c JOIN ACT_Activity a ON a.id_Activity = EventId AND c.SystemId IN (a.CustomerId, a.ContactPersonId)
	WHERE c.id_Campaign = CampaignId ORDER BY c.Position;
END //

CREATE PROCEDURE proc_CAMPAIGN_GetCampaignContactsByState(CampaignId INT, State INT, Included INT)
BEGIN
	SELECT c.* FROM CAM_Contact c WHERE c.id_Campaign = CampaignId AND fn_CAM_InList(c.State, c.IsIncluded, State, Included)
	ORDER BY c.Position, c.id_Contact;
END //

CREATE PROCEDURE proc_CAMPAIGN_SetContactState(Id INT, State INT)
BEGIN
	UPDATE CAM_Contact c SET c.State = State WHERE c.id_Contact = Id;
END //

CREATE PROCEDURE proc_CAMPAIGN_GetNextCampaignContactInList(CampaignId INT, State INT, Included INT, Position INT)
BEGIN
	SELECT c.* FROM CAM_Contact c WHERE c.id_Campaign = CampaignId AND fn_CAM_InList(c.State, c.IsIncluded, State, Included)
		AND c.Position > Position
	ORDER BY c.Position LIMIT 1;
END //

CREATE PROCEDURE proc_CAMPAIGN_GetPreviousCampaignContactInList(CampaignId INT, State INT, Included INT, Position INT)
BEGIN
	SELECT c.* FROM CAM_Contact c WHERE c.id_Campaign = CampaignId AND fn_CAM_InList(c.State, c.IsIncluded, State, Included)
		AND c.Position < Position
	ORDER BY c.Position DESC LIMIT 1;
END //

-- the contacts of the comma list are taken into (left out of) the campaign's work
CREATE PROCEDURE proc_CAMPAIGN_IncludeContactsInCampaign(CampaignId INT, IncludedContacts LONGTEXT)
BEGIN
	UPDATE CAM_Contact c SET c.IsIncluded = 1 WHERE c.id_Campaign = CampaignId AND FIND_IN_SET(c.id_Contact, IncludedContacts) > 0;
END //

CREATE PROCEDURE proc_CAMPAIGN_RemoveContactsFromCampaign(CampaignId INT, RemovedContacts LONGTEXT)
BEGIN
	UPDATE CAM_Contact c SET c.IsIncluded = 0 WHERE c.id_Campaign = CampaignId AND FIND_IN_SET(c.id_Contact, RemovedContacts) > 0;
END //

-- a view of the campaign's contacts under the given name
CREATE PROCEDURE proc_CAMPAIGN_CreateViewForCampaign(IdCampaign INT, ViewName VARCHAR(128))
BEGIN
	SET @sql = CONCAT('CREATE OR REPLACE VIEW `', REPLACE(ViewName, '`', ''), '` AS SELECT * FROM view_CAM_Contact WHERE id_Campaign = ', IdCampaign);
	PREPARE s FROM @sql;
	EXECUTE s;
	DEALLOCATE PREPARE s;
END //

DELIMITER ;

-- Saved reports (ReportsDB, Campaigns.Services.ReportServices): the reports, their categories and
-- the saved runs of a report with a note.
CREATE TABLE RPT_ReportCategory (
	id_Category INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL,
	Roles VARCHAR(256)
);

CREATE TABLE RPT_Report (
	id_Report INT AUTO_INCREMENT PRIMARY KEY,
	ReportName VARCHAR(255) NOT NULL,
	Path VARCHAR(255),
	Note VARCHAR(1000),
	id_Category INT,
	IsActive BOOLEAN NOT NULL DEFAULT 1,
	CreatedByUser VARCHAR(100),
	Created DATETIME(3),
	UpdatedByUser VARCHAR(100),
	Updated DATETIME(3)
);

CREATE TABLE RPT_SavedReport (
	id_SavedReport INT AUTO_INCREMENT PRIMARY KEY,
	id_Report INT NOT NULL,
	Note LONGTEXT,
	Created DATETIME(3) NOT NULL
);

DELIMITER //

-- every report with its saved runs, a row each (a report without one: one row with NULL run)
CREATE PROCEDURE proc_CAMPAIGN_GetReports()
BEGIN
	SELECT r.id_Report AS ID_Report, r.ReportName, r.Path, r.Note, r.CreatedByUser, r.Created,
		s.id_SavedReport, s.Note AS SavedReportNote, s.Created AS SavedReportCreated
	FROM RPT_Report r LEFT JOIN RPT_SavedReport s ON s.id_Report = r.id_Report
	ORDER BY r.ReportName, r.id_Report, s.Created DESC;
END //

CREATE PROCEDURE proc_CAMPAIGN_SaveReportNote(idSavedReport INT, Note LONGTEXT)
BEGIN
	UPDATE RPT_SavedReport s SET s.Note = Note WHERE s.id_SavedReport = idSavedReport;
END //

CREATE PROCEDURE proc_CAMPAIGN_SaveReport(idReport INT, Note LONGTEXT, OUT idSavedReport INT)
BEGIN
	INSERT INTO RPT_SavedReport (id_Report, Note, Created) VALUES (idReport, Note, NOW(3));
	SET idSavedReport = LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_RPT_CreateReport(ReportName VARCHAR(255), Path VARCHAR(255), CreatedByUser VARCHAR(100), Note VARCHAR(1000))
BEGIN
	INSERT INTO RPT_Report (ReportName, Path, Note, CreatedByUser, Created) VALUES (ReportName, Path, Note, CreatedByUser, NOW(3));
END //

CREATE PROCEDURE proc_CAMPAIGN_UpdateReport(Id_Report INT, ReportName VARCHAR(255), Path VARCHAR(255), UpdatedByUser VARCHAR(100),
	Note VARCHAR(1000))
BEGIN
	UPDATE RPT_Report r SET r.ReportName = ReportName, r.Path = Path, r.Note = Note, r.UpdatedByUser = UpdatedByUser, r.Updated = NOW(3)
	WHERE r.id_Report = Id_Report;
END //

CREATE PROCEDURE proc_CAMPAIGN_DeleteSavedReport(Id_SavedReport INT)
BEGIN
	DELETE FROM RPT_SavedReport WHERE RPT_SavedReport.id_SavedReport = Id_SavedReport;
END //

CREATE PROCEDURE proc_CAMPAIGN_DeleteReport(Id_Report INT)
BEGIN
	DELETE FROM RPT_SavedReport WHERE RPT_SavedReport.id_Report = Id_Report;
	DELETE FROM RPT_Report WHERE RPT_Report.id_Report = Id_Report;
END //

CREATE PROCEDURE proc_RPT_GetSingleReport(Id_Report INT)
BEGIN
	SELECT * FROM RPT_Report r WHERE r.id_Report = Id_Report;
END //

CREATE PROCEDURE proc_RPT_GetReports()
BEGIN
	SELECT * FROM RPT_Report r ORDER BY r.ReportName, r.id_Report;
END //

CREATE PROCEDURE proc_RPT_GetActiveReports()
BEGIN
	SELECT * FROM RPT_Report r WHERE r.IsActive = 1 ORDER BY r.ReportName, r.id_Report;
END //

-- the categories whose roles (none: everybody) the user has, with their numbers of active reports
CREATE PROCEDURE proc_RPT_GetAllReportCategories(UserId INT)
BEGIN
	SELECT c.id_Category, c.Name, (SELECT COUNT(*) FROM RPT_Report r WHERE r.id_Category = c.id_Category AND r.IsActive = 1) AS NumberOfReports
	FROM RPT_ReportCategory c
	WHERE IFNULL(c.Roles, '') = '' OR EXISTS (SELECT 1 FROM UserRoles ur JOIN Roles ro ON ro.RoleID = ur.RoleID
		WHERE ur.UserID = UserId AND FIND_IN_SET(ro.RoleName, REPLACE(c.Roles, ';', ',')) > 0)
	ORDER BY c.Name;
END //

CREATE PROCEDURE proc_RPT_GetReportsByCategoryID(id_Category INT, IsActive BOOLEAN)
BEGIN
	SELECT * FROM RPT_Report r WHERE (id_Category IS NULL OR r.id_Category = id_Category) AND (IsActive IS NULL OR r.IsActive = IsActive)
	ORDER BY r.ReportName, r.id_Report;
END //

DELIMITER ;

-- Regions (RegionServices): a region holds districts and users.
CREATE TABLE REGION_Region (
	id_Region INT AUTO_INCREMENT PRIMARY KEY,
	RegionName VARCHAR(100) NOT NULL
);

CREATE TABLE REGION_District (
	id_District INT AUTO_INCREMENT PRIMARY KEY,
	DistrictName VARCHAR(100) NOT NULL UNIQUE
);

CREATE TABLE REGION_RegionDistrict (
	id_Region INT NOT NULL,
	DistrictName VARCHAR(100) NOT NULL PRIMARY KEY
);

CREATE TABLE REGION_RegionUser (
	id_Region INT NOT NULL,
	UserName VARCHAR(100) NOT NULL,
	PRIMARY KEY (id_Region, UserName)
);

DELIMITER //

CREATE PROCEDURE proc_REGION_GetRegionNameByID(RegionID INT)
BEGIN
	SELECT r.RegionName FROM REGION_Region r WHERE r.id_Region = RegionID;
END //

CREATE PROCEDURE proc_REGION_GetAllRegions()
BEGIN
	SELECT * FROM REGION_Region ORDER BY RegionName;
END //

CREATE PROCEDURE proc_REGION_GetAllDistricts()
BEGIN
	SELECT d.id_District, d.DistrictName, rd.id_Region FROM REGION_District d LEFT JOIN REGION_RegionDistrict rd ON rd.DistrictName = d.DistrictName
	ORDER BY d.DistrictName;
END //

-- users (UserName = their e-mail) and districts, each with whether the region holds it
CREATE PROCEDURE proc_REGION_GetUnselectedAndSelectedRegionUsers(RegionID INT)
BEGIN
	SELECT u.Email AS UserName, u.Name, EXISTS (SELECT 1 FROM REGION_RegionUser ru WHERE ru.id_Region = RegionID AND ru.UserName = u.Email) AS Selected
	FROM Users u ORDER BY u.Name;
END //

CREATE PROCEDURE proc_REGION_GetUnselectedAndSelectedRegionDistricts(RegionID INT)
BEGIN
	SELECT d.DistrictName, EXISTS (SELECT 1 FROM REGION_RegionDistrict rd WHERE rd.id_Region = RegionID AND rd.DistrictName = d.DistrictName) AS Selected
	FROM REGION_District d ORDER BY d.DistrictName;
END //

CREATE PROCEDURE proc_REGION_GetRegionUsers(RegionID INT)
BEGIN
	SELECT ru.UserName, u.Name FROM REGION_RegionUser ru LEFT JOIN Users u ON u.Email = ru.UserName WHERE ru.id_Region = RegionID ORDER BY u.Name;
END //

CREATE PROCEDURE proc_REGION_GetRegionDistricts(RegionID INT)
BEGIN
	SELECT rd.DistrictName FROM REGION_RegionDistrict rd WHERE rd.id_Region = RegionID ORDER BY rd.DistrictName;
END //

-- the new region's id
CREATE PROCEDURE proc_REGION_CreateRegion(RegionName VARCHAR(100))
BEGIN
	INSERT INTO REGION_Region (RegionName) VALUES (RegionName);
	SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_REGION_RenameRegion(RegionID INT, NewName VARCHAR(100))
BEGIN
	UPDATE REGION_Region r SET r.RegionName = NewName WHERE r.id_Region = RegionID;
END //

CREATE PROCEDURE proc_REGION_AssignDistricts2Region(RegionID INT, DistrictName VARCHAR(100))
BEGIN
	INSERT INTO REGION_RegionDistrict (id_Region, DistrictName) VALUES (RegionID, DistrictName);
END //

CREATE PROCEDURE proc_REGION_AssignUsers2Region(RegionID INT, UserName VARCHAR(100))
BEGIN
	INSERT INTO REGION_RegionUser (id_Region, UserName) VALUES (RegionID, UserName);
END //

-- a district belongs to one region: it leaves the one it was in
CREATE PROCEDURE proc_REGION_DeleteRegionFromRegionDistrictsByDistrictID(DistrictName VARCHAR(100))
BEGIN
	DELETE FROM REGION_RegionDistrict WHERE REGION_RegionDistrict.DistrictName = DistrictName;
END //

CREATE PROCEDURE proc_REGION_DeleteRegionFromRegionDistricts(RegionID INT)
BEGIN
	DELETE FROM REGION_RegionDistrict WHERE id_Region = RegionID;
END //

CREATE PROCEDURE proc_REGION_DeleteRegionFromRegionUsers(RegionID INT)
BEGIN
	DELETE FROM REGION_RegionUser WHERE id_Region = RegionID;
END //

CREATE PROCEDURE proc_REGION_DeleteRegionFromRegion(RegionID INT)
BEGIN
	DELETE FROM REGION_Region WHERE id_Region = RegionID;
END //

DELIMITER ;

-- The dependencies browser (WebService/Dependencies.asmx): firms (Id, Name, ICO, City, Phone), persons
-- (Id, Name, FirmName, Phone, Email), activities (Id, Text, Date, TypeName, CustomerName) and business
-- opportunities (Id, Name, PhaseName, ExpectedReceipts, CustomerName): all, those linked to a clicked
-- item (Id), or found by a text (Key). A person is linked to a firm as its primary firm or through
-- ContactRelation; an activity and an opportunity to their customer and contact person.
CREATE VIEW view_DEP_Firm AS
	SELECT c.id_Contact AS Id, c.Name, c.ICO, c.City, c.Phone FROM Contact c WHERE c.ContactType IN (0, 2) AND c.DeletedDate IS NULL;
CREATE VIEW view_DEP_Person AS
	SELECT c.id_Contact AS Id, c.Name, hq.Name AS FirmName, IFNULL(c.Phone, IFNULL(c.OfficePhone, c.MobilePhone)) AS Phone,
		IFNULL(c.Email, c.OfficeEmail) AS Email, c.id_PrimaryHQ
	FROM Contact c LEFT JOIN Contact hq ON hq.id_Contact = c.id_PrimaryHQ WHERE c.ContactType = 1 AND c.DeletedDate IS NULL;
CREATE VIEW view_DEP_PersonInFirm AS
	SELECT c.id_Contact AS id_Person, c.id_PrimaryHQ AS id_Firm FROM Contact c WHERE c.id_PrimaryHQ IS NOT NULL
	UNION SELECT r.id_Person, r.id_HQ FROM ContactRelation r;
CREATE VIEW view_DEP_Activity AS
	SELECT a.id_Activity AS Id, a.Text, IFNULL(a.StartDate, a.FinishDate) AS Date, t.Name AS TypeName, k.Name AS CustomerName,
		a.CustomerId, a.ContactPersonId, a.BusinessOpportunityId
	FROM ACT_Activity a LEFT JOIN ACT_ActivityType t ON t.id_ActivityType = a.ActivityTypeId LEFT JOIN Contact k ON k.id_Contact = a.CustomerId
	WHERE a.IsActive = 1;
CREATE VIEW view_DEP_BusinessOpportunity AS
	SELECT b.id_BusinessOpportunity AS Id, b.Name, p.Name AS PhaseName, b.ExpectedReceipts, k.Name AS CustomerName,
		b.CustomerId, b.ContactPersonId
	FROM ACT_BusinessOpportunity b LEFT JOIN ACT_BusinessOpportunityPhase p ON p.id_BusinessOpportunityPhase = b.BusinessOpportunityPhaseId
		LEFT JOIN Contact k ON k.id_Contact = b.CustomerId;

DELIMITER //

CREATE PROCEDURE proc_DEP_GetFirms()
BEGIN
	SELECT Id, Name, ICO, City, Phone FROM view_DEP_Firm ORDER BY Name;
END //

CREATE PROCEDURE proc_DEP_GetFirmsForPerson(Id VARCHAR(256))
BEGIN
	SELECT f.Id, f.Name, f.ICO, f.City, f.Phone FROM view_DEP_Firm f
	WHERE f.Id IN (SELECT pf.id_Firm FROM view_DEP_PersonInFirm pf WHERE pf.id_Person = Id) ORDER BY f.Name;
END //

CREATE PROCEDURE proc_DEP_GetFirmsForActivity(Id VARCHAR(256))
BEGIN
	SELECT f.Id, f.Name, f.ICO, f.City, f.Phone FROM view_DEP_Firm f
	WHERE f.Id IN (SELECT a.CustomerId FROM ACT_Activity a WHERE a.id_Activity = Id) ORDER BY f.Name;
END //

CREATE PROCEDURE proc_DEP_GetFirmsForBusinessOpportunity(Id VARCHAR(256))
BEGIN
	SELECT f.Id, f.Name, f.ICO, f.City, f.Phone FROM view_DEP_Firm f
	WHERE f.Id IN (SELECT b.CustomerId FROM ACT_BusinessOpportunity b WHERE b.id_BusinessOpportunity = Id) ORDER BY f.Name;
END //

CREATE PROCEDURE proc_DEP_SearchFirms(`Key` VARCHAR(256))
BEGIN
	SELECT f.Id, f.Name, f.ICO, f.City, f.Phone FROM view_DEP_Firm f
	WHERE CONCAT_WS(' ', f.Name, f.ICO, f.City) LIKE CONCAT('%', `Key`, '%') ORDER BY f.Name;
END //

CREATE PROCEDURE proc_DEP_GetPersons()
BEGIN
	SELECT Id, Name, FirmName, Phone, Email FROM view_DEP_Person ORDER BY Name;
END //

CREATE PROCEDURE proc_DEP_GetPersonsForFirm(Id VARCHAR(256))
BEGIN
	SELECT p.Id, p.Name, p.FirmName, p.Phone, p.Email FROM view_DEP_Person p
	WHERE p.Id IN (SELECT pf.id_Person FROM view_DEP_PersonInFirm pf WHERE pf.id_Firm = Id) ORDER BY p.Name;
END //

CREATE PROCEDURE proc_DEP_GetPersonsForActivity(Id VARCHAR(256))
BEGIN
	SELECT p.Id, p.Name, p.FirmName, p.Phone, p.Email FROM view_DEP_Person p
	WHERE p.Id IN (SELECT a.ContactPersonId FROM ACT_Activity a WHERE a.id_Activity = Id
		UNION SELECT a.CustomerId FROM ACT_Activity a WHERE a.id_Activity = Id) ORDER BY p.Name;
END //

CREATE PROCEDURE proc_DEP_GetPersonsForBusinessOpportunity(Id VARCHAR(256))
BEGIN
	SELECT p.Id, p.Name, p.FirmName, p.Phone, p.Email FROM view_DEP_Person p
	WHERE p.Id IN (SELECT b.ContactPersonId FROM ACT_BusinessOpportunity b WHERE b.id_BusinessOpportunity = Id
		UNION SELECT cp.IdContactPerson FROM ACT_BusinessOpportunityContactPerson cp WHERE cp.IdBusinessOpportunity = Id) ORDER BY p.Name;
END //

CREATE PROCEDURE proc_DEP_SearchPersons(`Key` VARCHAR(256))
BEGIN
	SELECT p.Id, p.Name, p.FirmName, p.Phone, p.Email FROM view_DEP_Person p
	WHERE CONCAT_WS(' ', p.Name, p.FirmName, p.Email) LIKE CONCAT('%', `Key`, '%') ORDER BY p.Name;
END //

CREATE PROCEDURE proc_DEP_GetActivities()
BEGIN
	SELECT Id, Text, Date, TypeName, CustomerName FROM view_DEP_Activity ORDER BY Date DESC, Id DESC;
END //

CREATE PROCEDURE proc_DEP_GetActivitiesForFirm(Id VARCHAR(256))
BEGIN
	SELECT a.Id, a.Text, a.Date, a.TypeName, a.CustomerName FROM view_DEP_Activity a WHERE a.CustomerId = Id ORDER BY a.Date DESC, a.Id DESC;
END //

CREATE PROCEDURE proc_DEP_GetActivitiesForPerson(Id VARCHAR(256))
BEGIN
	SELECT a.Id, a.Text, a.Date, a.TypeName, a.CustomerName FROM view_DEP_Activity a
	WHERE a.ContactPersonId = Id OR a.CustomerId = Id ORDER BY a.Date DESC, a.Id DESC;
END //

CREATE PROCEDURE proc_DEP_GetActivitiesForBusinessOpportunity(Id VARCHAR(256))
BEGIN
	SELECT a.Id, a.Text, a.Date, a.TypeName, a.CustomerName FROM view_DEP_Activity a WHERE a.BusinessOpportunityId = Id
	ORDER BY a.Date DESC, a.Id DESC;
END //

CREATE PROCEDURE proc_DEP_SearchActivities(`Key` VARCHAR(256))
BEGIN
	SELECT a.Id, a.Text, a.Date, a.TypeName, a.CustomerName FROM view_DEP_Activity a
	WHERE CONCAT_WS(' ', a.Text, a.CustomerName) LIKE CONCAT('%', `Key`, '%') ORDER BY a.Date DESC, a.Id DESC;
END //

CREATE PROCEDURE proc_DEP_GetBusinessOpportunities()
BEGIN
	SELECT Id, Name, PhaseName, ExpectedReceipts, CustomerName FROM view_DEP_BusinessOpportunity ORDER BY Name;
END //

CREATE PROCEDURE proc_DEP_GetBusinessOpportunitiesForFirm(Id VARCHAR(256))
BEGIN
	SELECT b.Id, b.Name, b.PhaseName, b.ExpectedReceipts, b.CustomerName FROM view_DEP_BusinessOpportunity b WHERE b.CustomerId = Id ORDER BY b.Name;
END //

CREATE PROCEDURE proc_DEP_GetBusinessOpportunitiesForPerson(Id VARCHAR(256))
BEGIN
	SELECT b.Id, b.Name, b.PhaseName, b.ExpectedReceipts, b.CustomerName FROM view_DEP_BusinessOpportunity b
	WHERE b.ContactPersonId = Id OR b.CustomerId = Id
		OR b.Id IN (SELECT cp.IdBusinessOpportunity FROM ACT_BusinessOpportunityContactPerson cp WHERE cp.IdContactPerson = Id)
	ORDER BY b.Name;
END //

CREATE PROCEDURE proc_DEP_GetBusinessOpportunitiesForActivity(Id VARCHAR(256))
BEGIN
	SELECT b.Id, b.Name, b.PhaseName, b.ExpectedReceipts, b.CustomerName FROM view_DEP_BusinessOpportunity b
	WHERE b.Id IN (SELECT a.BusinessOpportunityId FROM ACT_Activity a WHERE a.id_Activity = Id) ORDER BY b.Name;
END //

CREATE PROCEDURE proc_DEP_SearchBusinessOpportunities(`Key` VARCHAR(256))
BEGIN
	SELECT b.Id, b.Name, b.PhaseName, b.ExpectedReceipts, b.CustomerName FROM view_DEP_BusinessOpportunity b
	WHERE CONCAT_WS(' ', b.Name, b.CustomerName) LIKE CONCAT('%', `Key`, '%') ORDER BY b.Name;
END //

CREATE PROCEDURE proc_DEP_ClearContactsForCampaign()
BEGIN
	DELETE FROM CAM_ContactsForCampaign;
END //

CREATE PROCEDURE proc_DEP_AddContactForCampaign(Id VARCHAR(256))
BEGIN
	INSERT IGNORE INTO CAM_ContactsForCampaign (Id) VALUES (Id);
END //

DELIMITER ;

-- Workflow (ASPNetPortal.Components.WorkFlow): templates with their users' steps, and the processes
-- made of them (a document passed from user to user; states WFProcState, WFProcUserState).
CREATE TABLE WF_Template (
	id_Template INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(200) NOT NULL,
	FlowOrdered BOOLEAN NOT NULL DEFAULT 1,
	IdPublisher INT
);

-- a step without a user is the variable user's, given when a process is started
CREATE TABLE WF_TemplateUser (
	id_Template INT NOT NULL,
	UserOrder INT NOT NULL,
	IdUser INT,
	DaysToFinish INT NOT NULL DEFAULT 1,
	AckTaskReq BOOLEAN NOT NULL DEFAULT 0,
	ModDocReq BOOLEAN NOT NULL DEFAULT 0,
	PRIMARY KEY (id_Template, UserOrder)
);

CREATE TABLE WF_Proc (
	id_Proc INT AUTO_INCREMENT PRIMARY KEY,
	ProcName VARCHAR(200) NOT NULL,
	State INT NOT NULL DEFAULT 0,
	Started DATETIME(3),
	DeadLine DATETIME(3),
	id_Template INT,
	id_Document INT,
	Url VARCHAR(500),
	IdCreator INT,
	IdPublisher INT,
	FlowOrdered BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE WF_ProcUser (
	id_ProcUser INT AUTO_INCREMENT PRIMARY KEY,
	id_Proc INT NOT NULL,
	UserOrder INT NOT NULL,
	IdUser INT NOT NULL,
	State INT NOT NULL DEFAULT 0,
	DaysToFinish INT NOT NULL DEFAULT 1,
	PlannedEndDate DATETIME(3),
	ActualEndDate DATETIME(3),
	AckTaskReq BOOLEAN NOT NULL DEFAULT 0,
	AckTaskDone BOOLEAN NOT NULL DEFAULT 0,
	ModDocReq BOOLEAN NOT NULL DEFAULT 0,
	ModDocDone BOOLEAN NOT NULL DEFAULT 0,
	KEY (id_Proc)
);

DELIMITER //

CREATE PROCEDURE proc_WF_GetProc(IdProc INT)
BEGIN
	SELECT * FROM WF_Proc p WHERE p.id_Proc = IdProc;
END //

CREATE PROCEDURE proc_WF_GetProcs()
BEGIN
	SELECT p.*, t.Name AS TemplateName FROM WF_Proc p LEFT JOIN WF_Template t ON t.id_Template = p.id_Template ORDER BY p.id_Proc DESC;
END //

CREATE PROCEDURE proc_WF_GetProcUsers(IdProc INT)
BEGIN
	SELECT pu.*, u.Name AS UserName FROM WF_ProcUser pu LEFT JOIN Users u ON u.UserID = pu.IdUser
	WHERE pu.id_Proc = IdProc ORDER BY pu.UserOrder;
END //

CREATE PROCEDURE proc_WF_GetTemplate(IdTemplate INT)
BEGIN
	SELECT * FROM WF_Template t WHERE t.id_Template = IdTemplate;
END //

CREATE PROCEDURE proc_WF_GetTemplates()
BEGIN
	SELECT t.*, (SELECT COUNT(*) FROM WF_TemplateUser tu WHERE tu.id_Template = t.id_Template) AS NumberOfUsers
	FROM WF_Template t ORDER BY t.Name;
END //

CREATE PROCEDURE proc_WF_CreateProcFromTemplate(IdTemplate INT, ProcName VARCHAR(200), Url VARCHAR(500), IdVarUser INT, IdCreator INT,
	OUT IdProc INT)
BEGIN
	INSERT INTO WF_Proc (ProcName, State, id_Template, Url, IdCreator, IdPublisher, FlowOrdered)
	SELECT ProcName, 0, t.id_Template, Url, IdCreator, t.IdPublisher, t.FlowOrdered FROM WF_Template t WHERE t.id_Template = IdTemplate;
	-- no such template: no process (NULL), not the id of an earlier insert
	SET IdProc = IF(ROW_COUNT() > 0, LAST_INSERT_ID(), NULL);
	INSERT INTO WF_ProcUser (id_Proc, UserOrder, IdUser, DaysToFinish, AckTaskReq, ModDocReq)
	SELECT IdProc, tu.UserOrder, IFNULL(tu.IdUser, IdVarUser), tu.DaysToFinish, tu.AckTaskReq, tu.ModDocReq
	FROM WF_TemplateUser tu WHERE tu.id_Template = IdTemplate ORDER BY tu.UserOrder;
END //

CREATE PROCEDURE proc_WF_UpdateProc(IdProc INT, State INT, Started DATETIME(3), DeadLine DATETIME(3))
BEGIN
	UPDATE WF_Proc p SET p.State = State, p.Started = Started, p.DeadLine = DeadLine WHERE p.id_Proc = IdProc;
END //

CREATE PROCEDURE proc_WF_UpdateProcUser(IdProcUser INT, State INT, PlannedEndDate DATETIME(3), ActualEndDate DATETIME(3))
BEGIN
	UPDATE WF_ProcUser pu SET pu.State = State, pu.PlannedEndDate = PlannedEndDate, pu.ActualEndDate = ActualEndDate
	WHERE pu.id_ProcUser = IdProcUser;
END //

CREATE PROCEDURE proc_WF_DeleteProc(IdProc INT)
BEGIN
	DELETE FROM WF_ProcUser WHERE id_Proc = IdProc;
	DELETE FROM WF_Proc WHERE id_Proc = IdProc;
END //

DELIMITER ;

-- The imported-lists database (appSetting ImportedListsDBConnectionString): each table is a list of
-- contacts imported from outside, offered as a source of a campaign.
DROP DATABASE IF EXISTS crm_lists;
CREATE DATABASE crm_lists CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;

DELIMITER //

CREATE PROCEDURE crm_lists.proc_CAMPAIGN_GetAllImportedDataLists()
BEGIN
	SELECT t.TABLE_NAME AS Name, t.TABLE_ROWS AS NumberOfItems FROM information_schema.TABLES t
	WHERE t.TABLE_SCHEMA = DATABASE() AND t.TABLE_TYPE = 'BASE TABLE' ORDER BY t.TABLE_NAME;
END //

CREATE PROCEDURE crm_lists.proc_CAMPAIGN_CreateViewForTable(TableName VARCHAR(500), ViewName VARCHAR(500))
BEGIN
	SET @sql = CONCAT('CREATE OR REPLACE VIEW `', REPLACE(ViewName, '`', ''), '` AS SELECT * FROM `', REPLACE(TableName, '`', ''), '`');
	PREPARE s FROM @sql;
	EXECUTE s;
	DEALLOCATE PREPARE s;
END //

DELIMITER ;

-- The admin menu's tabs of the area (FirmsNavigation): campaigns (500: the campaign list), the call
-- centre's work (510: the operator's call screen), the call centre's administration (520: the leads,
-- the contact search and the number validation) and the workflow administration (530: the processes
-- and templates).
INSERT INTO Tabs (TabID, PortalID, TabOrder, Layout, AuthorizedRoles, AuthorizedEditors, AuthorizedManagers, Visible, IsSystemPage) VALUES
	(500, 0, 500, 1, 'Admins;', 'Admins;', 'Admins;', 1, 1),
	(510, 0, 510, 1, 'Admins;CC Administrátor;CC Uživatel;CC Brigádník;', 'Admins;', 'Admins;', 1, 1),
	(520, 0, 520, 1, 'Admins;CC Administrátor;', 'Admins;', 'Admins;', 1, 1),
	(530, 0, 530, 1, 'Admins;', 'Admins;', 'Admins;', 1, 1);
INSERT INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES
	(500, 'cs-CZ', 'Kampaně', 'Kampaně', ''), (500, 'en-GB', 'Campaigns', 'Campaigns', ''),
	(510, 'cs-CZ', 'Call centrum', 'Call centrum', ''), (510, 'en-GB', 'Call centre', 'Call centre', ''),
	(520, 'cs-CZ', 'Správa call centra', 'Správa call centra', ''), (520, 'en-GB', 'Call centre administration', 'Call centre administration', ''),
	(530, 'cs-CZ', 'Workflow', 'Workflow', ''), (530, 'en-GB', 'Workflow', 'Workflow', '');
INSERT INTO ModuleDefinitions (ModuleDefID, PortalID, FriendlyName, DesktopSrc, AccessRoles, EditRoles, ManagingRoles) VALUES
	(500, 0, 'Campaigns', '~/DesktopModules/Campaigns/CampaignList.ascx', 'Admins;', 'Admins;', 'Admins;'),
	(510, 0, 'Call centre', '~/DesktopModules/CallCentrum/ProcessCampaignControl.ascx', 'Admins;CC Administrátor;CC Uživatel;CC Brigádník;', 'Admins;', 'Admins;');
INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(500, 500, 500, 1, 'ContentPane', 'Admins;', 'Admins;', 'Admins;'),
	(510, 510, 510, 1, 'ContentPane', 'Admins;CC Administrátor;CC Uživatel;CC Brigádník;', 'Admins;', 'Admins;'),
	(520, 520, 4, 1, 'ContentPane', 'Admins;CC Administrátor;', 'Admins;', 'Admins;'),
	(530, 530, 4, 1, 'ContentPane', 'Admins;', 'Admins;', 'Admins;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(500, 'cs-CZ', 'Kampaně'), (500, 'en-GB', 'Campaigns'),
	(510, 'cs-CZ', 'Zpracování kampaně'), (510, 'en-GB', 'Campaign calls'),
	(520, 'cs-CZ', 'Správa call centra'), (520, 'en-GB', 'Call centre administration'),
	(530, 'cs-CZ', 'Workflow'), (530, 'en-GB', 'Workflow');
INSERT INTO Links (ModuleID, CreatedByUser, CreatedDate, Title, Description, Url, ViewOrder, Target, UserName, UserPassword, Culture) VALUES
	(520, 'admin', NOW(3), 'Zájemci', '', '~/DesktopModules/CallCentrum/CallCenterLeadsList.aspx', 1, '_self', '', '', 'cs-CZ'),
	(520, 'admin', NOW(3), 'Hledání kontaktu', '', '~/DesktopModules/CallCentrum/ContactSearch.aspx', 2, '_self', '', '', 'cs-CZ'),
	(520, 'admin', NOW(3), 'Ověření čísel', '', '~/DesktopModules/CallCentrum/ProcessCampaign.aspx?Validation=True', 3, '_self', '', '', 'cs-CZ'),
	(520, 'admin', NOW(3), 'Leads', '', '~/DesktopModules/CallCentrum/CallCenterLeadsList.aspx', 1, '_self', '', '', 'en-GB'),
	(520, 'admin', NOW(3), 'Contact search', '', '~/DesktopModules/CallCentrum/ContactSearch.aspx', 2, '_self', '', '', 'en-GB'),
	(520, 'admin', NOW(3), 'Number validation', '', '~/DesktopModules/CallCentrum/ProcessCampaign.aspx?Validation=True', 3, '_self', '', '', 'en-GB'),
	(530, 'admin', NOW(3), 'Procesy', '', '~/DesktopModules/WorkFlow/WFList.aspx', 1, '_self', '', '', 'cs-CZ'),
	(530, 'admin', NOW(3), 'Šablony', '', '~/DesktopModules/WorkFlow/WFTemplateList.aspx', 2, '_self', '', '', 'cs-CZ'),
	(530, 'admin', NOW(3), 'Processes', '', '~/DesktopModules/WorkFlow/WFList.aspx', 1, '_self', '', '', 'en-GB'),
	(530, 'admin', NOW(3), 'Templates', '', '~/DesktopModules/WorkFlow/WFTemplateList.aspx', 2, '_self', '', '', 'en-GB');
