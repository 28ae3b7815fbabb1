-- Sample data of the first company (DB1), run once when its database file is made.
-- The stored documents' files are in stubs/Host/Sample/Server/Documents.

INSERT INTO SystemControl (COMPANY, SUPPRESS_DOCLOG) VALUES ('Harbour Legal', 0)

INSERT INTO Users (USER_CODE, USER_NAME, ACTIVE) VALUES
    ('JS', 'Jane Smith', 1),
    ('MB', 'Mark Brown', 1),
    ('TK', 'Tom King', 1),
    ('OLD', 'Olive Dean', 0)

INSERT INTO Files (FILE_CODE, FILE_STATUS, FILE_NAME, MATTER, THIRD_PARTY, FILE_OWNER, FILE_MANAGER, PRIVATE, EMAIL) VALUES
    ('ACME01', 1, 'Acme Pty Ltd', 'Lease of warehouse', 'Port Properties', 'JS', 'MB', 0, 'legal@acme.example'),
    ('BAKER02', 1, 'Baker Family Trust', 'Estate planning', '', 'MB', 'MB', 1, 'trustee@baker.example'),
    ('COAST03', 1, 'Coastal Freight', 'Debt recovery', 'Harbour Bank', 'JS', 'TK', 0, ''),
    ('DELTA04', 1, 'Delta Builders', 'Building dispute', 'Shire Council', 'TK', 'JS', 0, ''),
    ('OLD05', 0, 'Old Mill Co', 'Closed sale', '', 'JS', 'JS', 0, 'office@oldmill.example')

INSERT INTO FilePrivateAccess (FILE_CODE, USER_CODE) VALUES ('BAKER02', 'TK')

INSERT INTO Contacts (CONTACT_CODE, CONTACT_NAME, EMAIL, REP_EMAIL) VALUES
    ('C001', 'Sam Carter', 'sam@coastal.example', 'counsel@lawyers.example'),
    ('C002', 'Lee Park', 'lee@builders.example', 'agent@brokers.example')

INSERT INTO FileContacts (FILE_CODE, CONTACT_CODE) VALUES
    ('COAST03', 'C001'),
    ('DELTA04', 'C002'),
    ('ACME01', 'C002')

INSERT INTO dcTypes (TYPE) VALUES ('<Add New Type>'), ('Correspondence'), ('Email'), ('Agreement'), ('Memo')

INSERT INTO dcFolders (NODE_ID, PARENT_ID, FOLDER_NAME, FILE_CODE) VALUES
    (1, NULL, 'Documents', NULL),
    (2, 1, 'Correspondence', NULL),
    (3, 2, 'Emails', NULL),
    (4, 1, 'Agreements', NULL),
    (5, 1, 'Acme Leases', 'ACME01'),
    (6, NULL, 'Archive', NULL)

INSERT INTO dcItems (FILE_CODE, NODE_ID, NAME, TYPE, OWNER, CREATED, ACCESSED, DOCUMENT_DATE, KEYWORD, DISCOVERABLE, DOC_PATH, DOC_EXTENSION, OPENITEM, LOCKED) VALUES
    ('ACME01', 4, 'Warehouse Lease', 'Agreement', 'JS', '2026-11-02 10:15:00', '2026-11-02 10:15:00', '2026-11-02', 'lease', 1, '\DB1\2026\11\ACME01\1.txt', 'txt', 0, 0),
    ('ACME01', 4, 'Signed Lease', 'Agreement', 'MB', '2026-11-20 16:40:00', '2026-11-20 16:40:00', '2026-11-20', 'signed', 0, '\DB1\2026\11\ACME01\2.pdf', 'pdf', 0, 1),
    ('BAKER02', 2, 'Trust Deed Advice', 'Memo', 'MB', '2026-10-05 09:00:00', '2026-10-05 09:00:00', '2026-10-05', 'trust', 0, '\DB1\2026\10\BAKER02\3.txt', 'txt', 0, 0),
    ('COAST03', 3, 'Payment plan offer', 'Email', 'JS', '2026-12-01 08:30:00', '2026-12-01 08:30:00', '2026-12-01', 'Sam Carter', 0, '\DB1\2026\12\COAST03\4.msg', 'msg', 0, 0)

INSERT INTO dcItemsEmail (ITEM_ID, EMAIL_FROM, EMAIL_TO, EMAIL_CC, SUBJECT, EMAIL_DATE, EMAIL_SIZE, ATTACHMENT_COUNT, IMPORTANCE, MESSAGEID) VALUES
    (4, 'sam@coastal.example', 'jane@harbourlegal.example', '', 'Payment plan offer', '2026-12-01 08:30:00', 1200, 0, 0, '<payment-plan-1@coastal.example>')
