-- Tables of the user store on SQLite. Every statement keeps existing tables, so the script
-- creates a fresh database and leaves a filled one as it is.
CREATE TABLE IF NOT EXISTS aspnet_Users (
    UserId uniqueidentifier NOT NULL PRIMARY KEY,
    UserName nvarchar(256) NOT NULL UNIQUE COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS aspnet_Membership (
    UserId uniqueidentifier NOT NULL PRIMARY KEY REFERENCES aspnet_Users (UserId),
    Email nvarchar(256),
    Password nvarchar(128) NOT NULL,
    PasswordSalt nvarchar(128) NOT NULL,
    CreateDate datetime NOT NULL,
    LastLoginDate datetime NOT NULL,
    LastPasswordChangedDate datetime NOT NULL
);
CREATE TABLE IF NOT EXISTS aspnet_Roles (
    RoleId uniqueidentifier NOT NULL PRIMARY KEY,
    RoleName nvarchar(256) NOT NULL UNIQUE COLLATE NOCASE
);
CREATE TABLE IF NOT EXISTS aspnet_UsersInRoles (
    UserId uniqueidentifier NOT NULL REFERENCES aspnet_Users (UserId),
    RoleId uniqueidentifier NOT NULL REFERENCES aspnet_Roles (RoleId),
    PRIMARY KEY (UserId, RoleId)
);
CREATE TABLE IF NOT EXISTS aspnet_Profile (
    UserName nvarchar(256) NOT NULL COLLATE NOCASE,
    PropertyName nvarchar(256) NOT NULL,
    PropertyValue ntext NOT NULL,
    PRIMARY KEY (UserName, PropertyName)
);
CREATE TABLE IF NOT EXISTS Groups (
    GroupId INTEGER PRIMARY KEY AUTOINCREMENT,
    GroupName nvarchar(256) NOT NULL
);
CREATE TABLE IF NOT EXISTS UsersInGroups (
    UserId uniqueidentifier NOT NULL REFERENCES aspnet_Users (UserId),
    GroupId int NOT NULL REFERENCES Groups (GroupId),
    PRIMARY KEY (UserId, GroupId)
);
CREATE TABLE IF NOT EXISTS Rights (
    RightId INTEGER PRIMARY KEY AUTOINCREMENT,
    Name nvarchar(256),
    Type nvarchar(16),
    ObjectType nvarchar(256) NOT NULL,
    ObjectId nvarchar(256)
);
CREATE TABLE IF NOT EXISTS RightDetails (
    RightDetailId INTEGER PRIMARY KEY AUTOINCREMENT,
    RightId int NOT NULL REFERENCES Rights (RightId),
    Operation nvarchar(256),
    ObjectScope nvarchar(64)
);
