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

CREATE TABLE PHARMA_Drug (
	id_Drug INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(100) NOT NULL
);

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
		FROM PHARMA_TreatmentStatistic t JOIN PHARMA_Drug d ON d.id_Drug = t.id_Drug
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
