-- 10 Chat: the messages and the users now in the chat (MariaDB), and two more users of the seed to chat with.

CREATE TABLE CHAT_Message (
	id_Message INT AUTO_INCREMENT PRIMARY KEY,
	MessageText VARCHAR(2000) NOT NULL,
	FromUser INT NOT NULL,
	ToUser INT NULL,
	CreatedDate DATETIME(3) NOT NULL
);

CREATE TABLE CHAT_OnlineUser (
	UserID INT PRIMARY KEY,
	LastActivity DATETIME(3) NOT NULL
);

INSERT INTO Users (Name, Email, IsActive, InternalEmail, CreatedDate) VALUES
	('Jan Novák', 'novak', 1, 'novak@localhost', NOW(3)), ('Eva Svobodová', 'svobodova', 1, 'svobodova@localhost', NOW(3));
-- Their roles (db/02-portal.sql) and the subsystems of their work (README "The seed's users"): novak a
-- representative (pharma field work, its map reports), svobodova a project leader (SEP).
INSERT INTO UserRoles (UserID, RoleID) SELECT u.UserID, r.RoleID FROM Users u JOIN Roles r
	ON (u.Email = 'novak' AND r.RoleName = 'Reprezentant') OR (u.Email = 'svobodova' AND r.RoleName = 'SEP Vedoucí projektu');
INSERT INTO UserSubsystems (UserID, SubsystemId) SELECT u.UserID, s.SubsystemId FROM Users u JOIN (
	SELECT 'portal' AS SubsystemId UNION ALL SELECT 'contacts' UNION ALL SELECT 'documents' UNION ALL SELECT 'activities'
	UNION ALL SELECT 'chat') s ON u.Email IN ('novak', 'svobodova');
INSERT INTO UserSubsystems (UserID, SubsystemId) SELECT u.UserID, s.SubsystemId FROM Users u JOIN (
	SELECT 'novak' AS Email, 'pharma' AS SubsystemId UNION ALL SELECT 'novak', 'mapreports' UNION ALL SELECT 'svobodova', 'sep') s
	ON u.Email = s.Email;

DELIMITER //

-- What a user sees: the messages to all, his own and those to him, the newest first.
CREATE PROCEDURE proc_CHAT_GetMessagesForUser(IN IdUser INT)
BEGIN
	SELECT m.id_Message, m.MessageText, m.FromUser, f.Name AS FromUserName, m.ToUser, t.Name AS ToUserName, m.CreatedDate
	FROM CHAT_Message m JOIN Users f ON f.UserID = m.FromUser LEFT JOIN Users t ON t.UserID = m.ToUser
	WHERE m.ToUser IS NULL OR m.ToUser = IdUser OR m.FromUser = IdUser
	ORDER BY m.id_Message DESC;
END //

CREATE PROCEDURE proc_CHAT_CreateMessage(IN MessageText VARCHAR(2000), IN FromUser INT, IN ToUser INT)
BEGIN
	INSERT INTO CHAT_Message (MessageText, FromUser, ToUser, CreatedDate) VALUES (MessageText, FromUser, ToUser, NOW(3));
END //

CREATE PROCEDURE proc_CHAT_UpdateUserActivity(IN IdUser INT)
BEGIN
	INSERT INTO CHAT_OnlineUser (UserID, LastActivity) VALUES (IdUser, NOW(3))
		ON DUPLICATE KEY UPDATE LastActivity = NOW(3);
END //

-- A user whose pages have not called back for a minute (they do every 10 s) has left the chat.
CREATE PROCEDURE proc_CHAT_DeleteUnactiveUsers()
BEGIN
	DELETE FROM CHAT_OnlineUser WHERE LastActivity < NOW(3) - INTERVAL 1 MINUTE;
END //

CREATE PROCEDURE proc_CHAT_GetUsersInChat()
BEGIN
	SELECT u.* FROM CHAT_OnlineUser o JOIN Users u ON u.UserID = o.UserID ORDER BY u.Name;
END //

DELIMITER ;
