-- 17 Reports and maps: the districts drawn on the maps (REGION_District.id_District is the
-- map-report server's polygon id, stubs/MapReport/Polygons.txt), where contacts lie, the sales the sales
-- report sums, the procedures of the map reports, and the report list's entries.

ALTER TABLE REGION_District ADD CentralLatitude DECIMAL(9,6) NULL, ADD CentralLongitude DECIMAL(9,6) NULL;
-- a contact's place on the map
ALTER TABLE Contact ADD Latitude DECIMAL(9,6) NULL, ADD Longitude DECIMAL(9,6) NULL;

INSERT INTO REGION_District (id_District, DistrictName, CentralLatitude, CentralLongitude) VALUES
	(1701, 'Praha', 50.08, 14.44), (1702, 'Středočeský kraj', 50.05, 14.60), (1703, 'Jihočeský kraj', 49.05, 14.47),
	(1704, 'Plzeňský kraj', 49.60, 13.00), (1705, 'Jihomoravský kraj', 49.19, 16.61), (1706, 'Moravskoslezský kraj', 49.83, 18.28);
INSERT INTO REGION_Region (id_Region, RegionName) VALUES (1701, 'Čechy'), (1702, 'Morava');
INSERT INTO REGION_RegionDistrict (id_Region, DistrictName) VALUES (1701, 'Praha'), (1701, 'Středočeský kraj'),
	(1701, 'Jihočeský kraj'), (1701, 'Plzeňský kraj'), (1702, 'Jihomoravský kraj'), (1702, 'Moravskoslezský kraj');
INSERT INTO REGION_RegionUser (id_Region, UserName) VALUES (1701, 'admin'), (1702, 'novak');
-- the contacts' territories are the districts
INSERT INTO Territory (id_Territory, Name) SELECT id_District, DistrictName FROM REGION_District WHERE id_District BETWEEN 1701 AND 1706;
UPDATE Contact SET id_Territory = 1701, Latitude = 50.087, Longitude = 14.421 WHERE id_Contact = '3b0c5e7a-0000-4000-8000-000000000001';

-- The distributors of the sales (PHARMA_Sale.DistributorId).
CREATE TABLE PHARMA_Distributor (
	id_Distributor VARCHAR(5) PRIMARY KEY,
	Name VARCHAR(100) NOT NULL
);

INSERT INTO PHARMA_Distributor (id_Distributor, Name) VALUES ('PHO', 'Phoenix'), ('ALL', 'Alliance');

DELIMITER //

-- The regions with the number and the expected receipts of their opportunities (of a phase, created between
-- two days): a row a district of the region, its polygon.
CREATE PROCEDURE proc_ACT_GetBusinessOpportunitiesByRegion(IN IdPhase INT, IN CreatedDateFrom DATETIME(3), IN CreatedDateTo DATETIME(3))
BEGIN
	SELECT d.id_District AS PolygonId, r.id_Region AS RegionId, r.RegionName, t.Count, t.Total
	FROM (SELECT rd.id_Region, COUNT(*) AS Count, SUM(b.ExpectedReceipts) AS Total
		FROM ACT_BusinessOpportunity b JOIN Contact c ON c.id_Contact = b.CustomerId
		JOIN Territory te ON te.id_Territory = c.id_Territory JOIN REGION_RegionDistrict rd ON rd.DistrictName = te.Name
		WHERE (IdPhase IS NULL OR b.BusinessOpportunityPhaseId = IdPhase)
			AND (CreatedDateFrom IS NULL OR b.CreatedDate >= CreatedDateFrom)
			AND (CreatedDateTo IS NULL OR b.CreatedDate < CreatedDateTo + INTERVAL 1 DAY)
		GROUP BY rd.id_Region) t
	JOIN REGION_Region r ON r.id_Region = t.id_Region JOIN REGION_RegionDistrict rd ON rd.id_Region = r.id_Region
	JOIN REGION_District d ON d.DistrictName = rd.DistrictName
	ORDER BY r.id_Region, d.id_District;
END //

-- The same by the customers' places (their district's centre where they have none), also of an activity type.
CREATE PROCEDURE proc_ACT_GetBusinessOpportunitiesByGPS(IN IdPhase INT, IN IdActivity INT, IN CreatedDateFrom DATETIME(3), IN CreatedDateTo DATETIME(3))
BEGIN
	SELECT COALESCE(c.Latitude, d.CentralLatitude) AS Latitude, COALESCE(c.Longitude, d.CentralLongitude) AS Longitude,
		SUM(b.ExpectedReceipts) AS Total, COUNT(*) AS Count
	FROM ACT_BusinessOpportunity b JOIN Contact c ON c.id_Contact = b.CustomerId
	LEFT JOIN Territory te ON te.id_Territory = c.id_Territory LEFT JOIN REGION_District d ON d.DistrictName = te.Name
	WHERE (IdPhase IS NULL OR b.BusinessOpportunityPhaseId = IdPhase)
		AND (IdActivity IS NULL OR EXISTS (SELECT 1 FROM ACT_Activity a WHERE a.BusinessOpportunityId = b.id_BusinessOpportunity AND a.ActivityTypeId = IdActivity))
		AND (CreatedDateFrom IS NULL OR b.CreatedDate >= CreatedDateFrom)
		AND (CreatedDateTo IS NULL OR b.CreatedDate < CreatedDateTo + INTERVAL 1 DAY)
	GROUP BY 1, 2;
