-- 04 Activities: activity types, activities (events and tasks in one table), the rights given to
-- their creators, and the procedures of 002 that the task and to-do paths call (MariaDB).
-- Tinyint columns are TINYINT UNSIGNED, which the stand-in hands back as TDS tinyint (byte).

CREATE TABLE ACT_ActivityType (
	id_ActivityType INT AUTO_INCREMENT PRIMARY KEY,
	IconPath VARCHAR(1024),
	Name VARCHAR(256) NOT NULL,
	Description VARCHAR(2048),
	ActivityKind TINYINT UNSIGNED NOT NULL,
	CanModifyHistory BOOLEAN NOT NULL DEFAULT 0,
	ShowStartDate TINYINT UNSIGNED NOT NULL DEFAULT 1,
	CustomerRelation TINYINT UNSIGNED NOT NULL DEFAULT 1,
	BusinessOpportunityRelation TINYINT UNSIGNED NOT NULL DEFAULT 1,
	ContactsRelation TINYINT UNSIGNED NOT NULL DEFAULT 1,
	IsActive BOOLEAN NOT NULL DEFAULT 1,
	IsStandard BOOLEAN NOT NULL DEFAULT 0,
	FollowUpType TINYINT UNSIGNED NOT NULL DEFAULT 2,
	IdFollowUpActivityType INT NULL,
	FollowUpText VARCHAR(2000),
	IsFollowUpActionRequired BOOLEAN NOT NULL DEFAULT 0,
	FollowUpActionReminderTimeInMinutes INT NOT NULL DEFAULT 0,
	ExpectedDuration INT NULL,
	id_Template INT NULL,
	Price INT NULL,
	IsSpecializationRequired BOOLEAN NULL,
	IsActivityResultRequired BOOLEAN NULL
);

-- ActivityKind 0 = event, 1 = task; 1000-1003 are the Outlook types (OLTypes).
INSERT INTO ACT_ActivityType (id_ActivityType, IconPath, Name, ActivityKind, IsStandard) VALUES
	(1, '/ico_meeting.gif', 'Schůzka', 0, 1),
	(2, '/ico_phone.gif', 'Telefonát', 0, 0),
	(3, '/ico_task.gif', 'Úkol', 1, 1),
	(1000, '/ico_task.gif', 'Úkol z Outlooku', 1, 0),
	(1001, '/ico_meeting.gif', 'Událost z Outlooku', 0, 0),
	(1002, '/ico_mail.gif', 'Přijatý e-mail', 0, 0),
	(1003, '/ico_mail.gif', 'Odeslaný e-mail', 0, 0);

CREATE TABLE ACT_Activity (
	id_Activity INT AUTO_INCREMENT PRIMARY KEY,
	ActivityKind TINYINT UNSIGNED NOT NULL,
	Text VARCHAR(256) NOT NULL,
	PublicNote LONGTEXT NULL,
	PrivateNote LONGTEXT NULL,
	StartDate DATETIME(3) NULL,
	FinishDate DATETIME(3) NULL,
	ActivityTypeId INT NOT NULL,
	BusinessOpportunityId INT NULL,
	OwnerId INT NOT NULL,
	IsPrivate BOOLEAN NOT NULL DEFAULT 0,
	IsActive BOOLEAN NOT NULL DEFAULT 1,
	IsRepeatingActivity BOOLEAN NOT NULL DEFAULT 0,
	RepeatingActivityLastOccurrence DATETIME(3) NULL,
	RepetitionType TINYINT UNSIGNED NULL,
	CustomerId UUID NULL,
	ContactPersonId UUID NULL,
	ExternalId VARCHAR(1000) NULL,
	ReminderTime VARCHAR(50) NULL,
	CreatedBy INT NULL,
	CreatedDate DATETIME(3) NOT NULL,
	IdModifiedBy INT NULL,
	LastModificationDate DATETIME(3) NULL,
	Regarding INT NULL,
	id_Resource INT NULL,
	IdDocumentEmail INT NULL,
	IsWholeDayEvent BOOLEAN NOT NULL DEFAULT 0,
	EventDisplayType TINYINT UNSIGNED NULL,
	EventLocation VARCHAR(512) NULL,
	id_Specialization INT NULL,
	id_ActivityResult INT NULL,
	id_Campaign INT NULL,
	id_DeliveryBill INT NULL,
	TaskPercentCompleted TINYINT UNSIGNED NULL,
	TaskPlanedFinishDate DATETIME(3) NULL,
	TaskStartDate DATETIME(3) NULL,
	TaskCompletionDate DATETIME(3) NULL,
	TaskPriority TINYINT UNSIGNED NULL,
	GenerateNextTaskOnComplete BOOLEAN NOT NULL DEFAULT 0,
	id_Slot INT NULL,
	REC_RecurrenceType INT NULL,
	REC_DayOfWeekMask INT NULL,
	REC_DayOfMonth INT NULL,
	REC_MonthOfYear INT NULL,
	REC_Instance INT NULL,
	REC_Interval INT NULL,
	REC_NoEndDate BOOLEAN NULL,
	REC_Regenerate BOOLEAN NULL,
	REC_PatternStart DATETIME(3) NULL,
	REC_PatternEnd DATETIME(3) NULL,
	INDEX (OwnerId, ActivityKind)
);

