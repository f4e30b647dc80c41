-- 14 Automotive: a customer's vehicles (firm detail), the car models with their development lines, and
-- the vehicle offers of business opportunities (Automotive.DataLayer). Nothing in the program writes
-- them (a dealer's system does): the seed holds the models and a vehicle of the seeded firm.
CREATE TABLE AUTOMOTIVE_Vehicle (
	Id_Vehicle INT AUTO_INCREMENT PRIMARY KEY,
	Id_Contact UUID NOT NULL,
	Brand VARCHAR(50) NOT NULL,
	Model VARCHAR(50) NULL,
	RegistrationNumber VARCHAR(20) NULL,
	VIN VARCHAR(17) NULL,
	YearOfManufacture INT NULL,
	KEY (Id_Contact)
);

-- A model's development line: the model line it belongs to (none for a model of no line).
CREATE TABLE AUTOMOTIVE_Model (
	Id_Model INT PRIMARY KEY,
	Brand VARCHAR(50) NOT NULL,
	Name VARCHAR(50) NOT NULL,
	Id_DevelopmentLine INT NULL
);

CREATE TABLE AUTOMOTIVE_VehicleOffer (
	Id_VehicleOffer INT AUTO_INCREMENT PRIMARY KEY,
	Id_BusinessOpportunity INT NOT NULL,
	Id_Model INT NOT NULL,
	Price DECIMAL(19,4) NOT NULL,
	OfferDate DATETIME(3) NOT NULL,
	KEY (Id_BusinessOpportunity)
);

INSERT INTO AUTOMOTIVE_Model (Id_Model, Brand, Name, Id_DevelopmentLine) VALUES
	(1400, 'Škoda', 'Octavia III', 1410), (1401, 'Škoda', 'Octavia IV', 1410), (1402, 'Škoda', 'Citigo', NULL);
INSERT INTO AUTOMOTIVE_Vehicle (Id_Contact, Brand, Model, RegistrationNumber, VIN, YearOfManufacture) VALUES
	('3b0c5e7a-0000-4000-8000-000000000001', 'Škoda', 'Octavia III', '1AB 2345', 'TMBJJ7NE0K0123456', 2019);

DELIMITER //

CREATE PROCEDURE proc_AUTOMOTIVE_GetVehiclesForContact(Id_Contact UUID)
BEGIN
	SELECT v.Id_Vehicle, v.Brand, v.Model, v.RegistrationNumber, v.VIN, v.YearOfManufacture
	FROM AUTOMOTIVE_Vehicle v WHERE v.Id_Contact = Id_Contact ORDER BY v.Brand, v.Model;
END //

CREATE PROCEDURE proc_AUTOMOTIVE_GetVehicleOffers(Id_BusinessOpportunity INT)
BEGIN
	SELECT o.Id_VehicleOffer, m.Brand, m.Name AS Model, o.Price, o.OfferDate
	FROM AUTOMOTIVE_VehicleOffer o JOIN AUTOMOTIVE_Model m ON m.Id_Model = o.Id_Model
	WHERE o.Id_BusinessOpportunity = Id_BusinessOpportunity ORDER BY o.OfferDate, o.Id_VehicleOffer;
END //

-- The model's development line; no row when the model has none.
CREATE PROCEDURE proc_AUTOMOTIVE_GetIdDevelopmentLineByModelId(Id_Model INT)
BEGIN
	SELECT m.Id_DevelopmentLine FROM AUTOMOTIVE_Model m WHERE m.Id_Model = Id_Model AND m.Id_DevelopmentLine IS NOT NULL;
END //

DELIMITER ;
