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

-- Merchants, user profiles and hosts

CREATE TABLE IF NOT EXISTS Merchants (
    MerchantRefId INT NOT NULL AUTO_INCREMENT,
    MerchantId DECIMAL(20,0) NOT NULL DEFAULT 0,
    MerchantName TEXT NULL,
    MerchantNameAr TEXT NULL,
    IsTerminalsActive TINYINT(1) NOT NULL DEFAULT 0,
    Address1 TEXT NULL,
    Address2 TEXT NULL,
    Logo LONGBLOB NULL,
    CategoryCodeId INT NULL,
    ContractRefNo TEXT NULL,
    Lang DOUBLE NULL,
    Lat DOUBLE NULL,
    BankId BIGINT NULL,
    AcquirerId TEXT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    IsAlleRioEnabled TINYINT(1) NOT NULL DEFAULT 0,
    NotifyURL TEXT NULL,
    WalletAccountId BIGINT NULL,
    MerchantParentId INT NULL,
    IsInvoiceCloud TINYINT(1) NOT NULL DEFAULT 0,
    Enforce3DSecure TINYINT(1) NOT NULL DEFAULT 0,
    MasterPathAccountId BIGINT NULL,
    mVisaAccountId BIGINT NULL,
    TransactionLimitId BIGINT NULL,
    AggregatorAccountId BIGINT NULL,
    CountryId BIGINT NULL,
    StateId BIGINT NULL,
    CommercialRegNo TEXT NULL,
    ContactPersonName TEXT NULL,
    ContactPersonPhone TEXT NULL,
    ContactPersonNationalId TEXT NULL,
    SettlementId INT NULL,
    CanRefund TINYINT(1) NULL,
    IsmVisa TINYINT(1) NOT NULL DEFAULT 0,
    IsTahweel TINYINT(1) NOT NULL DEFAULT 0,
    NotifySecretKey TEXT NULL,
    MerchantSecureKey TEXT NULL,
    IsPayLink TINYINT(1) NOT NULL DEFAULT 0,
    CreationDate DATETIME(3) NULL,
    LastUpdateDate DATETIME(3) NULL,
    IsMDRExp TINYINT(1) NOT NULL DEFAULT 0,
    BankMDRTemplateId BIGINT NULL,
    IsSVAAccount TINYINT(1) NOT NULL DEFAULT 0,
    IsMeeza TINYINT(1) NOT NULL DEFAULT 0,
    IsSingleMessageForMeeza TINYINT(1) NOT NULL DEFAULT 0,
    IsAuthCapture TINYINT(1) NOT NULL DEFAULT 0,
    IsAuthCaptureMPGS TINYINT(1) NOT NULL DEFAULT 0,
    IsAuthCaptureOneShotMPGS TINYINT(1) NOT NULL DEFAULT 0,
    TermsAndConditions TEXT NULL,
    TermsAndConditionsEnabled TINYINT(1) NOT NULL DEFAULT 0,
    IsAggregator TINYINT(1) NOT NULL DEFAULT 0,
    IsDeclineNot3DS TINYINT(1) NOT NULL DEFAULT 0,
    AggregatorId INT NULL,
    IsMeezaPreAuth TINYINT(1) NOT NULL DEFAULT 0,
    IsMIGS TINYINT(1) NOT NULL DEFAULT 0,
    IsMPGS TINYINT(1) NOT NULL DEFAULT 0,
    IsDomesticRoute TINYINT(1) NOT NULL DEFAULT 0,
    IsR2PBulk TINYINT(1) NOT NULL DEFAULT 0,
    IsSetmVisaBinRange TINYINT(1) NOT NULL DEFAULT 0,
    BulkMerchantMasterId BIGINT NULL,
    IsLBAnonymousSecureHash TINYINT(1) NOT NULL DEFAULT 0,
    AllowCashOut TINYINT(1) NOT NULL DEFAULT 0,
    AllowM2M TINYINT(1) NOT NULL DEFAULT 0,
    AllowCashIn TINYINT(1) NOT NULL DEFAULT 0,
    IsAuthCaptureCyberSource TINYINT(1) NOT NULL DEFAULT 0,
    IsCyberSource TINYINT(1) NOT NULL DEFAULT 0,
    IsPresentment TINYINT(1) NOT NULL DEFAULT 0,
    IsMerchantApp TINYINT(1) NOT NULL DEFAULT 0,
    IsMobileSDK TINYINT(1) NOT NULL DEFAULT 0,
    IsDocumentsReceived TINYINT(1) NOT NULL DEFAULT 0,
    IsSettledByAggregator TINYINT(1) NOT NULL DEFAULT 0,
    IsLBAnonymousSecureHashVersionTwo TINYINT(1) NOT NULL DEFAULT 0,
    VPOSEnabled TINYINT(1) NOT NULL DEFAULT 0,
    UPGAccountId BIGINT NULL,
    IsUPG TINYINT(1) NOT NULL DEFAULT 0,
    MerchantPayLinkUrl TEXT NULL,
    IsEPG TINYINT(1) NOT NULL DEFAULT 0,
    EPGAccountId BIGINT NULL,
    IsAuthCaptureEPG TINYINT(1) NOT NULL DEFAULT 0,
    PrivoraPay TINYINT(1) NOT NULL DEFAULT 0,
    QREmv TINYINT(1) NOT NULL DEFAULT 0,
    QRLink TINYINT(1) NOT NULL DEFAULT 0,
    IsManualSettlement TINYINT(1) NOT NULL DEFAULT 0,
    SubMerchnatSettledTypeId INT NULL,
    CreditorAccountNumber TEXT NULL,
    CreditorBank TEXT NULL,
    MerchantGroup TEXT NULL,
    TouchPointAccountId BIGINT NULL,
    IsTouchPoint TINYINT(1) NOT NULL DEFAULT 0,
    IsApplePay TINYINT(1) NOT NULL DEFAULT 0,
    ApplePayAccountId BIGINT NULL,
    AmountEnforce3DS DECIMAL(20,4) NULL,
    IsBenefit TINYINT(1) NOT NULL DEFAULT 0,
    BenefitAccountId INT NULL,
    IsNPG TINYINT(1) NOT NULL DEFAULT 0,
    IsMoMoPay TINYINT(1) NOT NULL DEFAULT 0,
    MomoPayAccountId BIGINT NULL,
    IsTokenized TINYINT(1) NOT NULL DEFAULT 0,
    TokenizationAccountId BIGINT NULL,
    IsPayShield TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (MerchantRefId)
);