-- Rights to entities given to users (Talteria.CRM.Permission.Services.PermissionServices).
CREATE TABLE PERM_EntityPermission (
	IdUser INT NOT NULL,
	EntityType INT NOT NULL,
	IdEntity INT NOT NULL,
	PRIMARY KEY (IdUser, EntityType, IdEntity)
);

-- The activity columns that Activity, Event and Task read, with the display names.
CREATE VIEW ACT_vActivity AS
SELECT a.*, o.Name AS OwnerName, c.Name AS CreatedByName, t.Name AS ActivityTypeName,
	CAST(NULL AS CHAR(256)) AS BusinessOpportunityName, CAST(NULL AS CHAR(256)) AS CustomerName,
	CAST(NULL AS CHAR(256)) AS ContactPersonName
FROM ACT_Activity a
	LEFT JOIN Users o ON o.UserID = a.OwnerId
	LEFT JOIN Users c ON c.UserID = a.CreatedBy
	LEFT JOIN ACT_ActivityType t ON t.id_ActivityType = a.ActivityTypeId;

DELIMITER //

CREATE PROCEDURE proc_ACT_GetAllActivityTypes()
BEGIN
	SELECT * FROM ACT_ActivityType ORDER BY Name;
END //

CREATE PROCEDURE proc_ACT_GetActivityTypeNameById(Id INT)
BEGIN
	SELECT Name FROM ACT_ActivityType WHERE id_ActivityType = Id;
END //

CREATE PROCEDURE proc_ACT_GetActivityByPrimaryKey(IdActivity INT)
BEGIN
	SELECT * FROM ACT_vActivity WHERE id_Activity = IdActivity;
END //

CREATE PROCEDURE proc_ACT_GetTaskByPrimaryKey(IdTask INT)
BEGIN
	SELECT * FROM ACT_vActivity WHERE id_Activity = IdTask AND ActivityKind = 1;
END //

-- The active tasks of the owner that are not completed, by deadline (no deadline last).
CREATE PROCEDURE proc_ACT_GetAllOpenTasksForUser(IdUser INT)
BEGIN
	SELECT * FROM ACT_vActivity
	WHERE OwnerId = IdUser AND ActivityKind = 1 AND IsActive = 1 AND IFNULL(TaskPercentCompleted, 0) < 100
	ORDER BY FinishDate IS NULL, FinishDate, id_Activity;
END //

-- Inserts a task (for each firm of AssignedFirmsId, <Root><Item Id=".."/></Root>, when given)
-- and returns the inserted row (the first one).
CREATE PROCEDURE proc_ACT_InsertTask(IsPrivate BOOLEAN, PublicNote LONGTEXT, Text VARCHAR(256),
	PrivateNote LONGTEXT, StartDate DATETIME(3), FinishDate DATETIME(3), ActivityTypeId INT,
	BusinessOpportunityId INT, OwnerId INT, IsRepeatingActivity BOOLEAN,
	RepeatingActivityLastOccurrence DATETIME(3), RepetitionType TINYINT UNSIGNED, CustomerId UUID,
	ContactPersonId UUID, ExternalId VARCHAR(1000), ReminderTime VARCHAR(50), CreatedBy INT,
	Regarding INT, id_Resource INT, TaskPercentCompleted TINYINT UNSIGNED,
	TaskPlanedFinishDate DATETIME(3), TaskStartDate DATETIME(3), TaskCompletionDate DATETIME(3),
	TaskPriority TINYINT UNSIGNED, GenerateNextTaskOnComplete BOOLEAN, id_Slot INT,
	AssignedFirmsId LONGTEXT)
