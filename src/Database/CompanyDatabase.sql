-- Company database: one file per company folder, copied from this script for a new company.
-- SQLite dialect. Dates are TEXT 'yyyy-MM-dd' in DATETIME columns; flags are INTEGER 0/1.
-- One statement per ';' at the end of a line.

CREATE TABLE Settings (
    SettingKey TEXT NOT NULL PRIMARY KEY,
    SettingValue TEXT,
    PeriodStart DATETIME,
    PeriodEnd DATETIME
);

CREATE TABLE AlsaVel (
    InfoKey TEXT NOT NULL PRIMARY KEY,
    InfoValue TEXT
);

CREATE TABLE Company (
    CompanyId TEXT NOT NULL PRIMARY KEY,
    Name TEXT NOT NULL,
    ParentId TEXT,
    ProfileType TEXT,
    Scale INTEGER DEFAULT 2,
    FilePath TEXT,
    Code TEXT,
    Reference TEXT,
    Address TEXT,
    AddressType TEXT,
    ClassificationId TEXT,
    IsOrganization INTEGER NOT NULL DEFAULT 1,
    Email TEXT,
    CreatedDate DATETIME
);

CREATE TABLE Report (
    ReportId TEXT NOT NULL PRIMARY KEY,
    CompanyId TEXT,
    Name TEXT,
    ClassificationId TEXT,
    ProfileType TEXT,
    Scale INTEGER DEFAULT 2,
    FilePath TEXT,
    Code TEXT,
    ReportPath TEXT,
    CreatedDate DATETIME,
    PeriodStart DATETIME,
    PeriodEnd DATETIME,
    RoundingLevel TEXT,
    ReportKind TEXT,
    InstanceType TEXT,
    CashFlowType TEXT,
    ReportScope TEXT,
    IsProvisional INTEGER NOT NULL DEFAULT 0,
    IsRounded INTEGER NOT NULL DEFAULT 0,
    OnlyNonZero INTEGER NOT NULL DEFAULT 0,
    IsFactSheet INTEGER NOT NULL DEFAULT 0,
    IsLocked INTEGER NOT NULL DEFAULT 0,
    IsRevised INTEGER NOT NULL DEFAULT 0,
    UseLevelMap INTEGER NOT NULL DEFAULT 0,
    AuditorName TEXT,
    AuditorMembershipNo TEXT,
    AuditorFirmRegNo TEXT,
    AuditorPan TEXT
);

CREATE TABLE Period (
    PeriodId TEXT NOT NULL PRIMARY KEY,
    StartDate DATETIME NOT NULL,
    EndDate DATETIME NOT NULL,
    Caption TEXT
);

