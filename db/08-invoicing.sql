-- 08 Invoicing: the Money S3 link's store (invoices and orders of firms, as Money S3 exports
-- them, and the orders the CRM sends to Money S3) and the reads of the invoicing library.

-- The user fields of contacts (owned by the customisation area; created here only if missing):
-- the Money S3 partner code of a firm / person (appSettings UFRelatedField, UFRelatedFieldPerson)
-- and its address keys and activities (UFAddressKeyFirm, UFAddressKeyPerson, UFActivityFirm).
CREATE TABLE IF NOT EXISTS UserField (
	ExternalId VARCHAR(50) NOT NULL,
	ExternalType INT NOT NULL,
	KodPartn VARCHAR(50) NULL,
	KodPartnOsoba VARCHAR(50) NULL,
	AdrKlice VARCHAR(400) NULL,
	AdrKliceOsoba VARCHAR(400) NULL,
	Cinnosti VARCHAR(400) NULL,
	PRIMARY KEY (ExternalId, ExternalType)
);

CREATE TABLE INV_Invoice (
	id_Invoice INT AUTO_INCREMENT PRIMARY KEY,
	id_Contact UUID NOT NULL,
	Incoming BOOLEAN NOT NULL,
	Number VARCHAR(50) NOT NULL,
	Description VARCHAR(1000) NULL,
	DatumVystaveni DATETIME(3) NOT NULL,
	DatumSplatnosti DATETIME(3) NOT NULL,
	DatumUhrady DATETIME(3) NULL,
	Amount DECIMAL(19,4) NOT NULL,
	DPH DECIMAL(19,4) NULL,
	ToBePaid DECIMAL(19,4) NOT NULL,
	Centre VARCHAR(50) NULL,
	`Order` VARCHAR(50) NULL,
	Activity VARCHAR(50) NULL,
	UNIQUE KEY (Number, Incoming),
	KEY (id_Contact)
);

CREATE TABLE INV_InvoiceItem (
	id_InvoiceItem INT AUTO_INCREMENT PRIMARY KEY,
	id_Invoice INT NOT NULL,
	Description VARCHAR(50) NULL,
	Amount DECIMAL(19,4) NOT NULL,
	PriceForUnitWithoutVATRate DECIMAL(19,4) NOT NULL,
	VATRate DECIMAL(19,4) NOT NULL,
	`Order` DECIMAL(19,4) NOT NULL,
	KEY (id_Invoice)
);

-- Invoice groups (lists of the invoicing pages)
CREATE TABLE INV_Group (
	id_Group INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL
);

CREATE TABLE INV_Order (
	id_Order INT AUTO_INCREMENT PRIMARY KEY,
	id_Contact UUID NOT NULL,
	Number VARCHAR(50) NOT NULL,
	Description LONGTEXT NULL,
	IncomingInvoiceNumber VARCHAR(50) NULL,
	AccomplishmentPromissed DATETIME(3) NULL,
	AccomplishedOn DATETIME(3) NULL,
	CreatedDateInMoney DATETIME(3) NULL,
	Price DECIMAL(19,4) NOT NULL,
	IsIncoming BOOLEAN NOT NULL,
	IdOffer DECIMAL(19,4) NULL,
	KEY (id_Contact)
);

CREATE TABLE INV_OrderItem (
	id_OrderItem INT AUTO_INCREMENT PRIMARY KEY,
	id_Order INT NOT NULL,
	`Order` INT NOT NULL,
	Description VARCHAR(50) NULL,
	ProductNumber VARCHAR(50) NULL,
	PriceForUnitWithoutVATRate DECIMAL(19,4) NOT NULL,
	VATRate DECIMAL(19,4) NOT NULL,
	Amount DECIMAL(19,4) NOT NULL,
	UnitOfAmount VARCHAR(50) NULL,
	TypeOfWarrant VARCHAR(50) NULL,
	Warrant DECIMAL(19,4) NULL,
	StoreItem BOOLEAN NOT NULL,
	KEY (id_Order)
);

-- The invoice columns the invoice entities read (FullNumber for the invoicing library)
CREATE VIEW INV_InvoiceList AS
	SELECT i.id_Invoice, i.id_Contact, i.Incoming, i.Number, i.Number AS FullNumber, i.Description,
		i.DatumVystaveni, i.DatumSplatnosti, i.DatumUhrady, i.Amount, i.DPH, i.ToBePaid, i.Centre,
		i.`Order`, i.Activity
	FROM INV_Invoice i;

DELIMITER //

-- Money S3 store (InvoiceDataServices / InvoiceItemDataServices of Ixleria.Invoicing): an invoice of the same
-- number and direction is updated, its id returned.
CREATE PROCEDURE proc_INV_CreateInvoice(id_Contact UUID, Incoming BOOLEAN, Number VARCHAR(50),
	Description VARCHAR(1000), DatumVystaveni DATETIME(3), DatumSplatnosti DATETIME(3),
	DatumUhrady DATETIME(3), Amount DECIMAL(19,4), DPH DECIMAL(19,4), ToBePaid DECIMAL(19,4),
	Centre VARCHAR(50), `Order` VARCHAR(50), Activity VARCHAR(50), OUT IdInvoice INT)
BEGIN
	SET IdInvoice = (SELECT i.id_Invoice FROM INV_Invoice i WHERE i.Number = Number AND i.Incoming = Incoming);
	IF IdInvoice IS NULL THEN
		INSERT INTO INV_Invoice (id_Contact, Incoming, Number, Description, DatumVystaveni,
			DatumSplatnosti, DatumUhrady, Amount, DPH, ToBePaid, Centre, `Order`, Activity)
		VALUES (id_Contact, Incoming, Number, Description, DatumVystaveni, DatumSplatnosti,
			DatumUhrady, Amount, DPH, ToBePaid, Centre, `Order`, Activity);
		SET IdInvoice = LAST_INSERT_ID();
	ELSE
		UPDATE INV_Invoice i SET i.id_Contact = id_Contact, i.Description = Description,
			i.DatumVystaveni = DatumVystaveni, i.DatumSplatnosti = DatumSplatnosti,
			i.DatumUhrady = DatumUhrady, i.Amount = Amount, i.DPH = DPH, i.ToBePaid = ToBePaid,
			i.Centre = Centre, i.`Order` = `Order`, i.Activity = Activity
		WHERE i.id_Invoice = IdInvoice;
	END IF;
END //

CREATE PROCEDURE proc_INV_DeleteAllInvoiceItems(id_Invoice INT)
BEGIN
	DELETE FROM INV_InvoiceItem WHERE INV_InvoiceItem.id_Invoice = id_Invoice;
END //

CREATE PROCEDURE proc_INV_CreateInvoiceItem(id_Invoice INT, Description VARCHAR(50),
	Amount DECIMAL(19,4), PriceForUnitWithoutVATRate DECIMAL(19,4), VATRate DECIMAL(19,4),
	`Order` DECIMAL(19,4))
BEGIN
	INSERT INTO INV_InvoiceItem (id_Invoice, Description, Amount, PriceForUnitWithoutVATRate, VATRate, `Order`)
	VALUES (id_Invoice, Description, Amount, PriceForUnitWithoutVATRate, VATRate, `Order`);
END //

-- Invoice reads (Ixleria.Invoicing and Talteria.CRM.Invoicing)
CREATE PROCEDURE proc_INV_GetInvoiceById(Id INT)
BEGIN
	SELECT * FROM INV_InvoiceList WHERE id_Invoice = Id;
END //

CREATE PROCEDURE proc_INV_GetInvoiceByID_v2(Id INT)
BEGIN
	SELECT * FROM INV_InvoiceList WHERE id_Invoice = Id;
END //

CREATE PROCEDURE proc_INV_GetItemsForInvoice(Id INT)
BEGIN
	SELECT * FROM INV_InvoiceItem WHERE id_Invoice = Id ORDER BY `Order`;
END //

CREATE PROCEDURE proc_INV_GetInvoiceItems(Id INT)
BEGIN
	SELECT * FROM INV_InvoiceItem WHERE id_Invoice = Id ORDER BY `Order`;
END //

CREATE PROCEDURE proc_INV_GetAllGroups()
BEGIN
	SELECT id_Group, Name FROM INV_Group ORDER BY Name;
END //