BEGIN
	DECLARE firstId INT;
	DECLARE n INT DEFAULT 1;
	DECLARE firmCount INT DEFAULT 0;
	DECLARE firm UUID DEFAULT CustomerId;
	IF AssignedFirmsId IS NOT NULL THEN
		SET firmCount = ExtractValue(AssignedFirmsId, 'count(/Root/Item)');
	END IF;
	REPEAT
		IF firmCount > 0 THEN
			SET firm = ExtractValue(AssignedFirmsId, CONCAT('/Root/Item[', n, ']/@Id'));
		END IF;
		INSERT INTO ACT_Activity (ActivityKind, Text, PublicNote, PrivateNote, StartDate, FinishDate,
			ActivityTypeId, BusinessOpportunityId, OwnerId, IsPrivate, IsRepeatingActivity,
			RepeatingActivityLastOccurrence, RepetitionType, CustomerId, ContactPersonId, ExternalId,
			ReminderTime, CreatedBy, CreatedDate, Regarding, id_Resource, TaskPercentCompleted,
			TaskPlanedFinishDate, TaskStartDate, TaskCompletionDate, TaskPriority,
			GenerateNextTaskOnComplete, id_Slot)
		VALUES (1, Text, PublicNote, PrivateNote, StartDate, FinishDate, ActivityTypeId,
			BusinessOpportunityId, OwnerId, IFNULL(IsPrivate, 0), IFNULL(IsRepeatingActivity, 0),
			RepeatingActivityLastOccurrence, RepetitionType, firm, ContactPersonId, ExternalId,
			ReminderTime, CreatedBy, NOW(3), Regarding, id_Resource, IFNULL(TaskPercentCompleted, 0),
			TaskPlanedFinishDate, TaskStartDate, TaskCompletionDate, IFNULL(TaskPriority, 2),
			IFNULL(GenerateNextTaskOnComplete, 0), id_Slot);
		IF n = 1 THEN
			SET firstId = LAST_INSERT_ID();
		END IF;
		SET n = n + 1;
	UNTIL n > firmCount END REPEAT;
	SELECT * FROM ACT_vActivity WHERE id_Activity = firstId;
END //

CREATE PROCEDURE proc_ACT_UpDateTask(IsPrivate BOOLEAN, PublicNote LONGTEXT, Text VARCHAR(256),
	PrivateNote LONGTEXT, StartDate DATETIME(3), FinishDate DATETIME(3), ActivityTypeId INT,
	BusinessOpportunityId INT, OwnerId INT, IsRepeatingActivity BOOLEAN,
	RepeatingActivityLastOccurrence DATETIME(3), RepetitionType TINYINT UNSIGNED, CustomerId UUID,
	ContactPersonId UUID, ExternalId VARCHAR(1000), ReminderTime VARCHAR(50), CreatedBy INT,
	Regarding INT, id_Resource INT, TaskPercentCompleted TINYINT UNSIGNED,
	TaskPlanedFinishDate DATETIME(3), TaskStartDate DATETIME(3), TaskCompletionDate DATETIME(3),
	TaskPriority TINYINT UNSIGNED, GenerateNextTaskOnComplete BOOLEAN, id_Slot INT,
	ActivityId INT, IdModifiedBy INT)
BEGIN
	UPDATE ACT_Activity a SET a.Text = Text, a.PublicNote = PublicNote, a.PrivateNote = PrivateNote,
		a.StartDate = StartDate, a.FinishDate = FinishDate, a.ActivityTypeId = ActivityTypeId,
		a.BusinessOpportunityId = BusinessOpportunityId, a.OwnerId = OwnerId,
		a.IsPrivate = IFNULL(IsPrivate, 0), a.IsRepeatingActivity = IFNULL(IsRepeatingActivity, 0),
		a.RepeatingActivityLastOccurrence = RepeatingActivityLastOccurrence,
		a.RepetitionType = RepetitionType, a.CustomerId = CustomerId,
		a.ContactPersonId = ContactPersonId, a.ExternalId = ExternalId,
		a.ReminderTime = ReminderTime, a.Regarding = Regarding, a.id_Resource = id_Resource,
		a.TaskPercentCompleted = IFNULL(TaskPercentCompleted, 0),
		a.TaskPlanedFinishDate = TaskPlanedFinishDate, a.TaskStartDate = TaskStartDate,
		a.TaskCompletionDate = TaskCompletionDate, a.TaskPriority = IFNULL(TaskPriority, 2),
		a.GenerateNextTaskOnComplete = IFNULL(GenerateNextTaskOnComplete, 0), a.id_Slot = id_Slot,
		a.IdModifiedBy = IdModifiedBy, a.LastModificationDate = NOW(3)
	WHERE a.id_Activity = ActivityId AND a.ActivityKind = 1;
	SELECT * FROM ACT_vActivity WHERE id_Activity = ActivityId;
END //

CREATE PROCEDURE proc_ACT_CompleteTask(IdTask INT, CompletedDate DATETIME(3), IdCurrentUser INT)
BEGIN
	UPDATE ACT_Activity SET TaskPercentCompleted = 100, TaskCompletionDate = IFNULL(CompletedDate, NOW(3)),
		IdModifiedBy = IdCurrentUser, LastModificationDate = NOW(3)
	WHERE id_Activity = IdTask AND ActivityKind = 1;
END //

CREATE PROCEDURE proc_ACT_DeleteActivity(IdActivity INT)
BEGIN
	DELETE FROM ACT_Activity WHERE id_Activity = IdActivity;
END //