END //

-- The regions with their districts, and their users.
CREATE PROCEDURE proc_GetRegionOverview()
BEGIN
	SELECT r.id_Region, r.RegionName, d.id_District
	FROM REGION_Region r JOIN REGION_RegionDistrict rd ON rd.id_Region = r.id_Region JOIN REGION_District d ON d.DistrictName = rd.DistrictName
	ORDER BY r.id_Region, d.id_District;
END //

CREATE PROCEDURE proc_GetRegionUsers()
BEGIN
	SELECT ru.id_Region, u.UserID, u.Name AS UserName FROM REGION_RegionUser ru JOIN Users u ON u.Email = ru.UserName ORDER BY u.Name;
END //

-- The regions with the number of the products sold to their contacts and the sum (of a product, a distributor,
-- between two days).
CREATE PROCEDURE proc_PHARMA_GetSales(IN ProductName VARCHAR(50), IN DistributorId VARCHAR(5), IN `From` DATETIME(3), IN `To` DATETIME(3))
BEGIN
	SELECT d.id_District AS PolygonId, r.id_Region AS RegionId, r.RegionName, t.Count, t.Total
	FROM (SELECT rd.id_Region, SUM(s.Count) AS Count, SUM(s.Total) AS Total
		FROM PHARMA_Sale s JOIN Contact c ON c.id_Contact = s.ContactId
		JOIN Territory te ON te.id_Territory = c.id_Territory JOIN REGION_RegionDistrict rd ON rd.DistrictName = te.Name
		WHERE (ProductName IS NULL OR s.ProductName = ProductName) AND (DistributorId IS NULL OR s.DistributorId = DistributorId)
			AND (`From` IS NULL OR s.SaleDate >= `From`) AND (`To` IS NULL OR s.SaleDate < `To` + INTERVAL 1 DAY)
		GROUP BY rd.id_Region) t
	JOIN REGION_Region r ON r.id_Region = t.id_Region JOIN REGION_RegionDistrict rd ON rd.id_Region = r.id_Region
	JOIN REGION_District d ON d.DistrictName = rd.DistrictName
	ORDER BY r.id_Region, d.id_District;
END //

CREATE PROCEDURE proc_PHARMA_GetSalesProducts()
BEGIN
	SELECT DISTINCT ProductName AS Name FROM PHARMA_Sale ORDER BY ProductName;
END //

CREATE PROCEDURE proc_PHARMA_GetSalesDistributors()
BEGIN
	SELECT id_Distributor, Name FROM PHARMA_Distributor ORDER BY Name;
END //

-- The pipeline: each phase in its order with the number of the opportunities in it.
CREATE PROCEDURE proc_RPT_GetDataForBOPipeLine()
BEGIN
	SELECT p.Name AS PhaseName, COUNT(b.id_BusinessOpportunity) AS NumberOfBO
	FROM ACT_BusinessOpportunityPhase p LEFT JOIN ACT_BusinessOpportunity b ON b.BusinessOpportunityPhaseId = p.id_BusinessOpportunityPhase
	GROUP BY p.id_BusinessOpportunityPhase, p.Name, p.PhaseOrder ORDER BY p.PhaseOrder;
END //

-- The expected receipts by the month of the expected contract: of the closed phases (won or lost) and of the open one.
CREATE PROCEDURE proc_RPT_GetDataForBOLineGraph()
BEGIN
	SELECT DATE_FORMAT(b.ExpectedContractDate, '%Y/%c') AS Month, p.State <> 1 AS IsClosed, SUM(b.ExpectedReceipts) AS Summary
	FROM ACT_BusinessOpportunity b JOIN ACT_BusinessOpportunityPhase p ON p.id_BusinessOpportunityPhase = b.BusinessOpportunityPhaseId
	WHERE b.ExpectedContractDate IS NOT NULL GROUP BY 1, 2;
