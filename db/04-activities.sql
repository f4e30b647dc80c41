-- 04 Activities: activity types, activities (events and tasks in one table), the rights given to
-- their creators, and the procedures of Ixleria.Torlafen.Activities that the task and to-do paths call (MariaDB).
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
	(4, '/ico_meeting.gif', 'Školení', 0, 0),
	(5, '/ico_phone.gif', 'Telefonní vzkaz', 0, 0),
	(6, '/ico_phone.gif', 'Zavolat zpět', 1, 0),
	(7, '/ico_task.gif', 'Plánovaná návštěva', 1, 0),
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

-- Sources and qualities are simple lists (id_Item, Value, IsActive) that the list editor of the
-- administration edits.
CREATE TABLE ACT_BusinessSource (
	id_Item INT AUTO_INCREMENT PRIMARY KEY,
	Value VARCHAR(256) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE ACT_Product (
	id_Product INT AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(256) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE ACT_Quality (
	id_Item INT AUTO_INCREMENT PRIMARY KEY,
	Value VARCHAR(256) NOT NULL,
	IsActive BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE ACT_BusinessOpportunityCancelationReason (
	id_item INT AUTO_INCREMENT PRIMARY KEY,
	Value VARCHAR(256) NOT NULL
);

INSERT INTO ACT_BusinessGoal (id_BusinessGoal, Name) VALUES (1, 'Nový zákazník'), (2, 'Rozšíření dodávky');
INSERT INTO ACT_BusinessArea (id_BusinessArea, Name) VALUES (1, 'Software'), (2, 'Služby');
INSERT INTO ACT_BusinessSource (id_Item, Value) VALUES (1, 'Doporučení'), (2, 'Web');
INSERT INTO ACT_Product (id_Product, Name) VALUES (1, 'CRM'), (2, 'Školení');
INSERT INTO ACT_Quality (id_Item, Value) VALUES (1, 'Vysoká'), (2, 'Nízká');
INSERT INTO ACT_BusinessOpportunityCancelationReason (id_item, Value) VALUES (1, 'Cena'), (2, 'Konkurence');

-- The activity columns that Activity, Event and Task read, with the display names.
CREATE VIEW ACT_vActivity AS
SELECT a.*, o.Name AS OwnerName, c.Name AS CreatedByName, t.Name AS ActivityTypeName,
	b.Name AS BusinessOpportunityName, k.Name AS CustomerName, p.Name AS ContactPersonName
FROM ACT_Activity a
	LEFT JOIN Users o ON o.UserID = a.OwnerId
	LEFT JOIN Users c ON c.UserID = a.CreatedBy
	LEFT JOIN ACT_ActivityType t ON t.id_ActivityType = a.ActivityTypeId
	LEFT JOIN ACT_BusinessOpportunity b ON b.id_BusinessOpportunity = a.BusinessOpportunityId
	LEFT JOIN Contact k ON k.id_Contact = a.CustomerId
	LEFT JOIN Contact p ON p.id_Contact = a.ContactPersonId;

CREATE VIEW ACT_vBusinessOpportunity AS
SELECT b.*, k.Name AS CustomerName, k.ContactType AS CustomerType, p.Name AS ContactPersonName,
	q.Value AS QualityName, r.Value AS CancelationMainReasonText,
	a.Name AS AccountManagerName, c.Name AS CreatorName, m.Name AS ModifiedByName,
	(SELECT MAX(x.StartDate) FROM ACT_Activity x WHERE x.BusinessOpportunityId = b.id_BusinessOpportunity) AS LastBOActivityDate
FROM ACT_BusinessOpportunity b
	LEFT JOIN Contact k ON k.id_Contact = b.CustomerId
	LEFT JOIN Contact p ON p.id_Contact = b.ContactPersonId
	LEFT JOIN ACT_Quality q ON q.id_Item = b.Quality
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
	SELECT * FROM ACT_vBusinessOpportunity ORDER BY SuccessProbability DESC, id_BusinessOpportunity DESC;
END //

-- Open: in a phase that is neither won nor lost (State 2, 3) or in none.
CREATE PROCEDURE proc_ACT_GetAllOpenBusinessOpportunities()
BEGIN
	SELECT b.* FROM ACT_vBusinessOpportunity b LEFT JOIN ACT_BusinessOpportunityPhase f ON f.id_BusinessOpportunityPhase = b.BusinessOpportunityPhaseId
	WHERE IFNULL(f.State, 1) NOT IN (2, 3) ORDER BY b.SuccessProbability DESC, b.id_BusinessOpportunity DESC;
END //

CREATE PROCEDURE proc_ACT_GetAllBusinessOpportunitiesForUser(IdUser INT)
BEGIN
	SELECT * FROM ACT_vBusinessOpportunity WHERE AccountManagerId = IdUser ORDER BY SuccessProbability DESC, id_BusinessOpportunity DESC;
END //

CREATE PROCEDURE proc_ACT_GetOpenBusinessOpportunitiesForUser(IdUser INT)
BEGIN
	SELECT b.* FROM ACT_vBusinessOpportunity b LEFT JOIN ACT_BusinessOpportunityPhase f ON f.id_BusinessOpportunityPhase = b.BusinessOpportunityPhaseId
	WHERE b.AccountManagerId = IdUser AND IFNULL(f.State, 1) NOT IN (2, 3) ORDER BY b.SuccessProbability DESC, b.id_BusinessOpportunity DESC;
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
	SELECT id_Item AS id_BusinessSource, Value AS Name, IsActive FROM ACT_BusinessSource ORDER BY Value;
END //

CREATE PROCEDURE proc_ACT_CreateSource(Name VARCHAR(256), OUT Id INT)
BEGIN
	INSERT INTO ACT_BusinessSource (Value) VALUES (Name);
	SET Id = LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_ACT_GetAllProducts()
BEGIN
	SELECT * FROM ACT_Product ORDER BY Name;
END //

CREATE PROCEDURE proc_ACT_GetAllQuality()
BEGIN
	SELECT id_Item AS id_Quality, Value AS Name, IsActive FROM ACT_Quality WHERE IsActive = 1 ORDER BY id_Item;
END //

CREATE PROCEDURE proc_ACT_GetQualityById(IdQuality INT)
BEGIN
	SELECT id_Item AS id_Quality, Value AS Name, IsActive FROM ACT_Quality WHERE id_Item = IdQuality;
END //

DELIMITER ;

-- The Activities tab (400, the CRM navigation's Activities button) with the activity and business
-- opportunity lists, and the activities administration (410, the admin menu entry
-- MenuActivitiesAdministration, administrators only) with the opportunity phases and links to the
-- source and quality lists and the new activity type page.
INSERT INTO Tabs (TabID, PortalID, TabOrder, Layout, AuthorizedRoles, AuthorizedEditors, AuthorizedManagers, Visible, IsSystemPage) VALUES
	(400, 0, 400, 1, 'All Users;', 'All Users;', 'Admins;', 1, 1),
	(410, 0, 410, 1, 'Admins;', 'Admins;', 'Admins;', 1, 1);
INSERT INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES
	(400, 'cs-CZ', 'Aktivity', 'Aktivity', ''), (400, 'en-GB', 'Activities', 'Activities', ''),
	(410, 'cs-CZ', 'Správa aktivit', 'Správa aktivit', ''), (410, 'en-GB', 'Activities administration', 'Activities administration', '');
INSERT INTO ModuleDefinitions (ModuleDefID, PortalID, FriendlyName, DesktopSrc, AccessRoles, EditRoles, ManagingRoles) VALUES
	(400, 0, 'Open tasks', '~/DesktopModules/Activities/AllOpenTasksForUser.ascx', 'All Users;', 'All Users;', 'Admins;'),
	(401, 0, 'My business opportunities', '~/DesktopModules/Activities/AllBusinessOpportunitiesForCurrentUser.ascx', 'All Users;', 'All Users;', 'Admins;'),
	(402, 0, 'Open business opportunities', '~/DesktopModules/Activities/AllOpenBusinessOpportunities.ascx', 'All Users;', 'All Users;', 'Admins;'),
	(403, 0, 'All business opportunities', '~/DesktopModules/Activities/AllBusinessOpportunities.ascx', 'All Users;', 'All Users;', 'Admins;'),
	(404, 0, 'Activity search', '~/DesktopModules/Activities/SearchActivityControl.ascx', 'All Users;', 'All Users;', 'Admins;'),
	(405, 0, 'Training events', '~/DesktopModules/Activities/EventTrainingListControl.ascx', 'All Users;', 'All Users;', 'Admins;'),
	(410, 0, 'Business opportunity phases', '~/DesktopModules/Activities/BusinessOpportunityPhaseList.ascx', 'Admins;', 'Admins;', 'Admins;');
INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(400, 400, 400, 1, 'ContentPane', 'All Users;', 'All Users;', 'All Users;'),
	(401, 400, 401, 2, 'ContentPane', 'All Users;', 'All Users;', 'All Users;'),
	(402, 400, 402, 3, 'ContentPane', 'All Users;', 'All Users;', 'All Users;'),
	(403, 400, 403, 4, 'ContentPane', 'All Users;', 'All Users;', 'All Users;'),
	(404, 400, 404, 5, 'ContentPane', 'All Users;', 'All Users;', 'All Users;'),
	(405, 400, 405, 6, 'ContentPane', 'All Users;', 'All Users;', 'All Users;'),
	(410, 410, 410, 1, 'ContentPane', 'Admins;', 'Admins;', 'Admins;'),
	(411, 410, 4, 2, 'ContentPane', 'Admins;', 'Admins;', 'Admins;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(400, 'cs-CZ', 'Moje otevřené úkoly'), (400, 'en-GB', 'My open tasks'),
	(401, 'cs-CZ', 'Moje obchodní příležitosti'), (401, 'en-GB', 'My business opportunities'),
	(402, 'cs-CZ', 'Otevřené obchodní příležitosti'), (402, 'en-GB', 'Open business opportunities'),
	(403, 'cs-CZ', 'Všechny obchodní příležitosti'), (403, 'en-GB', 'All business opportunities'),
	(404, 'cs-CZ', 'Hledání aktivit'), (404, 'en-GB', 'Activity search'),
	(405, 'cs-CZ', 'Školení'), (405, 'en-GB', 'Training events'),
	(410, 'cs-CZ', 'Fáze obchodních příležitostí'), (410, 'en-GB', 'Business opportunity phases'),
	(411, 'cs-CZ', 'Číselníky aktivit'), (411, 'en-GB', 'Activity lists');
INSERT INTO Links (ModuleID, CreatedByUser, CreatedDate, Title, Description, Url, ViewOrder, Target, UserName, UserPassword, Culture) VALUES
	(411, 'admin', NOW(3), 'Zdroje obchodních příležitostí', '', '~/DesktopModules/Activities/BusinessOpportunitySourceListEditorPage.aspx', 1, '', '', '', 'cs-CZ'),
	(411, 'admin', NOW(3), 'Kvalita obchodních příležitostí', '', '~/DesktopModules/Activities/BusinessQualityList.aspx', 2, '', '', '', 'cs-CZ'),
	(411, 'admin', NOW(3), 'Nový typ aktivity', '', '~/DesktopModules/Activities/EventTypeNew.aspx', 3, '', '', '', 'cs-CZ');

-- Contact persons of activities (attendees of a training, persons assigned to an event or task).
CREATE TABLE ACT_ActivityContactPerson (
	IdActivity INT NOT NULL,
	IdContactPerson UUID NOT NULL,
	IdBusinessOpportunity INT NULL,
	PRIMARY KEY (IdActivity, IdContactPerson)
);

DELIMITER //

CREATE PROCEDURE proc_ACT_AddContactPersonToActivity(IdActivity INT, IdContactPerson UUID, IdBusinessOportunity INT)
BEGIN
	INSERT IGNORE INTO ACT_ActivityContactPerson (IdActivity, IdContactPerson, IdBusinessOpportunity) VALUES (IdActivity, IdContactPerson, IdBusinessOportunity);
END //

CREATE PROCEDURE proc_ACT_RemoveContactPersonFromActivity(IdActivity INT, IdContactPerson UUID)
BEGIN
	DELETE FROM ACT_ActivityContactPerson
	WHERE ACT_ActivityContactPerson.IdActivity = IdActivity AND ACT_ActivityContactPerson.IdContactPerson = IdContactPerson;
END //

CREATE PROCEDURE proc_ACT_GetContactPersonsForActivity(IdActivity INT)
BEGIN
	SELECT c.* FROM vw_Contact c JOIN ACT_ActivityContactPerson p ON p.IdContactPerson = c.id_Contact
	WHERE p.IdActivity = IdActivity ORDER BY c.Name;
END //

-- A cancelled opportunity's activities that are not done yet stop being active.
CREATE PROCEDURE proc_ACT_DisableActivitiesAfterBOCancelation(IdBusinessOpportunity INT)
BEGIN
	UPDATE ACT_Activity SET IsActive = 0, LastModificationDate = NOW(3)
	WHERE BusinessOpportunityId = IdBusinessOpportunity AND IsActive = 1
		AND (ActivityKind = 0 AND IFNULL(FinishDate, StartDate) >= NOW() OR ActivityKind = 1 AND IFNULL(TaskPercentCompleted, 0) < 100);
END //

-- The activity search: every given criterion must hold; at most 200 rows, the latest first.
CREATE PROCEDURE proc_ACT_GetActivitiesByFilter(Text VARCHAR(256), SearchInNote BOOLEAN, Location VARCHAR(512),
	IdContact UUID, ActivityKind INT, IdActivityType INT, IdOwner INT, ProcessFrom DATETIME(3), ProcessTo DATETIME(3),
	DeadlineFrom DATETIME(3), DeadlineTo DATETIME(3), CompleteFrom INT, CompleteTo INT, Priority INT, IdResource INT,
	TrainingInternalNumber VARCHAR(50), IdPerson UUID, IdFirmPerson UUID, CreatedDateFrom DATETIME(3), CreatedDateTo DATETIME(3))
BEGIN
	SELECT a.* FROM ACT_vActivity a
	WHERE (IFNULL(Text, '') = '' OR a.Text LIKE CONCAT('%', Text, '%')
			OR IFNULL(SearchInNote, 0) = 1 AND (a.PublicNote LIKE CONCAT('%', Text, '%') OR a.PrivateNote LIKE CONCAT('%', Text, '%')))
		AND (IFNULL(Location, '') = '' OR a.EventLocation LIKE CONCAT('%', Location, '%'))
		AND (IdContact IS NULL OR a.CustomerId = IdContact OR a.ContactPersonId = IdContact)
		AND (ActivityKind IS NULL OR a.ActivityKind = ActivityKind)
		AND (IdActivityType IS NULL OR a.ActivityTypeId = IdActivityType)
		AND (IdOwner IS NULL OR a.OwnerId = IdOwner)
		AND (ProcessFrom IS NULL OR IFNULL(a.StartDate, a.FinishDate) >= ProcessFrom)
		AND (ProcessTo IS NULL OR IFNULL(a.StartDate, a.FinishDate) < ProcessTo + INTERVAL 1 DAY)
		AND (DeadlineFrom IS NULL OR a.FinishDate >= DeadlineFrom)
		AND (DeadlineTo IS NULL OR a.FinishDate < DeadlineTo + INTERVAL 1 DAY)
		AND (CompleteFrom IS NULL OR a.ActivityKind = 1 AND IFNULL(a.TaskPercentCompleted, 0) >= CompleteFrom)
		AND (CompleteTo IS NULL OR a.ActivityKind = 1 AND IFNULL(a.TaskPercentCompleted, 0) <= CompleteTo)
		AND (Priority IS NULL OR a.ActivityKind = 1 AND a.TaskPriority = Priority)
		AND (IdResource IS NULL OR a.id_Resource = IdResource)
		AND (IdPerson IS NULL OR a.ContactPersonId = IdPerson
			OR EXISTS (SELECT 1 FROM ACT_ActivityContactPerson p WHERE p.IdActivity = a.id_Activity AND p.IdContactPerson = IdPerson))
		AND (IdFirmPerson IS NULL OR a.CustomerId = IdFirmPerson)
		AND (CreatedDateFrom IS NULL OR a.CreatedDate >= CreatedDateFrom)
		AND (CreatedDateTo IS NULL OR a.CreatedDate < CreatedDateTo + INTERVAL 1 DAY)
	ORDER BY IFNULL(a.StartDate, a.FinishDate) DESC, a.id_Activity DESC
	LIMIT 200;
END //

-- Business opportunity phases: a new one for id -1, else the phase updated; delete.
CREATE PROCEDURE proc_ACT_SaveBusinessOpportunityPhase(id_BusinessOpportunityPhase INT, Name VARCHAR(256), PhaseOrder SMALLINT,
	AverageDuration SMALLINT, State INT, QuotaFactor DOUBLE, SuccessProbability TINYINT UNSIGNED, MaximumDuration SMALLINT,
	IsActive BOOLEAN, HighlightColor VARCHAR(50))
BEGIN
	IF IFNULL(id_BusinessOpportunityPhase, -1) = -1 THEN
		INSERT INTO ACT_BusinessOpportunityPhase (Name, PhaseOrder, AverageDuration, State, QuotaFactor, SuccessProbability,
			MaximumDuration, IsActive, HighlightColor)
		VALUES (Name, PhaseOrder, NULLIF(AverageDuration, -1), State, QuotaFactor, SuccessProbability, NULLIF(MaximumDuration, -1),
			IsActive, HighlightColor);
	ELSE
		UPDATE ACT_BusinessOpportunityPhase p SET p.Name = Name, p.PhaseOrder = PhaseOrder, p.AverageDuration = NULLIF(AverageDuration, -1),
			p.State = State, p.QuotaFactor = QuotaFactor, p.SuccessProbability = SuccessProbability,
			p.MaximumDuration = NULLIF(MaximumDuration, -1), p.IsActive = IsActive, p.HighlightColor = HighlightColor
		WHERE p.id_BusinessOpportunityPhase = id_BusinessOpportunityPhase;
	END IF;
END //

CREATE PROCEDURE proc_ACT_DeleteBusinessOpportunityPhase(id_BusinessOpportunityPhase INT)
BEGIN
	DELETE FROM ACT_BusinessOpportunityPhase WHERE ACT_BusinessOpportunityPhase.id_BusinessOpportunityPhase = id_BusinessOpportunityPhase;
END //

-- Activity types: insert and update return the row; the type of an Outlook category is the
-- active type of that name and kind.
CREATE PROCEDURE proc_ACT_InsertActivityType(IconPath VARCHAR(1024), Name VARCHAR(256), Description VARCHAR(2048),
	ActivityKind TINYINT UNSIGNED, CanModifyHistory BOOLEAN, ShowStartDate TINYINT UNSIGNED, CustomerRelation TINYINT UNSIGNED,
	BusinessOpportunityRelation TINYINT UNSIGNED, ContactsRelation TINYINT UNSIGNED, IsActive BOOLEAN, IsStandard BOOLEAN,
	FollowUpType TINYINT UNSIGNED, IdFollowUpActivityType INT, FollowUpText VARCHAR(2000), IsFollowUpActionRequired BOOLEAN,
	FollowUpActionReminderTimeInMinutes INT, ExpectedDuration INT, id_Template INT, Price INT,
	IsSpecializationRequired BOOLEAN, IsActivityResultRequired BOOLEAN)
BEGIN
	INSERT INTO ACT_ActivityType (IconPath, Name, Description, ActivityKind, CanModifyHistory, ShowStartDate, CustomerRelation,
		BusinessOpportunityRelation, ContactsRelation, IsActive, IsStandard, FollowUpType, IdFollowUpActivityType, FollowUpText,
		IsFollowUpActionRequired, FollowUpActionReminderTimeInMinutes, ExpectedDuration, id_Template, Price,
		IsSpecializationRequired, IsActivityResultRequired)
	VALUES (IconPath, Name, Description, ActivityKind, IFNULL(CanModifyHistory, 0), IFNULL(ShowStartDate, 1), IFNULL(CustomerRelation, 1),
		IFNULL(BusinessOpportunityRelation, 1), IFNULL(ContactsRelation, 1), IFNULL(IsActive, 1), IFNULL(IsStandard, 0),
		IFNULL(FollowUpType, 2), IdFollowUpActivityType, FollowUpText, IFNULL(IsFollowUpActionRequired, 0),
		IFNULL(FollowUpActionReminderTimeInMinutes, 0), ExpectedDuration, id_Template, Price, IsSpecializationRequired,
		IsActivityResultRequired);
	SELECT * FROM ACT_ActivityType WHERE id_ActivityType = LAST_INSERT_ID();
END //

CREATE PROCEDURE proc_ACT_UpDateActivityType(IconPath VARCHAR(1024), Name VARCHAR(256), Description VARCHAR(2048),
	ActivityKind TINYINT UNSIGNED, CanModifyHistory BOOLEAN, ShowStartDate TINYINT UNSIGNED, CustomerRelation TINYINT UNSIGNED,
	BusinessOpportunityRelation TINYINT UNSIGNED, ContactsRelation TINYINT UNSIGNED, IsActive BOOLEAN, IsStandard BOOLEAN,
	FollowUpType TINYINT UNSIGNED, IdFollowUpActivityType INT, FollowUpText VARCHAR(2000), IsFollowUpActionRequired BOOLEAN,
	FollowUpActionReminderTimeInMinutes INT, ExpectedDuration INT, id_Template INT, Price INT,
	IsSpecializationRequired BOOLEAN, IsActivityResultRequired BOOLEAN, ActivityTypeId INT)
BEGIN
	UPDATE ACT_ActivityType t SET t.IconPath = IconPath, t.Name = Name, t.Description = Description, t.ActivityKind = ActivityKind,
		t.CanModifyHistory = IFNULL(CanModifyHistory, 0), t.ShowStartDate = IFNULL(ShowStartDate, 1),
		t.CustomerRelation = IFNULL(CustomerRelation, 1), t.BusinessOpportunityRelation = IFNULL(BusinessOpportunityRelation, 1),
		t.ContactsRelation = IFNULL(ContactsRelation, 1), t.IsActive = IFNULL(IsActive, 1), t.IsStandard = IFNULL(IsStandard, 0),
		t.FollowUpType = IFNULL(FollowUpType, 2), t.IdFollowUpActivityType = IdFollowUpActivityType, t.FollowUpText = FollowUpText,
		t.IsFollowUpActionRequired = IFNULL(IsFollowUpActionRequired, 0),
		t.FollowUpActionReminderTimeInMinutes = IFNULL(FollowUpActionReminderTimeInMinutes, 0), t.ExpectedDuration = ExpectedDuration,
		t.id_Template = id_Template, t.Price = Price, t.IsSpecializationRequired = IsSpecializationRequired,
		t.IsActivityResultRequired = IsActivityResultRequired
	WHERE t.id_ActivityType = ActivityTypeId;
	SELECT * FROM ACT_ActivityType WHERE id_ActivityType = ActivityTypeId;
END //

CREATE PROCEDURE proc_ACT_DeleteActivityType(IdActivityType INT)
BEGIN
	DELETE FROM ACT_ActivityType WHERE id_ActivityType = IdActivityType;
END //

CREATE PROCEDURE proc_ACT_GetActivityTypeIdForCategory(Category VARCHAR(256), Kind INT)
BEGIN
	SELECT id_ActivityType FROM ACT_ActivityType WHERE Name = Category AND ActivityKind = Kind AND IsActive = 1
	ORDER BY id_ActivityType LIMIT 1;
END //

-- The Outlook add-in's synchronisation: the owner's activities (with or without an external id)
-- changed in the last MaxAge days, one by its external id, the recurrence pattern, the
-- modification date Outlook saw, the e-mail document of an activity.
CREATE PROCEDURE proc_ACT_GetAllEventsForSynchronization(IncludeWithExternalId BOOLEAN, MaxAge INT, Id_Owner INT)
BEGIN
	SELECT * FROM ACT_vActivity
	WHERE ActivityKind = 0 AND OwnerId = Id_Owner AND IsActive = 1 AND (IncludeWithExternalId = 1 OR ExternalId IS NULL)
		AND IFNULL(LastModificationDate, CreatedDate) >= NOW() - INTERVAL IFNULL(MaxAge, 36500) DAY
	ORDER BY StartDate;
END //

CREATE PROCEDURE proc_ACT_GetAllTasksForSynchronization(IncludeWithExternalId BOOLEAN, MaxAge INT, Id_Owner INT)
BEGIN
	SELECT * FROM ACT_vActivity
	WHERE ActivityKind = 1 AND OwnerId = Id_Owner AND IsActive = 1 AND (IncludeWithExternalId = 1 OR ExternalId IS NULL)
		AND IFNULL(LastModificationDate, CreatedDate) >= NOW() - INTERVAL IFNULL(MaxAge, 36500) DAY
	ORDER BY FinishDate;
END //

CREATE PROCEDURE proc_ACT_GetEventByExternalId(ExternalId VARCHAR(1000))
BEGIN
	SELECT * FROM ACT_vActivity a WHERE a.ActivityKind = 0 AND a.ExternalId = ExternalId;
END //

CREATE PROCEDURE proc_ACT_GetEventByExternalIdAndContactId(ExternalId VARCHAR(1000), IdContact UUID)
BEGIN
	SELECT * FROM ACT_vActivity a WHERE a.ActivityKind = 0 AND a.ExternalId = ExternalId
		AND (a.CustomerId = IdContact OR a.ContactPersonId = IdContact
			OR EXISTS (SELECT 1 FROM ACT_ActivityContactPerson p WHERE p.IdActivity = a.id_Activity AND p.IdContactPerson = IdContact));
END //

CREATE PROCEDURE proc_ACT_GetTaskByExternalId(ExternalId VARCHAR(1000))
BEGIN
	SELECT * FROM ACT_vActivity a WHERE a.ActivityKind = 1 AND a.ExternalId = ExternalId;
END //

CREATE PROCEDURE proc_ACT_UpdateRecurrencePattern(Id INT, REC_RecurrenceType INT, REC_DayOfWeekMask INT, REC_DayOfMonth INT,
	REC_MonthOfYear INT, REC_Instance INT, REC_Interval INT, REC_NoEndDate BOOLEAN, REC_Regenerate BOOLEAN,
	REC_PatternStart DATETIME(3), REC_PatternEnd DATETIME(3))
BEGIN
	UPDATE ACT_Activity a SET a.REC_RecurrenceType = REC_RecurrenceType, a.REC_DayOfWeekMask = REC_DayOfWeekMask,
		a.REC_DayOfMonth = REC_DayOfMonth, a.REC_MonthOfYear = REC_MonthOfYear, a.REC_Instance = REC_Instance,
		a.REC_Interval = REC_Interval, a.REC_NoEndDate = REC_NoEndDate, a.REC_Regenerate = REC_Regenerate,
		a.REC_PatternStart = REC_PatternStart, a.REC_PatternEnd = REC_PatternEnd
	WHERE a.id_Activity = Id;
END //

CREATE PROCEDURE proc_ACT_UpdateLastModificationDate(id INT, LastModificationDate DATETIME(3))
BEGIN
	UPDATE ACT_Activity a SET a.LastModificationDate = LastModificationDate WHERE a.id_Activity = id;
END //

CREATE PROCEDURE proc_ACT_GetIdDocumentEmailForActivity(Id INT)
BEGIN
	SELECT IFNULL(IdDocumentEmail, -1) FROM ACT_Activity WHERE id_Activity = Id;
END //

-- The calendar: the owner's events touching an interval (of the selected types, <Root><Item
-- Id=".."/></Root>, when given; repeating ones whose pattern started before its end), the same
-- for the calendar with or without the e-mail types (1002, 1003), the busy intervals, the
-- working hours of a day (8 on working days), moving an event or a task, a conflict with
-- another event of the owner.
CREATE PROCEDURE proc_ACT_GetEventsForUserAndInterval(IdOwner INT, StartDate DATETIME(3), EndDate DATETIME(3), SelectedTypes LONGTEXT)
BEGIN
	SELECT * FROM ACT_vActivity a
	WHERE a.ActivityKind = 0 AND a.OwnerId = IdOwner AND a.IsActive = 1
		AND (a.IsRepeatingActivity = 1 AND a.StartDate < EndDate OR a.StartDate < EndDate AND IFNULL(a.FinishDate, a.StartDate) >= StartDate)
		AND (SelectedTypes IS NULL OR LOCATE(CONCAT('Id="', a.ActivityTypeId, '"'), SelectedTypes) > 0)
	ORDER BY a.StartDate;
END //

CREATE PROCEDURE proc_ACT_GetEventsForUserAndIntervalInCalendar(IdOwner INT, StartDate DATETIME(3), EndDate DATETIME(3), IncludeEmails BOOLEAN)
BEGIN
	SELECT * FROM ACT_vActivity a
	WHERE a.ActivityKind = 0 AND a.OwnerId = IdOwner AND a.IsActive = 1
		AND (a.IsRepeatingActivity = 1 AND a.StartDate < EndDate OR a.StartDate < EndDate AND IFNULL(a.FinishDate, a.StartDate) >= StartDate)
		AND (IncludeEmails = 1 OR a.ActivityTypeId NOT IN (1002, 1003))
	ORDER BY a.StartDate;
END //

CREATE PROCEDURE proc_ACT_GetDateIntervalsForUserInInterval(IdUser INT, DateFrom DATETIME(3), DateTo DATETIME(3))
BEGIN
	SELECT a.StartDate, a.FinishDate, a.EventDisplayType FROM ACT_Activity a
	WHERE a.ActivityKind = 0 AND a.OwnerId = IdUser AND a.IsActive = 1 AND a.StartDate < DateTo AND IFNULL(a.FinishDate, a.StartDate) > DateFrom
	ORDER BY a.StartDate;
END //

CREATE PROCEDURE proc_ACT_GetWorkingHoursForDay(Date DATETIME(3))
BEGIN
	SELECT IF(WEEKDAY(Date) < 5, 8, 0);
END //

CREATE PROCEDURE proc_ACT_MoveEvent(IdEvent INT, StartDate DATETIME(3), FinishDate DATETIME(3))
BEGIN
	UPDATE ACT_Activity a SET a.StartDate = StartDate, a.FinishDate = FinishDate, a.LastModificationDate = NOW(3)
	WHERE a.id_Activity = IdEvent AND a.ActivityKind = 0;
END //

CREATE PROCEDURE proc_ACT_MoveTask(IdTask INT, FinishDate DATETIME(3))
BEGIN
	UPDATE ACT_Activity a SET a.FinishDate = FinishDate, a.LastModificationDate = NOW(3)
	WHERE a.id_Activity = IdTask AND a.ActivityKind = 1;
END //

CREATE PROCEDURE proc_ACT_IsConflictInEventDateRange(StartDate DATETIME(3), FinishDate DATETIME(3), OwnerId INT, IdEvent INT)
BEGIN
	SELECT EXISTS (SELECT 1 FROM ACT_Activity a
		WHERE a.ActivityKind = 0 AND a.OwnerId = OwnerId AND a.IsActive = 1 AND a.id_Activity <> IFNULL(IdEvent, -1)
			AND a.StartDate < FinishDate AND a.FinishDate > StartDate);
END //

DELIMITER ;

-- The telephony feature (FeatureType.CTI): the firm's phone is a call link for a user whose CTI
-- client reported itself installed (CTICaller.asmx).
INSERT INTO Features (Id_Feature, IsEnabled) VALUES (24, 1);
