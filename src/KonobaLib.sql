CREATE TABLE [dbo].[Tabs] ([TabID] INTEGER IDENTITY PRIMARY KEY, [TabName] NVARCHAR(100), [TabType] INT, [ASCXPath] NVARCHAR(100));
CREATE TABLE [dbo].[TabItems] ([TabItemID] INTEGER IDENTITY PRIMARY KEY, [TabItemName] NVARCHAR(100), [TabItemASCXPath] NVARCHAR(100), [TabItemImagePath] NVARCHAR(100), [TabItemTabID] INT);
CREATE TABLE [dbo].[Users] ([UserID] INTEGER IDENTITY PRIMARY KEY, [Username] NVARCHAR(100), [Password] NVARCHAR(100), [IsAdmin] BIT);
GO
CREATE PROCEDURE [dbo].[GetTabItemsSearch] @Search NVARCHAR(100) AS
SELECT * FROM [dbo].[TabItems] WHERE [TabItemTabID] = 0 AND [TabItemName] LIKE CONCAT('%', @Search, '%');
GO