CREATE PROCEDURE proc_PERM_SetPermission(IdUser INT, EntityType INT, IdEntity INT)
BEGIN
	INSERT IGNORE INTO PERM_EntityPermission (IdUser, EntityType, IdEntity) VALUES (IdUser, EntityType, IdEntity);
END //

DELIMITER ;

-- Firm/person detail tabs: the activities of a customer and of a person, the business
-- opportunities of a customer and its contracts (ActivitiesForCustomer/ForPerson,
-- BusinessOpportunityCustomerList, BusinessOpportunityContractControl).
CREATE TABLE ACT_BusinessOpportunityPhase (
	id_BusinessOpportunityPhase INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(256) NOT NULL,
	PhaseOrder SMALLINT NOT NULL DEFAULT 0,
	AverageDuration SMALLINT NULL,
	MaximumDuration SMALLINT NULL,
	State INT NOT NULL DEFAULT 1,
	QuotaFactor DOUBLE NOT NULL DEFAULT 0,
	SuccessProbability TINYINT UNSIGNED NOT NULL DEFAULT 0,
	IsActive BOOLEAN NOT NULL DEFAULT 1,
	HighlightColor VARCHAR(50) NULL
);

CREATE TABLE ACT_BusinessOpportunity (
	id_BusinessOpportunity INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(256) NOT NULL,
	Description LONGTEXT NULL,
	ExternalId UUID NULL,
	CustomerId UUID NOT NULL,
	ContactPersonId UUID NULL,
	BusinessGoalId INT NULL,
	BusinessOpportunityPhaseId INT NULL,
	ExpectedReceipts DECIMAL(19,4) NOT NULL DEFAULT 0,
	ExpectedCosts DECIMAL(19,4) NULL,
	ExpectedContractDate DATETIME(3) NULL,
	ExpectedLaunchDate DATETIME(3) NULL,
	SuccessProbability TINYINT UNSIGNED NOT NULL DEFAULT 0,
	BackPayInPercent INT NOT NULL DEFAULT 0,
	Quality INT NULL,
	CreatorId INT NULL,
	CreatedDate DATETIME(3) NOT NULL,
	IdModifiedBy INT NULL,
	LastModificationDate DATETIME(3) NULL,
	AccountManagerId INT NULL,
	ProductId INT NULL,
	BusinessAreaId INT NULL,
	OpportunitySourceId INT NULL,
	CancelationReasonId INT NULL,
	CancelationReasonText LONGTEXT NULL,
	IsContract BOOLEAN NOT NULL DEFAULT 0
);