END //

DELIMITER ;

-- Pharma map reports: the bricks are the districts; the IMS market data of the products per brick and
-- month; a representative's visit is an event of his at a contact (the doctor, else the customer).
CREATE OR REPLACE VIEW view_PHARMA_District AS
	SELECT id_District AS Id_Brick, DistrictName AS Name, CentralLatitude, CentralLongitude FROM REGION_District;

CREATE TABLE PHARMA_IMSProduct (
	id_Product INT PRIMARY KEY,
	Product VARCHAR(100) NOT NULL
);

INSERT INTO PHARMA_IMSProduct (id_Product, Product) VALUES (1, 'Keppra'), (2, 'Cetirizin');

CREATE TABLE PHARMA_IMSRegional (
	id_Brick INT NOT NULL,
	YearMonth INT NOT NULL,
	id_Product INT NOT NULL,
	ValueTotal DECIMAL(19,4) NOT NULL,
	PRIMARY KEY (id_Brick, YearMonth, id_Product)
);

-- the market data of this month and the last one
INSERT INTO PHARMA_IMSRegional (id_Brick, YearMonth, id_Product, ValueTotal)
	SELECT d.id_District, YEAR(m.d) * 100 + MONTH(m.d), p.id_Product, 1000 * (d.id_District - 1700) + 100 * p.id_Product
	FROM REGION_District d JOIN PHARMA_IMSProduct p JOIN (SELECT NOW() AS d UNION SELECT NOW() - INTERVAL 1 MONTH) m
	WHERE d.id_District BETWEEN 1701 AND 1706;

CREATE OR REPLACE VIEW view_PHARMA_IMSRegional_YearMonth AS SELECT DISTINCT YearMonth FROM PHARMA_IMSRegional;
CREATE OR REPLACE VIEW view_PHARMA_IMSRegional_Product AS SELECT id_Product, Product FROM PHARMA_IMSProduct;

CREATE OR REPLACE VIEW view_PHARMA_Visit AS
	SELECT a.id_Activity, a.OwnerId, a.StartDate, c.id_Contact, c.Name, c.id_Territory, c.Latitude, c.Longitude
	FROM ACT_Activity a JOIN Contact c ON c.id_Contact = COALESCE(a.ContactPersonId, a.CustomerId)
	WHERE a.ActivityKind = 0 AND a.StartDate IS NOT NULL;

DELIMITER //

-- The value of a product (all when NULL) per brick: of a month, or summed over the months from .. to.
CREATE PROCEDURE proc_PHARMA_GetIMSRegional(IN YearMonth INT, IN YearMonthFrom INT, IN YearMonthTo INT, IN id_Product INT)
BEGIN
	SELECT r.id_Brick, SUM(r.ValueTotal) AS ValueTotal FROM PHARMA_IMSRegional r
	WHERE (YearMonth IS NULL OR r.YearMonth = YearMonth) AND (YearMonthFrom IS NULL OR r.YearMonth >= YearMonthFrom)
		AND (YearMonthTo IS NULL OR r.YearMonth <= YearMonthTo) AND (id_Product IS NULL OR r.id_Product = id_Product)
	GROUP BY r.id_Brick;
END //

-- The years with visits, and this one.
CREATE PROCEDURE proc_MRPT_GetYears()
BEGIN
	SELECT YEAR(NOW(3)) AS Year UNION SELECT DISTINCT YEAR(v.StartDate) FROM view_PHARMA_Visit v ORDER BY Year DESC;
END //

-- The visits of a month per brick, of a representative (all when NULL).
CREATE PROCEDURE proc_MRPT_GetPharmaData(IN Year INT, IN Month INT, IN id_Reprezentanat INT)
BEGIN
	SELECT d.id_District AS id_Brick, COUNT(*) AS ValueTotal
	FROM view_PHARMA_Visit v JOIN Territory te ON te.id_Territory = v.id_Territory JOIN REGION_District d ON d.DistrictName = te.Name
	WHERE YEAR(v.StartDate) = Year AND MONTH(v.StartDate) = Month AND (id_Reprezentanat IS NULL OR v.OwnerId = id_Reprezentanat)
	GROUP BY d.id_District;
END //

