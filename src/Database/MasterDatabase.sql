-- Master (taxonomy) database, opened through ProviderFactory.CreateProvider(true).
-- SQLite dialect; same conventions as CompanyDatabase.sql. The rows come with the taxonomy.

CREATE TABLE ValidationRule (
    RuleId INTEGER NOT NULL PRIMARY KEY,
    RuleType TEXT NOT NULL,
    Element TEXT,
    Tag TEXT,
    Parameter1 TEXT,
    Parameter2 TEXT,
    Schedule TEXT,
    Message TEXT,
    Parameter3 TEXT,
    Parameter4 TEXT,
    Parameter5 TEXT,
    Applicability TEXT
);

CREATE TABLE ElementRename (
    RenameId INTEGER NOT NULL PRIMARY KEY,
    Kind TEXT NOT NULL,
    OldName TEXT,
    NewName TEXT,
    OldPrefix TEXT,
    NewPrefix TEXT
);

CREATE TABLE Element (
    ElementId TEXT NOT NULL PRIMARY KEY,
    ElementName TEXT NOT NULL,
    Label TEXT,
    DataType TEXT,
    ElementType TEXT,
    PeriodType TEXT,
    Unit TEXT,
    Context TEXT,
    Schedule TEXT,
    Sequence INTEGER,
    IsAbstract INTEGER NOT NULL DEFAULT 0,
    IsTupleChild INTEGER NOT NULL DEFAULT 0,
    IsHeader INTEGER NOT NULL DEFAULT 0,
    IsTable INTEGER NOT NULL DEFAULT 0,
    Applicability TEXT,
    MemberIds TEXT,
    ParentId TEXT,
    Element TEXT,
    MemberId TEXT,
    Balance TEXT,
    IsNillable INTEGER NOT NULL DEFAULT 1,
    Title TEXT,
    TypeName TEXT,
    Dimension TEXT
);

CREATE TABLE DimensionMember (
    MemberId TEXT NOT NULL PRIMARY KEY,
    ElementId TEXT,
    ParentId TEXT,
    Dimension TEXT,
    Axis TEXT,
    Member TEXT,
    ParentMember TEXT,
    MemberPath TEXT,
    MemberIds TEXT,
    Schedule TEXT,
    Label TEXT,
    value TEXT,
    IsDefault INTEGER NOT NULL DEFAULT 0,
    IsSelectable INTEGER NOT NULL DEFAULT 1,
    ShowDefault INTEGER NOT NULL DEFAULT 0,
    ListDefault INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE ItemOption (
    Element TEXT NOT NULL PRIMARY KEY,
    OptionType TEXT NOT NULL
);

CREATE TABLE Enumeration (
    TypeName TEXT NOT NULL PRIMARY KEY,
    Kind TEXT,
    Choices TEXT,
    Length INTEGER,
    Pattern TEXT
);

CREATE TABLE Ordering (
    OrderId INTEGER NOT NULL PRIMARY KEY,
    LinkId INTEGER,
    ParentKey TEXT,
    TotalId INTEGER,
    Weight REAL NOT NULL DEFAULT 1,
    IsGroup INTEGER NOT NULL DEFAULT 0,
    IsList INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE ProductGroup (
    GroupCode INTEGER NOT NULL PRIMARY KEY,
    GroupName TEXT NOT NULL
);
