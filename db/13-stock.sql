-- 13 Stock (Talteria.CRM.Stock.DataLayer): products with their categories, measurement units and
-- statuses, and delivery bills of customers with their stock movements (transactions), each bill
-- recorded as an activity event. The names of products and categories are keys of the Languages
-- files (Translator), read in the current culture by the entities; the names of measurement units
-- and product statuses stand here per LCID.
CREATE TABLE stock_DBStatus (id INT PRIMARY KEY, Name VARCHAR(50) NOT NULL);
INSERT INTO stock_DBStatus VALUES (1, 'Vystavený'), (2, 'Stornovaný');

CREATE TABLE stock_ProductStatus (
	id INT NOT NULL,
	LCID INT NOT NULL,
	Name VARCHAR(50) NOT NULL,
	PRIMARY KEY (id, LCID)
);
INSERT INTO stock_ProductStatus VALUES (1, 1029, 'Aktivní'), (1, 2057, 'Active'), (2, 1029, 'Vyřazený'), (2, 2057, 'Discontinued');

CREATE TABLE MeasurementUnits (
	id INT NOT NULL,
	LCID INT NOT NULL,
	Name VARCHAR(50) NOT NULL,
	PRIMARY KEY (id, LCID)
);
INSERT INTO MeasurementUnits VALUES (1, 1029, 'ks'), (1, 2057, 'pcs'), (2, 1029, 'kg'), (2, 2057, 'kg'), (3, 1029, 'bal.'), (3, 2057, 'pack');