-- The visited contacts of a brick in a month with their places (as 'N 50°05.123', 'E 014°25.123') and each
-- representative's number of visits there, the rows of a contact together.
CREATE PROCEDURE proc_MRPT_GetPharmaDataForBrick(IN id_Brick INT, IN Year INT, IN Month INT, IN id_Reprezentanat INT)
BEGIN
	SELECT v.Name AS ContactPersonName, v.id_Contact AS Id_ContactPerson, u.Name, COUNT(*) AS ValueTotal,
		CONCAT(IF(v.Latitude < 0, 'S', 'N'), ' ', LPAD(FLOOR(ABS(v.Latitude)), 2, '0'), '°', LPAD(FLOOR(MOD(ABS(v.Latitude) * 60, 60)), 2, '0'),
			'.', LPAD(FLOOR(MOD(ABS(v.Latitude) * 60000, 1000)), 3, '0')) AS Latitude,
		CONCAT(IF(v.Longitude < 0, 'W', 'E'), ' ', LPAD(FLOOR(ABS(v.Longitude)), 3, '0'), '°', LPAD(FLOOR(MOD(ABS(v.Longitude) * 60, 60)), 2, '0'),
			'.', LPAD(FLOOR(MOD(ABS(v.Longitude) * 60000, 1000)), 3, '0')) AS Longitude
	FROM view_PHARMA_Visit v JOIN Users u ON u.UserID = v.OwnerId
	JOIN Territory te ON te.id_Territory = v.id_Territory JOIN REGION_District d ON d.DistrictName = te.Name
	WHERE d.id_District = id_Brick AND YEAR(v.StartDate) = Year AND MONTH(v.StartDate) = Month
		AND (id_Reprezentanat IS NULL OR v.OwnerId = id_Reprezentanat) AND v.Latitude IS NOT NULL AND v.Longitude IS NOT NULL
	GROUP BY v.id_Contact, v.Name, u.UserID, u.Name, v.Latitude, v.Longitude
	ORDER BY v.id_Contact, u.Name;
END //

-- The places visited between two times (by a user, all when NULL) in the order of the first visit, with the
-- number of the visits and the sales to them then; a place on the map only.
CREATE PROCEDURE proc_PHARMA_GetSalesAndVisits(IN `From` DATETIME(3), IN `To` DATETIME(3), IN UserID INT)
BEGIN
	SELECT v.Latitude, v.Longitude, COUNT(*) AS SumVisits,
		(SELECT IFNULL(SUM(s.Total), 0) FROM PHARMA_Sale s WHERE s.ContactId = v.id_Contact
			AND (`From` IS NULL OR s.SaleDate >= `From`) AND (`To` IS NULL OR s.SaleDate < `To`)) AS SumSales
	FROM view_PHARMA_Visit v
	WHERE (`From` IS NULL OR v.StartDate >= `From`) AND (`To` IS NULL OR v.StartDate < `To`) AND (UserID IS NULL OR v.OwnerId = UserID)
		AND v.Latitude IS NOT NULL AND v.Longitude IS NOT NULL
	GROUP BY v.id_Contact, v.Latitude, v.Longitude
	ORDER BY MIN(v.StartDate);
END //

DELIMITER ;

-- The report list (ShowReport.aspx): the map reports.
INSERT INTO RPT_Report (id_Report, ReportName, Path, Note, IsActive, CreatedByUser, Created) VALUES
	(1701, 'Obchodní příležitosti po regionech', '~/DesktopModules/Campaigns/Reports/RegionBusinessOpportunity.ascx', '', 1, 'admin', NOW(3)),
	(1702, 'Obchodní příležitosti a aktivity na mapě', '~/DesktopModules/Campaigns/Reports/RegionBusinessOpportunitiesAndActivities.ascx', '', 1, 'admin', NOW(3)),
	(1703, 'Nové obchodní příležitosti', '~/DesktopModules/Campaigns/Reports/RegionNewBusinessOpportunity.ascx', '', 1, 'admin', NOW(3)),
	(1704, 'Přehled regionů', '~/DesktopModules/Campaigns/Reports/RegionOverview.ascx', '', 1, 'admin', NOW(3)),
	(1705, 'Prodeje po regionech', '~/DesktopModules/Campaigns/Reports/RegionSales.ascx', '', 1, 'admin', NOW(3)),
	(1706, 'Případy call centra na mapě', '~/DesktopModules/Campaigns/ShowCallCenterReport.aspx', '', 1, 'admin', NOW(3)),
	(1707, 'Podíl na trhu po briccích (IMS)', '~/DesktopModules/Campaigns/Reports/Pharma/MarketShare.ascx', '', 1, 'admin', NOW(3)),
	(1708, 'Prodeje po briccích', '~/DesktopModules/Campaigns/Reports/Pharma/RegionSales.ascx', '', 1, 'admin', NOW(3)),
	(1709, 'Návštěvy po briccích', '~/DesktopModules/Campaigns/Reports/Pharma/RegionVisits.ascx', '', 1, 'admin', NOW(3)),
	(1710, 'Návštěvy a prodeje bricku', '~/DesktopModules/Campaigns/Reports/Pharma/RegionVisits.ascx', '', 1, 'admin', NOW(3)),
	(1711, 'Denní trasa reprezentanta', '~/DesktopModules/Campaigns/Reports/Pharma/TravelingSalesman.ascx', '', 1, 'admin', NOW(3)),
	(1712, 'Návštěvy a prodeje po místech', '~/DesktopModules/Campaigns/Reports/Pharma/VisitCompare.ascx', '', 1, 'admin', NOW(3));