CREATE TABLE IF NOT EXISTS MerchantDatas (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    BankId BIGINT NOT NULL DEFAULT 0,
    MerchantRefId INT NULL,
    MerchantID DECIMAL(20,0) NULL,
    MakerUserId INT NULL,
    MakerDate DATETIME(3) NULL,
    ApprovalUserId INT NULL,
    ApprovalDate DATETIME(3) NULL,
    MerchantEmail TEXT NULL,
    UpdatedDate DATETIME(3) NULL,
    ParentMerchantId DECIMAL(20,0) NULL,
    AggregatorMerchantId DECIMAL(20,0) NULL,
    DeletionUserId INT NULL,
    DeletionDate DATETIME(3) NULL,
    IsLocked TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS TransactionLimits (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    MinTxnAmount DECIMAL(20,4) NOT NULL DEFAULT 0,
    MaxTxnLimit DECIMAL(20,4) NOT NULL DEFAULT 0,
    MaxTxnCountDay INT NOT NULL DEFAULT 0,
    TxnOperationHourFrom TIME NOT NULL DEFAULT '00:00:00',
    TxnOperationHourTo TIME NOT NULL DEFAULT '00:00:00',
    DailyLimitAmount DECIMAL(20,4) NOT NULL DEFAULT 0,
    MonthlyLimitAmount DECIMAL(20,4) NOT NULL DEFAULT 0,
    MaxLimitForAggregator DECIMAL(20,4) NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS UserProfiles (
    UserId INT NOT NULL AUTO_INCREMENT,
    UserName TEXT NULL,
    FullName TEXT NULL,
    Email TEXT NULL,
    Phone TEXT NULL,
    LastActivityDate DATETIME(3) NULL,
    IsOnline TINYINT(1) NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    BankId BIGINT NULL,
    TerminalNodeId INT NULL,
    Status INT NOT NULL DEFAULT 0,
    UserType TEXT NULL,
    MerchantBranchId BIGINT NULL,
    MerchantRefId INT NULL,
    NotificationMethod INT NULL,
    ForceChangePassword TINYINT(1) NULL,
    ExpirationDate DATETIME(3) NULL,
    FBToken TEXT NULL,
    CurrentSessionId TEXT NULL,
    Lang TEXT NULL,
    CreatedByUserId INT NULL,
    PRIMARY KEY (UserId)
);

CREATE TABLE IF NOT EXISTS webpages_UsersInRoles (
    UserId INT NOT NULL,
    RoleId INT NOT NULL,
    PRIMARY KEY (UserId, RoleId)
);

CREATE TABLE IF NOT EXISTS Hosts (
    HostRefId INT NOT NULL AUTO_INCREMENT,
    HostId INT NULL,
    HostName TEXT NULL,
    ServerIp1 TEXT NULL,
    ServerPort1 INT NULL,
    ServerIp2 TEXT NULL,
    ServerPort2 INT NULL,
    IsSslEnabled TINYINT(1) NOT NULL DEFAULT 0,
    ConnectionTimeout INT NULL,
    ReadTimeout INT NULL,
    WriteTimeout INT NULL,
    SslCertFile TEXT NULL,
    SslCertContent LONGBLOB NULL,
    SslCertPassword TEXT NULL,
    CommunicationMessageFormatId INT NULL,
    CommuncationMessageTypeId INT NULL,
    BankId BIGINT NULL,
    IsMigsEnabled TINYINT(1) NOT NULL DEFAULT 0,
    IsGateway TINYINT(1) NOT NULL DEFAULT 0,
    APIUserId TEXT NULL,
    APIUserPassword TEXT NULL,
    StoreId TEXT NULL,
    IsMaster TINYINT(1) NOT NULL DEFAULT 0,
    SamsungPayAPI TEXT NULL,
    SamsungPaySDKJS TEXT NULL,
    TPClientId TEXT NULL,
    TPClientSecret TEXT NULL,
    TPMerchantId TEXT NULL,
    TPMerchantName TEXT NULL,
    TPEncryptionKey TEXT NULL,
    MomoPayCollectionPrimaryKey TEXT NULL,
    MomoPayCollectionSecondryKey TEXT NULL,
    CollectionWithNewCapabilitiesPrimaryKey TEXT NULL,
    CollectionWithNewCapabilitiesSecondryKey TEXT NULL,
    MomoPayDisbursmentPrimaryKey TEXT NULL,
    MomoPayDisbursmentSecondryKey TEXT NULL,
    MomoPayDisbursementWithNewCapabilitiesPrimaryKey TEXT NULL,
    MomoPayDisbursementWithNewCapabilitiesSecondryKey TEXT NULL,
    MomoPayRemittancesPrimaryKey TEXT NULL,
    MomoPayRemittancesSecondryKey TEXT NULL,
    MomoPayCollectionDraftCapabilitiesPrimaryKey TEXT NULL,
    MomoPayCollectionDraftCapabilitiesSecondryKey TEXT NULL,
    MomoPayRemittanceWithNewCapabilitiesPrimaryKey TEXT NULL,
    MomoPayRemittanceWithNewCapabilitiesSecondryKey TEXT NULL,
    MomoPayRemittanceNewCapabilitiesPrimaryKey TEXT NULL,
    MomoPayRemittanceNewCapabilitiesSecondryKey TEXT NULL,
    MomoPayTargetEnvironment TEXT NULL,
    MomoPaySMSVersion INT NULL,
    ClientId TEXT NULL,
    ClientSecret TEXT NULL,
    CorrelationId TEXT NULL,
    CountryCode TEXT NULL,
    ManualCheckStatus TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (HostRefId)
);

CREATE TABLE IF NOT EXISTS HostBINs (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    HostRefID INT NOT NULL DEFAULT 0,
    BIN INT NOT NULL DEFAULT 0,
    CreateDate DATETIME(3) NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS MiGSAccounts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    AMAMerchantId TEXT NULL,
    AMAUser TEXT NULL,
    AMAPassword TEXT NULL,
    AMAAccessCode TEXT NULL,
    AMASecretHashKey TEXT NULL,
    MerchantRefId INT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    BankHostId BIGINT NOT NULL DEFAULT 0,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS MPGSAccounts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    UserName TEXT NULL,
    Password TEXT NULL,
    URL TEXT NULL,
    MerchantName TEXT NULL,
    MerchantRefId INT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    BankHostId BIGINT NOT NULL DEFAULT 0,
    IsSubMerchant TINYINT(1) NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS CyberSourceAccounts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    SecretKey TEXT NULL,
    KeyId TEXT NULL,
    MerchantId TEXT NULL,
    APIKey TEXT NULL,
    APIKeyIdentifier TEXT NULL,
    OrgUnitId TEXT NULL,
    FingerPrintOrgId TEXT NULL,
    SamsungPayServiceId TEXT NULL,
    Is3ds2 TINYINT(1) NOT NULL DEFAULT 0,
    IsIgnoreDM TINYINT(1) NOT NULL DEFAULT 0,
    IsCallDMwithTxn TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    BankHostId BIGINT NOT NULL DEFAULT 0,
    MerchantRefId INT NULL,
    IsSubMerchant TINYINT(1) NOT NULL DEFAULT 0,
    AggregatorId TEXT NULL,
    ThirdPartyCertificationNumber TEXT NULL,
    PRIMARY KEY (Id)
);

-- Reference data that CacheManager keeps in memory

CREATE TABLE IF NOT EXISTS TransactionTypes (
    TransactionTypeId INT NOT NULL,
    TransactionType TEXT NULL,
    ProcessingCode TEXT NULL,
    MessageTypeID TEXT NULL,
    IsOffline TINYINT(1) NULL,
    DisplayName TEXT NULL,
    DisplayNameAr TEXT NULL,
    IsRefund TINYINT(1) NOT NULL DEFAULT 0,
    TransactionChannel INT NOT NULL DEFAULT 0,
    CommunicationMessageFormatId INT NULL,
    MessageFormat TEXT NULL,
    DisplayForReport TINYINT(1) NOT NULL DEFAULT 1,
    DTFTxnActionCode INT NULL,
    PRIMARY KEY (TransactionTypeId)
);

CREATE TABLE IF NOT EXISTS ActionCodeMadas (
    Code VARCHAR(10) NOT NULL,
    Description TEXT NULL,
    IsApproved TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (Code)
);

CREATE TABLE IF NOT EXISTS BankConfigurations (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    BankId BIGINT NULL,
    IsEcommerce TINYINT(1) NULL,
    IsEcommerce_NPS TINYINT(1) NULL,
    IsEcommerce_ICS TINYINT(1) NULL,
    Ecommerce_ICS_IsMiGS TINYINT(1) NULL,
    Ecommerce_ICS_IsBankHost TINYINT(1) NULL,
    IsPos TINYINT(1) NULL,
    IsPos_NPS TINYINT(1) NULL,
    IsPos_ICS TINYINT(1) NULL,
    Pos_ICS_IsMiGS TINYINT(1) NULL,
    Pos_ICS_IsBankHost TINYINT(1) NULL,
    IsDigQR TINYINT(1) NULL,
    DigQR_IsTahweel TINYINT(1) NULL,
    DigQR_IsmVisa TINYINT(1) NULL,
    DigQR_IsMasterPath TINYINT(1) NULL,
    InsertionDate DATETIME(3) NULL,
    UpdateDate DATETIME(3) NULL,
    Ecommerce_HostOrder TEXT NULL,
    POS_HostOrder TEXT NULL,
    NPSECommerceAcquirerCode TEXT NULL,
    ISBinOnus TINYINT(1) NULL,
    NPSPOSAcquirerCode TEXT NULL,
    DomesticRoute TINYINT(1) NULL,
    mVisaBin TEXT NULL,
    IsDisputeEnabled TINYINT(1) NULL,
    IsMerchantApp TINYINT(1) NULL,
    IsMobileSDK TINYINT(1) NULL,
    LightBoxTopBarColor TEXT NULL,
    LightBoxButtonPayColor TEXT NULL,
    AutoResetPassword TINYINT(1) NULL,
    SupportTicketEmail TEXT NULL,
    VPOSEnabled TINYINT(1) NULL,
    PrivoraPay TINYINT(1) NULL,
    HostRefIdForPoints INT NULL,
    IsApplePay TINYINT(1) NULL,
    DomainNames TEXT NULL,
    PartnerMerchantName TEXT NULL,
    EncryptTo TEXT NULL,
    mVisaAcquirerCode TEXT NULL,
    HostRefIdForNotification INT NULL,
    IgnoreDMCardPresent TINYINT(1) NULL,
    IgnoreDMCardNotPresent TINYINT(1) NULL,
    IsBenefit TINYINT(1) NULL,
    LightBoxLogo LONGBLOB NULL,
    IsEcommerce_NPG TINYINT(1) NULL,
    NPGECommerceAcquirerCode TEXT NULL,
    IsRegisterMerchantWithoutApprovalPipeline TINYINT(1) NULL,
    IsPayShield TINYINT(1) NULL,
    AllowSendEmailUsingSMTP TINYINT(1) NULL,
    EnableMomoQRGenerator TINYINT(1) NULL,
    USSD TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS MerchantSettlements (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    SettDuration INT NULL,
    SettBankAccName TEXT NULL,
    SettBankAccNumber TEXT NULL,
    SettBankSwiftCode TEXT NULL,
    SettCurrency TEXT NULL,
    SettCountry TEXT NULL,
    SettlementAccountType INT NULL,
    PRIMARY KEY (Id)
);

-- Seed rows: currencies (ISO 4217 numeric ids), transaction types (ids of SOLRANEX.Utilities.TransactionTypeLookup)
-- and the response codes of the hosts.
INSERT IGNORE INTO Currencies (Id, Describtion, DecimalPlace, DescriptionAr) VALUES
    (818, 'EGP', 2, 'جنيه'), (840, 'USD', 2, 'دولار'), (978, 'EUR', 2, 'يورو'), (682, 'SAR', 2, 'ريال'),
    (784, 'AED', 2, 'درهم'), (414, 'KWD', 3, 'دينار');
INSERT IGNORE INTO TransactionTypes (TransactionTypeId, TransactionType, MessageTypeID, ProcessingCode, DisplayName, DisplayNameAr, IsRefund) VALUES
    (1, 'Sale', '200', '0', 'Sale', 'بيع', 0), (2, 'Refund', '200', '200000', 'Refund', 'استرداد', 1),
    (3, 'VoidSale', '200', '20000', 'Void Sale', 'إلغاء بيع', 1), (4, 'VoidRefund', '200', '220000', 'Void Refund', 'إلغاء استرداد', 0),
    (11, 'Reversal', '400', NULL, 'Reversal', 'عكس', 1), (15, 'mVisaP2M', '600', NULL, 'mVisa P2M', 'دفع mVisa', 0),
    (16, 'mVisaP2MRefund', '610', NULL, 'mVisa P2M Refund', 'استرداد mVisa', 1), (20, 'Cash', '300', '0', 'Cash', 'نقدي', 0);
INSERT IGNORE INTO TransactionResponseCodes (Code, Description) VALUES
    (0, 'Approved'), (5, 'Do not honor'), (12, 'Invalid transaction'), (13, 'Invalid amount'), (14, 'Invalid card number'),
    (51, 'Insufficient funds'), (54, 'Expired card'), (55, 'Incorrect PIN'), (91, 'Issuer unavailable'), (96, 'System malfunction');

-- Seed rows: the system configuration parameters that logging, SMS, e-mail and the system modes read.
INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted, Description)
SELECT NULL, v.ParamKey, v.ParamValue, 1, 0, v.Description
FROM (SELECT 'PathToSaveLogs' AS ParamKey, '.run/logs' AS ParamValue, 'Folder of the log files' AS Description
      UNION ALL SELECT 'SizeOfFileToSaveLogs', '5242880', 'Size in bytes at which a log file is closed'
      UNION ALL SELECT 'MaxRecordsInCommunicationLogFile', '1000', 'Records a communication log file holds'
      UNION ALL SELECT 'SaveEventInCSVFile', 'false', 'Write each system event as a row'
      UNION ALL SELECT 'ActiveSMSApi', 'UPGSMS', 'The SMS API that SendSms uses'
      UNION ALL SELECT 'UpgSmsSenderName', 'SOLRANEX', 'Sender name of the SMS sent through UPG'
      UNION ALL SELECT 'UpgSetSenderNameByBank', 'false', 'Take the SMS sender name of the bank'
      UNION ALL SELECT 'MailFrom', 'noreply@solranex.local', 'Sender of the e-mails'
      UNION ALL SELECT 'MaintenanceMode', 'false', 'The system refuses calls while true') v
WHERE NOT EXISTS (SELECT 1 FROM ConfParameters c WHERE c.ParamKey = v.ParamKey AND c.BankId IS NULL);

-- Seed rows: reference data that no job creates. Message types and formats carry the values of
-- Common.Constants.MessageType and MessageFormat as ids (HostsCommunicator casts them back); a format's message type
-- is the adapter family it goes through (1 ISOExternal, 3 HTTPExternal).
INSERT IGNORE INTO CommuncationMessageTypes (Id, Name, Label) VALUES
    (1, 'ISOExternal', 'ISOExternal'), (2, 'ISOInternal', 'ISOInternal'), (3, 'HTTPExternal', 'HTTPExternal'),
    (4, 'HTTPInternal', 'HTTPInternal'), (5, 'DukptHTTPInternal', 'DukptHTTPInternal'), (6, 'Clearing', 'Clearing'),
    (7, 'Initialize', 'Initialize'), (8, 'Settlement', 'Settlement'), (9, 'AutoSettlement', 'AutoSettlement'),
    (10, 'Reconcile', 'Reconcile'), (11, 'Binary', 'Binary'), (12, 'ASCII', 'ASCII');
INSERT IGNORE INTO CommunicationMessageFormats (Id, Name, Label, MessageTypeId) VALUES
    (1, 'ISO8583V87', 'ISO8583V87', 1), (2, 'ISO87APPProd', 'ISO87APPProd', 1), (3, 'CreditCard', 'CreditCard', 1),
    (5, 'NPG', 'NPG', 1), (6, 'FD', 'FD', 1), (7, 'Visa', 'Visa', 1),
    (9, 'ISO87', 'ISO87', 1), (10, 'ASCII', 'ASCII', 1),
    (11, 'ISO8583_2', 'ISO8583_2', 1), (12, 'AFS', 'AFS', 1), (13, 'mVisa', 'mVisa', 1),
    (14, 'MVISABinary', 'MVISABinary', 1), (15, 'H2H', 'H2H', 3),
    (18, 'FDSoapPackagingScheme', 'FDSoapPackagingScheme', 3),
    (19, 'UPGHTTPPackagingScheme', 'UPGHTTPPackagingScheme', 3),
    (20, 'EPGHTTPPackagingScheme', 'EPGHTTPPackagingScheme', 3),
    (21, 'ADCBHTTPPackagingScheme', 'ADCBHTTPPackagingScheme', 3),
    (22, 'ApplePayPackagingScheme', 'ApplePayPackagingScheme', 3),
    (23, 'BankNotificationManagementPackagingScheme', 'BankNotificationManagementPackagingScheme', 3),
    (24, 'BenefitMessageFormatScheme', 'BenefitMessageFormatScheme', 3),
    (25, 'MOMOPayMessageFormatScheme', 'MOMOPayMessageFormatScheme', 3), (26, 'YellowBird', 'YellowBird', 3),
    (27, 'MOMOPayNotificationMessageFormatScheme', 'MOMOPayNotificationMessageFormatScheme', 3),
    (28, 'BestMoneyISO', 'BestMoneyISO', 1), (29, 'EBS', 'EBS', 1), (30, 'OneBitMappings', 'OneBitMappings', 1),
    (31, 'derived', 'derived', 1), (32, 'Iso', 'Iso', 1),
    (34, 'MiGSISOPackagingScheme', 'MiGSISOPackagingScheme', 3),
    (35, 'MPGSHTTPPackagingScheme', 'MPGSHTTPPackagingScheme', 3),
    (36, 'BeeHTTPPackagingScheme', 'BeeHTTPPackagingScheme', 3),
    (37, 'CyberSourceHTTPPackagingScheme', 'CyberSourceHTTPPackagingScheme', 3),
    (38, 'SamsungHTTPPackagingScheme', 'SamsungHTTPPackagingScheme', 3), (39, 'ISO93', 'ISO93', 1),
    (40, 'ZALSAVIK', 'ZALSAVIK', 1), (41, 'ZENLADEX', 'ZENLADEX', 1), (42, 'EFINANCE', 'EFINANCE', 1),
    (43, 'SELRELIA', 'SELRELIA', 1), (44, 'BM', 'BM', 1), (45, 'MVISA', 'MVISA', 1), (46, 'NPS', 'NPS', 1),
    (47, 'MADA', 'MADA', 1), (48, 'VisaP2M', 'VisaP2M', 1), (49, 'ISO8583V93', 'ISO8583V93', 1),
    (50, 'ISO87BINProd', 'ISO87BINProd', 1), (51, 'ISO8583', 'ISO8583', 1), (52, 'Voucher', 'Voucher', 1);
-- Merchant category codes (ISO 18245), by their code.
INSERT IGNORE INTO MerchantCategoryCodes (Id, CatName) VALUES
    (4121, 'Taxicabs and Limousines'), (4900, 'Utilities'), (5311, 'Department Stores'), (5411, 'Grocery Stores, Supermarkets'),
    (5541, 'Service Stations'), (5732, 'Electronics Stores'), (5812, 'Eating Places, Restaurants'), (5814, 'Fast Food Restaurants'),
    (5912, 'Drug Stores and Pharmacies'), (5999, 'Miscellaneous and Specialty Retail Stores'), (7011, 'Hotels, Motels, Resorts'),
    (8062, 'Hospitals');
-- Support ticket request types (the terminal requests SaveTicketMessage names) and severities.
INSERT IGNORE INTO MerchantRequestTypes (Id, RequestName) VALUES
    (1, 'Paper rolls request'), (2, 'Broken terminal'), (3, 'Offline POS Temrinal'), (4, 'Terminal problem'), (5, 'Forget Password'),
    (6, 'Other');
INSERT IGNORE INTO SupportTiecktSeverityTypes (Id, Name) VALUES (1, 'Low'), (2, 'Medium'), (3, 'High'), (4, 'Critical');

-- Login, menus, approval pipeline and system preferences
CREATE TABLE IF NOT EXISTS webpages_Membership (
    UserId INT NOT NULL,
    CreateDate DATETIME(3) NULL,
    ConfirmationToken TEXT NULL,
    IsConfirmed TINYINT(1) NULL,
    LastPasswordFailureDate DATETIME(3) NULL,
    PasswordFailuresSinceLastSuccess INT NOT NULL DEFAULT 0,
    Password TEXT NULL,
    PasswordChangedDate DATETIME(3) NULL,
    PasswordSalt TEXT NULL,
    PasswordVerificationToken TEXT NULL,
    PasswordVerificationTokenExpirationDate DATETIME(3) NULL,
    PRIMARY KEY (UserId)
);

CREATE TABLE IF NOT EXISTS LoginTrials (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    UserId INT NOT NULL,
    LastLoginDate DATETIME(3) NOT NULL,
    TrialCount INT NOT NULL DEFAULT 0,
    PRIMARY KEY (Id),
    KEY IX_LoginTrials_UserId (UserId)
);

CREATE TABLE IF NOT EXISTS LoginTrialsDetails (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    UserId INT NOT NULL,
    DateTime DATETIME(3) NOT NULL,
    IpAddress TEXT NULL,
    Notes TEXT NULL,
    IsUserReset TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (Id),
    KEY IX_LoginTrialsDetails_UserId (UserId, DateTime)
);

CREATE TABLE IF NOT EXISTS LoginVerifications (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    UserId INT NOT NULL,
    Message TEXT NULL,
    VerifactionCode TEXT NULL,
    Date DATETIME(3) NOT NULL,
    Time TIME NOT NULL,
    ExpiryTime TIME NOT NULL,
    PRIMARY KEY (Id),
    KEY IX_LoginVerifications_UserId (UserId)
);

CREATE TABLE IF NOT EXISTS UserPasswordHistories (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    UserId INT NOT NULL,
    ChangeDate DATETIME(3) NOT NULL,
    UserPassword TEXT NULL,
    PRIMARY KEY (Id),
    KEY IX_UserPasswordHistories_UserId (UserId)
);

-- The portal's menu: an item with MenuId is a child of that item; RoleMenus says which items a role sees, in order.
CREATE TABLE IF NOT EXISTS Menus (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    Controller TEXT NULL,
    Action TEXT NULL,
    Area TEXT NULL,
    ImageUrl TEXT NULL,
    Title TEXT NULL,
    MenuId BIGINT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (Id),
    KEY IX_Menus_MenuId (MenuId)
);

CREATE TABLE IF NOT EXISTS RoleMenus (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    RoleId INT NOT NULL,
    MenuId BIGINT NOT NULL,
    `Order` INT NOT NULL DEFAULT 0,
    PRIMARY KEY (Id),
    KEY IX_RoleMenus_RoleId (RoleId),
    KEY IX_RoleMenus_MenuId (MenuId)
);

CREATE TABLE IF NOT EXISTS SystemPrefrences (
    Id INT NOT NULL AUTO_INCREMENT,
    ActivityTransactionThreshold DECIMAL(20,4) NOT NULL DEFAULT 0,
    ActivityIsCount TINYINT(1) NOT NULL DEFAULT 0,
    DateFrom DATETIME(3) NULL,
    DateTo DATETIME(3) NULL,
    BankId BIGINT NULL,
    PRIMARY KEY (Id),
    KEY IX_SystemPrefrences_BankId (BankId)
);

-- The operations (PipelineOperations) whose pipelines an approver may check.
CREATE TABLE IF NOT EXISTS ApprovalModuleAccesses (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    PipelineOperation INT NOT NULL,
    UserId INT NOT NULL,
    PRIMARY KEY (Id),
    KEY IX_ApprovalModuleAccesses_UserId (UserId)
);

-- Requests held for a checker. The serialized request and the audit of the changes can be large: LONGTEXT.
CREATE TABLE IF NOT EXISTS ApprovalPipelines (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    MakerId INT NOT NULL,
    CheckerId INT NULL,
    CreationDate DATETIME(3) NOT NULL,
    CheckingDate DATETIME(3) NULL,
    BankId BIGINT NOT NULL,
    Status INT NOT NULL,
    ActionType INT NOT NULL,
    OperationType INT NOT NULL,
    RejectReason TEXT NULL,
    SerializedRequest LONGTEXT NULL,
    OldDataUpdateSerialized LONGTEXT NULL,
    ParentId BIGINT NULL,
    MagicField TEXT NULL,
    PRIMARY KEY (Id),
    KEY IX_ApprovalPipelines_BankId (BankId, Status),
    KEY IX_ApprovalPipelines_MagicField (MagicField(64), OperationType),
    KEY IX_ApprovalPipelines_ParentId (ParentId)
);

CREATE TABLE IF NOT EXISTS ApprovalPipelineErrors (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    PipelineId BIGINT NOT NULL,
    RequestDate DATETIME(3) NOT NULL,
    CheckerId INT NOT NULL,
    MessageError TEXT NULL,
    PRIMARY KEY (Id),
    KEY IX_ApprovalPipelineErrors_PipelineId (PipelineId)
);

-- The pipelines (ApprovalId) that a bulk approval (BulkApprovalMasterId) takes in.
CREATE TABLE IF NOT EXISTS BulkApprovalDetails (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    BulkApprovalMasterId BIGINT NOT NULL,
    InsertionMessage TEXT NULL,
    RecordStatus INT NULL,
    CreateDate DATETIME(3) NULL,
    UpdateDate DATETIME(3) NULL,
    ApprovalId DECIMAL(20,4) NOT NULL,
    PRIMARY KEY (Id),
    KEY IX_BulkApprovalDetails_Master (BulkApprovalMasterId)
);

-- Approval pipeline and bulk worker: bulk approvals, the queue of bulk actions the bulk worker runs, approval
-- batches of transactions, and bulk terminal files; the hours within which the worker runs queued bulks (all day, so
-- that a bulk queued now runs), the daily limit of merchant edits and the threads of a bulk approval.
CREATE TABLE IF NOT EXISTS BulkApprovalMasters (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    Status INT NULL,
    CreateDate DATETIME(3) NULL,
    UpdateDate DATETIME(3) NULL,
    UserId INT NOT NULL,
    ApprovalsCount INT NOT NULL DEFAULT 0,
    ActionTypeId INT NULL,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS BulkActions (
    Id INT NOT NULL AUTO_INCREMENT,
    BulkMerchantMasterId BIGINT NULL,
    BulkTerminalMasterId BIGINT NULL,
    BulkApprovalMasterId BIGINT NULL,
    CreationDate DATETIME(3) NULL,
    UpdatedDate DATETIME(3) NULL,
    StatusId INT NOT NULL,
    OnSpot TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (Id),
    KEY IX_BulkActions_StatusId (StatusId, OnSpot)
);
CREATE TABLE IF NOT EXISTS ApprovalBatches (
    ID INT NOT NULL AUTO_INCREMENT,
    Status INT NULL,
    CreateDate DATETIME(3) NULL,
    UpdateDate DATETIME(3) NULL,
    MakerId INT NOT NULL,
    CheckerId INT NOT NULL DEFAULT 0,
    Count INT NOT NULL DEFAULT 0,
    BatchNo VARCHAR(32) NULL,
    IsSettle TINYINT(1) NOT NULL DEFAULT 0,
    RejectReason TEXT NULL,
    ParentId INT NULL,
    AMSId BIGINT NULL,
    TotalNetAmount DECIMAL(20,4) NULL,
    PRIMARY KEY (ID)
);
CREATE TABLE IF NOT EXISTS ApprovalBatchDetails (
    Id INT NOT NULL AUTO_INCREMENT,
    BatchId INT NULL,
    TxnId BIGINT NULL,
    StatusId INT NULL,
    Message TEXT NULL,
    PRIMARY KEY (Id),
    KEY IX_ApprovalBatchDetails_BatchId (BatchId)
);
CREATE TABLE IF NOT EXISTS BulkTerminalMasters (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    FileName TEXT NULL,
    FilePath TEXT NULL,
    Status INT NULL,
    CreateDate DATETIME(3) NULL,
    UpdateDate DATETIME(3) NULL,
    UserId INT NOT NULL DEFAULT 0,
    BankId BIGINT NOT NULL,
    TerminalCount INT NOT NULL DEFAULT 0,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS BulkTerminalDetails (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    BulkTerminalMasterId BIGINT NOT NULL,
    TerminalObj LONGTEXT NULL,
    ValidationMessage TEXT NULL,
    InsertionMessage TEXT NULL,
    RecordStatus INT NULL,
    CreateDate DATETIME(3) NULL,
    UpdateDate DATETIME(3) NULL,
    RowNum INT NULL,
    TerminalID DECIMAL(20,0) NOT NULL DEFAULT 0,
    PRIMARY KEY (Id),
    KEY IX_BulkTerminalDetails_Master (BulkTerminalMasterId)
);
INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted, Description)
SELECT NULL, v.ParamKey, v.ParamValue, 1, 0, v.Description
FROM (SELECT 'BulkHourStart' AS ParamKey, '0' AS ParamValue, 'Hour from which the bulk worker runs queued bulks' AS Description
      UNION ALL SELECT 'BulkHourEnd', '23', 'Hour until which the bulk worker runs queued bulks'
      UNION ALL SELECT 'DailyLimitEditMerchant', '1000', 'Merchant edits a bank may approve in a day'
      UNION ALL SELECT 'ThreadCountBulkApprovalSave', '1', 'Threads that save the pipelines of a bulk approval') v
WHERE NOT EXISTS (SELECT 1 FROM ConfParameters c WHERE c.ParamKey = v.ParamKey AND c.BankId IS NULL);

-- Seed rows for a first login on a new database: one bank, its portal administrator (user name admin, password
-- Admin@12345, mobile 01000000001; the password as the membership stand-in hashes it), the administrator's role
-- and menu, approval rights, and the configuration parameters of the login.
INSERT IGNORE INTO Banks (Id, Code, Name, IsActive, InsertionDate) VALUES (1, 'SLX', 'SOLRANEX Bank', 1, NOW(3));
INSERT IGNORE INTO BankConfigurations (Id, BankId, InsertionDate) VALUES (1, 1, NOW(3));
-- The AlleRio aggregator merchant of the first bank (appSetting MerchantId): the aggregator of the sub-merchants that
-- the merchant app's public registration holds for approval.
INSERT IGNORE INTO Merchants (MerchantRefId, MerchantId, MerchantName, BankId, IsAggregator, IsAlleRioEnabled, IsTerminalsActive, CreationDate)
    VALUES (1, 100000001, 'AlleRio', 1, 1, 1, 1, NOW(3));
INSERT IGNORE INTO UserProfiles (UserId, UserName, FullName, Email, Phone, BankId, Status, UserType, NotificationMethod, ForceChangePassword)
    VALUES (1, 'admin', 'Portal Administrator', 'admin@solranex.local', '01000000001', 1, 1, 'BankAdminUser', 1, 0);
INSERT IGNORE INTO webpages_Membership (UserId, CreateDate, IsConfirmed, PasswordFailuresSinceLastSuccess, Password, PasswordChangedDate, PasswordSalt)
    VALUES (1, NOW(3), 1, 0, 'XzqcLnsdQIaixOb4CRs9X5XXBiuzi7Sm/w/00T7JcwyFsfqJsaHhP19f/Lb08W0u', NOW(3), '');
INSERT IGNORE INTO webpages_Roles (RoleId, RoleName) VALUES (1, 'BankAdminUser');
INSERT IGNORE INTO webpages_UsersInRoles (UserId, RoleId) VALUES (1, 1);
INSERT IGNORE INTO Menus (Id, Controller, Action, Title, MenuId) VALUES
    (1, '', '', 'User Management', NULL), (2, 'User', 'Index', 'Users', 1), (3, 'ApprovalPipeline', 'Index', 'Approval Pipeline', 1),
    (4, '', '', 'Terminal Management', NULL), (5, 'AppVersion', 'Index', 'Application Versions', 4);
INSERT IGNORE INTO RoleMenus (Id, RoleId, MenuId, `Order`) VALUES (1, 1, 1, 1), (2, 1, 2, 2), (3, 1, 3, 3), (4, 1, 4, 4), (5, 1, 5, 5);
INSERT IGNORE INTO ApprovalModuleAccesses (Id, PipelineOperation, UserId) VALUES
    (1, 1, 1), (2, 2, 1), (3, 3, 1), (4, 4, 1), (5, 5, 1), (6, 6, 1), (7, 7, 1), (8, 8, 1);
INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted, Description)
SELECT NULL, v.ParamKey, v.ParamValue, 1, 0, v.Description
FROM (SELECT 'LoginTrialsNumber' AS ParamKey, '3' AS ParamValue, 'Wrong passwords that block a user' AS Description
      UNION ALL SELECT 'TimeToVaildateUser', '30', 'Minutes within which wrong passwords add up'
      UNION ALL SELECT 'UsersNotLoginForPastDays', '90', 'Days without login after which a user is dormant'
      UNION ALL SELECT 'FirstTimeLoginDormantDuration', '90', 'Days a new user may wait before the first login'
      UNION ALL SELECT 'IsCaptchaEnabled', 'false', 'Ask for a captcha after wrong passwords'
      UNION ALL SELECT 'TimeToAllowCaptchaForTheNumberOfLoginTrials', '10', 'Minutes counted for the captcha'
      UNION ALL SELECT 'AllowCaptchaForNumberOfLoginTrials', '3', 'Logins within those minutes that need a captcha'
      UNION ALL SELECT 'MisuseEnabled', 'false', 'Block a user who logs in too often'
      UNION ALL SELECT 'BlockUserForMaxNumberOfSuccessLoginTrials', '20', 'Logins that count as misuse'
      UNION ALL SELECT 'TimeToBlockUserForMaxNumberOfSuccessLoginTrials', '10', 'Minutes counted for misuse'
      UNION ALL SELECT 'OTPVerificationMethod', 'sms', 'How the login code is sent: sms, email, both or none'
      UNION ALL SELECT 'UserNamesForcedOTP', '', 'Users who get a real code while codes are simulated'
      UNION ALL SELECT 'IsOtpSimulation', '0', '1: every login code is 1111 and nothing is sent'
      UNION ALL SELECT 'OTPSMSMessageTemplate', 'Your SOLRANEX verification code is {0}', 'SMS with the login code'
      UNION ALL SELECT 'OTPEmailMessageTemplate', 'Your SOLRANEX verification code is <b>{0}</b>', 'E-mail with the login code'
      UNION ALL SELECT 'OTPEmailSubject', 'SOLRANEX verification code', 'Subject of that e-mail'
      UNION ALL SELECT 'VerificationCodeExpiryTime', '05:00', 'How long a login code is valid (mm:ss)'
      UNION ALL SELECT 'UserPasswordExpiryDay', '90', 'Days after which a password must change'
      UNION ALL SELECT 'MaxNumberOfExportRecords', '10000', 'Rows an export may hold'
      UNION ALL SELECT 'AccountingAdministratorDefaultCurrency', '818', 'Currency of the accounting administrator'
      UNION ALL SELECT 'PWMSUrl', 'http://127.0.0.1:8092/pwms/', 'Address of the PWMS wallet host'
      UNION ALL SELECT 'UpdateSystemModeExternalSecretKey', 'S0lr4n3x-Mode-s3cr3t', 'Key of the HMAC of an outside system mode change') v
WHERE NOT EXISTS (SELECT 1 FROM ConfParameters c WHERE c.ParamKey = v.ParamKey AND c.BankId IS NULL);
INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted, Description)
SELECT 1, 'DefaultCurrencyCode', '818', 0, 0, 'Currency of the bank'
WHERE NOT EXISTS (SELECT 1 FROM ConfParameters c WHERE c.ParamKey = 'DefaultCurrencyCode' AND c.BankId = 1);
INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted, Description)
SELECT 1, 'IsSettlementMode', 'false', 0, 0, 'The bank is settling: card transactions wait while true'
WHERE NOT EXISTS (SELECT 1 FROM ConfParameters c WHERE c.ParamKey = 'IsSettlementMode' AND c.BankId = 1);

