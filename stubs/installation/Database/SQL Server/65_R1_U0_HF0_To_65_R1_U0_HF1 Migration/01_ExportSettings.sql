-- Sample database script of the hot fix, run by 003 on each tenant's database when the step's
-- DBScriptsExecutionMode is Automatic; it needs a SQL Server.
IF OBJECT_ID(N'dbo.EXPORTSETTINGS') IS NULL
    CREATE TABLE dbo.EXPORTSETTINGS (FORMAT nvarchar(16) NOT NULL)
GO
