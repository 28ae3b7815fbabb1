-- Sample data of the second company (DB2), run once when its database file is made.

INSERT INTO SystemControl (COMPANY, SUPPRESS_DOCLOG) VALUES ('Harbour Legal Trustees', 1)

INSERT INTO Users (USER_CODE, USER_NAME, ACTIVE) VALUES ('JS', 'Jane Smith', 1)

INSERT INTO Files (FILE_CODE, FILE_STATUS, FILE_NAME, MATTER, FILE_OWNER, FILE_MANAGER, PRIVATE, EMAIL) VALUES
    ('TRUST01', 1, 'Harbour Trust', 'Annual accounts', 'JS', 'JS', 0, '')

INSERT INTO dcTypes (TYPE) VALUES ('Email'), ('Correspondence')

INSERT INTO dcFolders (NODE_ID, PARENT_ID, FOLDER_NAME, FILE_CODE) VALUES (1, NULL, 'Documents', NULL), (2, 1, 'Emails', NULL)