-- Exchange rates, transaction routes, gateway accounts, group category codes and exported files
-- (tables of the ExchangeRate, TransactionRoute, ShadowBalance, GroupCategoryCode*, and ExportedFilesDownloads
-- DBHelpers; the gateway accounts MiGSAccounts, MPGSAccounts and CyberSourceAccounts are made above)
CREATE TABLE IF NOT EXISTS ExchangeRates (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    CurrencyName TEXT NULL,
    CurrencyCode TEXT NULL,
    Buy DECIMAL(20,4) NOT NULL DEFAULT 0,
    Sell DECIMAL(20,4) NOT NULL DEFAULT 0,
    PRIMARY KEY (Id)
);

-- A card BIN of a bank goes to the host HostRefId.
CREATE TABLE IF NOT EXISTS TransactionRoutes (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    BankId BIGINT NOT NULL,
    HostRefId INT NOT NULL,
    Bin TEXT NULL,
    PRIMARY KEY (Id),
    KEY IX_TransactionRoutes_BankId (BankId)
);

-- A merchant's balance: RunningCR/RunningDR hold the amounts of transactions still under way.
CREATE TABLE IF NOT EXISTS ShadowBalances (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    MerchantRefId INT NOT NULL,
    AccType INT NOT NULL DEFAULT 0,
    CurrentBalance DECIMAL(20,4) NOT NULL DEFAULT 0,
    RunningCR DECIMAL(20,4) NOT NULL DEFAULT 0,
    RunningDR DECIMAL(20,4) NOT NULL DEFAULT 0,
    BalanceLimit DECIMAL(20,4) NOT NULL DEFAULT 0,
    RecStatus INT NOT NULL DEFAULT 0,
    UpdateDate DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
    BookedBalance DECIMAL(20,4) NOT NULL DEFAULT 0,
    PRIMARY KEY (Id),
    KEY IX_ShadowBalances_MerchantRefId (MerchantRefId)
);

