-- The document management database that the add-in reads and writes (one database per company).
-- The SQL Server stand-in (stubs/SqlServer) creates each new database from this file.

CREATE TABLE SystemControl (
    COMPANY nvarchar(100) NOT NULL,
    SUPPRESS_DOCLOG tinyint NULL
)

CREATE TABLE SystemOptions (
    CATEGORY nvarchar(50) NOT NULL,
    NAME nvarchar(50) NOT NULL,
    INT_VALUE int NULL,
    TEXT_VALUE nvarchar(255) NULL
)

CREATE TABLE Users (
    USER_CODE nvarchar(10) NOT NULL PRIMARY KEY,
    USER_NAME nvarchar(100) NULL,
    ACTIVE tinyint NOT NULL DEFAULT 1
)

CREATE TABLE Files (
    FILE_CODE nvarchar(20) NOT NULL PRIMARY KEY,
    FILE_STATUS tinyint NOT NULL DEFAULT 1,
    FILE_NAME nvarchar(100) NULL,
    MATTER nvarchar(255) NULL,
    THIRD_PARTY nvarchar(100) NULL,
    FILE_OWNER nvarchar(10) NULL,
    FILE_MANAGER nvarchar(10) NULL,
    PRIVATE tinyint NULL DEFAULT 0,
    EMAIL nvarchar(100) NULL
)

CREATE TABLE FilePrivateAccess (
    FILE_CODE nvarchar(20) NOT NULL,
    USER_CODE nvarchar(10) NOT NULL
)

CREATE TABLE Contacts (
    CONTACT_CODE nvarchar(20) NOT NULL PRIMARY KEY,
    CONTACT_NAME nvarchar(100) NULL,
    EMAIL nvarchar(100) NULL,
    REP_EMAIL nvarchar(100) NULL
)

CREATE TABLE FileContacts (
    FILE_CODE nvarchar(20) NOT NULL,
    CONTACT_CODE nvarchar(20) NOT NULL
)

CREATE TABLE AddinPreferences (
    TYPE int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    USER_CODE nvarchar(10) NOT NULL,
    PREFERENCE_NAME nvarchar(100) NOT NULL,
    TEXT_VALUE nvarchar(255) NULL,
    INT_VALUE int NULL,
    UNIQUE (USER_CODE, PREFERENCE_NAME)
)

CREATE TABLE dcTypes (
    TYPE nvarchar(50) NOT NULL PRIMARY KEY
)

CREATE TABLE dcFolders (
    NODE_ID int NOT NULL PRIMARY KEY,
    PARENT_ID int NULL,
    FOLDER_NAME nvarchar(100) NOT NULL,
    FILE_CODE nvarchar(20) NULL
)

CREATE TABLE dcItems (
    ITEM_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FILE_CODE nvarchar(20) NOT NULL,
    NODE_ID int NULL,
    NAME nvarchar(255) NOT NULL,
    TYPE nvarchar(50) NULL,
    OWNER nvarchar(10) NULL,
    CREATED datetime NULL,
    ACCESSED datetime NULL,
    DOCUMENT_DATE datetime NULL,
    KEYWORD nvarchar(80) NULL,
    DISCOVERABLE tinyint NULL DEFAULT 0,
    DOC_PATH nvarchar(255) NULL,
    DOC_EXTENSION nvarchar(10) NULL,
    OPENITEM tinyint NULL DEFAULT 0,
    DELETED_DOC tinyint NOT NULL DEFAULT 0,
    DOC_VERSION int NOT NULL DEFAULT 1,
    LOCKED tinyint NULL DEFAULT 0,
    CHECKED_OUT tinyint NULL DEFAULT 0,
    VERSION_DATE datetime NULL,
    VERSION_DESCRIPTION nvarchar(255) NULL,
    VERSION_USER nvarchar(10) NULL
)

CREATE TABLE dcItemsEmail (
    ITEM_ID int NOT NULL PRIMARY KEY,
    EMAIL_FROM nvarchar(255) NULL,
    EMAIL_TO nvarchar(500) NULL,
    EMAIL_CC nvarchar(500) NULL,
    SUBJECT nvarchar(500) NULL,
    EMAIL_DATE datetime NULL,
    EMAIL_SIZE int NULL,
    ATTACHMENT_COUNT int NULL,
    IMPORTANCE int NULL,
    MESSAGEID nvarchar(255) NULL
)

CREATE TABLE dcReviews (
    REVIEW_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DOC_ID int NOT NULL,
    REQUESTOR nvarchar(10) NULL,
    REQUESTEE nvarchar(10) NULL,
    REQUEST_DATE datetime NULL,
    DUE_DATE datetime NULL,
    NOTES nvarchar(255) NULL
)

CREATE TABLE dcVersions (
    VERSION_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ITEM_ID int NOT NULL,
    DOC_VERSION int NOT NULL,
    DOC_PATH nvarchar(255) NULL,
    DESCRIPTION nvarchar(255) NULL,
    USER_CODE nvarchar(10) NULL,
    VERSION_DATE datetime NULL
)

CREATE TABLE DocLog (
    LOG_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ACTION nvarchar(20) NOT NULL,
    FILE_CODE_BEFORE nvarchar(20) NULL,
    FILE_CODE_AFTER nvarchar(20) NULL,
    USER_CODE nvarchar(10) NULL,
    ITEM_ID_BEFORE int NULL,
    ITEM_ID_AFTER int NULL,
    NODE_ID_AFTER int NULL,
    NAME_BEFORE nvarchar(255) NULL,
    NAME_AFTER nvarchar(255) NULL,
    TYPE_AFTER nvarchar(50) NULL,
    DATE_OUT datetime NULL,
    DATE_IN datetime NULL,
    LOCKED_AFTER tinyint NULL,
    EXTENSION_BEFORE nvarchar(10) NULL,
    EXTENSION_AFTER nvarchar(10) NULL,
    KEYWORD_AFTER nvarchar(80) NULL,
    DISCOVERABLE_AFTER tinyint NULL,
    SIZE_BEFORE int NULL,
    SIZE_AFTER int NULL,
    DOCUMENT_DATE_AFTER datetime NULL,
    DOC_VERSION_BEFORE int NULL,
    DOC_VERSION_AFTER int NULL
)