-- Outstanding amount of a firm's issued invoices: what is still to be paid on the unpaid ones
CREATE PROCEDURE proc_INV_GetSendingInvoicingOutstanding(id_Contact UUID)
BEGIN
	SELECT IFNULL(SUM(i.ToBePaid), 0) FROM INV_Invoice i
	WHERE i.id_Contact = id_Contact AND i.Incoming = 0 AND i.DatumUhrady IS NULL;
END //

CREATE PROCEDURE proc_INV_GetIssuedInvoicesOutstanding(id_Contact UUID)
BEGIN
	CALL proc_INV_GetSendingInvoicingOutstanding(id_Contact);
END //

-- A firm's issued invoices per year of issue, with or without VAT
CREATE PROCEDURE proc_INV_GetSendingInvoicingSummary(id_Contact UUID, showWithDPH BOOLEAN)
BEGIN
	SELECT YEAR(i.DatumVystaveni) AS `Year`,
		SUM(i.Amount + CASE WHEN showWithDPH THEN IFNULL(i.DPH, 0) ELSE 0 END) AS Amount
	FROM INV_Invoice i WHERE i.id_Contact = id_Contact AND i.Incoming = 0
	GROUP BY YEAR(i.DatumVystaveni) ORDER BY `Year` DESC;
END //

CREATE PROCEDURE proc_INV_GetIssuedInvoicesSummary(id_Contact UUID, showWithDPH BOOLEAN)
BEGIN
	CALL proc_INV_GetSendingInvoicingSummary(id_Contact, showWithDPH);
END //

CREATE PROCEDURE proc_INV_GetAllMySendingInvoices()
BEGIN
	SELECT * FROM INV_InvoiceList WHERE Incoming = 0 ORDER BY DatumVystaveni DESC;
END //

-- A firm's invoices of one direction, by due date (Ixleria.Invoicing) or by date of issue (Talteria.CRM.Invoicing)
CREATE PROCEDURE proc_INV_GetInvoicesForFirm(id_Contact UUID, Incoming BOOLEAN,
	DatumSplatnostiOd DATETIME(3), DatumSplatnostiDo DATETIME(3),
	DatumVystaveniOd DATETIME(3), DatumVystaveniDo DATETIME(3))
BEGIN
	SELECT * FROM INV_InvoiceList i WHERE i.id_Contact = id_Contact AND i.Incoming = Incoming
		AND (DatumSplatnostiOd IS NULL OR i.DatumSplatnosti >= DatumSplatnostiOd)
		AND (DatumSplatnostiDo IS NULL OR i.DatumSplatnosti <= DatumSplatnostiDo)
		AND (DatumVystaveniOd IS NULL OR i.DatumVystaveni >= DatumVystaveniOd)
		AND (DatumVystaveniDo IS NULL OR i.DatumVystaveni <= DatumVystaveniDo)
	ORDER BY i.DatumVystaveni DESC;
END //

CREATE PROCEDURE proc_INV_GetIssuedInvoices(id_Contact UUID, DatumSplatnostiOd DATETIME(3),
	DatumSplatnostiDo DATETIME(3), DatumVystaveniOd DATETIME(3), DatumVystaveniDo DATETIME(3))
BEGIN
	CALL proc_INV_GetInvoicesForFirm(id_Contact, 0, DatumSplatnostiOd, DatumSplatnostiDo, DatumVystaveniOd, DatumVystaveniDo);
END //

CREATE PROCEDURE proc_INV_GetSendingInvoices(id_Contact UUID, DatumSplatnostiOd DATETIME(3),
	DatumSplatnostiDo DATETIME(3))
BEGIN
	CALL proc_INV_GetInvoicesForFirm(id_Contact, 0, DatumSplatnostiOd, DatumSplatnostiDo, NULL, NULL);
END //

CREATE PROCEDURE proc_INV_GetReceivedInvoices(id_Contact UUID, DatumSplatnostiOd DATETIME(3),
	DatumSplatnostiDo DATETIME(3), DatumVystaveniOd DATETIME(3), DatumVystaveniDo DATETIME(3))
BEGIN
	CALL proc_INV_GetInvoicesForFirm(id_Contact, 1, DatumSplatnostiOd, DatumSplatnostiDo, DatumVystaveniOd, DatumVystaveniDo);
END //

CREATE PROCEDURE proc_INV_GetIncommingInvoices(id_Contact UUID, DatumSplatnostiOd DATETIME(3),
	DatumSplatnostiDo DATETIME(3))
BEGIN
	CALL proc_INV_GetInvoicesForFirm(id_Contact, 1, DatumSplatnostiOd, DatumSplatnostiDo, NULL, NULL);
END //

-- Orders (OrderDataServices / OrderItemDataServices)
CREATE PROCEDURE proc_INV_CreateOrder(id_Contact UUID, Number VARCHAR(50), Description LONGTEXT,
	IncomingInvoiceNumber VARCHAR(50), AccomplishmentPromissed DATETIME(3),
	AccomplishedOn DATETIME(3), CreatedDateInMoney DATETIME(3), Price DECIMAL(19,4),
	IsIncoming BOOLEAN, IdOffer DECIMAL(19,4), OUT IdOrder INT)
BEGIN
	INSERT INTO INV_Order (id_Contact, Number, Description, IncomingInvoiceNumber,
		AccomplishmentPromissed, AccomplishedOn, CreatedDateInMoney, Price, IsIncoming, IdOffer)
	VALUES (id_Contact, Number, Description, IncomingInvoiceNumber, AccomplishmentPromissed,
		AccomplishedOn, CreatedDateInMoney, Price, IsIncoming, IdOffer);
	SET IdOrder = LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_INV_UpdateOrder(id_Contact UUID, Number VARCHAR(50), Description LONGTEXT,
	IncomingInvoiceNumber VARCHAR(50), AccomplishmentPromissed DATETIME(3),
	AccomplishedOn DATETIME(3), CreatedDateInMoney DATETIME(3), Price DECIMAL(19,4),
	IsIncoming BOOLEAN, IdOffer DECIMAL(19,4), IdOrder INT)
BEGIN
	UPDATE INV_Order o SET o.id_Contact = id_Contact, o.Number = Number, o.Description = Description,
		o.IncomingInvoiceNumber = IncomingInvoiceNumber, o.AccomplishmentPromissed = AccomplishmentPromissed,
		o.AccomplishedOn = AccomplishedOn, o.CreatedDateInMoney = CreatedDateInMoney, o.Price = Price,
		o.IsIncoming = IsIncoming, o.IdOffer = IdOffer
	WHERE o.id_Order = IdOrder;
END //

CREATE PROCEDURE proc_INV_GetAllOrdersForExport(Incoming BOOLEAN)
BEGIN
	SELECT * FROM INV_Order WHERE IsIncoming = Incoming ORDER BY id_Order;
END //

CREATE PROCEDURE proc_INV_GetOrdersForContactById(id_Contact UUID, IncomingOrders BOOLEAN)
BEGIN
	SELECT * FROM INV_Order o WHERE o.id_Contact = id_Contact AND o.IsIncoming = IncomingOrders
	ORDER BY o.CreatedDateInMoney DESC;
END //

CREATE PROCEDURE proc_INV_GetOrderById(id_Order INT)
BEGIN
	SELECT * FROM INV_Order o WHERE o.id_Order = id_Order;
END //

CREATE PROCEDURE proc_INV_GetItemsForOrder(Id INT)
BEGIN
	SELECT * FROM INV_OrderItem WHERE id_Order = Id ORDER BY `Order`;
END //

CREATE PROCEDURE proc_INV_DeleteAllOrderItems(id_Order INT)
BEGIN
	DELETE FROM INV_OrderItem WHERE INV_OrderItem.id_Order = id_Order;
END //

CREATE PROCEDURE proc_INV_CreateOrderItem(`Order` INT, id_Order INT, Description VARCHAR(50),
	ProductNumber VARCHAR(50), PriceForUnitWithoutVATRate DECIMAL(19,4), VATRate DECIMAL(19,4),
	Amount DECIMAL(19,4), UnitOfAmount VARCHAR(50), TypeOfWarrant VARCHAR(50), Warrant DECIMAL(19,4),
	StoreItem BOOLEAN)