-- A bank's groups of merchant category codes, the codes in each group and the gateway accounts of a group.
CREATE TABLE IF NOT EXISTS GroupCategoryCodes (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    GroupName TEXT NULL,
    BankId BIGINT NOT NULL,
    AutoSettlementDays INT NOT NULL DEFAULT 0,
    PRIMARY KEY (Id),
    KEY IX_GroupCategoryCodes_BankId (BankId)
);

CREATE TABLE IF NOT EXISTS GroupCategoryCodeRelations (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    GroupId BIGINT NOT NULL,
    CategoryCodeId INT NOT NULL,
    BankId BIGINT NOT NULL,
    PRIMARY KEY (Id),
    KEY IX_GroupCategoryCodeRelations_BankId (BankId)
);

CREATE TABLE IF NOT EXISTS GroupCategoryCodeAccounts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    GroupId BIGINT NOT NULL,
    CyberSourceAccountId BIGINT NULL,
    MIGSAccountId BIGINT NULL,
    MPGSAccountId BIGINT NULL,
    PayLinkEnabled TINYINT(1) NOT NULL DEFAULT 0,
    EnForce3DS TINYINT(1) NOT NULL DEFAULT 0,
    TokenizationType INT NULL,
    IsTokenized TINYINT(1) NOT NULL DEFAULT 0,
    InvoiceCloudEnable TINYINT(1) NOT NULL DEFAULT 0,
    SettlementCurrency INT NOT NULL DEFAULT 0,
    MomopayEnable TINYINT(1) NOT NULL DEFAULT 0,
    NotifyURL TEXT NULL,
    PRIMARY KEY (Id),
    KEY IX_GroupCategoryCodeAccounts_GroupId (GroupId)
);

