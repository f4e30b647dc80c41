-- 14 Automotive: a customer's vehicles.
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

DELIMITER //

CREATE PROCEDURE proc_AUTOMOTIVE_GetVehiclesForContact(Id_Contact UUID)
BEGIN
	SELECT v.Id_Vehicle, v.Brand, v.Model, v.RegistrationNumber, v.VIN, v.YearOfManufacture
	FROM AUTOMOTIVE_Vehicle v WHERE v.Id_Contact = Id_Contact ORDER BY v.Brand, v.Model;
END //

DELIMITER ;
