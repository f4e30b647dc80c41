-- Service: the resources (equipment) the service looks after at a contact.
CREATE TABLE SRV_Resource (
	id_Resource INT AUTO_INCREMENT PRIMARY KEY,
	id_Contact UUID NOT NULL,
	Name VARCHAR(100) NOT NULL,
	SerialNumber VARCHAR(50) NULL,
	Description VARCHAR(1000) NULL,
	KEY (id_Contact)
);

DELIMITER //

CREATE PROCEDURE proc_SRV_GetResourcesForContact(IdContact UUID)
BEGIN
	SELECT r.id_Resource, r.Name, r.SerialNumber, r.Description FROM SRV_Resource r
	WHERE r.id_Contact = IdContact ORDER BY r.Name;
END //

DELIMITER ;