-- The export files of the portal's searches (Status 1 being written, 2 written, 3 failed), per user.
CREATE TABLE IF NOT EXISTS ExportedFilesDownloads (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    ExportFileName TEXT NULL,
    ExportFileFullPath TEXT NULL,
    UserId INT NOT NULL DEFAULT 0,
    Status INT NULL,
    CreateDate DATETIME(3) NULL,
    UpdateDate DATETIME(3) NULL,
    PRIMARY KEY (Id),
    KEY IX_ExportedFilesDownloads_UserId (UserId),
    KEY IX_ExportedFilesDownloads_ExportFileFullPath (ExportFileFullPath(255))
);

-- Support tickets, surveys, dashboards, logs, reports and balances
-- A support ticket (MerchantRequests) is raised for a terminal; BankId and MerchantBranchId are those of the
-- terminal when the ticket is made. IsHandled: the ticket is closed.
CREATE TABLE IF NOT EXISTS MerchantRequests (
    Id INT NOT NULL AUTO_INCREMENT,
    RequestTypeId INT NOT NULL,
    RequestDateTime DATETIME(3) NOT NULL,
    MerchantRefId INT NOT NULL,
    IsHandled TINYINT(1) NULL,
    Details TEXT NULL,
    CloseDate DATETIME(3) NULL,
    ClosedBy TEXT NULL,
    Comments TEXT NULL,
    TerminalNodeId INT NOT NULL,
    SeverityTypeId INT NULL,
    CreatorId INT NULL,
    BankId BIGINT NULL,
    MerchantBranchId BIGINT NULL,
    PRIMARY KEY (Id),
    KEY IX_MerchantRequests_BankId (BankId, IsHandled),
    KEY IX_MerchantRequests_MerchantRefId (MerchantRefId, IsHandled)
);

CREATE TABLE IF NOT EXISTS MerchantRequestMessages (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    MessageDetails TEXT NULL,
    MessageDate DATETIME(3) NOT NULL,
    UserId INT NULL,
    MerchantRequestId INT NOT NULL,
    PRIMARY KEY (Id),
    KEY IX_MerchantRequestMessages_MerchantRequestId (MerchantRequestId)
);

-- Surveys: a survey (Surveys) asks questions (QuestionsForSurveys) in an order (SurveyQuestions); a list or
-- check-box question has its answers (QuestionsAnswerForSurveys). A user's filled survey is a
-- UserProfileSurveysAnswers row with one detail row per chosen answer or written value.
CREATE TABLE IF NOT EXISTS Surveys (
    Id INT NOT NULL AUTO_INCREMENT,
    Title TEXT NULL,
    CreateDate DATETIME(3) NOT NULL,
    IsActive TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS QuestionsForSurveys (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    QuestionTitle TEXT NULL,
    QuestionTitleAr TEXT NULL,
    QuestionType INT NOT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS QuestionsAnswerForSurveys (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    QuestionsForSurveyId BIGINT NOT NULL,
    QuestionAnswer TEXT NULL,
    QuestionAnswerAR TEXT NULL,
    PRIMARY KEY (Id),
    KEY IX_QuestionsAnswerForSurveys_Question (QuestionsForSurveyId)
);

CREATE TABLE IF NOT EXISTS SurveyQuestions (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    SurveyId INT NOT NULL,
    QuestionId BIGINT NOT NULL,
    QuestionOrder INT NOT NULL DEFAULT 0,
    PRIMARY KEY (Id),
    KEY IX_SurveyQuestions_SurveyId (SurveyId)
);

CREATE TABLE IF NOT EXISTS UserProfileSurveysAnswers (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    CreateDate DATETIME(3) NOT NULL,
    UserId INT NOT NULL,
    SurveyId INT NOT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS UserProfileSurveysAnswerDetails (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    UserProfileSurveysAnswerId BIGINT NOT NULL,
    SurveyQuestionId BIGINT NOT NULL,
    QuestionsAnswerForSurveyId BIGINT NULL,
    AnswerValue TEXT NULL,
    PRIMARY KEY (Id),
    KEY IX_UserProfileSurveysAnswerDetails_Answer (UserProfileSurveysAnswerId)
);

-- Errors that the Benefit payment page reports.
CREATE TABLE IF NOT EXISTS BenefitErrors (
    Id CHAR(36) NOT NULL,
    PaymentId TEXT NULL,
    Error TEXT NULL,
    CreationDate DATETIME(3) NULL,
    PRIMARY KEY (Id)
);

-- One row per fraud report cycle of a bank: the day (ReportDate) whose merchants and transactions it reports.
CREATE TABLE IF NOT EXISTS FraudReports (
    Id INT NOT NULL AUTO_INCREMENT,
    InsertionDate DATETIME(3) NOT NULL,
    BankId BIGINT NULL,
    ReportDate DATETIME(3) NULL,
    PRIMARY KEY (Id),
    KEY IX_FraudReports_BankId (BankId)
);

-- A merchant's AMS balance (minor units) and the audit of its changes; the audit of the shadow balances.
CREATE TABLE IF NOT EXISTS AMSBalances (
    AMSBalanceId BIGINT NOT NULL AUTO_INCREMENT,
    MerchantRefID INT NOT NULL,
    Balance BIGINT NOT NULL DEFAULT 0,
    LastUpdateDate DATETIME(3) NOT NULL,
    MaxBalanceLimit DECIMAL(20,4) NULL,
    PRIMARY KEY (AMSBalanceId),
    KEY IX_AMSBalances_MerchantRefID (MerchantRefID)
);

CREATE TABLE IF NOT EXISTS AMSBalanceAudits (
    AuditId BIGINT NOT NULL AUTO_INCREMENT,
    AuditMessage TEXT NULL,
    AMSBalanceId BIGINT NULL,
    CreateDate DATETIME(3) NOT NULL,
    PRIMARY KEY (AuditId),
    KEY IX_AMSBalanceAudits_AMSBalanceId (AMSBalanceId)
);

CREATE TABLE IF NOT EXISTS ShadowBalanceAudits (
    ShadowBalanceAuditId BIGINT NOT NULL AUTO_INCREMENT,
    MerchantRefId INT NOT NULL,
    OriginalTrxnId BIGINT NULL,
    AuditMessage TEXT NULL,
    CreateDate DATETIME(3) NOT NULL,
    MethodId INT NULL,
    TransactionTypeId INT NULL,
    PRIMARY KEY (ShadowBalanceAuditId),
    KEY IX_ShadowBalanceAudits_MerchantRefId (MerchantRefId)
);

-- The jobs of the PWMS wallet host (PWMSService): the notices kept for a merchant's users, and the push service
-- that hands them to the users' devices.
CREATE TABLE IF NOT EXISTS UserNotifications (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    Message TEXT NULL,
    Date DATETIME(3) NOT NULL,
    TransId BIGINT NULL,
    IsSeen TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    MessageAr TEXT NULL,
    `From` TEXT NULL,
    FromName TEXT NULL,
    `To` TEXT NULL,
    ToName TEXT NULL,
    PWMSTransId INT NULL,
    ISOQR TEXT NULL,
    MerchantRefId INT NULL,
    IsPaid TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (Id),
    KEY IX_UserNotifications_MerchantRefId (MerchantRefId)
);
INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted, Description)
SELECT NULL, v.ParamKey, v.ParamValue, 1, 0, v.Description
FROM (SELECT 'PushNotificationUrl' AS ParamKey, 'http://127.0.0.1:8095/fcm/send' AS ParamValue, 'Address of the push service' AS Description
      UNION ALL SELECT 'PushNotificationServerKey', 'S0lr4n3x-Push-k3y', 'Key of this server at the push service') v
WHERE NOT EXISTS (SELECT 1 FROM ConfParameters c WHERE c.ParamKey = v.ParamKey AND c.BankId IS NULL);

-- The NPG switch (NPSService's login): its host (HostId of Common.Constants.NPGConstants.NPGHostId, message format NPG,
-- message type ASCII: four digits of length before each message) and the session's settings.
INSERT INTO Hosts (HostId, HostName, ServerIp1, ServerPort1, CommunicationMessageFormatId, CommuncationMessageTypeId)
SELECT 500, 'NPG switch', '127.0.0.1', 8096, 5, 12 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM Hosts h WHERE h.HostId = 500);
INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted, Description)
SELECT NULL, v.ParamKey, v.ParamValue, 1, 0, v.Description
FROM (SELECT 'NPGListnerEnabled' AS ParamKey, 'true' AS ParamValue, 'Keep the session with the NPG switch' AS Description
      UNION ALL SELECT 'NPGIsLogoff', 'false', 'Stay signed off from the NPG switch'
      UNION ALL SELECT 'UseNPGLogin', 'true', 'The NPG switch wants a sign-on before a session counts as logged in') v
WHERE NOT EXISTS (SELECT 1 FROM ConfParameters c WHERE c.ParamKey = v.ParamKey AND c.BankId IS NULL);