-- The code lists of the opportunities: goals, areas, sources, products, qualities, cancellation reasons.
CREATE TABLE ACT_BusinessGoal (
	id_BusinessGoal INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(256) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE ACT_BusinessArea (
	id_BusinessArea INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(256) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE ACT_BusinessSource (
	id_BusinessSource INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(256) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE ACT_Product (
	id_Product INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(256) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE ACT_Quality (
	id_Quality INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(256) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE ACT_BusinessOpportunityCancelationReason (
	id_item INT AUTO_INCREMENT PRIMARY KEY,
	Value VARCHAR(256) NOT NULL
);

INSERT INTO ACT_BusinessGoal (id_BusinessGoal, Name) VALUES (1, 'Nový zákazník'), (2, 'Rozšíření dodávky');
INSERT INTO ACT_BusinessArea (id_BusinessArea, Name) VALUES (1, 'Software'), (2, 'Služby');
INSERT INTO ACT_BusinessSource (id_BusinessSource, Name) VALUES (1, 'Doporučení'), (2, 'Web');
INSERT INTO ACT_Product (id_Product, Name) VALUES (1, 'CRM'), (2, 'Školení');
INSERT INTO ACT_Quality (id_Quality, Name) VALUES (1, 'Vysoká'), (2, 'Nízká');
INSERT INTO ACT_BusinessOpportunityCancelationReason (id_item, Value) VALUES (1, 'Cena'), (2, 'Konkurence');

CREATE VIEW ACT_vBusinessOpportunity AS
SELECT b.*, k.Name AS CustomerName, k.ContactType AS CustomerType, p.Name AS ContactPersonName,
	q.Name AS QualityName, r.Value AS CancelationMainReasonText,
	a.Name AS AccountManagerName, c.Name AS CreatorName, m.Name AS ModifiedByName,
	(SELECT MAX(x.StartDate) FROM ACT_Activity x WHERE x.BusinessOpportunityId = b.id_BusinessOpportunity) AS LastBOActivityDate
FROM ACT_BusinessOpportunity b
	LEFT JOIN Contact k ON k.id_Contact = b.CustomerId
	LEFT JOIN Contact p ON p.id_Contact = b.ContactPersonId
	LEFT JOIN ACT_Quality q ON q.id_Quality = b.Quality
	LEFT JOIN ACT_BusinessOpportunityCancelationReason r ON r.id_item = b.CancelationReasonId
	LEFT JOIN Users a ON a.UserID = b.AccountManagerId
	LEFT JOIN Users c ON c.UserID = b.CreatorId
	LEFT JOIN Users m ON m.UserID = b.IdModifiedBy;

DELIMITER //

CREATE PROCEDURE proc_ACT_GetAllActivitiesForCustomer(IdCustomer UUID)
BEGIN
	SELECT * FROM ACT_vActivity WHERE CustomerId = IdCustomer ORDER BY IFNULL(StartDate, FinishDate) DESC, id_Activity DESC;
END //

CREATE PROCEDURE proc_ACT_GetAllActivitiesForContactPerson(IdContactPerson UUID)
BEGIN
	SELECT * FROM ACT_vActivity WHERE ContactPersonId = IdContactPerson OR CustomerId = IdContactPerson
	ORDER BY IFNULL(StartDate, FinishDate) DESC, id_Activity DESC;
END //

CREATE PROCEDURE proc_ACT_GetAllBusinessOpportunityPhases()
BEGIN
	SELECT * FROM ACT_BusinessOpportunityPhase ORDER BY PhaseOrder;
END //

CREATE PROCEDURE proc_ACT_GetBusinessOpportunityByPrimaryKey(IdBusinessOpportunity INT)
BEGIN
	SELECT * FROM ACT_vBusinessOpportunity WHERE id_BusinessOpportunity = IdBusinessOpportunity;
END //

CREATE PROCEDURE proc_ACT_GetAllBusinessOpportunitiesForCustomer(IdCustomer UUID)
BEGIN
	SELECT * FROM ACT_vBusinessOpportunity WHERE CustomerId = IdCustomer ORDER BY CreatedDate DESC;
END //

CREATE PROCEDURE proc_ACT_GetBusinessOpportunityContracts(IdCustomer UUID)
BEGIN
	SELECT * FROM ACT_vBusinessOpportunity WHERE CustomerId = IdCustomer AND IsContract = 1 ORDER BY Name;
END //

DELIMITER ;

INSERT INTO ACT_BusinessOpportunityPhase (id_BusinessOpportunityPhase, Name, PhaseOrder, State, QuotaFactor, SuccessProbability, HighlightColor) VALUES
	(1, 'Otevřená', 1, 1, 0.5, 20, 'LightYellow'), (2, 'Vyhraná', 2, 2, 1, 100, 'LightGreen'), (3, 'Prohraná', 3, 3, 0, 0, 'LightGray');

-- Business opportunity edit page, detail (delete, contact persons, activities).
CREATE TABLE ACT_BusinessOpportunityContactPerson (
	IdBusinessOpportunity INT NOT NULL,
	IdContactPerson UUID NOT NULL,
	PRIMARY KEY (IdBusinessOpportunity, IdContactPerson)
);

DELIMITER //

CREATE PROCEDURE proc_ACT_InsertBusinessOpportunity(BackPayInPercent INT, ExternalId UUID, Name VARCHAR(256),
	Description LONGTEXT, CustomerId UUID, BusinessGoalId INT, BusinessOpportunityPhaseId INT,
	ExpectedReceipts DECIMAL(19,4), ExpectedCosts DECIMAL(19,4), ExpectedContractDate DATETIME(3),
	ExpectedLaunchDate DATETIME(3), SuccessProbability TINYINT UNSIGNED, Quality INT, CreatorId INT,
	AccountManagerId INT, OpportunitySourceId INT, ProductId INT, BusinessAreaId INT,
	CancelationReasonId INT, CancelationReasonText LONGTEXT)
BEGIN
	INSERT INTO ACT_BusinessOpportunity (BackPayInPercent, ExternalId, Name, Description, CustomerId, BusinessGoalId,
		BusinessOpportunityPhaseId, ExpectedReceipts, ExpectedCosts, ExpectedContractDate, ExpectedLaunchDate,
		SuccessProbability, Quality, CreatorId, CreatedDate, AccountManagerId, OpportunitySourceId, ProductId,
		BusinessAreaId, CancelationReasonId, CancelationReasonText)
	VALUES (IFNULL(BackPayInPercent, 0), ExternalId, Name, Description, CustomerId, BusinessGoalId,
		BusinessOpportunityPhaseId, IFNULL(ExpectedReceipts, 0), ExpectedCosts, ExpectedContractDate, ExpectedLaunchDate,
		IFNULL(SuccessProbability, 0), Quality, CreatorId, NOW(3), AccountManagerId, OpportunitySourceId, ProductId,
		BusinessAreaId, CancelationReasonId, CancelationReasonText);
	SELECT * FROM ACT_vBusinessOpportunity WHERE id_BusinessOpportunity = LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_ACT_UpDateBusinessOpportunity(BackPayInPercent INT, ExternalId UUID, Name VARCHAR(256),
	Description LONGTEXT, CustomerId UUID, BusinessGoalId INT, BusinessOpportunityPhaseId INT,
	ExpectedReceipts DECIMAL(19,4), ExpectedCosts DECIMAL(19,4), ExpectedContractDate DATETIME(3),
	ExpectedLaunchDate DATETIME(3), SuccessProbability TINYINT UNSIGNED, Quality INT, CreatorId INT,
	AccountManagerId INT, OpportunitySourceId INT, ProductId INT, BusinessAreaId INT,
	CancelationReasonId INT, CancelationReasonText LONGTEXT, BusinessOpportunityId INT, IdModifiedBy INT)
BEGIN
	UPDATE ACT_BusinessOpportunity b SET b.BackPayInPercent = IFNULL(BackPayInPercent, 0), b.ExternalId = ExternalId,
		b.Name = Name, b.Description = Description, b.CustomerId = CustomerId, b.BusinessGoalId = BusinessGoalId,
		b.BusinessOpportunityPhaseId = BusinessOpportunityPhaseId, b.ExpectedReceipts = IFNULL(ExpectedReceipts, 0),
		b.ExpectedCosts = ExpectedCosts, b.ExpectedContractDate = ExpectedContractDate,
		b.ExpectedLaunchDate = ExpectedLaunchDate, b.SuccessProbability = IFNULL(SuccessProbability, 0),
		b.Quality = Quality, b.AccountManagerId = AccountManagerId, b.OpportunitySourceId = OpportunitySourceId,
		b.ProductId = ProductId, b.BusinessAreaId = BusinessAreaId, b.CancelationReasonId = CancelationReasonId,
		b.CancelationReasonText = CancelationReasonText, b.IdModifiedBy = IdModifiedBy, b.LastModificationDate = NOW(3)
	WHERE b.id_BusinessOpportunity = BusinessOpportunityId;
	SELECT * FROM ACT_vBusinessOpportunity WHERE id_BusinessOpportunity = BusinessOpportunityId;
END //

CREATE PROCEDURE proc_ACT_DeleteBusinessOpportunity(IdBusinessOpportunity INT)
BEGIN
	DELETE FROM ACT_BusinessOpportunityContactPerson WHERE ACT_BusinessOpportunityContactPerson.IdBusinessOpportunity = IdBusinessOpportunity;
	DELETE FROM ACT_BusinessOpportunity WHERE id_BusinessOpportunity = IdBusinessOpportunity;
END //

CREATE PROCEDURE proc_ACT_AddContactPersonToBusinessOpportunity(IdBusinessOpportunity INT, IdContactPerson UUID)
BEGIN
	INSERT IGNORE INTO ACT_BusinessOpportunityContactPerson (IdBusinessOpportunity, IdContactPerson) VALUES (IdBusinessOpportunity, IdContactPerson);
END //

CREATE PROCEDURE proc_ACT_RemoveContactPersonFromBusinessOpportunity(IdBusinessOpportunity INT, IdContactPerson UUID)
BEGIN
	DELETE FROM ACT_BusinessOpportunityContactPerson
	WHERE ACT_BusinessOpportunityContactPerson.IdBusinessOpportunity = IdBusinessOpportunity AND ACT_BusinessOpportunityContactPerson.IdContactPerson = IdContactPerson;
END //

CREATE PROCEDURE proc_ACT_GetContactPersonsForBusinessOpportunity(IdBusinessOpportunity INT)
BEGIN
	SELECT c.* FROM vw_Contact c JOIN ACT_BusinessOpportunityContactPerson p ON p.IdContactPerson = c.id_Contact
	WHERE p.IdBusinessOpportunity = IdBusinessOpportunity ORDER BY c.Name;
END //

CREATE PROCEDURE proc_ACT_GetAllActivitiesForBusinessOpportunity(IdBusinessOpportunity INT)
BEGIN
	SELECT * FROM ACT_vActivity WHERE BusinessOpportunityId = IdBusinessOpportunity ORDER BY IFNULL(StartDate, FinishDate) DESC, id_Activity DESC;
END //

DELIMITER ;

-- Event editor (EditEventControl through EventServices/EventDataServices): get, insert, update an event.
DELIMITER //
CREATE PROCEDURE proc_ACT_GetEventByPrimaryKey(IdEvent INT)
BEGIN
	SELECT * FROM ACT_vActivity WHERE id_Activity = IdEvent AND ActivityKind = 0;
END //

-- Inserts an event (for each firm of AssignedFirmsId, <Root><Item Id=".."/></Root>, when given)
-- and returns the inserted row (the first one).
CREATE PROCEDURE proc_ACT_InsertEvent(IsPrivate BOOLEAN, PublicNote LONGTEXT, Text VARCHAR(256),
	PrivateNote LONGTEXT, StartDate DATETIME(3), FinishDate DATETIME(3), ActivityTypeId INT,
	BusinessOpportunityId INT, OwnerId INT, IsRepeatingActivity BOOLEAN,
	RepeatingActivityLastOccurrence DATETIME(3), RepetitionType TINYINT UNSIGNED, CustomerId UUID,
	ContactPersonId UUID, ExternalId VARCHAR(1000), ReminderTime VARCHAR(50), CreatedBy INT,
	Regarding INT, id_Resource INT, IsWholeDayEvent BOOLEAN, EventDisplayType TINYINT UNSIGNED,
	EventLocation VARCHAR(512), id_Specialization INT, id_ActivityResult INT, id_DeliveryBill INT,
	id_Campaign INT, AssignedFirmsId LONGTEXT)
BEGIN
	DECLARE firstId INT;
	DECLARE n INT DEFAULT 1;
	DECLARE firmCount INT DEFAULT 0;
	DECLARE firm UUID DEFAULT CustomerId;
	IF AssignedFirmsId IS NOT NULL THEN
		SET firmCount = ExtractValue(AssignedFirmsId, 'count(/Root/Item)');
	END IF;
	REPEAT
		IF firmCount > 0 THEN
			SET firm = ExtractValue(AssignedFirmsId, CONCAT('/Root/Item[', n, ']/@Id'));
		END IF;
		INSERT INTO ACT_Activity (ActivityKind, Text, PublicNote, PrivateNote, StartDate, FinishDate,
			ActivityTypeId, BusinessOpportunityId, OwnerId, IsPrivate, IsRepeatingActivity,
			RepeatingActivityLastOccurrence, RepetitionType, CustomerId, ContactPersonId, ExternalId,
			ReminderTime, CreatedBy, CreatedDate, Regarding, id_Resource, IsWholeDayEvent,
			EventDisplayType, EventLocation, id_Specialization, id_ActivityResult, id_DeliveryBill, id_Campaign)
		VALUES (0, Text, PublicNote, PrivateNote, StartDate, FinishDate, ActivityTypeId,
			BusinessOpportunityId, OwnerId, IFNULL(IsPrivate, 0), IFNULL(IsRepeatingActivity, 0),
			RepeatingActivityLastOccurrence, RepetitionType, firm, ContactPersonId, ExternalId,
			ReminderTime, CreatedBy, NOW(3), Regarding, id_Resource, IFNULL(IsWholeDayEvent, 0),
			IFNULL(EventDisplayType, 0), EventLocation, id_Specialization, id_ActivityResult,
			id_DeliveryBill, id_Campaign);
		IF n = 1 THEN
			SET firstId = LAST_INSERT_ID();
		END IF;
		SET n = n + 1;
	UNTIL n > firmCount END REPEAT;
	SELECT * FROM ACT_vActivity WHERE id_Activity = firstId;
END //

CREATE PROCEDURE proc_ACT_UpDateEvent(IsPrivate BOOLEAN, PublicNote LONGTEXT, Text VARCHAR(256),
	PrivateNote LONGTEXT, StartDate DATETIME(3), FinishDate DATETIME(3), ActivityTypeId INT,
	BusinessOpportunityId INT, OwnerId INT, IsRepeatingActivity BOOLEAN,
	RepeatingActivityLastOccurrence DATETIME(3), RepetitionType TINYINT UNSIGNED, CustomerId UUID,
	ContactPersonId UUID, ExternalId VARCHAR(1000), ReminderTime VARCHAR(50), CreatedBy INT,
	Regarding INT, id_Resource INT, IsWholeDayEvent BOOLEAN, EventDisplayType TINYINT UNSIGNED,
	EventLocation VARCHAR(512), id_Specialization INT, id_ActivityResult INT, id_DeliveryBill INT,
	id_Campaign INT, ActivityId INT, IdModifiedBy INT)
BEGIN
	UPDATE ACT_Activity a SET a.Text = Text, a.PublicNote = PublicNote, a.PrivateNote = PrivateNote,
		a.StartDate = StartDate, a.FinishDate = FinishDate, a.ActivityTypeId = ActivityTypeId,
		a.BusinessOpportunityId = BusinessOpportunityId, a.OwnerId = OwnerId,
		a.IsPrivate = IFNULL(IsPrivate, 0), a.IsRepeatingActivity = IFNULL(IsRepeatingActivity, 0),
		a.RepeatingActivityLastOccurrence = RepeatingActivityLastOccurrence,
		a.RepetitionType = RepetitionType, a.CustomerId = CustomerId,
		a.ContactPersonId = ContactPersonId, a.ExternalId = ExternalId,
		a.ReminderTime = ReminderTime, a.Regarding = Regarding, a.id_Resource = id_Resource,
		a.IsWholeDayEvent = IFNULL(IsWholeDayEvent, 0), a.EventDisplayType = IFNULL(EventDisplayType, 0),
		a.EventLocation = EventLocation, a.id_Specialization = id_Specialization,
		a.id_ActivityResult = id_ActivityResult, a.id_DeliveryBill = id_DeliveryBill,
		a.id_Campaign = IFNULL(id_Campaign, a.id_Campaign),
		a.IdModifiedBy = IdModifiedBy, a.LastModificationDate = NOW(3)
	WHERE a.id_Activity = ActivityId AND a.ActivityKind = 0;
	SELECT * FROM ACT_vActivity WHERE id_Activity = ActivityId;
END //

DELIMITER ;

-- The opportunity lists (all, open, of a user), the key for an external id, the code lists.
DELIMITER //

CREATE PROCEDURE proc_ACT_GetAllBusinessOpportunities()
BEGIN
	SELECT * FROM ACT_vBusinessOpportunity ORDER BY SuccessProbability DESC, id_BusinessOpportunity;
END //

-- Open: in a phase that is neither won nor lost (State 2, 3) or in none.
CREATE PROCEDURE proc_ACT_GetAllOpenBusinessOpportunities()
BEGIN
	SELECT b.* FROM ACT_vBusinessOpportunity b LEFT JOIN ACT_BusinessOpportunityPhase f ON f.id_BusinessOpportunityPhase = b.BusinessOpportunityPhaseId
	WHERE IFNULL(f.State, 1) NOT IN (2, 3) ORDER BY b.SuccessProbability DESC, b.id_BusinessOpportunity;
END //

CREATE PROCEDURE proc_ACT_GetAllBusinessOpportunitiesForUser(IdUser INT)
BEGIN
	SELECT * FROM ACT_vBusinessOpportunity WHERE AccountManagerId = IdUser ORDER BY SuccessProbability DESC, id_BusinessOpportunity;
END //

CREATE PROCEDURE proc_ACT_GetOpenBusinessOpportunitiesForUser(IdUser INT)
BEGIN
	SELECT b.* FROM ACT_vBusinessOpportunity b LEFT JOIN ACT_BusinessOpportunityPhase f ON f.id_BusinessOpportunityPhase = b.BusinessOpportunityPhaseId
	WHERE b.AccountManagerId = IdUser AND IFNULL(f.State, 1) NOT IN (2, 3) ORDER BY b.SuccessProbability DESC, b.id_BusinessOpportunity;
END //

CREATE PROCEDURE proc_ACT_GetAllOpenBusinessOpportunitiesForCustomer(IDCustomer UUID)
BEGIN
	SELECT b.* FROM ACT_vBusinessOpportunity b LEFT JOIN ACT_BusinessOpportunityPhase f ON f.id_BusinessOpportunityPhase = b.BusinessOpportunityPhaseId
	WHERE b.CustomerId = IDCustomer AND IFNULL(f.State, 1) NOT IN (2, 3) ORDER BY b.CreatedDate DESC;
END //

CREATE PROCEDURE proc_ACT_GetBusinessOpportunityPrimaryKeyByExternalId(ExternalId UUID)
BEGIN
	SELECT b.id_BusinessOpportunity FROM ACT_BusinessOpportunity b WHERE b.ExternalId = ExternalId;
END //

CREATE PROCEDURE proc_ACT_DeleteBOContactPerson(IdBusinessOpportunity INT)
BEGIN
	DELETE FROM ACT_BusinessOpportunityContactPerson WHERE ACT_BusinessOpportunityContactPerson.IdBusinessOpportunity = IdBusinessOpportunity;
END //

CREATE PROCEDURE proc_ACT_GetBusinessOpportunityCancelationReasons()
BEGIN
	SELECT id_item, Value FROM ACT_BusinessOpportunityCancelationReason ORDER BY Value;
END //

CREATE PROCEDURE proc_ACT_GetAllBusinessGoals()
BEGIN
	SELECT * FROM ACT_BusinessGoal ORDER BY Name;
END //

CREATE PROCEDURE proc_ACT_GetAllBusinessAreas()
BEGIN
	SELECT * FROM ACT_BusinessArea ORDER BY Name;
END //

CREATE PROCEDURE proc_ACT_GetAllBusinessSources()
BEGIN
	SELECT * FROM ACT_BusinessSource ORDER BY Name;
END //

CREATE PROCEDURE proc_ACT_CreateSource(Name VARCHAR(256), OUT Id INT)
BEGIN
	INSERT INTO ACT_BusinessSource (Name) VALUES (Name);
	SET Id = LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_ACT_GetAllProducts()
BEGIN
	SELECT * FROM ACT_Product ORDER BY Name;
END //

CREATE PROCEDURE proc_ACT_GetAllQuality()
BEGIN
	SELECT * FROM ACT_Quality WHERE IsActive = 1 ORDER BY id_Quality;
END //

CREATE PROCEDURE proc_ACT_GetQualityById(IdQuality INT)
BEGIN
	SELECT * FROM ACT_Quality WHERE id_Quality = IdQuality;
END //

DELIMITER ;
