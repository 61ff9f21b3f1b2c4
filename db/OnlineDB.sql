-- The online database of OnlineDBService (the catalog OnlineDB of the setting OnlineDBConnectionString), with the
-- user tables that it makes; stubs/SqlServer.cs makes it on SQLite from this file.

-- One row for each user table: the software's serial number, the program's database file, the table's name and
-- the time of its last change, as the text that OnlineDBService writes (month/day/year hour:minute:second).
create table UserTableMaster (SSNo nvarchar(50), DBFileName nvarchar(255), TableName nvarchar(255), ModifyDate nvarchar(50));

-- For GetServerQuerry: the server's type of each SQLite type that a user table's create statement uses
-- (DBModule.CreateTableAccount's).
create table DataTypeMaster (SQLiteType nvarchar(50), ServerType nvarchar(50));
insert into DataTypeMaster (SQLiteType, ServerType) values
    ('NUMERIC', 'numeric'),
    ('TEXT', 'nvarchar(4000)');