-- The model of Cube2_2Entities (Entity Framework, database first), through which the unit of work writes
-- merchants, terminals and their accounts: the columns its entities hold that the tables above lack, the columns
-- it holds nullable (Nullable<T>) where the tables above hold them NOT NULL, and the tables of its other entity sets.
ALTER TABLE Merchants
    ADD COLUMN IF NOT EXISTS MiGSAccountId BIGINT NULL,
    ADD COLUMN IF NOT EXISTS MPGSAccountId BIGINT NULL,
    ADD COLUMN IF NOT EXISTS CyberSourceAccountId BIGINT NULL,
    ADD COLUMN IF NOT EXISTS IsDirectApiIntegration TINYINT(1) NOT NULL DEFAULT 0,
    MODIFY Enforce3DSecure TINYINT(1) NULL DEFAULT 0,
    MODIFY IsPayLink TINYINT(1) NULL DEFAULT 0,
    MODIFY IsMDRExp TINYINT(1) NULL DEFAULT 0,
    MODIFY IsSVAAccount TINYINT(1) NULL DEFAULT 0,
    MODIFY IsLBAnonymousSecureHash TINYINT(1) NULL DEFAULT 0,
    MODIFY IsSettledByAggregator TINYINT(1) NULL DEFAULT 0,
    MODIFY IsLBAnonymousSecureHashVersionTwo TINYINT(1) NULL DEFAULT 0,
    MODIFY IsDeclineNot3DS TINYINT(1) NULL DEFAULT 0,
    MODIFY VPOSEnabled TINYINT(1) NULL DEFAULT 0,
    MODIFY IsUPG TINYINT(1) NULL DEFAULT 0,
    MODIFY IsManualSettlement TINYINT(1) NULL DEFAULT 0,
    MODIFY IsBenefit TINYINT(1) NULL DEFAULT 0,
    MODIFY IsNPG TINYINT(1) NULL DEFAULT 0,
    MODIFY IsMoMoPay TINYINT(1) NULL DEFAULT 0,
    MODIFY IsPayShield TINYINT(1) NULL DEFAULT 0;
ALTER TABLE MerchantDatas MODIFY BankId BIGINT NULL DEFAULT 0;
ALTER TABLE CyberSourceAccounts MODIFY IsDeleted TINYINT(1) NULL DEFAULT 0, MODIFY BankHostId BIGINT NULL DEFAULT 0;
ALTER TABLE MiGSAccounts MODIFY BankHostId BIGINT NULL DEFAULT 0;
ALTER TABLE MPGSAccounts MODIFY BankHostId BIGINT NULL DEFAULT 0;