-- The call centre's cases per district as the call-centre page reads them from the database SPRINXAPP (beside crm):
-- the opportunities of each district (MRDistrict the map's district, CRMDistrict the contacts' territory).
CREATE DATABASE IF NOT EXISTS SPRINXAPP;
CREATE OR REPLACE VIEW SPRINXAPP.view_CallCentreCases AS
	SELECT COUNT(*) AS BOCount, d.id_District AS MRDistrict, te.id_Territory AS CRMDistrict
	FROM crm.ACT_BusinessOpportunity b JOIN crm.Contact c ON c.id_Contact = b.CustomerId
	LEFT JOIN crm.Territory te ON te.id_Territory = c.id_Territory LEFT JOIN crm.REGION_District d ON d.DistrictName = te.Name
	GROUP BY d.id_District, te.id_Territory;

-- Tab 1700 "Reporty" of every user: the pipeline, the line graph and the activities modules, and a link to the report list.
INSERT INTO Tabs (TabID, PortalID, TabOrder, Layout, AuthorizedRoles, AuthorizedEditors, AuthorizedManagers, Visible, IsSystemPage) VALUES
	(1700, 0, 17, 3, 'All Users;', 'Admins;', 'Admins;', 1, 0);
INSERT INTO TabNames (TabID, CultureName, TabName, Title1, Title2) VALUES
	(1700, 'cs-CZ', 'Reporty', 'Reporty', ''), (1700, 'en-GB', 'Reports', 'Reports', '');
INSERT INTO ModuleDefinitions (ModuleDefID, PortalID, FriendlyName, DesktopSrc, AccessRoles, EditRoles, ManagingRoles) VALUES
	(1700, 0, 'BO pipeline', '~/DesktopModules/Campaigns/Reports/BOPipeLine.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(1701, 0, 'BO line graph', '~/DesktopModules/Campaigns/Reports/BOLineGraph.ascx', 'All Users;', 'Admins;', 'Admins;'),
	(1702, 0, 'Activities pipeline', '~/DesktopModules/Campaigns/Reports/ActivitiesControl.ascx', 'All Users;', 'Admins;', 'Admins;');
INSERT INTO Modules (ModuleID, TabID, ModuleDefID, ModuleOrder, PaneName, AuthorizedAccessRoles, AuthorizedEditRoles, AuthorizedRoles) VALUES
	(1700, 1700, 1700, 1, 'LeftPane', 'All Users;', 'Admins;', 'All Users;'),
	(1701, 1700, 1701, 1, 'RightPane', 'All Users;', 'Admins;', 'All Users;'),
	(1702, 1700, 1702, 2, 'LeftPane', 'All Users;', 'Admins;', 'All Users;'),
	(1703, 1700, 4, 2, 'RightPane', 'All Users;', 'Admins;', 'All Users;');
INSERT INTO ModuleTitles (ModuleID, CultureName, ModuleTitle) VALUES
	(1700, 'cs-CZ', 'Obchodní případy podle fází'), (1700, 'en-GB', 'Opportunities by phase'),
	(1701, 'cs-CZ', 'Očekávané tržby po měsících'), (1701, 'en-GB', 'Expected receipts by month'),
	(1702, 'cs-CZ', 'Aktivity podle fází'), (1702, 'en-GB', 'Activities by phase'),
	(1703, 'cs-CZ', 'Reporty'), (1703, 'en-GB', 'Reports');
INSERT INTO Links (ModuleID, CreatedByUser, CreatedDate, Title, Description, Url, ViewOrder, Target, UserName, UserPassword, Culture) VALUES
	(1703, 'admin', NOW(3), 'Mapové a obchodní reporty', '', '~/DesktopModules/Campaigns/Reports/ShowReport.aspx', 1, '_self', '', '', 'cs-CZ'),
	(1703, 'admin', NOW(3), 'Map and sales reports', '', '~/DesktopModules/Campaigns/Reports/ShowReport.aspx', 1, '_self', '', '', 'en-GB');
