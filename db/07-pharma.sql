-- 07 Pharma: the doctor's tabs of the person detail (working hours, treatment statistics,
-- references, specializations, monthly visit targeting) and their procedures (MariaDB).

CREATE TABLE PHARMA_Specialization (
	id_Specialization INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE PHARMA_DoctorSpecialization (
	id_Doctor UUID NOT NULL,
	id_Specialization INT NOT NULL,
	IsMain BOOLEAN NOT NULL DEFAULT 0,
	PRIMARY KEY (id_Doctor, id_Specialization)
);

-- Working hours of a doctor at a workplace (id_HQ NULL = without a firm); times of day.
CREATE TABLE PHARMA_LabourHours (
	id_Person UUID NOT NULL,
	id_HQ UUID NULL,
	MondayFrom1 DATETIME(3),
	MondayTo1 DATETIME(3),
	MondayFrom2 DATETIME(3),
	MondayTo2 DATETIME(3),
	MondayOptimalFrom DATETIME(3),
	MondayOptimalTo DATETIME(3),
	TuesdayFrom1 DATETIME(3),
	TuesdayTo1 DATETIME(3),
	TuesdayFrom2 DATETIME(3),
	TuesdayTo2 DATETIME(3),
	TuesdayOptimalFrom DATETIME(3),
	TuesdayOptimalTo DATETIME(3),
	WednesdayFrom1 DATETIME(3),
	WednesdayTo1 DATETIME(3),
	WednesdayFrom2 DATETIME(3),
	WednesdayTo2 DATETIME(3),
	WednesdayOptimalFrom DATETIME(3),
	WednesdayOptimalTo DATETIME(3),
	ThursdayFrom1 DATETIME(3),
	ThursdayTo1 DATETIME(3),
	ThursdayFrom2 DATETIME(3),
	ThursdayTo2 DATETIME(3),
	ThursdayOptimalFrom DATETIME(3),
	ThursdayOptimalTo DATETIME(3),
	FridayFrom1 DATETIME(3),
	FridayTo1 DATETIME(3),
	FridayFrom2 DATETIME(3),
	FridayTo2 DATETIME(3),
	FridayOptimalFrom DATETIME(3),
	FridayOptimalTo DATETIME(3)
);

-- Patients of a doctor treated with a drug (the drugs are the activities' products, ACT_Product).
CREATE TABLE PHARMA_TreatmentStatistic (
	id_TreatmentStatistic UUID PRIMARY KEY DEFAULT UUID(),
	id_Doctor UUID NOT NULL,
	id_Drug INT NOT NULL,
	PatientCount INT NOT NULL,
	Submitter VARCHAR(50),
	CreatedDate DATETIME(3) NOT NULL DEFAULT NOW(3)
);

CREATE TABLE PHARMA_ReferenceType (
	id_ReferenceType INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE PHARMA_Reference (
	id_Reference INT AUTO_INCREMENT PRIMARY KEY,
	ForContactId UUID NOT NULL,
	FromContactId UUID NULL,
	id_ReferenceType INT NOT NULL,
	CreatedBy INT NOT NULL,
	CreatedDate DATETIME(3) NOT NULL DEFAULT NOW(3),
	ModifiedBy INT NULL,
	ModifiedDate DATETIME(3) NULL,
	DeletedBy INT NULL,
	DeletedDate DATETIME(3) NULL
);

-- Monthly visit plans of a representative for a doctor.
CREATE TABLE PHARMA_TargetingMonth (
	id_Representant INT NOT NULL,
	Year INT NOT NULL,
	Month INT NOT NULL,
	id_Doctor UUID NOT NULL,
	MonthPlanPCT INT NOT NULL DEFAULT 0,
	MonthPlanKeppra INT NOT NULL DEFAULT 0,
	PRIMARY KEY (id_Representant, Year, Month, id_Doctor)
);

-- Quarterly plans of a representative per specialization; PotentialType 1 = PCT, 2 = the high
-- product (Pharma.Services.Contacts.PotentialType). SaveTargetingQuarter writes the PCT plans.
CREATE TABLE PHARMA_TargetingQuarter (
	id_Representant INT NOT NULL,
	Year INT NOT NULL,
	id_Specialization INT NOT NULL,
	PotentialType INT NOT NULL DEFAULT 1,
	PlanQuarter1 INT NOT NULL DEFAULT 0,
	PlanQuarter2 INT NOT NULL DEFAULT 0,
	PlanQuarter3 INT NOT NULL DEFAULT 0,
	PlanQuarter4 INT NOT NULL DEFAULT 0,
	PRIMARY KEY (id_Representant, Year, id_Specialization, PotentialType)
);

CREATE TABLE PHARMA_Months (Month INT PRIMARY KEY);
INSERT INTO PHARMA_Months VALUES (1),(2),(3),(4),(5),(6),(7),(8),(9),(10),(11),(12);

DELIMITER //

CREATE PROCEDURE proc_PHARMA_GetSpecializations()
BEGIN
	SELECT id_Specialization, Name FROM PHARMA_Specialization WHERE IsActive = 1 ORDER BY Name;
END //

CREATE PROCEDURE proc_PHARMA_GetDoctorSpecializations(id_Doctor UUID)
BEGIN
	SELECT s.id_Specialization, s.Name, d.IsMain FROM PHARMA_DoctorSpecialization d
		JOIN PHARMA_Specialization s ON s.id_Specialization = d.id_Specialization
		WHERE d.id_Doctor = id_Doctor ORDER BY d.IsMain DESC, s.Name;
END //

-- Specializations: comma list of ids.
CREATE PROCEDURE proc_PHARMA_SaveDoctorSpecializations(id_Doctor UUID, Specializations VARCHAR(4000), id_MainSpecialization INT)
BEGIN
	DELETE FROM PHARMA_DoctorSpecialization WHERE PHARMA_DoctorSpecialization.id_Doctor = id_Doctor;
	INSERT INTO PHARMA_DoctorSpecialization (id_Doctor, id_Specialization, IsMain)
		SELECT id_Doctor, s.id_Specialization, s.id_Specialization = id_MainSpecialization FROM PHARMA_Specialization s
		WHERE FIND_IN_SET(s.id_Specialization, Specializations) > 0;
END //

CREATE PROCEDURE proc_PHARMA_GetLabourCalendar(IdPerson UUID)
BEGIN
	SELECT COALESCE(c.Name, '') AS Workplace, l.MondayFrom1, l.MondayTo1, l.MondayFrom2, l.MondayTo2, l.MondayOptimalFrom, l.MondayOptimalTo, l.TuesdayFrom1, l.TuesdayTo1, l.TuesdayFrom2, l.TuesdayTo2, l.TuesdayOptimalFrom, l.TuesdayOptimalTo, l.WednesdayFrom1, l.WednesdayTo1, l.WednesdayFrom2, l.WednesdayTo2, l.WednesdayOptimalFrom, l.WednesdayOptimalTo, l.ThursdayFrom1, l.ThursdayTo1, l.ThursdayFrom2, l.ThursdayTo2, l.ThursdayOptimalFrom, l.ThursdayOptimalTo, l.FridayFrom1, l.FridayTo1, l.FridayFrom2, l.FridayTo2, l.FridayOptimalFrom, l.FridayOptimalTo
		FROM PHARMA_LabourHours l LEFT JOIN Contact c ON c.id_Contact = l.id_HQ
		WHERE l.id_Person = IdPerson ORDER BY Workplace;
END //

CREATE PROCEDURE proc_PHARMA_GetHealingStatisticForUser(id_Doctor UUID)
BEGIN
	SELECT t.id_TreatmentStatistic, t.id_Doctor, t.id_Drug, d.Name AS Drug, t.PatientCount, t.Submitter
		FROM PHARMA_TreatmentStatistic t JOIN ACT_Product d ON d.id_Product = t.id_Drug
		WHERE t.id_Doctor = id_Doctor ORDER BY d.Name;
END //

CREATE PROCEDURE proc_PHARMA_GetReferencesForContact(Id_Contact UUID)
BEGIN
	SELECT r.id_Reference, r.ForContactId, r.FromContactId, t.Name AS ReferenceType, c.Name AS FromContact, r.CreatedDate
		FROM PHARMA_Reference r JOIN PHARMA_ReferenceType t ON t.id_ReferenceType = r.id_ReferenceType
		LEFT JOIN Contact c ON c.id_Contact = r.FromContactId
		WHERE r.ForContactId = Id_Contact AND r.DeletedDate IS NULL ORDER BY r.CreatedDate DESC;
END //

-- The 12 months of the doctor's plan for the representative and year, the quarter targets (of the
-- doctor's main specialization, NullSpecId when it has none) on the first month of each quarter,
-- and the sum row (SumRowId, SumRowDesc). NullPotentialId is not needed here.
CREATE PROCEDURE proc_PHARMA_GetTargetingMonthExtended(userID INT, Year INT, DoctorID UUID, SumRowId INT,
	SumRowDesc VARCHAR(20), NullSpecId INT, NullPotentialId CHAR(2))
BEGIN
	DECLARE spec INT DEFAULT NULL;
	SELECT id_Specialization INTO spec FROM PHARMA_DoctorSpecialization WHERE id_Doctor = DoctorID AND IsMain = 1 LIMIT 1;
	SET spec = COALESCE(spec, NullSpecId);
	SELECT m.Month, CAST(m.Month AS CHAR CHARACTER SET utf8mb4) COLLATE utf8mb4_unicode_ci AS MonthDesc, COALESCE(t.MonthPlanPCT, 0) AS MonthPlanPCT,
		COALESCE(t.MonthPlanKeppra, 0) AS MonthPlanKeppra,
		CASE (m.Month - 1) DIV 3 WHEN 0 THEN qp.PlanQuarter1 WHEN 1 THEN qp.PlanQuarter2 WHEN 2 THEN qp.PlanQuarter3 ELSE qp.PlanQuarter4 END * ((m.Month - 1) MOD 3 = 0) AS QuarterSumPCT,
		CASE (m.Month - 1) DIV 3 WHEN 0 THEN qk.PlanQuarter1 WHEN 1 THEN qk.PlanQuarter2 WHEN 2 THEN qk.PlanQuarter3 ELSE qk.PlanQuarter4 END * ((m.Month - 1) MOD 3 = 0) AS QuarterSumKeppra
		FROM PHARMA_Months m
		LEFT JOIN PHARMA_TargetingMonth t ON t.id_Representant = userID AND t.Year = Year AND t.Month = m.Month AND t.id_Doctor = DoctorID
		LEFT JOIN PHARMA_TargetingQuarter qp ON qp.id_Representant = userID AND qp.Year = Year AND qp.id_Specialization = spec AND qp.PotentialType = 1
		LEFT JOIN PHARMA_TargetingQuarter qk ON qk.id_Representant = userID AND qk.Year = Year AND qk.id_Specialization = spec AND qk.PotentialType = 2
	UNION ALL
	SELECT SumRowId, CONVERT(SumRowDesc USING utf8mb4) COLLATE utf8mb4_unicode_ci, COALESCE(SUM(t.MonthPlanPCT), 0), COALESCE(SUM(t.MonthPlanKeppra), 0),
		(SELECT COALESCE(MAX(PlanQuarter1 + PlanQuarter2 + PlanQuarter3 + PlanQuarter4), 0) FROM PHARMA_TargetingQuarter
			WHERE id_Representant = userID AND PHARMA_TargetingQuarter.Year = Year AND id_Specialization = spec AND PotentialType = 1),
		(SELECT COALESCE(MAX(PlanQuarter1 + PlanQuarter2 + PlanQuarter3 + PlanQuarter4), 0) FROM PHARMA_TargetingQuarter
			WHERE id_Representant = userID AND PHARMA_TargetingQuarter.Year = Year AND id_Specialization = spec AND PotentialType = 2)
		FROM PHARMA_TargetingMonth t WHERE t.id_Representant = userID AND t.Year = Year AND t.id_Doctor = DoctorID
	ORDER BY 1;
END //

CREATE PROCEDURE proc_PHARMA_SaveTargetingMonthBoth(id_Representant INT, Year INT, Month INT, id_Doctor UUID,
	MonthPlanPCT INT, MonthPlanKeppra INT)
BEGIN
	REPLACE INTO PHARMA_TargetingMonth (id_Representant, Year, Month, id_Doctor, MonthPlanPCT, MonthPlanKeppra)
		VALUES (id_Representant, Year, Month, id_Doctor, MonthPlanPCT, MonthPlanKeppra);
END //

CREATE PROCEDURE proc_PHARMA_SaveTargetingQuarter(id_Representant INT, Year INT, id_Specialization INT,
	PlanQuarter1 INT, PlanQuarter2 INT, PlanQuarter3 INT, PlanQuarter4 INT)
BEGIN
	REPLACE INTO PHARMA_TargetingQuarter (id_Representant, Year, id_Specialization, PotentialType, PlanQuarter1, PlanQuarter2, PlanQuarter3, PlanQuarter4)
		VALUES (id_Representant, Year, id_Specialization, 1, PlanQuarter1, PlanQuarter2, PlanQuarter3, PlanQuarter4);
END //

DELIMITER ;

-- Research projects: contract forms, researches with their sections (one per representative),
-- the doctors of a section, their patients and the research units each patient went through.
-- State: research 1 plan, 2 running, 3 closed; section and doctor 1 running, 2 closed.
CREATE TABLE PHARMA_ResearchContract (
	id_ResearchContract INT AUTO_INCREMENT PRIMARY KEY,
	ContractName VARCHAR(200) NOT NULL,
	Content LONGTEXT,
	IsDeleted BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE PHARMA_Research (
	id_Research INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(200) NOT NULL,
	Owner VARCHAR(200) NOT NULL,
	Budget DECIMAL(19,4) NOT NULL DEFAULT 0,
	State INT NOT NULL DEFAULT 1,
	IsDeleted BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE PHARMA_ResearchSection (
	id_ResearchSection INT AUTO_INCREMENT PRIMARY KEY,
	id_Research INT NOT NULL,
	id_Representant INT NOT NULL,
	Budget DECIMAL(19,4) NOT NULL DEFAULT 0,
	State INT NOT NULL DEFAULT 1,
	IsDeleted BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE PHARMA_ResearchUnit (
	id_ResearchUnit INT AUTO_INCREMENT PRIMARY KEY,
	id_Research INT NOT NULL,
	Name VARCHAR(200) NOT NULL,
	Amount DECIMAL(19,4) NOT NULL DEFAULT 0,
	IsDeleted BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE PHARMA_ResearchDoctor (
	id_ResearchDoctor INT AUTO_INCREMENT PRIMARY KEY,
	id_ResearchSection INT NOT NULL,
	id_Contact UUID NOT NULL,
	State INT NOT NULL DEFAULT 1,
	IsDeleted BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE PHARMA_ResearchPatient (
	id_ResearchPatient INT AUTO_INCREMENT PRIMARY KEY,
	id_ResearchDoctor INT NOT NULL,
	Name VARCHAR(200) NOT NULL DEFAULT '',
	IsDeleted BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE PHARMA_ResearchPatientUnit (
	id_ResearchPatient INT NOT NULL,
	id_ResearchUnit INT NOT NULL,
	PRIMARY KEY (id_ResearchPatient, id_ResearchUnit)
);

DELIMITER //

CREATE PROCEDURE proc_PHARMA_CreateResearchContract(ContractName VARCHAR(200), Content LONGTEXT, OUT id_ResearchContract INT)
BEGIN
	INSERT INTO PHARMA_ResearchContract (ContractName, Content) VALUES (ContractName, Content);
	SET id_ResearchContract = LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_PHARMA_UpdateResearchContract(id_ResearchContract INT, ContractName VARCHAR(200), Content LONGTEXT)
BEGIN
	UPDATE PHARMA_ResearchContract c SET c.ContractName = ContractName, c.Content = Content
		WHERE c.id_ResearchContract = id_ResearchContract AND c.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_DeleteResearchContract(id_ResearchContract INT)
BEGIN
	UPDATE PHARMA_ResearchContract c SET c.IsDeleted = 1 WHERE c.id_ResearchContract = id_ResearchContract AND c.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_GetResearchContract(id_ResearchContract INT)
BEGIN
	SELECT c.id_ResearchContract, c.ContractName, c.Content FROM PHARMA_ResearchContract c
		WHERE c.id_ResearchContract = id_ResearchContract AND c.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_GetNonDeletedResearchContracts(WithFullContent BOOLEAN)
BEGIN
	SELECT c.id_ResearchContract, c.ContractName, IF(WithFullContent, c.Content, '') AS Content
		FROM PHARMA_ResearchContract c WHERE c.IsDeleted = 0 ORDER BY c.ContractName;
END //

-- Researches of all (id_Representant NULL) or those in which the representative has a section.
CREATE PROCEDURE proc_PHARMA_GetNonDeletedResearches(id_Representant INT)
BEGIN
	SELECT r.id_Research, r.Name, r.Owner, r.Budget, r.State FROM PHARMA_Research r
		WHERE r.IsDeleted = 0 AND (id_Representant IS NULL OR EXISTS (SELECT 1 FROM PHARMA_ResearchSection s
			WHERE s.id_Research = r.id_Research AND s.id_Representant = id_Representant AND s.IsDeleted = 0))
		ORDER BY r.Name;
END //

CREATE PROCEDURE proc_PHARMA_GetResearch(id_Research INT)
BEGIN
	SELECT r.id_Research, r.Name, r.Owner, r.Budget, r.State FROM PHARMA_Research r
		WHERE r.id_Research = id_Research AND r.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_CreateResearch(Name VARCHAR(200), Owner VARCHAR(200), Budget DECIMAL(19,4), OUT id_Research INT)
BEGIN
	INSERT INTO PHARMA_Research (Name, Owner, Budget) VALUES (Name, Owner, Budget);
	SET id_Research = LAST_INSERT_ID();
END //

-- Run: a planned research starts running.
CREATE PROCEDURE proc_PHARMA_UpdateResearch(id_Research INT, Name VARCHAR(200), Owner VARCHAR(200), Budget DECIMAL(19,4), Run BOOLEAN)
BEGIN
	UPDATE PHARMA_Research r SET r.Name = Name, r.Owner = Owner, r.Budget = Budget,
		r.State = IF(Run AND r.State = 1, 2, r.State)
		WHERE r.id_Research = id_Research AND r.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_CloseResearch(id_Research INT)
BEGIN
	UPDATE PHARMA_Research r SET r.State = 3 WHERE r.id_Research = id_Research AND r.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_DeleteResearch(id_Research INT)
BEGIN
	UPDATE PHARMA_Research r SET r.IsDeleted = 1 WHERE r.id_Research = id_Research AND r.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_GetResearchNonDeletedSections(id_Research INT)
BEGIN
	SELECT s.id_ResearchSection, s.id_Research, s.id_Representant, u.Name AS Representant, s.Budget, s.State
		FROM PHARMA_ResearchSection s LEFT JOIN Users u ON u.UserID = s.id_Representant
		WHERE s.id_Research = id_Research AND s.IsDeleted = 0 ORDER BY u.Name;
END //

CREATE PROCEDURE proc_PHARMA_GetResearchSection(id_ResearchSection INT)
BEGIN
	SELECT s.id_ResearchSection, s.id_Research, s.id_Representant, u.Name AS Representant, s.Budget, s.State
		FROM PHARMA_ResearchSection s LEFT JOIN Users u ON u.UserID = s.id_Representant
		WHERE s.id_ResearchSection = id_ResearchSection AND s.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_GetResearchRepresentantSection(id_Research INT, id_Representant INT)
BEGIN
	SELECT s.id_ResearchSection FROM PHARMA_ResearchSection s
		WHERE s.id_Research = id_Research AND s.id_Representant = id_Representant AND s.IsDeleted = 0 LIMIT 1;
END //

CREATE PROCEDURE proc_PHARMA_CreateResearchSection(id_Research INT, id_Representant INT, Budget DECIMAL(19,4))
BEGIN
	INSERT INTO PHARMA_ResearchSection (id_Research, id_Representant, Budget) VALUES (id_Research, id_Representant, Budget);
END //

CREATE PROCEDURE proc_PHARMA_UpdateResearchSection(id_ResearchSection INT, Budget DECIMAL(19,4))
BEGIN
	UPDATE PHARMA_ResearchSection s SET s.Budget = Budget WHERE s.id_ResearchSection = id_ResearchSection AND s.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_CloseResearchSection(id_ResearchSection INT)
BEGIN
	UPDATE PHARMA_ResearchSection s SET s.State = 2 WHERE s.id_ResearchSection = id_ResearchSection AND s.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_DeleteResearchSection(id_ResearchSection INT)
BEGIN
	UPDATE PHARMA_ResearchSection s SET s.IsDeleted = 1 WHERE s.id_ResearchSection = id_ResearchSection AND s.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_GetResearchNonDeletedUnits(id_Research INT)
BEGIN
	SELECT u.id_ResearchUnit, u.id_Research, u.Name, u.Amount FROM PHARMA_ResearchUnit u
		WHERE u.id_Research = id_Research AND u.IsDeleted = 0 ORDER BY u.Name;
END //

CREATE PROCEDURE proc_PHARMA_CreateResearchUnit(id_Research INT, Name VARCHAR(200), Amount DECIMAL(19,4))
BEGIN
	INSERT INTO PHARMA_ResearchUnit (id_Research, Name, Amount) VALUES (id_Research, Name, Amount);
END //

CREATE PROCEDURE proc_PHARMA_DeleteResearchUnit(id_ResearchUnit INT)
BEGIN
	UPDATE PHARMA_ResearchUnit u SET u.IsDeleted = 1 WHERE u.id_ResearchUnit = id_ResearchUnit AND u.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_GetResearchSectionNonDeletedDoctors(id_ResearchSection INT)
BEGIN
	SELECT d.id_ResearchDoctor, d.id_ResearchSection, d.id_Contact, CONCAT_WS(' ', c.LastName, c.FirstName) AS Doctor, d.State
		FROM PHARMA_ResearchDoctor d LEFT JOIN Contact c ON c.id_Contact = d.id_Contact
		WHERE d.id_ResearchSection = id_ResearchSection AND d.IsDeleted = 0 ORDER BY Doctor;
END //

CREATE PROCEDURE proc_PHARMA_GetResearchDoctor(id_ResearchDoctor INT)
BEGIN
	SELECT d.id_ResearchDoctor, d.id_ResearchSection, d.id_Contact, CONCAT_WS(' ', c.LastName, c.FirstName) AS Doctor, d.State
		FROM PHARMA_ResearchDoctor d LEFT JOIN Contact c ON c.id_Contact = d.id_Contact
		WHERE d.id_ResearchDoctor = id_ResearchDoctor AND d.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_CreateResearchDoctor(id_ResearchSection INT, id_Contact UUID, OUT id_ResearchDoctor INT)
BEGIN
	INSERT INTO PHARMA_ResearchDoctor (id_ResearchSection, id_Contact) VALUES (id_ResearchSection, id_Contact);
	SET id_ResearchDoctor = LAST_INSERT_ID();
END //

-- Close: the doctor's study ends.
CREATE PROCEDURE proc_PHARMA_UpdateResearchDoctor(id_ResearchDoctor INT, id_Contact UUID, Close BOOLEAN)
BEGIN
	UPDATE PHARMA_ResearchDoctor d SET d.id_Contact = id_Contact, d.State = IF(Close, 2, d.State)
		WHERE d.id_ResearchDoctor = id_ResearchDoctor AND d.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_DeleteResearchDoctor(id_ResearchDoctor INT)
BEGIN
	UPDATE PHARMA_ResearchDoctor d SET d.IsDeleted = 1 WHERE d.id_ResearchDoctor = id_ResearchDoctor AND d.IsDeleted = 0;
END //

-- UnitIds: the keys of the patient's units, separated by commas.
CREATE PROCEDURE proc_PHARMA_GetResearchDoctorNonDeletedPatients(id_ResearchDoctor INT)
BEGIN
	SELECT p.id_ResearchPatient, p.id_ResearchDoctor, p.Name,
		COALESCE((SELECT GROUP_CONCAT(pu.id_ResearchUnit ORDER BY pu.id_ResearchUnit) FROM PHARMA_ResearchPatientUnit pu
			WHERE pu.id_ResearchPatient = p.id_ResearchPatient), '') AS UnitIds,
		COALESCE((SELECT SUM(u.Amount) FROM PHARMA_ResearchPatientUnit pu JOIN PHARMA_ResearchUnit u ON u.id_ResearchUnit = pu.id_ResearchUnit
			WHERE pu.id_ResearchPatient = p.id_ResearchPatient), 0) AS Amount
		FROM PHARMA_ResearchPatient p WHERE p.id_ResearchDoctor = id_ResearchDoctor AND p.IsDeleted = 0 ORDER BY p.id_ResearchPatient;
END //

CREATE PROCEDURE proc_PHARMA_CreateResearchPatient(id_ResearchDoctor INT, Name VARCHAR(200), OUT id_ResearchPatient INT)
BEGIN
	INSERT INTO PHARMA_ResearchPatient (id_ResearchDoctor, Name) VALUES (id_ResearchDoctor, COALESCE(Name, ''));
	SET id_ResearchPatient = LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_PHARMA_DeleteResearchPatient(id_ResearchPatient INT)
BEGIN
	UPDATE PHARMA_ResearchPatient p SET p.IsDeleted = 1 WHERE p.id_ResearchPatient = id_ResearchPatient AND p.IsDeleted = 0;
END //

CREATE PROCEDURE proc_PHARMA_GetResearchPatientUnits(id_ResearchPatient INT)
BEGIN
	SELECT pu.id_ResearchUnit FROM PHARMA_ResearchPatientUnit pu WHERE pu.id_ResearchPatient = id_ResearchPatient;
END //

CREATE PROCEDURE proc_PHARMA_CreateResearchPatientUnit(id_ResearchPatient INT, id_ResearchUnit INT)
BEGIN
	INSERT INTO PHARMA_ResearchPatientUnit (id_ResearchPatient, id_ResearchUnit) VALUES (id_ResearchPatient, id_ResearchUnit);
END //

CREATE PROCEDURE proc_PHARMA_DeleteResearchPatientUnits(id_ResearchPatient INT)
BEGIN
	DELETE FROM PHARMA_ResearchPatientUnit WHERE PHARMA_ResearchPatientUnit.id_ResearchPatient = id_ResearchPatient;
END //

DELIMITER ;

-- Contact sources (resources) and their sub-sources; a person's user field PharmaPersSubResource
-- holds "resource;sub-resource". The info-line import finds its sources by these names.
CREATE TABLE PHARMA_ResourceList (
	id_item INT AUTO_INCREMENT PRIMARY KEY,
	value VARCHAR(100) NOT NULL
);

CREATE TABLE PHARMA_SubResourceList (
	id_item INT AUTO_INCREMENT PRIMARY KEY,
	id_Resource INT NOT NULL,
	value VARCHAR(100) NOT NULL
);

INSERT INTO PHARMA_ResourceList (id_item, value) VALUES (1, 'infolinka'), (2, 'web');

DELIMITER //

CREATE PROCEDURE proc_PHARMA_GetResources()
BEGIN
	SELECT r.id_item, r.value FROM PHARMA_ResourceList r ORDER BY r.value;
END //

CREATE PROCEDURE proc_PHARMA_GetSubResources()
BEGIN
	SELECT s.id_item, s.value, s.id_Resource FROM PHARMA_SubResourceList s ORDER BY s.value;
END //

CREATE PROCEDURE proc_PHARMA_GetSubResourcesForResource(idResource INT)
BEGIN
	SELECT s.id_item, s.value FROM PHARMA_SubResourceList s WHERE s.id_Resource = idResource ORDER BY s.value;
END //

CREATE PROCEDURE proc_PHARMA_GetResourceForSubResource(idSubResource INT)
BEGIN
	SELECT r.id_item, r.value FROM PHARMA_ResourceList r JOIN PHARMA_SubResourceList s ON s.id_Resource = r.id_item
		WHERE s.id_item = idSubResource;
END //

-- Erases a person's personal data (names, birth, phones, e-mails, web, addresses, note, titles)
-- and marks the contact deleted by the user.
CREATE PROCEDURE proc_CON_DeleteContactPersonalData(idContact UUID, ModifiedBy INT)
BEGIN
	DECLARE userName VARCHAR(100);
	SELECT u.Email INTO userName FROM Users u WHERE u.UserID = ModifiedBy;
	DELETE FROM Address WHERE Address.id_Contact = idContact;
	UPDATE Contact c SET c.FirstName = '', c.LastName = '', c.Name = '', c.Born = NULL, c.NameDay = NULL, c.Sex = NULL,
		c.id_TitleBefore = NULL, c.id_TitleAfter = NULL, c.Title = NULL, c.TitleAfter = NULL, c.Phone = NULL, c.Fax = NULL,
		c.Email = NULL, c.WWW = NULL, c.OfficePhone = NULL, c.MobilePhone = NULL, c.HomePhone = NULL, c.OfficeEmail = NULL,
		c.HomeEmail = NULL, c.OfficeWWW = NULL, c.HomeWWW = NULL, c.Note = NULL, c.Street = NULL, c.ZIPCode = NULL, c.City = NULL,
		c.id_Country = NULL, c.Id_OfficeAddress = NULL, c.Id_ResidencyAddress = NULL, c.Id_HomeAddress = NULL, c.id_PrimaryAddress = NULL,
		c.ModifiedBy = userName, c.ModifiedDate = NOW(3), c.DeletedBy = userName, c.DeletedDate = NOW(3)
		WHERE c.id_Contact = idContact AND c.ContactType = 1;
END //

DELIMITER ;

INSERT INTO PHARMA_Specialization (id_Specialization, Name) VALUES (1, 'Neurologie'), (2, 'Praktický lékař'), (3, 'Pediatrie');
INSERT INTO PHARMA_ReferenceType (id_ReferenceType, Name) VALUES (1, 'Doporučil lékaře'), (2, 'Odesílá pacienty');

DELIMITER //

CREATE PROCEDURE proc_PHARMA_GetTreatmentStatisticById(id_TreatmentStatistic UUID)
BEGIN
	SELECT t.id_TreatmentStatistic, t.id_Doctor, t.id_Drug, d.Name AS Drug, t.PatientCount, t.Submitter
		FROM PHARMA_TreatmentStatistic t JOIN ACT_Product d ON d.id_Product = t.id_Drug
		WHERE t.id_TreatmentStatistic = id_TreatmentStatistic;
END //

CREATE PROCEDURE proc_PHARMA_CreateTreatmentStatistic(id_Doctor UUID, id_Drug INT, PatientCount INT, Submitter VARCHAR(50))
BEGIN
	INSERT INTO PHARMA_TreatmentStatistic (id_Doctor, id_Drug, PatientCount, Submitter) VALUES (id_Doctor, id_Drug, PatientCount, Submitter);
END //

CREATE PROCEDURE proc_PHARMA_UpdateTreatmentStatistic(id_TreatmentStatistic UUID, id_Drug INT, PatientCount INT)
BEGIN
	UPDATE PHARMA_TreatmentStatistic t SET t.id_Drug = id_Drug, t.PatientCount = PatientCount
		WHERE t.id_TreatmentStatistic = id_TreatmentStatistic;
END //

CREATE PROCEDURE proc_PHARMA_DeleteTreatmentStatistic(id_TreatmentStatistic UUID)
BEGIN
	DELETE FROM PHARMA_TreatmentStatistic WHERE PHARMA_TreatmentStatistic.id_TreatmentStatistic = id_TreatmentStatistic;
END //

CREATE PROCEDURE proc_PHARMA_GetActiveReferenceTypes()
BEGIN
	SELECT t.id_ReferenceType, t.Name FROM PHARMA_ReferenceType t WHERE t.IsActive = 1 ORDER BY t.Name;
END //

CREATE PROCEDURE proc_PHARMA_GetReferenceByID(Id_Reference INT)
BEGIN
	SELECT r.id_Reference, r.ForContactId, r.FromContactId, r.id_ReferenceType, r.CreatedBy, r.CreatedDate, r.ModifiedBy,
		r.ModifiedDate, r.DeletedBy, r.DeletedDate FROM PHARMA_Reference r WHERE r.id_Reference = Id_Reference;
END //

-- A new reference when Id_Reference is 0, else the reference changed.
CREATE PROCEDURE proc_PHARMA_SaveReference(Id_Reference INT, ForContactId UUID, FromContactId UUID, Id_ReferenceType INT,
	CreatedBy INT, ModifiedBy INT, ModifiedDate DATETIME(3), DeletedBy INT, DeletedDate DATETIME(3))
BEGIN
	IF COALESCE(Id_Reference, 0) = 0 THEN
		INSERT INTO PHARMA_Reference (ForContactId, FromContactId, id_ReferenceType, CreatedBy)
			VALUES (ForContactId, FromContactId, Id_ReferenceType, CreatedBy);
	ELSE
		UPDATE PHARMA_Reference r SET r.ForContactId = ForContactId, r.FromContactId = FromContactId, r.id_ReferenceType = Id_ReferenceType,
			r.ModifiedBy = ModifiedBy, r.ModifiedDate = COALESCE(ModifiedDate, NOW(3)), r.DeletedBy = DeletedBy, r.DeletedDate = DeletedDate
			WHERE r.id_Reference = Id_Reference;
	END IF;
END //

CREATE PROCEDURE proc_PHARMA_DeleteReference(Id_Reference INT, DeletedBy INT)
BEGIN
	UPDATE PHARMA_Reference r SET r.DeletedBy = DeletedBy, r.DeletedDate = NOW(3) WHERE r.id_Reference = Id_Reference;
END //

-- A contact gives a reference of one type once: false when another undeleted one of his exists.
CREATE PROCEDURE proc_PHARMA_IsPossibleToSaveReference(FromContactId UUID, ReferenceTypeId INT, OUT result BOOLEAN, Id_Reference INT)
BEGIN
	SET result = NOT EXISTS (SELECT 1 FROM PHARMA_Reference r WHERE r.FromContactId = FromContactId
		AND r.id_ReferenceType = ReferenceTypeId AND r.DeletedDate IS NULL AND r.id_Reference <> COALESCE(Id_Reference, 0));
END //

-- A time of day as the data layer sends it (text "H:mm:ss" or a date and time).
CREATE FUNCTION PHARMA_TimeOfDay(t VARCHAR(40)) RETURNS DATETIME(3) DETERMINISTIC
	RETURN IF(t IS NULL OR t = '', NULL, TIMESTAMP('1900-01-01', TIME(t))) //

-- The doctor's hours at the workplace (IdHQ NULL: without one), given back as saved.
CREATE PROCEDURE proc_PHARMA_SaveLabourHours(IdPerson UUID, IdHQ UUID,
	MondayFrom1 VARCHAR(40), MondayTo1 VARCHAR(40), MondayFrom2 VARCHAR(40), MondayTo2 VARCHAR(40), MondayOptimalFrom VARCHAR(40), MondayOptimalTo VARCHAR(40),
	TuesdayFrom1 VARCHAR(40), TuesdayTo1 VARCHAR(40), TuesdayFrom2 VARCHAR(40), TuesdayTo2 VARCHAR(40), TuesdayOptimalFrom VARCHAR(40), TuesdayOptimalTo VARCHAR(40),
	WednesdayFrom1 VARCHAR(40), WednesdayTo1 VARCHAR(40), WednesdayFrom2 VARCHAR(40), WednesdayTo2 VARCHAR(40), WednesdayOptimalFrom VARCHAR(40), WednesdayOptimalTo VARCHAR(40),
	ThursdayFrom1 VARCHAR(40), ThursdayTo1 VARCHAR(40), ThursdayFrom2 VARCHAR(40), ThursdayTo2 VARCHAR(40), ThursdayOptimalFrom VARCHAR(40), ThursdayOptimalTo VARCHAR(40),
	FridayFrom1 VARCHAR(40), FridayTo1 VARCHAR(40), FridayFrom2 VARCHAR(40), FridayTo2 VARCHAR(40), FridayOptimalFrom VARCHAR(40), FridayOptimalTo VARCHAR(40))
BEGIN
	DELETE FROM PHARMA_LabourHours WHERE id_Person = IdPerson AND id_HQ <=> IdHQ;
	INSERT INTO PHARMA_LabourHours VALUES (IdPerson, IdHQ,
		PHARMA_TimeOfDay(MondayFrom1), PHARMA_TimeOfDay(MondayTo1), PHARMA_TimeOfDay(MondayFrom2), PHARMA_TimeOfDay(MondayTo2), PHARMA_TimeOfDay(MondayOptimalFrom), PHARMA_TimeOfDay(MondayOptimalTo),
		PHARMA_TimeOfDay(TuesdayFrom1), PHARMA_TimeOfDay(TuesdayTo1), PHARMA_TimeOfDay(TuesdayFrom2), PHARMA_TimeOfDay(TuesdayTo2), PHARMA_TimeOfDay(TuesdayOptimalFrom), PHARMA_TimeOfDay(TuesdayOptimalTo),
		PHARMA_TimeOfDay(WednesdayFrom1), PHARMA_TimeOfDay(WednesdayTo1), PHARMA_TimeOfDay(WednesdayFrom2), PHARMA_TimeOfDay(WednesdayTo2), PHARMA_TimeOfDay(WednesdayOptimalFrom), PHARMA_TimeOfDay(WednesdayOptimalTo),
		PHARMA_TimeOfDay(ThursdayFrom1), PHARMA_TimeOfDay(ThursdayTo1), PHARMA_TimeOfDay(ThursdayFrom2), PHARMA_TimeOfDay(ThursdayTo2), PHARMA_TimeOfDay(ThursdayOptimalFrom), PHARMA_TimeOfDay(ThursdayOptimalTo),
		PHARMA_TimeOfDay(FridayFrom1), PHARMA_TimeOfDay(FridayTo1), PHARMA_TimeOfDay(FridayFrom2), PHARMA_TimeOfDay(FridayTo2), PHARMA_TimeOfDay(FridayOptimalFrom), PHARMA_TimeOfDay(FridayOptimalTo));
	SELECT l.* FROM PHARMA_LabourHours l WHERE l.id_Person = IdPerson AND l.id_HQ <=> IdHQ;
END //

-- The doctor's link to the workplace and his hours there (none when he has no hours there).
CREATE PROCEDURE proc_CON_PHARMA_GetSuperiorHQForPerson(IdPerson UUID, IdHQ UUID)
BEGIN
	SELECT l.*, COALESCE(c.Name, '') AS SuperiorHQ FROM PHARMA_LabourHours l LEFT JOIN Contact c ON c.id_Contact = l.id_HQ
		WHERE l.id_Person = IdPerson AND l.id_HQ <=> IdHQ;
END //

-- The doctor's hours at his primary workplace, else the first he has.
CREATE PROCEDURE proc_CON_PHARMA_GetLabourForPerson(IdPerson UUID)
BEGIN
	SELECT l.*, COALESCE(c.Name, '') AS SuperiorHQ FROM PHARMA_LabourHours l LEFT JOIN Contact c ON c.id_Contact = l.id_HQ
		LEFT JOIN Contact p ON p.id_Contact = l.id_Person
		WHERE l.id_Person = IdPerson ORDER BY l.id_HQ <=> p.id_PrimaryHQ DESC, c.Name LIMIT 1;
END //

DELIMITER ;

-- A representative's yearly amounts of visits at his disposal per potential type (1 PCT, 2 the high
-- product) and his yearly plans per potential (the persons' categories, PersonCategory).
CREATE TABLE PHARMA_TargetingYearAvailable (
	id_Representant INT NOT NULL,
	Year INT NOT NULL,
	PotentialType INT NOT NULL,
	Available INT NOT NULL,
	PRIMARY KEY (id_Representant, Year, PotentialType)
);

CREATE TABLE PHARMA_TargetingYear (
	id_Representant INT NOT NULL,
	Year INT NOT NULL,
	PotentialType INT NOT NULL,
	id_Potential VARCHAR(2) NOT NULL,
	Plan INT NOT NULL,
	PRIMARY KEY (id_Representant, Year, PotentialType, id_Potential)
);

DELIMITER //

-- The quarter plans per specialization (PCT rows, then the high product's, their names prefixed),
-- the row of doctors without a specialization (NullRowId), per product the sums, the year's amount
-- available and what is left free of it after each quarter.
CREATE PROCEDURE proc_PHARMA_GetTargetingQuarterExtended(userID INT, Year INT, NullRowId INT, NullRowDesc VARCHAR(50),
	PCT_SumRowId INT, Kep_SumRowId INT, SumRowDesc VARCHAR(50), PCT_AvailRowId INT, Kep_AvailRowId INT, AvailRowDesc VARCHAR(50),
	PCT_FreeRowId INT, Kep_FreeRowId INT, FreeRowDesc VARCHAR(50), PCTPlanPrefix VARCHAR(20), KeppraPlanPrefix VARCHAR(20))
BEGIN
	DECLARE availPCT INT DEFAULT 0;
	DECLARE availKep INT DEFAULT 0;
	SELECT COALESCE(MAX(IF(a.PotentialType = 1, a.Available, NULL)), 0), COALESCE(MAX(IF(a.PotentialType = 2, a.Available, NULL)), 0)
		INTO availPCT, availKep FROM PHARMA_TargetingYearAvailable a WHERE a.id_Representant = userID AND a.Year = Year;
	DROP TEMPORARY TABLE IF EXISTS PHARMA_QuarterRows;
	CREATE TEMPORARY TABLE PHARMA_QuarterRows (Ord INT AUTO_INCREMENT PRIMARY KEY, PotentialType INT, id_Specialization INT, Specialization VARCHAR(200),
		PlanQuarter1 INT, PlanQuarter2 INT, PlanQuarter3 INT, PlanQuarter4 INT);
	INSERT INTO PHARMA_QuarterRows (PotentialType, id_Specialization, Specialization, PlanQuarter1, PlanQuarter2, PlanQuarter3, PlanQuarter4)
		SELECT t.PotentialType, s.id_Specialization,
			CONCAT(IF(t.PotentialType = 1, PCTPlanPrefix, KeppraPlanPrefix), ' ', s.Name),
			COALESCE(q.PlanQuarter1, 0), COALESCE(q.PlanQuarter2, 0), COALESCE(q.PlanQuarter3, 0), COALESCE(q.PlanQuarter4, 0)
		FROM (SELECT id_Specialization, Name FROM PHARMA_Specialization WHERE IsActive = 1
			UNION ALL SELECT NullRowId, NullRowDesc) s
		CROSS JOIN (SELECT 1 AS PotentialType UNION ALL SELECT 2) t
		LEFT JOIN PHARMA_TargetingQuarter q ON q.id_Representant = userID AND q.Year = Year
			AND q.id_Specialization = s.id_Specialization AND q.PotentialType = t.PotentialType
		ORDER BY s.id_Specialization = NullRowId, s.Name, t.PotentialType;
	SELECT r.id_Specialization, r.Specialization, r.PlanQuarter1, r.PlanQuarter2, r.PlanQuarter3, r.PlanQuarter4, r.Ord
		FROM PHARMA_QuarterRows r
	UNION ALL
	SELECT IF(t.PotentialType = 1, PCT_SumRowId, Kep_SumRowId), CONCAT(IF(t.PotentialType = 1, PCTPlanPrefix, KeppraPlanPrefix), ' ', SumRowDesc),
		COALESCE(SUM(r.PlanQuarter1), 0), COALESCE(SUM(r.PlanQuarter2), 0), COALESCE(SUM(r.PlanQuarter3), 0), COALESCE(SUM(r.PlanQuarter4), 0), 1000 + t.PotentialType
		FROM (SELECT 1 AS PotentialType UNION ALL SELECT 2) t LEFT JOIN PHARMA_QuarterRows r ON r.PotentialType = t.PotentialType
		GROUP BY t.PotentialType
	UNION ALL
	SELECT IF(t.PotentialType = 1, PCT_AvailRowId, Kep_AvailRowId), CONCAT(IF(t.PotentialType = 1, PCTPlanPrefix, KeppraPlanPrefix), ' ', AvailRowDesc),
		t.Available, t.Available, t.Available, t.Available, 1010 + t.PotentialType
		FROM (SELECT 1 AS PotentialType, availPCT AS Available UNION ALL SELECT 2, availKep) t
	UNION ALL
	SELECT IF(t.PotentialType = 1, PCT_FreeRowId, Kep_FreeRowId), CONCAT(IF(t.PotentialType = 1, PCTPlanPrefix, KeppraPlanPrefix), ' ', FreeRowDesc),
		t.Available - COALESCE(SUM(r.PlanQuarter1), 0),
		t.Available - COALESCE(SUM(r.PlanQuarter1 + r.PlanQuarter2), 0),
		t.Available - COALESCE(SUM(r.PlanQuarter1 + r.PlanQuarter2 + r.PlanQuarter3), 0),
		t.Available - COALESCE(SUM(r.PlanQuarter1 + r.PlanQuarter2 + r.PlanQuarter3 + r.PlanQuarter4), 0), 1020 + t.PotentialType
		FROM (SELECT 1 AS PotentialType, availPCT AS Available UNION ALL SELECT 2, availKep) t
		LEFT JOIN PHARMA_QuarterRows r ON r.PotentialType = t.PotentialType GROUP BY t.PotentialType, t.Available
	ORDER BY 7;
	DROP TEMPORARY TABLE PHARMA_QuarterRows;
END //

CREATE PROCEDURE proc_PHARMA_GetTargetingYearAvailable(id_Representant INT, Year INT, PotentialType INT)
BEGIN
	SELECT COALESCE(MAX(a.Available), 0) FROM PHARMA_TargetingYearAvailable a
		WHERE a.id_Representant = id_Representant AND a.Year = Year AND a.PotentialType = PotentialType;
END //

CREATE PROCEDURE proc_PHARMA_SaveTargetingYearAvailable(id_Representant INT, Year INT, PotentialType INT, Available INT)
BEGIN
	REPLACE INTO PHARMA_TargetingYearAvailable VALUES (id_Representant, Year, PotentialType, Available);
END //

CREATE PROCEDURE proc_PHARMA_SaveTargetingYear(id_Representant INT, Year INT, PotentialType INT, id_Potential VARCHAR(2), Plan INT)
BEGIN
	REPLACE INTO PHARMA_TargetingYear VALUES (id_Representant, Year, PotentialType, id_Potential, Plan);
END //

-- The yearly plans per potential (active person categories).
CREATE PROCEDURE proc_PHARMA_GetTargetingYear(id_Representant INT, Year INT, PotentialType INT)
BEGIN
	SELECT c.value AS id_Potential, c.Description AS Potential, COALESCE(y.Plan, 0) AS Plan FROM PersonCategory c
		LEFT JOIN PHARMA_TargetingYear y ON y.id_Representant = id_Representant AND y.Year = Year AND y.PotentialType = PotentialType
			AND y.id_Potential = c.value
		WHERE c.IsActive = 1 ORDER BY c.value;
END //

-- As proc_PHARMA_GetTargetingYear, with the row of persons without a category (NullRowId) and the sum.
CREATE PROCEDURE proc_PHARMA_GetTargetingYearExtended(userID INT, Year INT, PotentialType INT, NullRowId VARCHAR(2),
	NullRowDesc VARCHAR(50), SumRowId VARCHAR(20), SumRowDesc VARCHAR(50))
BEGIN
	SELECT p.id_Potential, p.Potential, COALESCE(y.Plan, 0) AS Plan FROM
		(SELECT c.value AS id_Potential, c.Description AS Potential, 0 AS Ord FROM PersonCategory c WHERE c.IsActive = 1
		 UNION ALL SELECT NullRowId, NullRowDesc, 1) p
		LEFT JOIN PHARMA_TargetingYear y ON y.id_Representant = userID AND y.Year = Year AND y.PotentialType = PotentialType
			AND y.id_Potential = p.id_Potential
	UNION ALL
	SELECT SumRowId, SumRowDesc, COALESCE(SUM(y.Plan), 0) FROM PHARMA_TargetingYear y
		WHERE y.id_Representant = userID AND y.Year = Year AND y.PotentialType = PotentialType;
END //

DELIMITER ;

-- Promotional material the representatives hand out (TrackAmount: its pieces are counted), their
-- stock of it and the movements of the stock (at a visit, id_Activity, or without one).
CREATE TABLE PHARMA_RegisteredMaterial (
	id_Material UUID PRIMARY KEY,
	Name VARCHAR(200) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1,
	TrackAmount BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE PHARMA_Stock (
	id_StockItem UUID PRIMARY KEY DEFAULT UUID(),
	id_User INT NOT NULL,
	id_Material UUID NOT NULL,
	ActualAmount INT NOT NULL DEFAULT 0,
	UNIQUE KEY (id_User, id_Material)
);

CREATE TABLE PHARMA_StockMovement (
	id_StockMovement UUID PRIMARY KEY,
	id_User INT NOT NULL,
	id_Material UUID NOT NULL,
	id_Activity INT NULL,
	ItemsCount INT NOT NULL,
	MovementDate DATETIME(3) NOT NULL
);

INSERT INTO PHARMA_RegisteredMaterial (id_Material, Name, TrackAmount) VALUES
	('7c0a1e00-0000-4000-8000-000000000001', 'Leták Nutridrink', 1),
	('7c0a1e00-0000-4000-8000-000000000002', 'Vzorek Nutridrink', 1),
	('7c0a1e00-0000-4000-8000-000000000003', 'Propiska', 0);

DELIMITER //

-- UserIds: the users' keys separated by commas.
CREATE PROCEDURE proc_PHARMA_GetStockForUsers(UserIds VARCHAR(4000))
BEGIN
	SELECT s.id_StockItem, s.id_User, u.Name AS UserName, s.id_Material, m.Name, s.ActualAmount
		FROM PHARMA_Stock s JOIN PHARMA_RegisteredMaterial m ON m.id_Material = s.id_Material JOIN Users u ON u.UserID = s.id_User
		WHERE FIND_IN_SET(s.id_User, UserIds) > 0 ORDER BY u.Name, m.Name;
END //

-- The active materials with the user's pieces of each (0 for those he has none of).
CREATE PROCEDURE proc_PHARMA_GetStockForUserOnEvent(id_User INT)
BEGIN
	SELECT m.id_Material, m.Name, m.TrackAmount, COALESCE(s.ActualAmount, 0) AS ActualAmount
		FROM PHARMA_RegisteredMaterial m LEFT JOIN PHARMA_Stock s ON s.id_Material = m.id_Material AND s.id_User = id_User
		WHERE m.IsActive = 1 ORDER BY m.Name;
END //

CREATE PROCEDURE proc_PHARMA_GetStockItemByID(id_StockItem UUID)
BEGIN
	SELECT s.id_StockItem, s.id_User, s.id_Material, m.Name, s.ActualAmount
		FROM PHARMA_Stock s JOIN PHARMA_RegisteredMaterial m ON m.id_Material = s.id_Material WHERE s.id_StockItem = id_StockItem;
END //

CREATE PROCEDURE proc_PHARMA_GetMaterialNotInUsersStock(id_User INT, IsActive BOOLEAN)
BEGIN
	SELECT m.id_Material, m.Name, m.IsActive, m.TrackAmount FROM PHARMA_RegisteredMaterial m
		WHERE (IsActive IS NULL OR m.IsActive = IsActive)
			AND NOT EXISTS (SELECT 1 FROM PHARMA_Stock s WHERE s.id_Material = m.id_Material AND s.id_User = id_User)
		ORDER BY m.Name;
END //

CREATE PROCEDURE proc_PHARMA_ChangeUsersStock(id_User INT, id_Material UUID, ItemsCount INT)
BEGIN
	INSERT INTO PHARMA_Stock (id_User, id_Material, ActualAmount) VALUES (id_User, id_Material, ItemsCount)
		ON DUPLICATE KEY UPDATE ActualAmount = ActualAmount + ItemsCount;
END //

CREATE PROCEDURE proc_PHARMA_SaveStockMovement(id_StockMovement UUID, id_User INT, id_Material UUID, id_Activity INT,
	ItemsCount INT, MovementDate DATETIME(3))
BEGIN
	INSERT INTO PHARMA_StockMovement VALUES (id_StockMovement, id_User, id_Material, id_Activity, ItemsCount, MovementDate);
END //

CREATE PROCEDURE proc_PHARMA_RemoveStockMovement(id_StockMovement UUID)
BEGIN
	DELETE FROM PHARMA_StockMovement WHERE PHARMA_StockMovement.id_StockMovement = id_StockMovement;
END //

CREATE PROCEDURE proc_PHARMA_GetRegisteredMaterial(IsActive BOOLEAN, TrackAmount BOOLEAN)
BEGIN
	SELECT m.id_Material, m.Name, m.IsActive, m.TrackAmount FROM PHARMA_RegisteredMaterial m
		WHERE (IsActive IS NULL OR m.IsActive = IsActive) AND (TrackAmount IS NULL OR m.TrackAmount = TrackAmount) ORDER BY m.Name;
END //

CREATE PROCEDURE proc_PHARMA_GetMaterialByPrimaryKey(id_Material UUID)
BEGIN
	SELECT m.id_Material, m.Name, m.IsActive, m.TrackAmount FROM PHARMA_RegisteredMaterial m WHERE m.id_Material = id_Material;
END //

CREATE PROCEDURE proc_PHARMA_GetStockMovementsForEvent(id_Activity INT)
BEGIN
	SELECT v.id_StockMovement, v.id_User, v.id_Activity, v.ItemsCount, v.MovementDate, m.id_Material, m.Name, m.IsActive, m.TrackAmount
		FROM PHARMA_StockMovement v JOIN PHARMA_RegisteredMaterial m ON m.id_Material = v.id_Material
		WHERE v.id_Activity = id_Activity ORDER BY v.MovementDate;
END //

DELIMITER ;

-- A representative (PortalSecurity.EnumRoles.Representant_PHARMA: the role "Reprezentant", 1010, of
-- db/02-portal.sql), working in the subsystems of the administrator.
INSERT INTO Users (Name, Email, IsActive, InternalEmail, CreatedDate) VALUES ('Jana Horáková', 'reprezentant', 1, 'reprezentant@localhost', NOW(3));
INSERT INTO UserSubsystems (UserID, SubsystemId) SELECT r.UserID, s.SubsystemId FROM Users r
	JOIN UserSubsystems s ON s.UserID = (SELECT UserID FROM Users WHERE Email = 'admin') WHERE r.Email = 'reprezentant';
INSERT INTO UserRoles (UserID, RoleID) SELECT UserID, 1010 FROM Users WHERE Email = 'reprezentant';

-- The researches tab of the CRM navigation (MenuResearchesPharma) and its modules.
INSERT INTO Tabs (TabID, PortalID, TabOrder, Layout, AuthorizedRoles, AuthorizedEditors, AuthorizedManagers, Visible, IsSystemPage) VALUES
	(710, 0, 710, 1, 'All Users;', 'Admins;', 'Admins;', 0, 1);
INSERT INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES
	(710, 'cs-CZ', 'Průzkumy', 'Průzkumy', ''), (710, 'en-GB', 'Researches', 'Researches', '');
INSERT INTO ModuleDefinitions (ModuleDefID, PortalID, FriendlyName, DesktopSrc, AccessRoles, EditRoles, ManagingRoles) VALUES
	(700, 0, 'Research contracts', '~/DesktopModules/Pharma/ResearchContractListControl.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(701, 0, 'Researches', '~/DesktopModules/Pharma/ResearchListControl.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(702, 0, 'Promotional material stock', '~/DesktopModules/Pharma/PromoStockControl.ascx', 'All Users;', 'Admins;', 'Admins;');
INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(701, 710, 701, 1, 'ContentPane', 'All Users;', 'Admins;', 'All Users;'),
	(700, 710, 700, 2, 'ContentPane', 'All Users;', 'Admins;', 'All Users;'),
	(702, 710, 702, 3, 'ContentPane', 'All Users;', 'Admins;', 'All Users;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(701, 'cs-CZ', 'Průzkumy'), (701, 'en-GB', 'Researches'),
	(700, 'cs-CZ', 'Smlouvy průzkumů'), (700, 'en-GB', 'Research contracts'),
	(702, 'cs-CZ', 'Propagační materiál'), (702, 'en-GB', 'Promotional material');

-- The info-line / web requests import (Pharma.Services.ContactEventServices): each run recorded;
-- an event of a request row added (proc_PHARMA_InsertEvent: created on the request's date, which
-- the import compares to find requests already recorded). The import's own SQL sets the event's
-- firm and modifier as id_Customer / id_ModifiedBy: those names are kept beside the activities'
-- CustomerId / IdModifiedBy, which a trigger sets from them.
CREATE TABLE PHARMA_ContactEventImport (
	id_Import UUID PRIMARY KEY,
	ImportDate DATETIME(3) NOT NULL,
	UserId INT NOT NULL
);

ALTER TABLE ACT_Activity ADD COLUMN id_Customer UUID NULL, ADD COLUMN id_ModifiedBy INT NULL;

DELIMITER //

CREATE TRIGGER trg_ACT_Activity_PharmaNames BEFORE UPDATE ON ACT_Activity FOR EACH ROW
BEGIN
	IF NOT (NEW.id_Customer <=> OLD.id_Customer) THEN SET NEW.CustomerId = NEW.id_Customer; END IF;
	IF NOT (NEW.id_ModifiedBy <=> OLD.id_ModifiedBy) THEN SET NEW.IdModifiedBy = NEW.id_ModifiedBy; END IF;
END //

CREATE PROCEDURE proc_PHARMA_InsertEvent(idPerson UUID, eventType INT, eventText VARCHAR(256), eventDate DATETIME(3),
	percent INT, idOwner INT, repeating BOOLEAN, private BOOLEAN)
BEGIN
	INSERT INTO ACT_Activity (ActivityKind, Text, StartDate, FinishDate, ActivityTypeId, OwnerId, IsPrivate, IsRepeatingActivity,
		ContactPersonId, CreatedBy, CreatedDate, TaskPercentCompleted)
	VALUES (0, eventText, eventDate, eventDate, eventType, idOwner, private, repeating, idPerson, idOwner, eventDate, percent);
	SELECT LAST_INSERT_ID() AS id_Activity;
END //

DELIMITER ;

INSERT INTO ModuleDefinitions (ModuleDefID, PortalID, FriendlyName, DesktopSrc, AccessRoles, EditRoles, ManagingRoles) VALUES
	(703, 0, 'Info-line requests import', '~/DesktopModules/Pharma/ContactEventImportControl.ascx', 'Admins;', 'Admins;', 'Admins;');
INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(703, 710, 703, 4, 'ContentPane', 'Admins;', 'Admins;', 'Admins;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(703, 'cs-CZ', 'Import požadavků z infolinky a webu'), (703, 'en-GB', 'Info-line and web requests import');

-- A visit's pharma part (the event editor's VisitPharmaControl): the visit's result (ACT_Activity's
-- id_ActivityResult, one of the result types), the shares (percent) in which the drugs (the
-- activities' products) were promoted, and the promotional material handed out at it (stock
-- movements with the visit's id_Activity).
CREATE TABLE PHARMA_EventResultType (
	id_ActivityResult INT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);
INSERT INTO PHARMA_EventResultType (id_ActivityResult, Name, IsActive) VALUES
	(701, 'Lékař předepíše', 1), (702, 'Lékař zvažuje', 1), (703, 'Lékař nemá zájem', 1), (704, 'Nezastižen', 0);

CREATE TABLE PHARMA_ActivityDrugPromotion (
	id_PromotedDrug UUID PRIMARY KEY DEFAULT UUID(),
	id_Activity INT NOT NULL,
	id_Drug INT NOT NULL,
	Percentage INT NOT NULL
);

DELIMITER //

CREATE PROCEDURE proc_PHARMA_GetEventResultTypes(IsActive BOOLEAN)
BEGIN
	SELECT r.id_ActivityResult, r.Name, r.IsActive FROM PHARMA_EventResultType r
		WHERE IsActive IS NULL OR r.IsActive = IsActive ORDER BY r.id_ActivityResult;
END //

CREATE PROCEDURE proc_PHARMA_ListActivityDrugPromotion(idActivity INT)
BEGIN
	SELECT p.id_PromotedDrug, p.id_Activity, p.id_Drug, p.Percentage FROM PHARMA_ActivityDrugPromotion p
		WHERE p.id_Activity = idActivity ORDER BY p.id_Drug;
END //

-- DrugPromotionKeys: <Root><Item percentage="40" drugId="7"/>...</Root>, or NULL for none.
CREATE PROCEDURE proc_PHARMA_SaveActivityDrugPromotion(idActivity INT, DrugPromotionKeys LONGTEXT)
BEGIN
	DECLARE i INT DEFAULT 1;
	DELETE FROM PHARMA_ActivityDrugPromotion WHERE id_Activity = idActivity;
	WHILE DrugPromotionKeys IS NOT NULL AND i <= ExtractValue(DrugPromotionKeys, 'count(/Root/Item)') DO
		INSERT INTO PHARMA_ActivityDrugPromotion (id_Activity, id_Drug, Percentage) VALUES (idActivity,
			ExtractValue(DrugPromotionKeys, CONCAT('/Root/Item[', i, ']/@drugId')),
			ExtractValue(DrugPromotionKeys, CONCAT('/Root/Item[', i, ']/@percentage')));
		SET i = i + 1;
	END WHILE;
END //

DELIMITER ;
