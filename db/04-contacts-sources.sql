-- 03 Contacts, loaded after the activities' lists (db/04-activities.sql): the "another source" choice of the
-- public catalogue order (NewCustomer.aspx, appSetting Quanonia_BO_IdAnotherSource); picked with a name
-- typed beside it, the order makes that source.
INSERT INTO ACT_BusinessSource (id_Item, Value) VALUES (300, 'Jiný zdroj');
