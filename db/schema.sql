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

-- Seed rows: the terminal types (ids of Common.Constants.TerminalTypes).
INSERT IGNORE INTO TerminalTypes (Id, TypeName, InvetoryAllowed) VALUES
    (101, 'MiniPOS', 1), (102, 'POS', 1), (103, 'Web Terminal', 0), (104, 'Digital QR', 0), (105, 'VPOS', 0);

-- Terminals, banks, configuration, lookups and logs
-- (tables of the Terminal, TerminalMerchant, Bank, ConfParam, Lookup, CommunicationLog, ExceptionLog,
-- SystemEventLog, SmsLog and Audits DBHelpers; Merchants, UserProfiles, Hosts and HostBINs are made elsewhere)

ALTER TABLE Banks ADD COLUMN IF NOT EXISTS UpdateDate DATETIME(3) NULL AFTER InsertionDate;
ALTER TABLE Banks ADD COLUMN IF NOT EXISTS LastSettCycleDate DATETIME(3) NULL AFTER HostsOrder;

CREATE TABLE IF NOT EXISTS TerminalMerchants (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    MerchantRefId INT NOT NULL,
    NodeId INT NULL,
    MerchantBranchId BIGINT NULL,
    IsPrimary TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (Id),
    KEY IX_TerminalMerchants_NodeId (NodeId),
    KEY IX_TerminalMerchants_MerchantRefId (MerchantRefId)
);

CREATE TABLE IF NOT EXISTS TerminalsHeartBeats (
    TerminalNodeId INT NOT NULL,
    LastBeatTime DATETIME(3) NOT NULL,
    PRIMARY KEY (TerminalNodeId)
);