CREATE TABLE ReportPeriod (
    ReportPeriodId TEXT NOT NULL PRIMARY KEY,
    ReportId TEXT NOT NULL,
    PeriodId TEXT NOT NULL,
    SortOrder INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE ReportLevel (
    LevelId TEXT NOT NULL PRIMARY KEY,
    ReportId TEXT NOT NULL,
    PeriodId TEXT NOT NULL,
    ItemName TEXT,
    ItemNote TEXT,
    Owner TEXT,
    ColumnName TEXT,
    IsHidden INTEGER NOT NULL DEFAULT 0,
    IsLocked INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE Fact (
    FactId TEXT NOT NULL PRIMARY KEY,
    ReportId TEXT NOT NULL,
    PeriodId TEXT NOT NULL,
    contextRef TEXT,
    Code TEXT NOT NULL,
    Tag TEXT,
    Context TEXT,
    Axis TEXT,
    Unit TEXT,
    UnitType TEXT,
    Precision INTEGER,
    Value TEXT,
    CellRef TEXT,
    RowIndex INTEGER,
    ColIndex INTEGER
);

CREATE TABLE FactNote (
    NoteId TEXT NOT NULL PRIMARY KEY,
    OwnerId TEXT,
    ReportId TEXT NOT NULL,
    contextRef TEXT,
    DocumentId TEXT,
    CellRef TEXT,
    Note TEXT,
    NoteTitle TEXT,
    NoteOrder INTEGER NOT NULL DEFAULT 0,
    Code TEXT,
    Context TEXT,
    Author TEXT,
    IsElementNote INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE DimensionValue (
    RowId TEXT NOT NULL PRIMARY KEY,
    ReportId TEXT,
    Code TEXT,
    ColumnName TEXT,
    Context TEXT,
    contextRef TEXT,
    Precision INTEGER,
    UnitType TEXT,
    Value TEXT,
    IsNew INTEGER NOT NULL DEFAULT 0,
    ItemName TEXT,
    ItemNote TEXT,
    HeaderText TEXT,
    IsLocked INTEGER NOT NULL DEFAULT 0,
    Formula TEXT,
    Expression TEXT,
    ColumnSuffix TEXT,
    id INTEGER,
    IsReported INTEGER,
    IsHidden INTEGER
);

CREATE TABLE Cell (
    DocumentId TEXT NOT NULL,
    CellRef TEXT NOT NULL,
    CellText TEXT,
    SheetName TEXT,
    ItemName TEXT,
    contextRef TEXT,
    PRIMARY KEY (DocumentId, CellRef)
);

CREATE TABLE Script (
    ScriptId INTEGER NOT NULL PRIMARY KEY,
    ScriptText TEXT
);

CREATE TABLE ProfileType (
    Code TEXT NOT NULL PRIMARY KEY,
    Description TEXT,
    IsActive INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE Classification (
    ClassificationId TEXT NOT NULL PRIMARY KEY,
    ClassificationName TEXT,
    IsActive INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE ReportForm (
    FormCode TEXT NOT NULL PRIMARY KEY,
    FormName TEXT,
    IsActive INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE Scale (
    ScaleName TEXT NOT NULL PRIMARY KEY,
    Decimals INTEGER NOT NULL
);

CREATE TABLE PrecisionOption (
    Decimals INTEGER NOT NULL PRIMARY KEY,
    PrecisionName TEXT
);

CREATE TABLE UnitType (
    code TEXT NOT NULL PRIMARY KEY,
    UnitName TEXT
);

INSERT INTO Settings (SettingKey, SettingValue) VALUES ('Version', '2019.1.0');

INSERT INTO ProfileType (Code, Description, IsActive) VALUES ('INR', 'Indian Rupee', 1);
INSERT INTO ProfileType (Code, Description, IsActive) VALUES ('USD', 'US Dollar', 0);

INSERT INTO Classification (ClassificationId, ClassificationName, IsActive) VALUES ('CA', 'Cost audit report', 1);
INSERT INTO Classification (ClassificationId, ClassificationName, IsActive) VALUES ('CC', 'Cost compliance report', 1);

INSERT INTO ReportForm (FormCode, FormName, IsActive) VALUES ('3', 'Form CRA-3: Cost audit report', 1);
INSERT INTO ReportForm (FormCode, FormName, IsActive) VALUES ('4', 'Form CRA-4: Cost audit report filing', 1);

INSERT INTO Scale (ScaleName, Decimals) VALUES ('Rupees in thousands', -3);
INSERT INTO Scale (ScaleName, Decimals) VALUES ('Rupees in lakhs', -5);
INSERT INTO Scale (ScaleName, Decimals) VALUES ('Rupees in millions', -6);
INSERT INTO Scale (ScaleName, Decimals) VALUES ('Rupees in crores', -7);

INSERT INTO Period (PeriodId, StartDate, EndDate, Caption) VALUES ('20182019', '2018-04-01', '2019-03-31', '2018-19');
INSERT INTO Period (PeriodId, StartDate, EndDate, Caption) VALUES ('20172018', '2017-04-01', '2018-03-31', '2017-18');

INSERT INTO PrecisionOption (Decimals, PrecisionName) VALUES (0, 'No decimals');
INSERT INTO PrecisionOption (Decimals, PrecisionName) VALUES (2, 'Two decimals');
INSERT INTO PrecisionOption (Decimals, PrecisionName) VALUES (4, 'Four decimals');

INSERT INTO UnitType (code, UnitName) VALUES ('INR', 'Indian Rupee');
INSERT INTO UnitType (code, UnitName) VALUES ('pure', 'Pure number');
INSERT INTO UnitType (code, UnitName) VALUES ('percent', 'Percent');
INSERT INTO UnitType (code, UnitName) VALUES ('shares', 'Shares');
