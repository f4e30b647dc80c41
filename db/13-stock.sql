-- 13 Stock: delivery bills of customers (read by the firm detail's bills tab).
CREATE TABLE stock_DBStatus (id INT PRIMARY KEY, Name VARCHAR(50) NOT NULL);
INSERT INTO stock_DBStatus VALUES (1, 'Vystavený'), (2, 'Stornovaný');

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

DELIMITER //

CREATE PROCEDURE proc_STOCK_GetDeliveryBillsForCustomer(Customer UUID)
BEGIN
	SELECT b.*, TRIM(CONCAT(IFNULL(c.LastName, ''), ' ', IFNULL(c.FirstName, ''))) AS ConsigneeName, s.Name AS StatusName
	FROM stock_DeliveryBill b LEFT JOIN Contact c ON c.id_Contact = b.Consignee
		LEFT JOIN stock_DBStatus s ON s.id = b.id_stock_DBStatus
	WHERE b.Customer = Customer ORDER BY b.DeliveryDate DESC;
END //

DELIMITER ;
