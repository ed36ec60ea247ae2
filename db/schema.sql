-- Tables of database Cube2 (MariaDB), following the Common.DbPropertyLayer entity classes:
-- a column has the name of its property. Only the tables that a stored procedure touches are here.

CREATE TABLE IF NOT EXISTS Banks (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    Code TEXT NULL,
    Name TEXT NULL,
    IsActive TINYINT(1) NULL,
    InsertionDate DATETIME(3) NULL,
    Logo LONGBLOB NULL,
    MonoLogo LONGBLOB NULL,
    HostsOrder TEXT NULL,
    LastSettCycleNum INT NULL,
    IsmVisa TINYINT(1) NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS TerminalTypes (
    Id INT NOT NULL AUTO_INCREMENT,
    TypeName TEXT NULL,
    TerminalTemplate_Id INT NULL,
    InvetoryAllowed TINYINT(1) NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS ApplicationVersions (
    Id INT NOT NULL AUTO_INCREMENT,
    VersionNo TEXT NULL,
    ApplicationFile TEXT NULL,
    VersionGuid CHAR(36) NULL,
    UploadDate DATETIME(3) NULL,
    VersionDate DATETIME(3) NULL,
    ApplicationData LONGBLOB NULL,
    VersionMd5 TEXT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    BankId BIGINT NULL,
    TerminalType_Id INT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS Terminals (
    NodeId INT NOT NULL AUTO_INCREMENT,
    TerminalId DECIMAL(20,0) NULL,
    ApplicationVersionId INT NULL,
    ConfigurationProfile_Id INT NULL,
    TerminalTemplateId INT NULL,
    IsUpdated TINYINT(1) NOT NULL DEFAULT 0,
    LastUpdate DATETIME(3) NULL,
    IsUpdateNow TINYINT(1) NULL,
    UpdateStartDate DATETIME(3) NULL,
    UpdateTimeFrom TIME NULL,
    UpdateTimeTo TIME NULL,
    Status INT NOT NULL DEFAULT 0,
    WalletAccountId BIGINT NULL,
    DeployDate DATETIME(3) NULL,
    BankId BIGINT NULL,
    TerminalTypeId INT NULL,
    WT_Domain TEXT NULL,
    WT_PublicKey TEXT NULL,
    Name TEXT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    WT_HostRefId INT NULL,
    DigQRNodeId INT NULL,
    IsCard TINYINT(1) NULL,
    IsTahweel TINYINT(1) NULL,
    IsPayOnDelivery TINYINT(1) NULL,
    IsMVisa TINYINT(1) NULL,
    mVisaAccountId BIGINT NULL,
    SuspendTahweel TINYINT(1) NULL,
    SuspendmVisa TINYINT(1) NULL,
    TerminalEmail TEXT NULL,
    AcquirerTerminalId TEXT NULL,
    Token TEXT NULL,
    SID INT NULL,
    AllowRefund TINYINT(1) NULL,
    Lang TEXT NULL,
    Lat TEXT NULL,
    IsDefaultTerminal TINYINT(1) NULL,
    BulkTerminalMasterId BIGINT NULL,
    PrivoraPay TINYINT(1) NULL,
    TerminalGroup TEXT NULL,
    EnableMoto TINYINT(1) NULL,
    PRIMARY KEY (NodeId)
);

-- Seed rows: the terminal types that the code names (Common.DbPropertyLayer.TerminalType).
INSERT IGNORE INTO TerminalTypes (Id, TypeName, InvetoryAllowed) VALUES
    (1, 'POS', 1), (2, 'MiniPOS', 1), (3, 'VirtualTerminal', 0), (4, 'QR', 0), (5, 'DynQR', 0),
    (6, 'POS_AMAN', 1), (7, 'POS_AMAN_Proprietary_Library', 1);
