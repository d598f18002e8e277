-- SQLite schema of the tables and views the jobs read and write (the product's database is SQL Server).
-- Files in db/ are run in name order: this one holds the tables that many areas share.

-- SQL Server's catalogue, as the SQLite branches query it
CREATE VIEW sysobjects AS
SELECT name,
       CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE type END AS xtype,
       CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE type END AS type
FROM sqlite_master;

CREATE TABLE WebParams (ParamName NVARCHAR(100) PRIMARY KEY, ParamValue NVARCHAR(4000));

CREATE TABLE WebGridPageSize (Func_Code NVARCHAR(50), A0188 INT, Size INT);
CREATE TABLE WebGridNumRecord (Func_Code NVARCHAR(50), A0188 INT, NumRecord NVARCHAR(50));
CREATE TABLE WebGridFrozenColumnsCount (Func_Code NVARCHAR(50), A0188 INT, FrozenColumnsCount INT);

