-- 12 Projects (SEP): the projects of a firm for the firm detail's projects tab.
CREATE TABLE dorledex0_sep_projekt (
	id INT AUTO_INCREMENT PRIMARY KEY,
	nazev VARCHAR(200) NOT NULL,
	popis LONGTEXT NULL,
	rozpocet DECIMAL(19,4) NOT NULL DEFAULT 0,
	aktivni BOOLEAN NOT NULL DEFAULT 1,
	zakaznik UUID NULL,
	vytvoreno DATETIME(3) NOT NULL,
	vytvoril VARCHAR(100) NULL,
	KEY (zakaznik)
);

DELIMITER //

CREATE PROCEDURE proc_SEP_GetProjectsForFirm(IdCustomer UUID)
BEGIN
	SELECT p.id AS IdProject, p.nazev AS Name, p.popis AS Description, p.vytvoreno AS CreatedDate,
		p.rozpocet AS Budget, p.aktivni AS IsActive
	FROM dorledex0_sep_projekt p WHERE p.zakaznik = IdCustomer ORDER BY p.vytvoreno DESC;
END //

DELIMITER ;