BEGIN
	INSERT INTO INV_OrderItem (id_Order, `Order`, Description, ProductNumber,
		PriceForUnitWithoutVATRate, VATRate, Amount, UnitOfAmount, TypeOfWarrant, Warrant, StoreItem)
	VALUES (id_Order, `Order`, Description, ProductNumber, PriceForUnitWithoutVATRate, VATRate,
		Amount, UnitOfAmount, TypeOfWarrant, Warrant, StoreItem);
END //

DELIMITER ;

DELIMITER //

-- The firms the Money S3 export hands to Money S3 (ExportService.MainClass.RunExport through
-- Contacts.GetFirmsToExport): every active firm.
CREATE PROCEDURE proc_CON_GetAllFirmsToExport()
BEGIN
	SELECT c.id_Contact FROM Contact c WHERE c.ContactType = 0 AND c.IsActive = 1 ORDER BY c.Name;
END //

-- One user value of a contact (UserFieldsDB, read by the Money S3 export for each firm): the
-- value of the UserField column named, '' when the column or the value is missing.
CREATE PROCEDURE proc_UF_GetUserValueForEntity(ExternalId VARCHAR(255), ExternalType INT, ColumnName VARCHAR(255))
BEGIN
	IF EXISTS (SELECT 1 FROM information_schema.COLUMNS c WHERE c.TABLE_SCHEMA = DATABASE()
		AND c.TABLE_NAME = 'UserField' AND c.COLUMN_NAME = ColumnName) THEN
		SET @uf_ExternalId = ExternalId;
		SET @uf_sql = CONCAT('SELECT IFNULL(MAX(`', ColumnName, '`), '''') FROM UserField WHERE ExternalId = ?');
		PREPARE uf_statement FROM @uf_sql;
		EXECUTE uf_statement USING @uf_ExternalId;
		DEALLOCATE PREPARE uf_statement;
	ELSE
		SELECT '';
	END IF;
END //

DELIMITER ;

-- The Omega link (namespace Omega): invoicing requests to the Omega accounting program with their
-- items and Omega's lists, the record of periodical requests sent, and Omega's invoices as the CRM
-- keeps them. OMEGA_Partner and OMEGA_Faktura stand in for the Omega program's own data (its
-- partners and issued invoices), which the manager's /omegaimport batch reads.
CREATE TABLE OMEGA_ItemType (Id INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE OMEGA_ProductGroup (Id INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE OMEGA_Unit (Id INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(20) NOT NULL);
CREATE TABLE OMEGA_TaxRate (Id INT AUTO_INCREMENT PRIMARY KEY, Name DECIMAL(5,2) NOT NULL);
CREATE TABLE OMEGA_InvoicingType (Id INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE OMEGA_Currency (Id INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(10) NOT NULL);

INSERT INTO OMEGA_ItemType (Name) VALUES ('Služba'), ('Zboží');
INSERT INTO OMEGA_ProductGroup (Name) VALUES ('Licence'), ('Servis'), ('Školení');
INSERT INTO OMEGA_Unit (Name) VALUES ('ks'), ('hod'), ('měs');
INSERT INTO OMEGA_TaxRate (Name) VALUES (20), (10), (0);
INSERT INTO OMEGA_InvoicingType (Name) VALUES ('Faktura'), ('Zálohová faktura');
INSERT INTO OMEGA_Currency (Name) VALUES ('EUR'), ('CZK');
-- the lists are configuration: kept by "delete all data", exported and imported by the manager
INSERT INTO KeptTables (TableName, IsConfig) VALUES ('OMEGA_ItemType', 1), ('OMEGA_ProductGroup', 1),
	('OMEGA_Unit', 1), ('OMEGA_TaxRate', 1), ('OMEGA_InvoicingType', 1), ('OMEGA_Currency', 1);

CREATE TABLE OMEGA_Invoicing (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	IdFirm UUID NOT NULL,
	Description VARCHAR(1000) NULL,
	DateOfExposition DATETIME(3) NOT NULL,
	DateOfTaxFilling DATETIME(3) NOT NULL,
	IdInvoicingType INT NOT NULL,
	IdContactPerson UUID NULL,
	OrderNumber VARCHAR(50) NULL,
	IdCurrency INT NOT NULL,
	IdApplicant INT NOT NULL,
	Periodical BOOLEAN NOT NULL,
	PeriodicalIsActive BOOLEAN NOT NULL,
	DateOfPeriodicalBegin DATETIME(3) NULL
);

CREATE TABLE OMEGA_InvoicingItem (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	IdInvoicing INT NOT NULL,
	Description VARCHAR(1000) NULL,
	IdItemType INT NOT NULL,
	IdProductGroup INT NOT NULL,
	Amount DECIMAL(19,4) NOT NULL,
	IdUnit INT NOT NULL,
	UnitPrice DECIMAL(19,4) NOT NULL,
	IdTaxRate INT NOT NULL
);

CREATE TABLE OMEGA_PeriodicalInvoicingSended (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	IdInvoicing INT NOT NULL,
	DateSended DATETIME(3) NOT NULL
);

CREATE TABLE OMEGA_Invoice (
	Id INT PRIMARY KEY,
	IdPartner INT NOT NULL,
	Number VARCHAR(50) NULL,
	DateOfExposition DATETIME(3) NOT NULL,
	DueDate DATETIME(3) NOT NULL,
	Amount DECIMAL(19,4) NOT NULL,
	ToBePaid DECIMAL(19,4) NOT NULL
);

CREATE TABLE OMEGA_Partner (
	ID INT PRIMARY KEY,
	Phone VARCHAR(50), Fax VARCHAR(50), EMail VARCHAR(100), Http VARCHAR(120),
	PartnerFirmaMeno VARCHAR(80), PartnerFirmaStredisko VARCHAR(100), PartnerICO VARCHAR(20),
	PartnerDIC VARCHAR(20), PartnerDICX VARCHAR(20), PartnerUlica VARCHAR(100),
	PartnerMesto VARCHAR(100), PartnerPSC VARCHAR(20), PartnerStat VARCHAR(100),
	Poznamka LONGTEXT, KontaktneOsoby LONGTEXT
);

CREATE TABLE OMEGA_Faktura (
	ID INT PRIMARY KEY,
	PartnerID INT NOT NULL,
	CisloDokladu VARCHAR(50),
	DatumVystavenia DATETIME(3) NOT NULL,
	DatumSplatnosti DATETIME(3) NOT NULL,
	Suma DECIMAL(19,4) NOT NULL,
	Uhradene DECIMAL(19,4) NOT NULL DEFAULT 0
);

DELIMITER //

CREATE PROCEDURE proc_OMEGA_GetAllItemType() BEGIN SELECT Id, Name FROM OMEGA_ItemType ORDER BY Name; END //
CREATE PROCEDURE proc_OMEGA_GetAllProductGroup() BEGIN SELECT Id, Name FROM OMEGA_ProductGroup ORDER BY Name; END //
CREATE PROCEDURE proc_OMEGA_GetAllUnit() BEGIN SELECT Id, Name FROM OMEGA_Unit ORDER BY Name; END //
CREATE PROCEDURE proc_OMEGA_GetAllTaxRate() BEGIN SELECT Id, Name FROM OMEGA_TaxRate ORDER BY Name DESC; END //
CREATE PROCEDURE proc_OMEGA_GetAllInvoicingType() BEGIN SELECT Id, Name FROM OMEGA_InvoicingType ORDER BY Id; END //
CREATE PROCEDURE proc_OMEGA_GetAllCurrency() BEGIN SELECT Id, Name FROM OMEGA_Currency ORDER BY Id; END //

-- Invoicings with the applicant's user name.
CREATE PROCEDURE proc_OMEGA_GetInvoicingById(Id INT)
BEGIN
	SELECT i.*, u.Name AS Applicant FROM OMEGA_Invoicing i LEFT JOIN Users u ON u.UserID = i.IdApplicant
	WHERE i.Id = Id;
END //

CREATE PROCEDURE proc_OMEGA_GetInvoicingForFirm(IdFirm UUID, Periodical BOOLEAN)
BEGIN
	SELECT i.*, u.Name AS Applicant FROM OMEGA_Invoicing i LEFT JOIN Users u ON u.UserID = i.IdApplicant
	WHERE i.IdFirm = IdFirm AND i.Periodical = Periodical ORDER BY i.DateOfExposition DESC, i.Id DESC;
END //

-- Periodical requests are sent once a month: those active, begun, and not sent this month.
CREATE PROCEDURE proc_OMEGA_GetPeriodicalInvoicingForSending()
BEGIN
	SELECT i.*, u.Name AS Applicant FROM OMEGA_Invoicing i LEFT JOIN Users u ON u.UserID = i.IdApplicant
	WHERE i.Periodical = 1 AND i.PeriodicalIsActive = 1
		AND (i.DateOfPeriodicalBegin IS NULL OR i.DateOfPeriodicalBegin <= NOW())
		AND NOT EXISTS (SELECT 1 FROM OMEGA_PeriodicalInvoicingSended s WHERE s.IdInvoicing = i.Id
			AND YEAR(s.DateSended) = YEAR(NOW()) AND MONTH(s.DateSended) = MONTH(NOW()))
	ORDER BY i.Id;
END //

CREATE PROCEDURE proc_OMEGA_CreateInvoicing(IdFirm UUID, Description VARCHAR(1000), DateOfExposition DATETIME(3),
	DateOfTaxFilling DATETIME(3), IdInvoicingType INT, IdContactPerson UUID, OrderNumber VARCHAR(50), IdCurrency INT,
	IdApplicant INT, Periodical BOOLEAN, PeriodicalIsActive BOOLEAN, DateOfPeriodicalBegin DATETIME(3))
BEGIN
	INSERT INTO OMEGA_Invoicing (IdFirm, Description, DateOfExposition, DateOfTaxFilling, IdInvoicingType,
		IdContactPerson, OrderNumber, IdCurrency, IdApplicant, Periodical, PeriodicalIsActive, DateOfPeriodicalBegin)
	VALUES (IdFirm, Description, DateOfExposition, DateOfTaxFilling, IdInvoicingType, IdContactPerson, OrderNumber,
		IdCurrency, IdApplicant, Periodical, PeriodicalIsActive, DateOfPeriodicalBegin);
	SELECT LAST_INSERT_ID() AS Id;
END //

CREATE PROCEDURE proc_OMEGA_UpdateInvoicing(Id INT, IdFirm UUID, Description VARCHAR(1000), DateOfExposition DATETIME(3),
	DateOfTaxFilling DATETIME(3), IdInvoicingType INT, IdContactPerson UUID, OrderNumber VARCHAR(50), IdCurrency INT,
	IdApplicant INT, Periodical BOOLEAN, PeriodicalIsActive BOOLEAN, DateOfPeriodicalBegin DATETIME(3))
BEGIN
	UPDATE OMEGA_Invoicing i SET i.IdFirm = IdFirm, i.Description = Description, i.DateOfExposition = DateOfExposition,
		i.DateOfTaxFilling = DateOfTaxFilling, i.IdInvoicingType = IdInvoicingType, i.IdContactPerson = IdContactPerson,
		i.OrderNumber = OrderNumber, i.IdCurrency = IdCurrency, i.IdApplicant = IdApplicant, i.Periodical = Periodical,
		i.PeriodicalIsActive = PeriodicalIsActive, i.DateOfPeriodicalBegin = DateOfPeriodicalBegin
	WHERE i.Id = Id;
END //

CREATE PROCEDURE proc_OMEGA_GetInvoicingItems(IdInvoicing INT)
BEGIN
	SELECT * FROM OMEGA_InvoicingItem i WHERE i.IdInvoicing = IdInvoicing ORDER BY i.Id;
END //

CREATE PROCEDURE proc_OMEGA_CreateInvoicingItem(IdInvoicing INT, Description VARCHAR(1000), IdItemType INT,
	IdProductGroup INT, Amount DECIMAL(19,4), IdUnit INT, UnitPrice DECIMAL(19,4), IdTaxRate INT)
BEGIN
	INSERT INTO OMEGA_InvoicingItem (IdInvoicing, Description, IdItemType, IdProductGroup, Amount, IdUnit, UnitPrice, IdTaxRate)
	VALUES (IdInvoicing, Description, IdItemType, IdProductGroup, Amount, IdUnit, UnitPrice, IdTaxRate);
	SELECT LAST_INSERT_ID() AS Id;
END //

CREATE PROCEDURE proc_OMEGA_DeleteInvoicingItems(IdInvoicing INT)
BEGIN
	DELETE FROM OMEGA_InvoicingItem WHERE OMEGA_InvoicingItem.IdInvoicing = IdInvoicing;
END //

CREATE PROCEDURE proc_OMEGA_AddPeriodicalInvoicingSended(IdInvoicing INT)
BEGIN
	INSERT INTO OMEGA_PeriodicalInvoicingSended (IdInvoicing, DateSended) VALUES (IdInvoicing, NOW(3));
	SELECT LAST_INSERT_ID() AS Id;
END //

-- A firm's invoices: those of the Omega partner whose id the firm carries (Contact.OmegaId).
CREATE PROCEDURE proc_OMEGA_GetInvoiceForFirm(IdFirm UUID, DateFrom DATETIME(3), DateTo DATETIME(3))
BEGIN
	SELECT i.* FROM OMEGA_Invoice i JOIN Contact c ON c.OmegaId = i.IdPartner
	WHERE c.id_Contact = IdFirm AND (DateFrom IS NULL OR i.DateOfExposition >= DateFrom)
		AND (DateTo IS NULL OR i.DateOfExposition <= DateTo)
	ORDER BY i.DateOfExposition DESC;
END //

CREATE PROCEDURE proc_OMEGA_CreateInvoice(Id INT, IdPartner INT, Number VARCHAR(50), DateOfExposition DATETIME(3),
	DueDate DATETIME(3), Amount DECIMAL(19,4), ToBePaid DECIMAL(19,4))
BEGIN
	REPLACE INTO OMEGA_Invoice (Id, IdPartner, Number, DateOfExposition, DueDate, Amount, ToBePaid)
	VALUES (Id, IdPartner, Number, DateOfExposition, DueDate, Amount, ToBePaid);
END //

CREATE PROCEDURE proc_OMEGA_GetAllPartners() BEGIN SELECT * FROM OMEGA_Partner ORDER BY ID; END //
CREATE PROCEDURE proc_OMEGA_GetAllInvoices() BEGIN SELECT * FROM OMEGA_Faktura ORDER BY ID; END //

CREATE PROCEDURE proc_OMEGA_UpdateOmegaId(OmegaId INT, IdFirm UUID)
BEGIN
	UPDATE Contact c SET c.OmegaId = OmegaId WHERE c.id_Contact = IdFirm;
END //

DELIMITER ;

-- The ABRA accounting program, reached only through the proc_ABRA_* procedures: its firms (Kod is
-- its customer code; a CRM firm is the ABRA firm of its ImportedId, Type its contact type) and
-- its issued and received invoices. The invoice procedures take their filter as SQL text
-- (@Condition: "WHERE Contact.ImportedID = n AND Contact.Type = t [AND Datuct >= {d '...'}]").
CREATE TABLE ABRA_Contact (
	ImportedID INT NOT NULL,
	Type INT NOT NULL,
	Kod VARCHAR(50) NULL,
	Name VARCHAR(100) NOT NULL,
	PRIMARY KEY (ImportedID, Type)
);

CREATE TABLE ABRA_Invoice (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	ImportedID INT NOT NULL,
	Type INT NOT NULL,
	Incoming BOOLEAN NOT NULL,
	Number VARCHAR(50) NOT NULL,
	Text VARCHAR(1000) NULL,
	Datuct DATETIME(3) NOT NULL,
	DZO_Date DATETIME(3) NOT NULL,
	Amount DECIMAL(19,4) NOT NULL,
	Center VARCHAR(50) NULL,
	IsPaid BOOLEAN NOT NULL DEFAULT 0
);

-- CRM firms merged with ABRA firms (IdTorlafen: the firm's number in the CRM, IdAbra: the ABRA
-- customer code).
CREATE TABLE ABRA_Merge (
	IdTorlafen INT NOT NULL,
	IdAbra VARCHAR(50) NOT NULL,
	IdContact UUID NOT NULL,
	PRIMARY KEY (IdTorlafen, IdAbra)
);

-- The invoicing requests of the CRM (ABRA CreateInvoice): a one-off request, or a periodical one
-- (Active) that the periodical batch copies into a one-off request (IDPeriodicalInvoicing) every
-- Cycle months from DateOfSending while IsPeriodicalInvoicingActive. InvoicingTypeID 1 is an
-- internal invoice (its StatusID: 1 new, 2 approved, 3 refused); IDFromAbra is the number the
-- accounting gave the invoice. The items: ItemType 1 text, 2 a sum, 3 units x unit price (the
-- numbers as the page sends them, a dot the decimal separator).
CREATE TABLE INV_Invoicing (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	CXIdHq UUID NOT NULL,
	CXUserId INT NULL,
	CXContactPersonId UUID NULL,
	ProjectID INT NULL,
	DateFrom DATETIME(3) NULL,
	DateTo DATETIME(3) NULL,
	Cycle INT NULL,
	Active BOOLEAN NOT NULL DEFAULT 0,
	Text VARCHAR(500) NULL,
	NumberOfOrder VARCHAR(50) NULL,
	TotalPrice VARCHAR(200) NULL,
	Currency VARCHAR(10) NULL,
	DateOfSending DATETIME(3) NULL,
	IDFromAbra VARCHAR(50) NULL,
	IsPeriodicalInvoicingActive BOOLEAN NOT NULL DEFAULT 0,
	InvoicingTypeID INT NOT NULL DEFAULT 0,
	AuthorizedPersonID INT NULL,
	StatusID INT NULL,
	IDPeriodicalInvoicing INT NULL,
	IsInternalInvoice BOOLEAN AS (InvoicingTypeID = 1) VIRTUAL,
	KEY (CXIdHq)
);

CREATE TABLE INV_InvoicingItem (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	InvoiceID INT NOT NULL,
	ItemType INT NOT NULL,
	ItemText VARCHAR(200) NULL,
	ItemAmount VARCHAR(100) NULL,
	ItemUnit VARCHAR(50) NULL,
	ItemTyp VARCHAR(25) NULL,
	ItemSummary VARCHAR(100) NULL,
	ItemVAT VARCHAR(20) NULL,
	ItemTypeID INT NULL,
	GroupID INT NULL,
	KEY (InvoiceID)
);

-- The mails of the periodical batch, queued for sending.
CREATE TABLE INV_InvoicingEmail (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	IDPeriodicalInvoicing INT NOT NULL,
	InvoicingId INT NOT NULL,
	EmailMessage LONGTEXT NULL,
	EmailMessageSubject VARCHAR(500) NULL,
	Recipient VARCHAR(100) NULL,
	IsInternalInvoice BOOLEAN NOT NULL,
	CreatedDate DATETIME(3) NOT NULL
);

-- Lists of the requests: item types, the groups an item is booked to (with the group's mail;
-- also the people who approve an internal invoice) and the states of an internal invoice.
CREATE TABLE ABRA_InvoiceItemType (Id_InvoiceItemType INT PRIMARY KEY, TypeName VARCHAR(100) NOT NULL);
CREATE TABLE ABRA_Group (PGId INT PRIMARY KEY, PGName VARCHAR(100) NOT NULL, Email VARCHAR(100) NULL);
CREATE TABLE ABRA_InvoicingStatus (StatusID INT PRIMARY KEY, StatusName VARCHAR(50) NOT NULL);
INSERT INTO ABRA_InvoiceItemType VALUES (1, 'Služby'), (2, 'Licence'), (3, 'Zboží');
INSERT INTO ABRA_Group VALUES (1, 'BSG', 'bsg@localhost'), (2, 'Vývoj', 'vyvoj@localhost'), (3, 'Obchod', 'obchod@localhost');
INSERT INTO ABRA_InvoicingStatus VALUES (1, 'Nová'), (2, 'Schválená'), (3, 'Zamítnutá');
INSERT INTO KeptTables (TableName, IsConfig) VALUES ('ABRA_InvoiceItemType', 1), ('ABRA_Group', 1), ('ABRA_InvoicingStatus', 1);
-- The activity a new request makes (appSetting CreatedInvoiceRelatedActivityId).
INSERT INTO ACT_ActivityType (id_ActivityType, IconPath, Name, ActivityKind, IsStandard) VALUES (800, '/ico_other.gif', 'Žádost o fakturaci', 0, 0);

-- Price offers made to customers
CREATE TABLE PRICELIST_Offer (
	Id INT AUTO_INCREMENT PRIMARY KEY,
	IdCustomer UUID NOT NULL,
	Number VARCHAR(50) NOT NULL,
	Name VARCHAR(200) NULL,
	DateOfOffer DATETIME(3) NOT NULL,
	Price DECIMAL(19,4) NOT NULL,
	KEY (IdCustomer)
);

DELIMITER //

CREATE PROCEDURE proc_ABRA_GetInvoicesByCondition(Incoming BOOLEAN, `Condition` VARCHAR(4000))
BEGIN
	SET @sql = CONCAT('SELECT i.Number, Contact.Name, i.Text, i.Datuct AS InvoiceDate, i.DZO_Date, i.Amount, i.Center, i.IsPaid ',
		'FROM ABRA_Invoice i JOIN ABRA_Contact Contact ON Contact.ImportedID = i.ImportedID AND Contact.Type = i.Type ',
		`Condition`, ' AND i.Incoming = ', Incoming, ' ORDER BY i.Datuct');
	PREPARE stmt FROM @sql;
	EXECUTE stmt;
	DEALLOCATE PREPARE stmt;
END //

CREATE PROCEDURE proc_ABRA_GetSentInvoices(`Condition` VARCHAR(4000))
BEGIN
	CALL proc_ABRA_GetInvoicesByCondition(0, `Condition`);
END //

CREATE PROCEDURE proc_ABRA_GetIncommingInvoices(`Condition` VARCHAR(4000))
BEGIN
	CALL proc_ABRA_GetInvoicesByCondition(1, `Condition`);
END //

-- ABRA link (TALTERIA.CRM.ABRA): the firm's invoices in ABRA, this year's and all; ABRA firms merged with CRM
-- firms; the invoicing requests of the CRM (CreateInvoice, the lists of the Abra tab, the firm's
-- invoicing tab) and their lists.
CREATE PROCEDURE proc_ABRA_GetInvoiceSumTotal(id_contact UUID)
BEGIN
	SELECT IFNULL(SUM(CASE WHEN YEAR(i.Datuct) = YEAR(NOW()) THEN i.Amount END), 0) AS SumYearTotal, IFNULL(SUM(i.Amount), 0) AS SumTotal
	FROM Contact c JOIN ABRA_Invoice i ON i.ImportedID = c.ImportedId AND i.Type = c.ContactType
	WHERE c.id_Contact = id_contact AND i.Incoming = 0;
END //

-- All invoices ABRA issued to the firms it shares with the CRM.
CREATE PROCEDURE proc_ABRA_GetAllMySentInvoices()
BEGIN
	SELECT i.Number, Contact.Name, i.Text, i.Datuct AS InvoiceDate, i.DZO_Date, i.Amount, i.Center, i.IsPaid
	FROM ABRA_Invoice i JOIN ABRA_Contact Contact ON Contact.ImportedID = i.ImportedID AND Contact.Type = i.Type
	WHERE i.Incoming = 0 AND EXISTS (SELECT 1 FROM Contact c WHERE c.ImportedId = i.ImportedID AND c.ContactType = i.Type)
	ORDER BY i.Datuct DESC;
END //

CREATE PROCEDURE proc_ABRA_GetAllAbraContacts()
BEGIN
	SELECT a.ImportedID, a.Type, a.Kod, a.Name FROM ABRA_Contact a ORDER BY a.Name;
END //

-- The CRM firms (of a name starting with the filter) with the ABRA firm each is merged with.
CREATE PROCEDURE proc_ABRA_GetAbraTorlafenMergedContactsV2(FirmsFilter VARCHAR(20))
BEGIN
	SELECT c.id_Contact, c.Name, c.ImportedId, m.IdTorlafen, m.IdAbra, a.Name AS AbraName
	FROM Contact c LEFT JOIN ABRA_Merge m ON m.IdContact = c.id_Contact
		LEFT JOIN ABRA_Contact a ON a.Kod = m.IdAbra
	WHERE c.ContactType <> 1 AND c.DeletedDate IS NULL AND c.Name LIKE CONCAT(IFNULL(FirmsFilter, ''), '%')
	ORDER BY c.Name;
END //

-- Merging gives the CRM firm the ABRA firm's number, so that ABRA's invoices of it are the firm's.
CREATE PROCEDURE proc_ABRA_MergeTorlafenWithAbra(IdTorlafen INT, IdAbra VARCHAR(50), IdContact UUID)
BEGIN
	INSERT INTO ABRA_Merge (IdTorlafen, IdAbra, IdContact) VALUES (IdTorlafen, IdAbra, IdContact)
		ON DUPLICATE KEY UPDATE IdContact = VALUES(IdContact);
	UPDATE Contact c JOIN ABRA_Contact a ON a.Kod = IdAbra SET c.ImportedId = a.ImportedID WHERE c.id_Contact = IdContact;
END //

CREATE PROCEDURE proc_ABRA_UnMergeTorlafenWithAbra(IdTorlafen INT, IdAbra VARCHAR(50))
BEGIN
	UPDATE Contact c JOIN ABRA_Merge m ON m.IdContact = c.id_Contact SET c.ImportedId = NULL
	WHERE m.IdTorlafen = IdTorlafen AND m.IdAbra = IdAbra;
	DELETE FROM ABRA_Merge WHERE ABRA_Merge.IdTorlafen = IdTorlafen AND ABRA_Merge.IdAbra = IdAbra;
END //

-- The ABRA firms no CRM firm is merged with, less those of the numbers given
-- (<Root><Item Id="5"/>...</Root>).
CREATE PROCEDURE proc_ABRA_GetAbraContactsForMerge(ExcludedIds LONGTEXT)
BEGIN
	SELECT a.ImportedID, a.Type, a.Kod, a.Name FROM ABRA_Contact a
	WHERE NOT EXISTS (SELECT 1 FROM ABRA_Merge m WHERE m.IdAbra = a.Kod)
		AND FIND_IN_SET(a.ImportedID, REPLACE(ExtractValue(IFNULL(ExcludedIds, '<Root/>'), '//Item/@Id'), ' ', ',')) = 0
	ORDER BY a.Name;
END //

CREATE PROCEDURE proc_ABRA_GetAllInvoiceItemTypes()
BEGIN
	SELECT t.Id_InvoiceItemType, t.TypeName FROM ABRA_InvoiceItemType t ORDER BY t.Id_InvoiceItemType;
END //

CREATE PROCEDURE proc_ABRA_GetAllGroups()
BEGIN
	SELECT g.PGId, g.PGName, g.Email FROM ABRA_Group g ORDER BY g.PGName;
END //

CREATE PROCEDURE proc_ABRA_GetGroupEmail(groupID INT)
BEGIN
	SELECT g.Email FROM ABRA_Group g WHERE g.PGId = groupID;
END //

-- A new request; returns its id. Active: a periodical request.
CREATE PROCEDURE proc_ABRA_AddInvoicing(CXUserID INT, ProjectID INT, DateFrom DATETIME(3), DateTo DATETIME(3),
	IsPeriodicalInvoiceActive BOOLEAN, Cycle INT, Active BOOLEAN, Text VARCHAR(500), NumberOfOrder VARCHAR(50),
	TotalPrice VARCHAR(200), Currency VARCHAR(10), CXContactPersonId UUID, CXIdHq UUID, DateOfSending DATETIME(3),
	InvoicingTypeID INT, AuthorizedPersonID INT, StatusID INT)
BEGIN
	INSERT INTO INV_Invoicing (CXIdHq, CXUserId, CXContactPersonId, ProjectID, DateFrom, DateTo, Cycle, Active, Text,
		NumberOfOrder, TotalPrice, Currency, DateOfSending, IsPeriodicalInvoicingActive, InvoicingTypeID,
		AuthorizedPersonID, StatusID)
	VALUES (CXIdHq, CXUserID, CXContactPersonId, ProjectID, DateFrom, DateTo, Cycle, IFNULL(Active, 0), Text,
		NumberOfOrder, TotalPrice, Currency, DateOfSending, IFNULL(IsPeriodicalInvoiceActive, 0), IFNULL(InvoicingTypeID, 0),
		AuthorizedPersonID, StatusID);
	SELECT LAST_INSERT_ID();
END //

-- Changes a request; the cycle, the date of sending, the authorised person and the state left
-- out stay as they are.
CREATE PROCEDURE proc_ABRA_UpdatePeriodicalInvoicing(ID INT, CXUserID INT, DateFrom DATETIME(3), DateTo DATETIME(3),
	IsPeriodicalInvoicingActive BOOLEAN, Cycle INT, Text VARCHAR(500), NumberOfOrder VARCHAR(50),
	TotalPrice VARCHAR(200), Currency VARCHAR(10), DateOfSending DATETIME(3), InvoicingTypeID INT,
	AuthorizedPersonID INT, StatusID INT)
BEGIN
	UPDATE INV_Invoicing i SET i.CXUserId = CXUserID, i.DateFrom = DateFrom, i.DateTo = DateTo,
		i.IsPeriodicalInvoicingActive = IFNULL(IsPeriodicalInvoicingActive, 0), i.Cycle = IFNULL(Cycle, i.Cycle),
		i.Text = Text, i.NumberOfOrder = NumberOfOrder, i.TotalPrice = TotalPrice, i.Currency = Currency,
		i.DateOfSending = IFNULL(DateOfSending, i.DateOfSending), i.InvoicingTypeID = IFNULL(InvoicingTypeID, 0),
		i.AuthorizedPersonID = IFNULL(AuthorizedPersonID, i.AuthorizedPersonID), i.StatusID = IFNULL(StatusID, i.StatusID)
	WHERE i.Id = ID;
END //

-- One item of a request; the first item of a save replaces the items stored before.
CREATE PROCEDURE proc_ABRA_AddInvoicingItem(DeleteItemsBeforeInsert BOOLEAN, InvoiceID INT, ItemType INT,
	ItemText VARCHAR(200), ItemAmount VARCHAR(100), ItemUnit VARCHAR(50), ItemTyp VARCHAR(25),
	ItemSummary VARCHAR(100), ItemVAT VARCHAR(20), ItemTypeID INT, GroupID INT)
BEGIN
	IF IFNULL(DeleteItemsBeforeInsert, 0) THEN
		DELETE FROM INV_InvoicingItem WHERE INV_InvoicingItem.InvoiceID = InvoiceID;
	END IF;
	INSERT INTO INV_InvoicingItem (InvoiceID, ItemType, ItemText, ItemAmount, ItemUnit, ItemTyp, ItemSummary, ItemVAT, ItemTypeID, GroupID)
	VALUES (InvoiceID, ItemType, ItemText, ItemAmount, ItemUnit, ItemTyp, ItemSummary, ItemVAT, ItemTypeID, GroupID);
END //

-- A request of the firm (Login: the requester's sign-in name) and its items, the columns in the
-- order of the page's own items table.
CREATE PROCEDURE proc_ABRA_GetSingleInvoicingByFirm(IdFirm UUID, IdInvoicing INT)
BEGIN
	SELECT i.Id, i.DateFrom, i.DateTo, u.Email AS Login, i.Active, i.Cycle, i.Text, i.NumberOfOrder, i.TotalPrice,
		i.Currency, i.DateOfSending, i.IDFromAbra, i.InvoicingTypeID AS InvoiceTypeID, i.AuthorizedPersonID,
		i.StatusID, i.CXUserId AS CxUserId, i.CXContactPersonId AS CxContactPersonId, i.ProjectID AS ProjectId,
		i.IsPeriodicalInvoicingActive
	FROM INV_Invoicing i LEFT JOIN Users u ON u.UserID = i.CXUserId
	WHERE i.Id = IdInvoicing AND i.CXIdHq = IdFirm;
	SELECT it.Id AS PrimaryKey, it.ItemText, it.ItemType, it.ItemVAT, it.ItemAmount, it.ItemUnit, it.ItemTyp,
		it.ItemSummary, it.ItemTypeID, t.TypeName AS ItemTypeName, it.GroupID AS ItemGroupID, g.PGName AS ItemGroupName
	FROM INV_InvoicingItem it JOIN INV_Invoicing i ON i.Id = it.InvoiceID
		LEFT JOIN ABRA_InvoiceItemType t ON t.Id_InvoiceItemType = it.ItemTypeID
		LEFT JOIN ABRA_Group g ON g.PGId = it.GroupID
	WHERE it.InvoiceID = IdInvoicing AND i.CXIdHq = IdFirm ORDER BY it.Id;
END //

CREATE PROCEDURE EditInvoiceNumber(InvoiceID INT, InvoiceNumber VARCHAR(50))
BEGIN
	UPDATE INV_Invoicing i SET i.IDFromAbra = InvoiceNumber WHERE i.Id = InvoiceID;
END //

CREATE PROCEDURE proc_ABRA_EditInvoiceStatus(InvoiceID INT, StatusID INT)
BEGIN
	UPDATE INV_Invoicing i SET i.StatusID = StatusID WHERE i.Id = InvoiceID;
END //

CREATE PROCEDURE GetContactIDFromInvocingID(InvocingID INT)
BEGIN
	SELECT i.CXIdHq FROM INV_Invoicing i WHERE i.Id = InvocingID;
END //

-- The requests of a firm, one-off (Active 0) or periodical (Active 1).
CREATE PROCEDURE proc_ABRA_GetInvoicingByFirm(IdFirm UUID, Active BOOLEAN)
BEGIN
	SELECT i.Id, i.CXUserId AS UserID, i.ProjectID, i.DateFrom, i.DateTo, i.Cycle, i.Active, i.Text, i.NumberOfOrder,
		CAST(NULLIF(REPLACE(i.TotalPrice, ' ', ''), '') AS DECIMAL(19,4)) AS TotalPrice, i.Currency, i.DateOfSending,
		i.IDFromAbra, c.ImportedId AS Contact, i.CXIdHq, i.CXContactPersonId, p.Name AS Person,
		i.IsPeriodicalInvoicingActive, i.StatusID, s.StatusName
	FROM INV_Invoicing i JOIN Contact c ON c.id_Contact = i.CXIdHq
		LEFT JOIN Contact p ON p.id_Contact = i.CXContactPersonId
		LEFT JOIN ABRA_InvoicingStatus s ON s.StatusID = i.StatusID
	WHERE i.CXIdHq = IdFirm AND i.Active = Active ORDER BY i.Id DESC;
END //

-- The lists of the Abra tab: all requests, the periodical ones, the one-off ones without a
-- number, the internal one-off ones.
CREATE VIEW INV_InvoicingList AS
	SELECT i.Id, i.CXIdHq AS id_Contact, c.Name AS FirmName, i.Text, i.DateFrom, i.DateOfSending, i.Cycle,
		i.TotalPrice, i.Currency, i.NumberOfOrder, i.IDFromAbra, i.Active, i.IsPeriodicalInvoicingActive,
		i.InvoicingTypeID, s.StatusName, u.Name AS UserName
	FROM INV_Invoicing i JOIN Contact c ON c.id_Contact = i.CXIdHq
		LEFT JOIN Users u ON u.UserID = i.CXUserId
		LEFT JOIN ABRA_InvoicingStatus s ON s.StatusID = i.StatusID //

CREATE PROCEDURE proc_ABRA_GetAllInvoices()
BEGIN
	SELECT * FROM INV_InvoicingList l ORDER BY l.Id DESC;
END //

CREATE PROCEDURE GetAllCycleInvoicing()
BEGIN
	SELECT * FROM INV_InvoicingList l WHERE l.Active = 1 ORDER BY l.FirmName, l.Id;
END //

CREATE PROCEDURE proc_ABRA_GetEmptyInvoices()
BEGIN
	SELECT * FROM INV_InvoicingList l WHERE l.Active = 0 AND IFNULL(l.IDFromAbra, '') = '' ORDER BY l.Id DESC;
END //

CREATE PROCEDURE proc_ABRA_GetInternalInvoices()
BEGIN
	SELECT * FROM INV_InvoicingList l WHERE l.Active = 0 AND l.InvoicingTypeID = 1 ORDER BY l.Id DESC;
END //

-- The periodical batch (PeriodicalInvoicingServices, Tests/Tests.aspx): the periodical
-- requests due, each made into a one-off request with its items (the template's date of sending
-- moves on by its cycle in months) and its mail queued. The mail goes to the businessman of the
-- project for an internal invoice, else to the group of its first item.
CREATE PROCEDURE proc_INV_GetPeriodicalInvoicingForSending()
BEGIN
	SELECT i.Id, IF(i.InvoicingTypeID = 1, p.BusinessmanEmail,
			(SELECT g.Email FROM INV_InvoicingItem it JOIN ABRA_Group g ON g.PGId = it.GroupID WHERE it.InvoiceID = i.Id ORDER BY it.Id LIMIT 1)) AS Recipient,
		i.IsInternalInvoice, c.Name AS ContactName, p.Name AS ProjectName
	FROM INV_Invoicing i JOIN Contact c ON c.id_Contact = i.CXIdHq
		LEFT JOIN dorledex0_sep_vprojekt p ON p.IdProject = i.ProjectID
	WHERE i.Active = 1 AND i.IsPeriodicalInvoicingActive = 1 AND i.DateOfSending <= NOW(3)
	ORDER BY i.Id;
END //

CREATE PROCEDURE proc_INV_CreateInvoicingByTemplate(IDPeriodicalInvoicing INT, OUT InvoicingId INT)
BEGIN
	INSERT INTO INV_Invoicing (CXIdHq, CXUserId, CXContactPersonId, ProjectID, DateFrom, DateTo, Active, Text,
		NumberOfOrder, TotalPrice, Currency, InvoicingTypeID, AuthorizedPersonID, StatusID, IDPeriodicalInvoicing)
	SELECT i.CXIdHq, i.CXUserId, i.CXContactPersonId, i.ProjectID, i.DateOfSending, i.DateOfSending, 0, i.Text,
		i.NumberOfOrder, i.TotalPrice, i.Currency, i.InvoicingTypeID, i.AuthorizedPersonID,
		IF(i.InvoicingTypeID = 1, 1, NULL), i.Id
	FROM INV_Invoicing i WHERE i.Id = IDPeriodicalInvoicing AND i.Active = 1;
	IF ROW_COUNT() = 0 THEN
		SET InvoicingId = -1;
	ELSE
		SET InvoicingId = LAST_INSERT_ID();
		INSERT INTO INV_InvoicingItem (InvoiceID, ItemType, ItemText, ItemAmount, ItemUnit, ItemTyp, ItemSummary, ItemVAT, ItemTypeID, GroupID)
		SELECT InvoicingId, it.ItemType, it.ItemText, it.ItemAmount, it.ItemUnit, it.ItemTyp, it.ItemSummary, it.ItemVAT, it.ItemTypeID, it.GroupID
		FROM INV_InvoicingItem it WHERE it.InvoiceID = IDPeriodicalInvoicing ORDER BY it.Id;
		UPDATE INV_Invoicing i SET i.DateOfSending = DATE_ADD(i.DateOfSending, INTERVAL GREATEST(IFNULL(i.Cycle, 1), 1) MONTH)
		WHERE i.Id = IDPeriodicalInvoicing;
	END IF;
END //

CREATE PROCEDURE proc_INV_PrepareInvoicingEmailMessage(IDPeriodicalInvoicing INT, InvoicingId INT, EmailMessage LONGTEXT,
	EmailMessageSubject VARCHAR(500), Recipient VARCHAR(100), IsInternalInvoice BOOLEAN)
BEGIN
	INSERT INTO INV_InvoicingEmail (IDPeriodicalInvoicing, InvoicingId, EmailMessage, EmailMessageSubject, Recipient, IsInternalInvoice, CreatedDate)
	VALUES (IDPeriodicalInvoicing, InvoicingId, EmailMessage, EmailMessageSubject, Recipient, IFNULL(IsInternalInvoice, 0), NOW(3));
END //

-- No row: the columns of INV_Invoicing (Talteria.CRM.Invoicing.Services.InvoicingServices.GetEmptyInvoicing).
CREATE PROCEDURE proc_INV_GetEmptyInvoicing()
BEGIN
	SELECT * FROM INV_Invoicing WHERE 1 = 0;
END //

-- A company's orders: the order numbers of its projects.
CREATE PROCEDURE proc_PROJ_GetOrdersForCompany(id_Company UUID, ShowDeactived BOOLEAN)
BEGIN
	SELECT p.IdProject, p.OrderID, p.Name, p.IsActive FROM dorledex0_sep_vprojekt p
	WHERE p.IdCustomer = id_Company AND (IFNULL(ShowDeactived, 1) OR p.IsActive = 1) ORDER BY p.Name;
END //

-- The courses a firm ordered: items of its orders (the SIS import stores course orders so)
CREATE PROCEDURE proc_INV_GetCoursesForFirm(id_Contact UUID)
BEGIN
	SELECT oi.id_OrderItem, oi.Description, o.Number, o.CreatedDateInMoney, oi.Amount
	FROM INV_Order o JOIN INV_OrderItem oi ON oi.id_Order = o.id_Order
	WHERE o.id_Contact = id_Contact AND o.IsIncoming = 0 ORDER BY o.CreatedDateInMoney DESC;
END //

CREATE PROCEDURE proc_PRICELIST_GetOffersForCustomer(IdCustomer UUID)
BEGIN
	SELECT o.Id, o.Number, o.Name, o.DateOfOffer, o.Price FROM PRICELIST_Offer o
	WHERE o.IdCustomer = IdCustomer ORDER BY o.DateOfOffer DESC;
END //

DELIMITER ;

-- The Abra tab (800: the CRM navigation's MenuAbra, shown to every user when ABRA is licensed; not in
-- the portal's tab strip) with the lists of the invoicing requests: periodical, without a number,
-- internal.
INSERT INTO Tabs (TabID, PortalID, TabOrder, Layout, AuthorizedRoles, AuthorizedEditors, AuthorizedManagers, Visible, IsSystemPage) VALUES
	(800, 0, 800, 1, 'All Users;', 'Admins;', 'Admins;', 0, 1);
INSERT INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES
	(800, 'cs-CZ', 'Abra', 'Fakturace Abra', ''), (800, 'en-GB', 'Abra', 'Abra invoicing', '');
INSERT INTO ModuleDefinitions (ModuleDefID, PortalID, FriendlyName, DesktopSrc, AccessRoles, EditRoles, ManagingRoles) VALUES
	(800, 0, 'ABRA periodical invoicing', '~/DesktopModules/ABRA/AllCycleInvoicesControl.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(801, 0, 'ABRA invoicing without a number', '~/DesktopModules/ABRA/AllEmptyInvoicesControl.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(802, 0, 'ABRA internal invoicing', '~/DesktopModules/ABRA/AllInternalInvoicesListControl.ascx', 'All Users;', 'Admins;', 'Admins;');
INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(800, 800, 800, 1, 'ContentPane', 'All Users;', 'Admins;', 'All Users;'),
	(801, 800, 801, 2, 'ContentPane', 'All Users;', 'Admins;', 'All Users;'),
	(802, 800, 802, 3, 'ContentPane', 'All Users;', 'Admins;', 'All Users;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(800, 'cs-CZ', 'Pravidelná fakturace'), (800, 'en-GB', 'Periodical invoicing'),
	(801, 'cs-CZ', 'Fakturace bez čísla faktury'), (801, 'en-GB', 'Invoicing without an invoice number'),
	(802, 'cs-CZ', 'Interní fakturace'), (802, 'en-GB', 'Internal invoicing');

-- Money S3's code tables as the CRM keeps them (TableItemDataLayer): the address keys (with the
-- colour and whether a firm's keys show in its semaphore) and the activities that a contact's
-- user fields list (UFAddressKeyFirm, UFAddressKeyPerson, UFActivityFirm: keys separated by ';').
CREATE TABLE CIGLER_AddressKey (
	id_Item INT AUTO_INCREMENT PRIMARY KEY,
	value VARCHAR(50) NOT NULL UNIQUE,
	Description VARCHAR(200) NULL,
	Color VARCHAR(50) NULL,
	DisplayInSemaphore BOOLEAN NOT NULL DEFAULT 0
);
CREATE TABLE CIGLER_Activity (
	id_Item INT AUTO_INCREMENT PRIMARY KEY,
	value VARCHAR(50) NOT NULL UNIQUE,
	Description VARCHAR(200) NULL
);
INSERT INTO CIGLER_AddressKey (value, Description, Color, DisplayInSemaphore) VALUES ('VIP', 'Významný zákazník', 'red', 1), ('OBCHOD', 'Obchodní partner', NULL, 0);
INSERT INTO CIGLER_Activity (value, Description) VALUES ('VYROBA', 'Výroba'), ('SLUZBY', 'Služby');
INSERT INTO KeptTables (TableName, IsConfig) VALUES ('CIGLER_AddressKey', 1), ('CIGLER_Activity', 1);

DELIMITER //

CREATE PROCEDURE proc_CIGLER_GetAddressKeys()
BEGIN
	SELECT k.id_Item, k.value, k.Description, k.Color, k.DisplayInSemaphore FROM CIGLER_AddressKey k ORDER BY k.value;
END //

CREATE PROCEDURE proc_CIGLER_GetActivities()
BEGIN
	SELECT a.id_Item, a.value, a.Description, CAST(NULL AS CHAR(50)) AS Color, FALSE AS DisplayInSemaphore FROM CIGLER_Activity a ORDER BY a.value;
END //

CREATE PROCEDURE proc_CIGLER_AddAddressKey(`Key` VARCHAR(50), Description VARCHAR(200))
BEGIN
	INSERT INTO CIGLER_AddressKey (value, Description) VALUES (`Key`, Description);
END //

CREATE PROCEDURE proc_CIGLER_AddActivity(`Key` VARCHAR(50), Description VARCHAR(200))
BEGIN
	INSERT INTO CIGLER_Activity (value, Description) VALUES (`Key`, Description);
END //

CREATE PROCEDURE proc_CIGLER_UpdateAddressKey(`Key` VARCHAR(50), Description VARCHAR(200))
BEGIN
	UPDATE CIGLER_AddressKey k SET k.Description = Description WHERE k.value = `Key`;
END //

CREATE PROCEDURE proc_CIGLER_UpdateActivity(`Key` VARCHAR(50), Description VARCHAR(200))
BEGIN
	UPDATE CIGLER_Activity a SET a.Description = Description WHERE a.value = `Key`;
END //

CREATE PROCEDURE proc_CIGLER_UpdateAdKeyColor(Id INT, Color VARCHAR(50), DisplayInSemaphore BOOLEAN)
BEGIN
	UPDATE CIGLER_AddressKey k SET k.Color = Color, k.DisplayInSemaphore = IFNULL(DisplayInSemaphore, 0) WHERE k.id_Item = Id;
END //

DELIMITER ;

-- The Money S3 tab (810: the CRM navigation's MenuMoneyS3, shown when Money S3 is licensed; not in
-- the portal's tab strip) with Money S3's code tables of address keys and activities.
INSERT INTO Tabs (TabID, PortalID, TabOrder, Layout, AuthorizedRoles, AuthorizedEditors, AuthorizedManagers, Visible, IsSystemPage) VALUES
	(810, 0, 810, 1, 'All Users;', 'Admins;', 'Admins;', 0, 1);
INSERT INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES
	(810, 'cs-CZ', 'Money S3', 'Money S3', ''), (810, 'en-GB', 'Money S3', 'Money S3', '');
INSERT INTO ModuleDefinitions (ModuleDefID, PortalID, FriendlyName, DesktopSrc, AccessRoles, EditRoles, ManagingRoles) VALUES
	(810, 0, 'Money S3 code table', '~/DesktopModules/MoneyS3/TableItemsControl.ascx', 'All Users;', 'Admins;', 'Admins;');
INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(810, 810, 810, 1, 'ContentPane', 'All Users;', 'Admins;', 'All Users;'),
	(811, 810, 810, 2, 'ContentPane', 'All Users;', 'Admins;', 'All Users;');
INSERT INTO ModuleSettings (ModuleID, SettingName, SettingValue) VALUES (810, 'TypeOfTableItem', 'AddressKey'), (811, 'TypeOfTableItem', 'Activity');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(810, 'cs-CZ', 'Adresní klíče'), (810, 'en-GB', 'Address keys'),
	(811, 'cs-CZ', 'Činnosti'), (811, 'en-GB', 'Activities');