CREATE TABLE IF NOT EXISTS AggregatorAccounts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    ContractRefNum TEXT NULL,
    ContractDate DATETIME(3) NULL,
    Currency TEXT NULL,
    MerchantServiceFee DECIMAL(20,4) NULL,
    TransactionFeePOS DECIMAL(20,4) NULL,
    TransactionFeeECommerce DECIMAL(20,4) NULL,
    SettDuration INT NULL,
    SettBankAccName TEXT NULL,
    SettBankAccNumber TEXT NULL,
    SettBankSwiftCode TEXT NULL,
    SettCurrency TEXT NULL,
    SettCountry TEXT NULL,
    AggregatorTypeId BIGINT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS ApplePayAccounts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    InternalMerchantIdentifier TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS BenefitAccounts (
    Id INT NOT NULL AUTO_INCREMENT,
    TranportalID TEXT NULL,
    Password TEXT NULL,
    ResourceKey TEXT NULL,
    URL TEXT NULL,
    IV TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS EPGAccounts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    UserName TEXT NULL,
    Password TEXT NULL,
    SSLCertFile TEXT NULL,
    SSLCertContent LONGBLOB NULL,
    SSLCertPassword TEXT NULL,
    Customer TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS MasterVisaAccounts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    AccountId TEXT NULL,
    MerchantAccountId TEXT NULL,
    IsMerchant TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS MerchantDocuments (
    DocumentId BIGINT NOT NULL AUTO_INCREMENT,
    MerchantRefID INT NOT NULL,
    FilePath TEXT NULL,
    FileName TEXT NULL,
    CreationDate DATETIME(3) NULL,
    LastUpdateDate DATETIME(3) NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (DocumentId)
);

CREATE TABLE IF NOT EXISTS MerchantMDRExceptionals (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    MerchantMDRExpTemplateId BIGINT NOT NULL,
    BinFrom INT NULL,
    BinTo INT NULL,
    DateFrom DATETIME(3) NULL,
    DateTo DATETIME(3) NULL,
    AmountFrom DECIMAL(20,4) NULL,
    AmountTo DECIMAL(20,4) NULL,
    MerchantId TEXT NULL,
    MerchantCatCodeId TEXT NULL,
    MDRValue DECIMAL(20,4) NOT NULL DEFAULT 0,
    MaxMDRLimits DECIMAL(20,4) NULL,
    MinMDRLimits DECIMAL(20,4) NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    CreateDate DATETIME(3) NOT NULL,
    MDRFlat DECIMAL(20,4) NULL,
    TahweelScheme TEXT NULL,
    TerminalTypeId INT NOT NULL,
    MDRGuid CHAR(36) NULL,
    InstallmentMonths INT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS MerchantMDRExpTemplates (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    MerchantSettlementId INT NOT NULL,
    ChanelId INT NOT NULL,
    IsBinRule TINYINT(1) NOT NULL DEFAULT 0,
    IsSeasonalRule TINYINT(1) NOT NULL DEFAULT 0,
    IsAmountRule TINYINT(1) NOT NULL DEFAULT 0,
    IsMIDRule TINYINT(1) NOT NULL DEFAULT 0,
    IsMCCRule TINYINT(1) NOT NULL DEFAULT 0,
    RuleOrder TEXT NULL,
    TerminalTypeId INT NOT NULL,
    IsInstallment TINYINT(1) NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS MerchantMDRs (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    MDRType INT NOT NULL,
    MDRValue DECIMAL(20,4) NOT NULL DEFAULT 0,
    MaxMDRLimits DECIMAL(20,4) NOT NULL DEFAULT 0,
    MinMDRLimits DECIMAL(20,4) NOT NULL DEFAULT 0,
    MerchantSettlement_Id INT NOT NULL,
    MDRFlat DECIMAL(20,4) NULL,
    TerminalTypeId INT NOT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS MoMoPayAccounts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    MomoPayMobileNumber TEXT NULL,
    IsMaster TINYINT(1) NOT NULL DEFAULT 0,
    IsDelivery TINYINT(1) NOT NULL DEFAULT 0,
    IsCommission TINYINT(1) NOT NULL DEFAULT 0,
    AllowTransferCommissionAmount TINYINT(1) NOT NULL DEFAULT 0,
    IsLogisticFees TINYINT(1) NOT NULL DEFAULT 0,
    EnableMomoQRGenerator TINYINT(1) NOT NULL DEFAULT 0,
    USSD TEXT NULL,
    APIUserId TEXT NULL,
    APIUserPassword TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS TerminalActivationAudits (
    NodeId INT NOT NULL,
    IsActive TINYINT(1) NOT NULL DEFAULT 0,
    AuditDate DATETIME(3) NOT NULL,
    PRIMARY KEY (NodeId, AuditDate)
);

CREATE TABLE IF NOT EXISTS TokenizationAccounts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    OperatorId TEXT NULL,
    SecretKey TEXT NULL,
    ApiKey TEXT NULL,
    TokenizationType INT NOT NULL,
    TokenId BIGINT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS TouchPointAccounts (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    SubMerchantId TEXT NULL,
    SubMerchantName TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS UPGAccountDatas (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    UPGMerchantId BIGINT NOT NULL,
    SecretKey TEXT NULL,
    SecureKeyForUPG TEXT NULL,
    WebTerminalId TEXT NULL,
    MerchantIdTahweel TEXT NULL,
    DigitalQRTerminalId TEXT NULL,
    IsmVisaEnabled TINYINT(1) NOT NULL DEFAULT 0,
    IsMeezaDigitalEnabled TINYINT(1) NOT NULL DEFAULT 0,
    IsDigitalQR TINYINT(1) NOT NULL DEFAULT 0,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    CreationDate DATETIME(3) NULL,
    PRIMARY KEY (Id)
);

-- Merchant management: bulk merchant, request-to-pay, refund and order files, merchant activation audits,
-- terminal batches of merchants, and the MDR templates and exceptional MDRs of the banks
CREATE TABLE IF NOT EXISTS BulkMerchantMasters (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    FileName TEXT NULL,
    FilePath TEXT NULL,
    Status INT NULL,
    CreateDate DATETIME(3) NULL,
    UpdateDate DATETIME(3) NULL,
    UserId INT NULL,
    BankId BIGINT NULL,
    MerchantCount INT NULL,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS BulkMerchantDetails (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    BulkMerchantMasterId BIGINT NULL,
    MerchantName TEXT NULL,
    MCC TEXT NULL,
    CountryId TEXT NULL,
    CityId TEXT NULL,
    Address TEXT NULL,
    ContactPersonMobile TEXT NULL,
    BankAccNumber TEXT NULL,
    MinTxnAmnt TEXT NULL,
    MaxTxnAmnt TEXT NULL,
    DailyLimitAmnt TEXT NULL,
    MonthlyLimitAmnt TEXT NULL,
    DailyMaxTxnCount TEXT NULL,
    IsTahweel TEXT NULL,
    IsTahweelSuspend TEXT NULL,
    TahweelMobile TEXT NULL,
    TahweelIdentType TEXT NULL,
    TahweelIdentNumber TEXT NULL,
    TahweelNationalId TEXT NULL,
    TahweelIssuancePlaceOfficeId TEXT NULL,
    IsMiGS TEXT NULL,
    MiGSMerchantId TEXT NULL,
    MiGSUser TEXT NULL,
    MiGSPassword TEXT NULL,
    MiGSAccessCode TEXT NULL,
    MiGSSecretHashKey TEXT NULL,
    MiGSIsAuthCapture TEXT NULL,
    IsMPGS TEXT NULL,
    MPGSUsername TEXT NULL,
    MPGSPassword TEXT NULL,
    MPGSURL TEXT NULL,
    MPGSMerchantName TEXT NULL,
    MPGSIsAuthCapture TEXT NULL,
    MPGSIsAuthCaptureSingleMessage TEXT NULL,
    IsmVisa TEXT NULL,
    IsmVisaSuspend TEXT NULL,
    IsInvoiceCloud TEXT NULL,
    IsPaylink TEXT NULL,
    IsMeeza TEXT NULL,
    IsMeezaSingleMessage TEXT NULL,
    IsEnforce3DS TEXT NULL,
    SVAMaxBalanceLimit TEXT NULL,
    FullName TEXT NULL,
    PortalLoginUsername TEXT NULL,
    UserEmail TEXT NULL,
    NotificationMethod TEXT NULL,
    ValidationMessage TEXT NULL,
    InsertionMessage TEXT NULL,
    TahweelRegisteration TEXT NULL,
    RecordStatus INT NULL,
    CreateDate DATETIME(3) NULL,
    UpdateDate DATETIME(3) NULL,
    IsPreAuthMeeza TEXT NULL,
    AcquirerId TEXT NULL,
    ParentMerchantId TEXT NULL,
    WebTerminalVisaMasterCardMDRFlat TEXT NULL,
    WebTerminalVisaMasterCardMDRValue TEXT NULL,
    WebTerminalVisaMasterCardMDRMIN TEXT NULL,
    WebTerminalVisaMasterCardMDRMAX TEXT NULL,
    WebTerminalDomesticCardMDRFlat TEXT NULL,
    WebTerminalDomesticCardMDRValue TEXT NULL,
    WebTerminalDomesticCardMDRMIN TEXT NULL,
    WebTerminalDomesticCardMDRMAX TEXT NULL,
    MiniPosVisaMasterCardMDRFlat TEXT NULL,
    MiniPosVisaMasterCardMDRValue TEXT NULL,
    MiniPosVisaMasterCardMDRMIN TEXT NULL,
    MiniPosVisaMasterCardMDRMAX TEXT NULL,
    MiniPosDomesticCardMDRFlat TEXT NULL,
    MiniPosDomesticCardMDRValue TEXT NULL,
    MiniPosDomesticCardMDRMIN TEXT NULL,
    MiniPosDomesticCardMDRMAX TEXT NULL,
    PosVisaMasterCardMDRFlat TEXT NULL,
    PosVisaMasterCardMDRValue TEXT NULL,
    PosVisaMasterCardMDRMIN TEXT NULL,
    PosVisaMasterCardMDRMAX TEXT NULL,
    PosDomesticCardMDRFlat TEXT NULL,
    PosDomesticCardMDRValue TEXT NULL,
    PosDomesticCardMDRMIN TEXT NULL,
    PosDomesticCardMDRMAX TEXT NULL,
    DigitalQRWalletTahweelMDRFlat TEXT NULL,
    DigitalQRWalletTahweelMDRValue TEXT NULL,
    DigitalQRWalletTahweelMDRMIN TEXT NULL,
    DigitalQRWalletTahweelMDRMAX TEXT NULL,
    DigitalQRMVisaMDRFlat TEXT NULL,
    DigitalQRMVisaMDRValue TEXT NULL,
    DigitalQRMVisaMDRMIN TEXT NULL,
    DigitalQRMVisaMDRMAX TEXT NULL,
    SettCurrency TEXT NULL,
    SettDuration TEXT NULL,
    SettCountry TEXT NULL,
    IsMDR TEXT NULL,
    EnableTermsAndConditions TEXT NULL,
    IsBulkR2P TEXT NULL,
    IsSetmVisaBin TEXT NULL,
    CloudNotification TEXT NULL,
    UserCanRefund TEXT NULL,
    AggMerchantId TEXT NULL,
    IsAggregator TEXT NULL,
    NotificationURL TEXT NULL,
    SettlementAccType TEXT NULL,
    MerchantStatus TEXT NULL,
    RowNum INT NULL,
    ApprovalId BIGINT NULL,
    SDKEnabled TEXT NULL,
    MerchantAppEnabled TEXT NULL,
    IsSettledByAggregator TEXT NULL,
    MDRExceptionTemplateId TEXT NULL,
    IsNPG TEXT NULL,
    IsVpos TEXT NULL,
    WebAcquirerId TEXT NULL,
    VposAcquirerId TEXT NULL,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS BulkR2PMasters (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    FileName TEXT NULL,
    FilePath TEXT NULL,
    Status INT NULL,
    CreateDate DATETIME(3) NULL,
    UpdateDate DATETIME(3) NULL,
    UserId INT NULL,
    MerchantRefId INT NULL,
    R2PCount INT NULL,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS BulkR2PDetails (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    BulkR2PMasterId BIGINT NULL,
    MerchantRefId INT NULL,
    ReceiverId TEXT NULL,
    TransactionAmount TEXT NULL,
    TipsEnabled TEXT NULL,
    FixedConvenienceFees TEXT NULL,
    PercentageConvenienceFees TEXT NULL,
    BillNumber TEXT NULL,
    MobileNumber TEXT NULL,
    StoreLabel TEXT NULL,
    LoyaltyNumber TEXT NULL,
    ReferenceLabel TEXT NULL,
    CustomerLabel TEXT NULL,
    TerminalLabel TEXT NULL,
    PurposeOfTransaction TEXT NULL,
    RecordStatus INT NULL,
    ValidationMessage TEXT NULL,
    InsertionMessage TEXT NULL,
    CreateDate DATETIME(3) NULL,
    UpdateDate DATETIME(3) NULL,
    QROrderId BIGINT NULL,
    RowNum INT NULL,
    TransactionReference TEXT NULL,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS BulkRefundMasters (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    FileName TEXT NULL,
    FilePath TEXT NULL,
    Status INT NULL,
    CreateDate DATETIME(3) NULL,
    UpdateDate DATETIME(3) NULL,
    UserId INT NULL,
    BankId BIGINT NULL,
    Count INT NULL,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS BulkRefundDetails (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    BulkRefundMasterId BIGINT NULL,
    SystemReference TEXT NULL,
    TransactionAmount TEXT NULL,
    RefundReason TEXT NULL,
    Status INT NULL,
    Message TEXT NULL,
    CreateDate DATETIME(3) NULL,
    UpdateDate DATETIME(3) NULL,
    RowNum INT NULL,
    ExternalTxnId TEXT NULL,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS BulkOrderFiles (
    Id INT NOT NULL AUTO_INCREMENT,
    FileName TEXT NULL,
    FilePath TEXT NULL,
    CreateionTime DATETIME(3) NULL,
    MerchantRefID INT NULL,
    FileDescription TEXT NULL,
    Status TEXT NULL,
    SuccessOrderCount INT NULL,
    FaildOrderCount INT NULL,
    TotalNumberOfOrders INT NULL,
    ErrorFilePath TEXT NULL,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS MerchantActivationAudits (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    MerchantRefId INT NULL,
    IsActive TINYINT(1) NULL,
    AuditDate DATETIME(3) NULL,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS TerminalMerchantBatches (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    NodeId INT NULL,
    MerchantRefId INT NULL,
    BatchId DECIMAL(20,0) NULL,
    Status INT NULL,
    OpenDate DATETIME(3) NULL,
    CloseDate DATETIME(3) NULL,
    ClosedBy TEXT NULL,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS MDRTemplates (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    BankMDRTemplateId BIGINT NULL,
    ChanelId INT NULL,
    IsBinRule TINYINT(1) NULL,
    IsSeasonalRule TINYINT(1) NULL,
    IsAmountRule TINYINT(1) NULL,
    IsMIDRule TINYINT(1) NULL,
    IsInstallment TINYINT(1) NULL,
    IsMCCRule TINYINT(1) NULL,
    RuleOrder TEXT NULL,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS BankMDRExceptionals (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    MDRTemplateId BIGINT NULL,
    BinFrom INT NULL,
    BinTo INT NULL,
    AmountFrom DECIMAL(20,4) NULL,
    AmountTo DECIMAL(20,4) NULL,
    MerchantId TEXT NULL,
    MerchantCatCodeId TEXT NULL,
    MDRValue DECIMAL(20,4) NULL,
    MaxMDRLimits DECIMAL(20,4) NULL,
    MinMDRLimits DECIMAL(20,4) NULL,
    IsDeleted TINYINT(1) NULL,
    MDRFlat DECIMAL(20,4) NULL,
    TahweelScheme TEXT NULL,
    InstallmentMonths INT NULL,
    PRIMARY KEY (Id)
);
-- Merchant app: a bank's on-us BINs and its file transfer settings (FetchBank), and the documents of pay-link
-- orders (SavePayLinkOrderDocument; the orders themselves are kept by the Invoice Cloud platform).
CREATE TABLE IF NOT EXISTS BankOnusBins (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    BankId BIGINT NOT NULL,
    Bin INT NOT NULL,
    IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
    InsertionDate DATETIME(3) NULL,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS DataTransferFiles (
    Id INT NOT NULL AUTO_INCREMENT,
    SftpUserName TEXT NULL,
    SftpPassword TEXT NULL,
    SftpUrl TEXT NULL,
    BankId BIGINT NOT NULL,
    PortNumber INT NOT NULL DEFAULT 0,
    BankCutOffDateTime DATETIME(3) NULL,
    AutoGeneratedEnabled TINYINT(1) NOT NULL DEFAULT 0,
    FilePath TEXT NULL,
    SettlementType INT NOT NULL DEFAULT 0,
    SVAFilePath TEXT NULL,
    DTFCutOffDateTime DATETIME(3) NULL,
    DTFFilePath TEXT NULL,
    ClearingFileCutOffDateTime DATETIME(3) NULL,
    ClearingFilePath TEXT NULL,
    FraudReportFilePath TEXT NULL,
    PRIMARY KEY (Id)
);
CREATE TABLE IF NOT EXISTS OrderDocuments (
    OrderDocumentId BIGINT NOT NULL AUTO_INCREMENT,
    OrderId BIGINT NOT NULL,
    DocumentFileName TEXT NULL,
    DocumentFilePath TEXT NULL,
    FileDescription TEXT NULL,
    PRIMARY KEY (OrderDocumentId)
);
-- The merchant app's settings: where "contact us" mail goes, and the pay page an order's link opens.
INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted, Description)
SELECT NULL, v.ParamKey, v.ParamValue, 1, 0, v.Description
FROM (SELECT 'PrivoraBillEmail' AS ParamKey, 'contactus@solranex.local' AS ParamValue, 'Address of the merchant app''s contact-us mail' AS Description
      UNION ALL SELECT 'LightboxURL', 'http://127.0.0.1:8094/invoicecloud/pay', 'Pay page of pay-link orders') v
WHERE NOT EXISTS (SELECT 1 FROM ConfParameters c WHERE c.ParamKey = v.ParamKey AND c.BankId IS NULL);
-- Seed rows a first merchant needs and no job makes: the merchant id range, the threads of the bulk jobs, the QR
-- code settings and networks, the addresses of the Braronia tokenization and Invoice Cloud hosts, Egypt and Cairo,
-- the Meeza Digital scheme and digital QR settings of the first bank, and its standard MDR template.
INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted, Description)
SELECT NULL, v.ParamKey, v.ParamValue, 1, 0, v.Description
FROM (SELECT 'MerchantIdsFrom' AS ParamKey, '100000000' AS ParamValue, 'Lowest merchant id' AS Description
      UNION ALL SELECT 'MerchantIdsTo', '199999999', 'Highest merchant id'
      UNION ALL SELECT 'ChildMerchantCountLimit', '0', 'Child merchants a merchant may have (0: no limit)'
      UNION ALL SELECT 'ThreadCountBulkMerchantSave', '1', 'Threads that save the rows of a bulk merchant file'
      UNION ALL SELECT 'ThreadCountBulkR2PSave', '2', 'Threads that send the requests of a bulk request-to-pay file'
      UNION ALL SELECT 'ThreadCountBulkR2PValidation', '2', 'Threads that check the rows of a bulk request-to-pay file'
      UNION ALL SELECT 'ThreadCountBulkRefundValidation', '2', 'Threads that check the rows of a bulk refund file'
      UNION ALL SELECT 'CodeTagQRHeight', '400', 'Height of a printed merchant QR code'
      UNION ALL SELECT 'CodeTagQRWidth', '10', 'Module width of a printed merchant QR code'
      UNION ALL SELECT 'TahweelNetworkID', 'EG.MEEZA.DIGITAL', 'Network id of Meeza Digital in merchant QR codes'
      UNION ALL SELECT 'BraroNiaNetworkId', 'EG.BRARONIA', 'Network id of BraroNia in merchant QR codes'
      UNION ALL SELECT 'BraroniaTokenizationUrl', 'http://127.0.0.1:8093/braronia/', 'Address of the Braronia tokenization host'
      UNION ALL SELECT 'InvoiceCloudUrl', 'http://127.0.0.1:8094/invoicecloud/', 'Address of the Invoice Cloud platform') v
WHERE NOT EXISTS (SELECT 1 FROM ConfParameters c WHERE c.ParamKey = v.ParamKey AND c.BankId IS NULL);
INSERT IGNORE INTO Countries (Id, Iso, Name, PhoneCode) VALUES (818, 'EG', 'Egypt', '20');
INSERT IGNORE INTO CountryStates (Id, Name, CountryId) VALUES (1, 'Cairo', 818);
INSERT INTO TahweelSchemes (CubeBankId, TahweelBankId, TahweelSchemeId, TahweelSchemeName)
SELECT 1, 'SLX', 1, 'Meeza Digital' WHERE NOT EXISTS (SELECT 1 FROM TahweelSchemes ts WHERE ts.CubeBankId = 1);
UPDATE BankConfigurations bc SET bc.IsDigQR = 1, bc.DigQR_IsTahweel = 1, bc.DigQR_IsmVisa = 1, bc.mVisaBin = IFNULL(bc.mVisaBin, '482710')
WHERE bc.BankId = 1 AND bc.IsDigQR IS NULL;
INSERT IGNORE INTO BankMDRTemplates (Id, BankId, TemplateName, IsDeleted, CreateDate, TerminalTypeId) VALUES (1, 1, 'Standard', 0, NOW(3), 103);
INSERT IGNORE INTO MDRTemplates (Id, BankMDRTemplateId, ChanelId, IsBinRule, IsSeasonalRule, IsAmountRule, IsMIDRule, IsInstallment, IsMCCRule, RuleOrder)
VALUES (1, 1, 2, 0, 0, 1, 0, 0, 0, '1');
INSERT IGNORE INTO BankMDRExceptionals (Id, MDRTemplateId, AmountFrom, AmountTo, MDRValue, MDRFlat, MinMDRLimits, MaxMDRLimits, IsDeleted)
VALUES (1, 1, 0, 1000000, 1.5, 0, 0, 0, 0);

-- Terminal (Cube) jobs: configuration profiles of terminals, QR orders; seed rows of the hosts the card
-- transactions and the 3-D Secure payments reach (an ISO 8583 card host, an MPGS gateway, the BEE biller host) with
-- their BINs and the first bank's routes, and the addresses and logins of the AlleRio and BEE hosts.
CREATE TABLE IF NOT EXISTS ConfigurationProfiles (
    Id INT NOT NULL AUTO_INCREMENT,
    CreatedDate DATETIME(3) NULL,
    ConfigurationVersion TEXT NULL,
    LastModifiedDate DATETIME(3) NULL,
    VersionMd5 TEXT NULL,
    CompressedVersionMd5 TEXT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS QROrders (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    mVisaOrderId BIGINT NULL,
    PWMSTxnId INT NULL,
    Validity BIGINT NULL,
    MerchantReference TEXT NULL,
    MerchantRefId INT NULL,
    TerminalNodeId INT NULL,
    OrderId TEXT NULL,
    BillNumber TEXT NULL,
    AdditionalDataField TEXT NULL,
    TransactionId BIGINT NULL,
    TransactionReference TEXT NULL,
    ReqTerminalNodeId INT NULL,
    OrderSource INT NOT NULL DEFAULT 0,
    CreateDate DATETIME(3) NULL,
    PRIMARY KEY (Id)
);

INSERT IGNORE INTO ConfigurationProfiles (Id, CreatedDate, ConfigurationVersion, VersionMd5, CompressedVersionMd5)
VALUES (1, NOW(3), '1', NULL, NULL);
INSERT IGNORE INTO TerminalTemplates (Id, TemplateName, ConfigurationProfile_Id, BankId) VALUES (1, 'Default', 1, 1);
INSERT INTO Hosts (HostRefId, HostId, HostName, ServerIp1, ServerPort1, IsSslEnabled, ConnectionTimeout, ReadTimeout,
                   WriteTimeout, CommunicationMessageFormatId, CommuncationMessageTypeId, BankId, IsGateway)
SELECT v.HostRefId, v.HostId, v.HostName, '127.0.0.1', v.ServerPort1, 0, 10, 30, 30, v.FormatId, v.TypeId, 1, v.IsGateway
FROM (SELECT 30 AS HostRefId, 30 AS HostId, 'Card switch (FD)' AS HostName, 8100 AS ServerPort1, 6 AS FormatId, 1 AS TypeId, 0 AS IsGateway
      UNION ALL SELECT 35, 35, 'MPGS gateway', 8099, 35, 3, 1
      UNION ALL SELECT 40, 40, 'BEE billers', 8098, 36, 3, 0) v
WHERE NOT EXISTS (SELECT 1 FROM Hosts h WHERE h.HostRefId = v.HostRefId);
INSERT INTO HostBINs (HostRefID, BIN, CreateDate)
SELECT v.HostRefID, v.BIN, NOW(3)
FROM (SELECT 30 AS HostRefID, 411111 AS BIN UNION ALL SELECT 30, 400000 UNION ALL SELECT 30, 545454
      UNION ALL SELECT 35, 512345) v
WHERE NOT EXISTS (SELECT 1 FROM HostBINs hb WHERE hb.HostRefID = v.HostRefID AND hb.BIN = v.BIN);
INSERT INTO TransactionRoutes (BankId, HostRefId, Bin)
SELECT 1, v.HostRefId, v.Bin
FROM (SELECT 30 AS HostRefId, '411111' AS Bin UNION ALL SELECT 30, '400000' UNION ALL SELECT 35, '512345') v
WHERE NOT EXISTS (SELECT 1 FROM TransactionRoutes tr WHERE tr.BankId = 1 AND tr.Bin = v.Bin);
INSERT INTO BankHosts (Id, HostRefId, BankId, CreateDate)
SELECT 35, 35, 1, NOW(3) WHERE NOT EXISTS (SELECT 1 FROM BankHosts bh WHERE bh.Id = 35);
INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted, Description)
SELECT NULL, v.ParamKey, v.ParamValue, 1, 0, v.Description
FROM (SELECT 'AlleRioURL' AS ParamKey, 'http://127.0.0.1:8097/allerio/' AS ParamValue, 'Address of the AlleRio API' AS Description
      UNION ALL SELECT 'BEEUserName', 'solranex', 'Login of the middleware at the BEE biller host'
      UNION ALL SELECT 'BEEPassword', 'bee-s3cr3t', 'Password of the middleware at the BEE biller host') v
WHERE NOT EXISTS (SELECT 1 FROM ConfParameters c WHERE c.ParamKey = v.ParamKey AND c.BankId IS NULL);

-- mVisa P2M payments: the payments the mVisa switch sends (the switch's data of each, its orders and its advices),
-- the tokens of the payers' cards, the details of refunds; the mVisa switch (host 'mVisa', message format mVisa,
-- message type Binary: two bytes of length before each message) and the server that keeps its connection; the
-- PayInterface payment page and the tokenization host; the transaction types of reversals.
CREATE TABLE IF NOT EXISTS mVisaTransactions (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    B62 TEXT NULL,
    versions TEXT NULL,
    MerchantType TEXT NULL,
    POSEntryMode TEXT NULL,
    POSCondCode TEXT NULL,
    AcquirerCode TEXT NULL,
    TransactionId BIGINT NULL,
    mVisaMerchantName TEXT NULL,
    mVisaTerminalName TEXT NULL,
    ConsumerPAN TEXT NULL,
    ReferenceNumber VARCHAR(32) NULL,
    StatusId INT NOT NULL DEFAULT 0,
    IsShadowBalanceUpdated TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (Id),
    KEY IX_mVisaTransactions_TransactionId (TransactionId),
    KEY IX_mVisaTransactions_ReferenceNumber (ReferenceNumber)
);

CREATE TABLE IF NOT EXISTS mVisaOrders (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    Amount DECIMAL(20,4) NOT NULL DEFAULT 0,
    Date DATETIME(3) NOT NULL,
    TerminalNodeId INT NOT NULL,
    OrderId TEXT NULL,
    Status INT NOT NULL DEFAULT 0,
    mVisaTransactionId BIGINT NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS mVisaAdvices (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    RRN VARCHAR(32) NULL,
    CreationDate DATETIME(3) NOT NULL,
    PRIMARY KEY (Id),
    KEY IX_mVisaAdvices_RRN (RRN)
);

CREATE TABLE IF NOT EXISTS TransactionsTokens (
    TransactionsTokenId BIGINT NOT NULL AUTO_INCREMENT,
    OriginalTrxnId BIGINT NOT NULL,
    Token TEXT NULL,
    CreateDate DATETIME(3) NULL,
    PRIMARY KEY (TransactionsTokenId)
);

CREATE TABLE IF NOT EXISTS RefundTransactionDetails (
    Id BIGINT NOT NULL AUTO_INCREMENT,
    RefundReason TEXT NULL,
    RefundSource INT NOT NULL DEFAULT 0,
    RefundUserCreatorId INT NULL,
    OriginalTxnId BIGINT NOT NULL,
    PRIMARY KEY (Id)
);

INSERT INTO Hosts (HostRefId, HostId, HostName, ServerIp1, ServerPort1, IsSslEnabled, ConnectionTimeout, ReadTimeout,
                   WriteTimeout, CommunicationMessageFormatId, CommuncationMessageTypeId, BankId, IsGateway)
SELECT 510, 510, 'mVisa', '127.0.0.1', 8101, 0, 10, 90, 30, 13, 11, 1, 0
FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM Hosts h WHERE h.HostName = 'mVisa');
INSERT INTO ConfParameters (BankId, ParamKey, ParamValue, IsSystem, IsEncrypted, Description)
SELECT NULL, v.ParamKey, v.ParamValue, 1, 0, v.Description
FROM (SELECT 'P2MmVisaTcpListenerIP' AS ParamKey, '127.0.0.1' AS ParamValue, 'Address of the server that keeps the connection with the mVisa switch' AS Description
      UNION ALL SELECT 'P2MmVisaTcpListenerPort', '8090', 'Port of the services of the server that keeps the connection with the mVisa switch'
      UNION ALL SELECT 'PayInterfaceUrl', 'http://127.0.0.1:8103/payinterface/', 'Address of the PayInterface payment page'
      UNION ALL SELECT 'IsUseSignalR', 'true', 'Tell the PayInterface payment page of its paid QR orders'
      UNION ALL SELECT 'TokenizationUrl', 'http://127.0.0.1:8104/tokenization/', 'Address of the tokenization host'
      UNION ALL SELECT 'TokenizationEnabled', 'true', 'Keep a token of the card of each mVisa payment') v
WHERE NOT EXISTS (SELECT 1 FROM ConfParameters c WHERE c.ParamKey = v.ParamKey AND c.BankId IS NULL);
INSERT IGNORE INTO TransactionTypes (TransactionTypeId, TransactionType, MessageTypeID, ProcessingCode, DisplayName, DisplayNameAr, IsRefund) VALUES
    (39, 'mVisaP2MReversal', '420', NULL, 'mVisa P2M Reversal', 'عكس دفع mVisa', 1),
    (1004, 'mVisaAutoReversal', '220', NULL, 'mVisa P2M Auto Reversal', 'عكس تلقائي لدفع mVisa', 1);