CREATE TABLE stock_ProductHierarchy (
	id INT AUTO_INCREMENT PRIMARY KEY,
	L_CategoryName VARCHAR(100) NOT NULL,
	id_ParentCategory INT NOT NULL DEFAULT 0,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE stock_Product (
	id INT AUTO_INCREMENT PRIMARY KEY,
	L_Name VARCHAR(100) NOT NULL,
	Description VARCHAR(256) NULL,
	PCode VARCHAR(32) NOT NULL,
	Price DECIMAL(19,4) NOT NULL,
	id_MeasurementUnits INT NOT NULL,
	id_stock_ProductStatus INT NOT NULL,
	id_stock_ProductHierarchy INT NOT NULL,
	KEY (PCode),
	KEY (id_stock_ProductHierarchy)
);

CREATE TABLE stock_DeliveryBill (
	id INT AUTO_INCREMENT PRIMARY KEY,
	CreatedBy INT NOT NULL,
	ModifiedBy INT NULL,
	Consignee UUID NOT NULL,
	Customer UUID NOT NULL,
	DeliveryDate DATETIME NOT NULL,
	id_stock_DBStatus INT NOT NULL DEFAULT 1,
	KEY (Customer)
);

-- The kinds of stock movements: 1 issue (a bill's goods), 2 cancel (the reversal of a cancelled bill).
CREATE TABLE stock_XType (id INT PRIMARY KEY, Name VARCHAR(50) NOT NULL);
INSERT INTO stock_XType VALUES (1, 'Výdej'), (2, 'Storno');

CREATE TABLE stock_Transaction (
	id INT AUTO_INCREMENT PRIMARY KEY,
	id_stock_DeliveryBill INT NOT NULL,
	id_stock_Product INT NOT NULL,
	Quantity DECIMAL(19,4) NOT NULL,
	id_stock_XType INT NOT NULL,
	KEY (id_stock_DeliveryBill)
);

-- The events of delivery bills (Talteria.CRM.Stock.Entities.Constants).
INSERT INTO ACT_ActivityType (id_ActivityType, IconPath, Name, ActivityKind, IsStandard) VALUES
	(1300, '/ico_meeting.gif', 'Dodací list', 0, 0),
	(1301, '/ico_meeting.gif', 'Stornovaný dodací list', 0, 0);

DELIMITER //

CREATE PROCEDURE proc_STOCK_GetAllProductsStatus(LCID INT)
BEGIN
	SELECT s.id, s.Name FROM stock_ProductStatus s WHERE s.LCID = LCID ORDER BY s.id;
END //

CREATE PROCEDURE proc_STOCK_GetDBStatusByID(id INT)
BEGIN
	SELECT s.id, s.Name FROM stock_DBStatus s WHERE s.id = id;
END //

CREATE PROCEDURE GetMeasurementUnits(LCID INT)
BEGIN
	SELECT u.id, u.Name FROM MeasurementUnits u WHERE u.LCID = LCID ORDER BY u.id;
END //

CREATE PROCEDURE GetMeasurementUnitsByID(id INT, LCID INT)
BEGIN
	SELECT u.id, u.Name FROM MeasurementUnits u WHERE u.id = id AND u.LCID = LCID;
END //

-- The product lists take the LCID, but a product's name is read by the entity (a Languages key).
CREATE PROCEDURE proc_STOCK_GetAllProducts(LCID INT)
BEGIN
	SELECT * FROM stock_Product ORDER BY PCode;
END //

CREATE PROCEDURE proc_STOCK_GetActiveProducts(id_stock_ProductStatus INT, LCID INT)
BEGIN
	SELECT * FROM stock_Product p WHERE p.id_stock_ProductStatus = id_stock_ProductStatus ORDER BY p.PCode;
END //

CREATE PROCEDURE proc_STOCK_GetProductByID(id INT)
BEGIN
	SELECT * FROM stock_Product p WHERE p.id = id;
END //

CREATE PROCEDURE proc_STOCK_GetProductByPCode(PCode VARCHAR(32))
BEGIN
	SELECT * FROM stock_Product p WHERE p.PCode = PCode;
END //

CREATE PROCEDURE proc_STOCK_GetProductByHierarchyParentID(id_stock_ProductHierarchy INT)
BEGIN
	SELECT * FROM stock_Product p WHERE p.id_stock_ProductHierarchy = id_stock_ProductHierarchy ORDER BY p.PCode;
END //

CREATE PROCEDURE proc_STOCK_CreateProduct(L_Name VARCHAR(100), Description VARCHAR(256), PCode VARCHAR(32),
	Price DECIMAL(19,4), id_MeasurementUnits INT, id_stock_ProductStatus INT, id_stock_ProductHierarchy INT)
BEGIN
	INSERT INTO stock_Product (L_Name, Description, PCode, Price, id_MeasurementUnits, id_stock_ProductStatus, id_stock_ProductHierarchy)
	VALUES (L_Name, Description, PCode, Price, id_MeasurementUnits, id_stock_ProductStatus, id_stock_ProductHierarchy);
END //

CREATE PROCEDURE proc_STOCK_UpdateProduct(id INT, L_Name VARCHAR(100), Description VARCHAR(256), PCode VARCHAR(32),
	Price DECIMAL(19,4), id_MeasurementUnits INT, id_stock_ProductStatus INT, id_stock_ProductHierarchy INT)
BEGIN
	UPDATE stock_Product p SET p.L_Name = L_Name, p.Description = Description, p.PCode = PCode, p.Price = Price,
		p.id_MeasurementUnits = id_MeasurementUnits, p.id_stock_ProductStatus = id_stock_ProductStatus,
		p.id_stock_ProductHierarchy = id_stock_ProductHierarchy
	WHERE p.id = id;
END //

CREATE PROCEDURE proc_STOCK_GetAllProductHierarchy()
BEGIN
	SELECT * FROM stock_ProductHierarchy ORDER BY id_ParentCategory, id;
END //

CREATE PROCEDURE proc_STOCK_GetProductHierarchyById(id INT)
BEGIN
	SELECT * FROM stock_ProductHierarchy h WHERE h.id = id;
END //

CREATE PROCEDURE proc_STOCK_CreateProductHierarchy(L_CategoryName VARCHAR(100), id_ParentCategory INT, IsActive BOOLEAN)
BEGIN
	INSERT INTO stock_ProductHierarchy (L_CategoryName, id_ParentCategory, IsActive) VALUES (L_CategoryName, id_ParentCategory, IsActive);
	SELECT * FROM stock_ProductHierarchy h WHERE h.id = LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_STOCK_UpdateProductHierarchy(id INT, L_CategoryName VARCHAR(100), id_ParentCategory INT, IsActive BOOLEAN)
BEGIN
	UPDATE stock_ProductHierarchy h SET h.L_CategoryName = L_CategoryName, h.id_ParentCategory = id_ParentCategory,
		h.IsActive = IsActive
	WHERE h.id = id;
END //

CREATE PROCEDURE proc_STOCK_DeleteProductHierarchy(id INT)
BEGIN
	DELETE FROM stock_ProductHierarchy WHERE stock_ProductHierarchy.id = id;
END //

CREATE PROCEDURE proc_STOCK_GetAllDeliveryBills()
BEGIN
	SELECT * FROM stock_DeliveryBill ORDER BY DeliveryDate DESC, id DESC;
END //

-- Also read by the firm detail's bills tab, with the consignee's and the status's names.
CREATE PROCEDURE proc_STOCK_GetDeliveryBillsForCustomer(Customer UUID)
BEGIN
	SELECT b.*, TRIM(CONCAT(IFNULL(c.LastName, ''), ' ', IFNULL(c.FirstName, ''))) AS ConsigneeName, s.Name AS StatusName
	FROM stock_DeliveryBill b LEFT JOIN Contact c ON c.id_Contact = b.Consignee
		LEFT JOIN stock_DBStatus s ON s.id = b.id_stock_DBStatus
	WHERE b.Customer = Customer ORDER BY b.DeliveryDate DESC, b.id DESC;
END //

CREATE PROCEDURE proc_STOCK_GetDeliveryBillsByID(id INT)
BEGIN
	SELECT * FROM stock_DeliveryBill b WHERE b.id = id;
END //

CREATE PROCEDURE proc_STOCK_CreateDeliveryBillList(CreatedBy INT, Consignee UUID, Customer UUID,
	DeliveryDate DATETIME, id_stock_DBStatus INT)
BEGIN
	INSERT INTO stock_DeliveryBill (CreatedBy, Consignee, Customer, DeliveryDate, id_stock_DBStatus)
	VALUES (CreatedBy, Consignee, Customer, DeliveryDate, id_stock_DBStatus);
	SELECT LAST_INSERT_ID() AS id;
END //

CREATE PROCEDURE proc_STOCK_UpdateDeliveryBillList(id INT, ModifiedBy INT, Consignee UUID, DeliveryDate DATETIME,
	id_stock_DBStatus INT)
BEGIN
	UPDATE stock_DeliveryBill b SET b.ModifiedBy = ModifiedBy, b.Consignee = Consignee, b.DeliveryDate = DeliveryDate,
		b.id_stock_DBStatus = id_stock_DBStatus
	WHERE b.id = id;
END //

CREATE PROCEDURE proc_STOCK_CreateTransaction(id_stock_DeliveryBill INT, id_stock_Product INT, Quantity DECIMAL(19,4),
	id_stock_XType INT)
BEGIN
	INSERT INTO stock_Transaction (id_stock_DeliveryBill, id_stock_Product, Quantity, id_stock_XType)
	VALUES (id_stock_DeliveryBill, id_stock_Product, Quantity, id_stock_XType);
END //

CREATE PROCEDURE proc_STOCK_GetTransactionsForDeliveryBill(id_stock_DeliveryBill INT)
BEGIN
	SELECT * FROM stock_Transaction t WHERE t.id_stock_DeliveryBill = id_stock_DeliveryBill ORDER BY t.id;
END //

CREATE PROCEDURE proc_STOCK_GetXTypeByID(id INT)
BEGIN
	SELECT x.id, x.Name FROM stock_XType x WHERE x.id = id;
END //

-- The event of a delivery bill (EventServices.GetEventByDeliveryBillId).
CREATE PROCEDURE proc_ACT_GetEventByDeliveryBillId(id_DeliveryBill INT)
BEGIN
	SELECT * FROM ACT_vActivity a WHERE a.id_DeliveryBill = id_DeliveryBill AND a.ActivityKind = 0;
END //

DELIMITER ;