CREATE TABLE IF NOT EXISTS InventoryItemStatus (
    Id INT NOT NULL AUTO_INCREMENT,
    Name TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS InventoryItems_InventoryTerminal (
    Id INT NOT NULL AUTO_INCREMENT,
    TerminalNodeId INT NULL,
    TerminalTypeId INT NOT NULL,
    TerminalModelId INT NULL,
    SerialNumber TEXT NULL,
    PurchasedDate DATETIME(3) NOT NULL,
    DeployDate DATETIME(3) NULL,
    StatusId INT NOT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    BankId BIGINT NULL,
    PRIMARY KEY (Id),
    KEY IX_InventoryTerminal_TerminalNodeId (TerminalNodeId)
);

CREATE TABLE IF NOT EXISTS TerminalModels (
    Id INT NOT NULL AUTO_INCREMENT,
    ModelName TEXT NULL,
    TerminalTemplate_Id INT NULL,
    TerminalTypeId INT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS TerminalTemplates (
    Id INT NOT NULL AUTO_INCREMENT,
    TemplateName TEXT NULL,
    ConfigurationProfile_Id INT NOT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    BankId BIGINT NULL,
    TerminalType_Id INT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS VposTerminalConfigs (
    NodeId INT NOT NULL,
    LangaugeOption TEXT NULL,
    DefaultLanguage TEXT NULL,
    LinkedAppName TEXT NULL,
    PaylinkEnabled TINYINT(1) NOT NULL DEFAULT 0,
    ManualEntry TINYINT(1) NOT NULL DEFAULT 0,
    Force3DS TINYINT(1) NOT NULL DEFAULT 0,
    QREnable TINYINT(1) NOT NULL DEFAULT 0,
    NFCEnabled TINYINT(1) NOT NULL DEFAULT 0,
    VoidEnabled TINYINT(1) NOT NULL DEFAULT 0,
    RefundEnabled TINYINT(1) NOT NULL DEFAULT 0,
    VASEnabled TINYINT(1) NOT NULL DEFAULT 0,
    PrivoraServicesEnabled TINYINT(1) NOT NULL DEFAULT 0,
    DefaultTab TEXT NULL,
    AvailableTabs TEXT NULL,
    IsPresent TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (NodeId)
);

CREATE TABLE IF NOT EXISTS mVisaAccounts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    AccountId TEXT NULL,
    MerchantAccountId TEXT NULL,
    IsMerchant TINYINT(1) NOT NULL DEFAULT 0,
    mVisaRange INT NOT NULL DEFAULT 0,
    mVisaSequence INT NOT NULL DEFAULT 0,
    BankId BIGINT NOT NULL,
    MerchantRefId INT NULL,
    TerminalNodeId INT NULL,
    IsTemp TINYINT(1) NOT NULL DEFAULT 0,
    LastUpdateDateTime DATETIME(3) NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS WalletAccounts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    IsParent TINYINT(1) NOT NULL DEFAULT 0,
    MobileNumber TEXT NULL,
    IdentificationType INT NOT NULL DEFAULT 0,
    IdentificationNumber TEXT NULL,
    NationalId TEXT NULL,
    ParentMsisdn TEXT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    MerchantIdTahweel TEXT NULL,
    GovernorateId INT NULL,
    IssuancePlaceOfficeId INT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS MerchantBranches (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    Code TEXT NULL,
    Name TEXT NULL,
    Address TEXT NULL,
    InsertionDate DATETIME(3) NOT NULL,
    UpdateDate DATETIME(3) NULL,
    MerchantRefId INT NOT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    CanRefund TINYINT(1) NULL,
    DeletionDate DATETIME(3) NULL,
    StateCityId BIGINT NULL,
    PRIMARY KEY (Id),
    KEY IX_MerchantBranches_MerchantRefId (MerchantRefId)
);

CREATE TABLE IF NOT EXISTS Transactions (
    ID BIGINT NOT NULL AUTO_INCREMENT,
    EncryptedTrach2 TEXT NULL,
    Date DATETIME(3) NULL,
    Amount DECIMAL(20,4) NULL,
    CVV2 SMALLINT NULL,
    AcquirerId INT NULL,
    MerchantName TEXT NULL,
    Mobile TEXT NULL,
    CardNo TEXT NULL,
    Email TEXT NULL,
    Signature LONGBLOB NULL,
    PosConditionCode TEXT NULL,
    BatchNo INT NULL,
    IsOfflinePinValid TINYINT(1) NULL,
    IsOnlinePinValid TINYINT(1) NULL,
    Iso TEXT NULL,
    MerchantRefId INT NULL,
    ResponseCode INT NULL,
    AuthCode TEXT NULL,
    RRN DECIMAL(20,0) NULL,
    HostDate DATETIME(3) NULL,
    TerminalId DECIMAL(20,0) NOT NULL DEFAULT 0,
    TerminalNodeId INT NULL,
    CurrencyId SMALLINT NULL,
    TransactionMethodId INT NULL,
    HostRefId INT NULL,
    MerchantId DECIMAL(20,0) NULL,
    CardHolderName TEXT NULL,
    ApplicationId TEXT NULL,
    ApplicationName TEXT NULL,
    ApplicationLabel TEXT NULL,
    Lat DOUBLE NULL,
    Lng DOUBLE NULL,
    SettlementId INT NULL,
    STAN TEXT NULL,
    URN TEXT NULL,
    ExternalReceiptNo TEXT NULL,
    ReceiptToken TEXT NULL,
    Reported INT NOT NULL DEFAULT 0,
    InstallCampaign TEXT NULL,
    DCCTxnId BIGINT NULL,
    ForeignCurrency TEXT NULL,
    ForeignAmount TEXT NULL,
    ExchangeRate TEXT NULL,
    TerminalTypeId INT NOT NULL DEFAULT 0,
    IsRefunded TINYINT(1) NOT NULL DEFAULT 0,
    FeeAmount DECIMAL(20,4) NULL,
    TipAmount DECIMAL(20,4) NULL,
    OrderId TEXT NULL,
    InvoiceNumber TEXT NULL,
    InvoiceReference1 TEXT NULL,
    InvoiceReference2 TEXT NULL,
    InvoiceReference3 TEXT NULL,
    ExtraInformation TEXT NULL,
    TahweelSchemeName TEXT NULL,
    OriginalTxnId BIGINT NULL,
    TotalAmountRefunded DECIMAL(20,4) NOT NULL DEFAULT 0,
    TxnTypeId INT NOT NULL DEFAULT 0,
    IsRefund TINYINT(1) NOT NULL DEFAULT 0,
    AggregatorId INT NULL,
    IsCaptured TINYINT(1) NULL,
    MerchantBranchId BIGINT NULL,
    PRIMARY KEY (ID),
    KEY IX_Transactions_TerminalNodeId (TerminalNodeId, Date)
);

CREATE TABLE IF NOT EXISTS ConfParameters (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    BankId BIGINT NULL,
    ParamKey TEXT NULL,
    ParamValue TEXT NULL,
    IsSystem TINYINT(1) NOT NULL DEFAULT 0,
    IsEncrypted TINYINT(1) NOT NULL DEFAULT 0,
    Description TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS CommuncationMessageTypes (
    Id INT NOT NULL AUTO_INCREMENT,
    Name TEXT NULL,
    Label TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS CommunicationMessageFormats (
    Id INT NOT NULL AUTO_INCREMENT,
    Name TEXT NULL,
    Label TEXT NULL,
    MessageTypeId INT NULL,
    PRIMARY KEY (Id)
);

-- Message payloads can be larger than TEXT holds.
CREATE TABLE IF NOT EXISTS CommunicationLogs (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    InternalRequest LONGTEXT NULL,
    InternalResponse LONGTEXT NULL,
    ExternalRequest LONGTEXT NULL,
    ExternalResponse LONGTEXT NULL,
    TransactionLogId BIGINT NULL,
    MessageTypeId INT NULL,
    MessageFormatId INT NULL,
    BatchId INT NULL,
    InsertionDate DATETIME(3) NULL,
    LastUpdateDate DATETIME(3) NULL,
    RequestDateTime TEXT NULL,
    ServiceName TEXT NULL,
    MerchantRefId INT NULL,
    TerminalNodeId INT NULL,
    FileIndex INT NULL,
    FilePrefix TEXT NULL,
    PRIMARY KEY (Id),
    KEY IX_CommunicationLogs_TerminalNodeId (TerminalNodeId),
    KEY IX_CommunicationLogs_InsertionDate (InsertionDate)
);

CREATE TABLE IF NOT EXISTS ExceptionLogs (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    Message TEXT NULL,
    Source TEXT NULL,
    StackTrace LONGTEXT NULL,
    InnerException LONGTEXT NULL,
    Data LONGTEXT NULL,
    CommunicationLogId BIGINT NULL,
    DateTime DATETIME(3) NOT NULL,
    ExceptionType TEXT NULL,
    FileIndex INT NULL,
    FilePrefix TEXT NULL,
    PRIMARY KEY (Id),
    KEY IX_ExceptionLogs_CommunicationLogId (CommunicationLogId)
);

CREATE TABLE IF NOT EXISTS SystemEventLogs (
    ID INT NOT NULL AUTO_INCREMENT,
    DateTime DATETIME(3) NULL,
    EventData LONGTEXT NULL,
    EventType INT NOT NULL,
    ParentEventLogId INT NULL,
    EventSubType INT NULL,
    FileIndex INT NULL,
    PRIMARY KEY (ID)
);

CREATE TABLE IF NOT EXISTS SMSLogs (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    ToMobileNumber TEXT NULL,
    SMS TEXT NULL,
    DateTime DATETIME(3) NOT NULL,
    Status TEXT NULL,
    API TEXT NULL,
    BankId BIGINT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS Audits (
    AuditId INT NOT NULL AUTO_INCREMENT,
    SessionId VARCHAR(255) NULL,
    IpAddress TEXT NULL,
    UserName TEXT NULL,
    Data LONGTEXT NULL,
    UserId INT NULL,
    PRIMARY KEY (AuditId),
    KEY IX_Audits_SessionId (SessionId)
);

CREATE TABLE IF NOT EXISTS AuditActionLogs (
    Id INT NOT NULL AUTO_INCREMENT,
    AuditId INT NOT NULL,
    ActionDate DATETIME(3) NOT NULL,
    ActionName TEXT NULL,
    ActionValue TEXT NULL,
    PipelineId BIGINT NULL,
    ActionType INT NULL,
    OperationType INT NULL,
    OldDataUpdateSerialized LONGTEXT NULL,
    Destination TEXT NULL,
    BankId BIGINT NULL,
    PRIMARY KEY (Id),
    KEY IX_AuditActionLogs_AuditId (AuditId)
);

-- Tables that only the lookups read.
CREATE TABLE IF NOT EXISTS MerchantCategoryCodes (
    Id INT NOT NULL AUTO_INCREMENT,
    CatName TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS webpages_Roles (
    RoleId INT NOT NULL AUTO_INCREMENT,
    RoleName VARCHAR(256) NOT NULL,
    PRIMARY KEY (RoleId),
    UNIQUE KEY UX_webpages_Roles_RoleName (RoleName)
);

CREATE TABLE IF NOT EXISTS FileCategories (
    Id INT NOT NULL AUTO_INCREMENT,
    Name TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS MerchantRequestTypes (
    Id INT NOT NULL AUTO_INCREMENT,
    RequestName TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS SupportTiecktSeverityTypes (
    Id INT NOT NULL AUTO_INCREMENT,
    Name TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS BankHosts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    HostRefId INT NOT NULL,
    BankId INT NOT NULL,
    CreateDate DATETIME(3) NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS TransactionResponseCodes (
    Code INT NOT NULL,
    Description TEXT NULL,
    PRIMARY KEY (Code)
);

CREATE TABLE IF NOT EXISTS Currencies (
    Id SMALLINT NOT NULL,
    Describtion TEXT NULL,
    DecimalPlace INT NOT NULL DEFAULT 2,
    DescriptionAr TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS TahweelSchemes (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    CubeBankId BIGINT NOT NULL,
    TahweelBankId TEXT NULL,
    TahweelSchemeId INT NOT NULL,
    TahweelSchemeName TEXT NULL,
    SchemeClientId TEXT NULL,
    ZMKKey TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS Countries (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    Iso TEXT NULL,
    Name TEXT NULL,
    PhoneCode TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS CountryStates (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    Name TEXT NULL,
    CountryId BIGINT NOT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS StateCities (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    Name TEXT NULL,
    StateId BIGINT NOT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS AggregatorTypes (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    Name TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS BankMDRTemplates (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    BankId BIGINT NOT NULL,
    TemplateName TEXT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    CreateDate DATETIME(3) NOT NULL,
    UpdateDate DATETIME(3) NOT NULL,
    TerminalTypeId INT NOT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS Governorates (
    Id INT NOT NULL AUTO_INCREMENT,
    Name TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS IssuancePlaceOffices (
    Id INT NOT NULL AUTO_INCREMENT,
    Name TEXT NULL,
    GovernorateId INT NOT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS SystemLookups (
    Id INT NOT NULL AUTO_INCREMENT,
    Name TEXT NULL,
    Value TEXT NULL,
    PRIMARY KEY (Id)
);
