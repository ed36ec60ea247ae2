-- TransactionDBHelper (the dashboard's and the terminal activity's procedures). A transaction belongs to the bank of
-- its terminal (Terminals.BankId) or, without a terminal, of its merchant; to a branch when it names it
-- (Transactions.MerchantBranchId) or, naming none, when its terminal is the branch's (TerminalMerchants). Approved:
-- ResponseCode 0; declined: any other or none. Amounts are in minor units. A BankId of 0 takes in every bank.
DROP PROCEDURE IF EXISTS solranex_TransactionSelectByBank;
DROP PROCEDURE IF EXISTS solranex_DashboardFetchActiveTerm;
DROP PROCEDURE IF EXISTS solranex_TransactionsSearchForDashBoard_Indexed;
DROP PROCEDURE IF EXISTS solranex_DashboardFetch;
DROP PROCEDURE IF EXISTS solranex_DashboardMerchantFetchTxn;
DROP PROCEDURE IF EXISTS solranex_DashboardMerchantFetchTerminal;
DROP PROCEDURE IF EXISTS solranex_DashboardTermFetch;
DROP PROCEDURE IF EXISTS solranex_DashboardMerchantFetch;
DELIMITER $$
-- The bank's transactions from fromDate to toDate (either may be null; a toDate without a time of day takes in that
-- whole day); isDeletedTerminals (null: any) keeps to transactions of deleted or of not deleted terminals.
CREATE PROCEDURE solranex_TransactionSelectByBank(IN bankId BIGINT, IN fromDate DATETIME(3), IN toDate DATETIME(3),
    IN isDeletedTerminals TINYINT(1))
BEGIN
    SELECT t.*
    FROM Transactions t
    LEFT JOIN Terminals te ON te.NodeId = t.TerminalNodeId
    LEFT JOIN Merchants m ON m.MerchantRefId = t.MerchantRefId
    WHERE (IFNULL(bankId, 0) = 0 OR IFNULL(te.BankId, m.BankId) = bankId)
      AND (fromDate IS NULL OR t.Date >= fromDate)
      AND (toDate IS NULL OR t.Date < IF(TIME(toDate) = '00:00:00', toDate + INTERVAL 1 DAY, toDate + INTERVAL 1 MICROSECOND))
      AND (isDeletedTerminals IS NULL OR te.IsDeleted = isDeletedTerminals)
    ORDER BY t.Date, t.ID;
END$$

-- Per terminal of the bank (not deleted) that has transactions from StartDate to EndDate: their number and their
-- amount with tips.
CREATE PROCEDURE solranex_DashboardFetchActiveTerm(IN StartDate DATETIME(3), IN EndDate DATETIME(3), IN BankId BIGINT)
BEGIN
    SELECT t.TerminalNodeId, COUNT(*) AS TotalCount, SUM(IFNULL(t.Amount, 0) + IFNULL(t.TipAmount, 0)) AS TotalAmount
    FROM Transactions t
    JOIN Terminals te ON te.NodeId = t.TerminalNodeId
    WHERE te.IsDeleted = 0 AND (IFNULL(BankId, 0) = 0 OR te.BankId = BankId)
      AND t.Date >= StartDate AND t.Date <= EndDate
    GROUP BY t.TerminalNodeId
    ORDER BY t.TerminalNodeId;
END$$

-- Transactions from startDate to endDate (a endDate without a time of day takes in that whole day) of the bank, the
-- merchant, the branch and with the response code given (null: any). One page; TotalAmount is the amount of all
-- the transactions found.
CREATE PROCEDURE solranex_TransactionsSearchForDashBoard_Indexed(IN DisplayLength INT, IN DisplayStart INT,
    IN SortCol VARCHAR(128), IN SortDir VARCHAR(8), IN bankId BIGINT, IN MerchantRefID INT, IN ResponseCode INT,
    IN startDate DATETIME(3), IN endDate DATETIME(3), IN MerchantBranchId BIGINT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT t.ID, t.Date, t.Amount, IFNULL(t.MerchantRefId, 0) AS MerchantRefId, t.ResponseCode, t.TxnTypeId,
               IF(t.TerminalTypeId > 0, t.TerminalTypeId, IFNULL(te.TerminalTypeId, 0)) AS TerminalTypeId,
               t.FeeAmount, t.TipAmount, t.IsRefund, t.IsCaptured, t.MerchantId, t.TerminalId,
               IFNULL(t.TransactionMethodId, 0) AS TransactionMethodId,
               SUM(IFNULL(t.Amount, 0)) OVER () AS TotalAmount
        FROM Transactions t
        LEFT JOIN Terminals te ON te.NodeId = t.TerminalNodeId
        LEFT JOIN Merchants m ON m.MerchantRefId = t.MerchantRefId
        WHERE (IFNULL(bankId, 0) = 0 OR IFNULL(te.BankId, m.BankId) = bankId)
          AND (IFNULL(MerchantRefID, 0) = 0 OR t.MerchantRefId = MerchantRefID)
          AND (IFNULL(MerchantBranchId, 0) = 0 OR t.MerchantBranchId = MerchantBranchId
               OR (t.MerchantBranchId IS NULL AND EXISTS (SELECT 1 FROM TerminalMerchants tm
                   WHERE tm.NodeId = t.TerminalNodeId AND tm.MerchantBranchId = MerchantBranchId)))
          AND (ResponseCode IS NULL OR t.ResponseCode = ResponseCode)
          AND (startDate IS NULL OR t.Date >= startDate)
          AND (endDate IS NULL OR t.Date < IF(TIME(endDate) = '00:00:00', endDate + INTERVAL 1 DAY, endDate + INTERVAL 1 MICROSECOND));
    CALL solranex_PageResult(SortCol, IF(IFNULL(SortCol, '') = '', 'desc', SortDir), DisplayStart, DisplayLength, 'Date');
END$$

-- The bank's approved (IsApproved) or declined transactions from StartDate to EndDate, per day: number and amount.
CREATE PROCEDURE solranex_DashboardFetch(IN StartDate DATETIME(3), IN EndDate DATETIME(3), IN IsApproved TINYINT(1),
    IN BankId BIGINT)
BEGIN
    SELECT CAST(DATE(t.Date) AS DATETIME) AS Date, COUNT(*) AS TotalCount, SUM(IFNULL(t.Amount, 0)) AS TotalAmount
    FROM Transactions t
    LEFT JOIN Terminals te ON te.NodeId = t.TerminalNodeId
    LEFT JOIN Merchants m ON m.MerchantRefId = t.MerchantRefId
    WHERE (IFNULL(BankId, 0) = 0 OR IFNULL(te.BankId, m.BankId) = BankId)
      AND t.Date >= StartDate AND t.Date <= EndDate
      AND (IFNULL(t.ResponseCode, -1) = 0) = IFNULL(IsApproved, 0)
    GROUP BY DATE(t.Date)
    ORDER BY DATE(t.Date);
END$$

-- The merchant's (MerchantRefID) or the branch's (MerchantBranchId) transactions from StartDate to EndDate, approved,
-- declined or all (IsApproved null), per day: number and amount.
CREATE PROCEDURE solranex_DashboardMerchantFetchTxn(IN StartDate DATETIME(3), IN EndDate DATETIME(3), IN MerchantRefID INT,
    IN MerchantBranchId BIGINT, IN IsApproved TINYINT(1))
BEGIN
    SELECT CAST(DATE(t.Date) AS DATETIME) AS Date, COUNT(*) AS TotalCount, SUM(IFNULL(t.Amount, 0)) AS TotalAmount
    FROM Transactions t
    WHERE (IFNULL(MerchantRefID, 0) = 0 OR t.MerchantRefId = MerchantRefID)
      AND (IFNULL(MerchantBranchId, 0) = 0 OR t.MerchantBranchId = MerchantBranchId
           OR (t.MerchantBranchId IS NULL AND EXISTS (SELECT 1 FROM TerminalMerchants tm
               WHERE tm.NodeId = t.TerminalNodeId AND tm.MerchantBranchId = MerchantBranchId)))
      AND (IFNULL(MerchantRefID, 0) <> 0 OR IFNULL(MerchantBranchId, 0) <> 0)
      AND t.Date >= StartDate AND t.Date <= EndDate
      AND (IsApproved IS NULL OR (IFNULL(t.ResponseCode, -1) = 0) = IsApproved)
    GROUP BY DATE(t.Date)
    ORDER BY DATE(t.Date);
END$$

-- The merchant's or the branch's transactions from StartDate to EndDate, per terminal and hour: number and amount.
CREATE PROCEDURE solranex_DashboardMerchantFetchTerminal(IN StartDate DATETIME(3), IN EndDate DATETIME(3),
    IN MerchantRefID INT, IN MerchantBranchId BIGINT)
BEGIN
    SELECT CAST(t.TerminalId AS SIGNED) AS TerminalId,
           CAST(DATE_FORMAT(t.Date, '%Y-%m-%d %H:00:00') AS DATETIME) AS Date,
           COUNT(*) AS TotalCount, SUM(IFNULL(t.Amount, 0)) AS TotalAmount
    FROM Transactions t
    WHERE (IFNULL(MerchantRefID, 0) = 0 OR t.MerchantRefId = MerchantRefID)
      AND (IFNULL(MerchantBranchId, 0) = 0 OR t.MerchantBranchId = MerchantBranchId
           OR (t.MerchantBranchId IS NULL AND EXISTS (SELECT 1 FROM TerminalMerchants tm
               WHERE tm.NodeId = t.TerminalNodeId AND tm.MerchantBranchId = MerchantBranchId)))
      AND (IFNULL(MerchantRefID, 0) <> 0 OR IFNULL(MerchantBranchId, 0) <> 0)
      AND t.Date >= StartDate AND t.Date <= EndDate
    GROUP BY CAST(t.TerminalId AS SIGNED), DATE_FORMAT(t.Date, '%Y-%m-%d %H:00:00')
    ORDER BY 1, 2;
END$$

-- The bank's approved (IsApproved) or declined transactions from StartDate to EndDate, per terminal type and day.
CREATE PROCEDURE solranex_DashboardTermFetch(IN StartDate DATETIME(3), IN EndDate DATETIME(3), IN IsApproved TINYINT(1),
    IN BankId BIGINT)
BEGIN
    SELECT r.TerminalTypeId, r.Date, COUNT(*) AS TotalCount
    FROM (SELECT IF(t.TerminalTypeId > 0, t.TerminalTypeId, IFNULL(te.TerminalTypeId, 0)) AS TerminalTypeId,
                 CAST(DATE(t.Date) AS DATETIME) AS Date
          FROM Transactions t
          LEFT JOIN Terminals te ON te.NodeId = t.TerminalNodeId
          LEFT JOIN Merchants m ON m.MerchantRefId = t.MerchantRefId
          WHERE (IFNULL(BankId, 0) = 0 OR IFNULL(te.BankId, m.BankId) = BankId)
            AND t.Date >= StartDate AND t.Date <= EndDate
            AND (IFNULL(t.ResponseCode, -1) = 0) = IFNULL(IsApproved, 0)) r
    GROUP BY r.Date, r.TerminalTypeId
    ORDER BY r.Date, r.TerminalTypeId;
END$$

-- The bank's approved (IsApproved) or declined transactions from StartDate to EndDate, per merchant (its merchant id)
-- and day: number and amount.
CREATE PROCEDURE solranex_DashboardMerchantFetch(IN StartDate DATETIME(3), IN EndDate DATETIME(3), IN IsApproved TINYINT(1),
    IN BankId BIGINT)
BEGIN
    SELECT r.MerchantID, r.Date, COUNT(*) AS TotalCount, SUM(r.Amount) AS TotalAmount
    FROM (SELECT CAST(COALESCE(m.MerchantId, t.MerchantId, 0) AS SIGNED) AS MerchantID, CAST(DATE(t.Date) AS DATETIME) AS Date,
                 IFNULL(t.Amount, 0) AS Amount
          FROM Transactions t
          LEFT JOIN Terminals te ON te.NodeId = t.TerminalNodeId
          LEFT JOIN Merchants m ON m.MerchantRefId = t.MerchantRefId
          WHERE (IFNULL(BankId, 0) = 0 OR IFNULL(te.BankId, m.BankId) = BankId)
            AND t.Date >= StartDate AND t.Date <= EndDate
            AND (IFNULL(t.ResponseCode, -1) = 0) = IFNULL(IsApproved, 0)) r
    GROUP BY r.MerchantID, r.Date
    ORDER BY r.MerchantID, r.Date;
END$$
DELIMITER ;

-- A new transaction (SaveTransaction without an ID); returns its ID.
DROP PROCEDURE IF EXISTS solranex_TransactionInsert;
DELIMITER $$
CREATE PROCEDURE solranex_TransactionInsert(IN EncryptedTrach2 TEXT, IN Date DATETIME(3), IN Amount DECIMAL(20,4),
    IN CVV2 SMALLINT, IN AcquirerID INT, IN MerchantName TEXT, IN Mobile TEXT, IN CardNo TEXT, IN email TEXT,
    IN signature LONGBLOB, IN POSConditionCode TEXT, IN BatchNo INT, IN isOfflinePinValid TINYINT(1),
    IN isOnlinePinValid TINYINT(1), IN ISO TEXT, IN MerchantRefID INT, IN ResponseCode INT, IN AuthCode TEXT,
    IN RRN DECIMAL(20,0), IN HostDate DATETIME(3), IN TerminalID DECIMAL(20,0), IN TerminalNodeId INT,
    IN CurrencyID SMALLINT, IN TransactionMethodID INT, IN TxnTypeId INT, IN HostRefID INT, IN MerchantID DECIMAL(20,0),
    IN CardHolderName TEXT, IN ApplicationID TEXT, IN ApplicationName TEXT, IN ApplicationLabel TEXT, IN Lat DOUBLE,
    IN Lng DOUBLE, IN SettlementID INT, IN URN TEXT, IN ExternalReceiptNo TEXT, IN STAN TEXT, IN ReceiptToken TEXT,
    IN Reported INT, IN InstallCampaign TEXT, IN DCCTxnId BIGINT, IN IsRefunded TINYINT(1), IN OrderId TEXT,
    IN InvoiceNumber TEXT, IN InvoiceReference1 TEXT, IN InvoiceReference2 TEXT, IN InvoiceReference3 TEXT,
    IN ExtraInformation TEXT, IN TahweelSchemeName TEXT, IN OriginalTxnId BIGINT, IN AggregatorId INT,
    IN MerchantBranchId BIGINT)
BEGIN
    INSERT INTO Transactions (EncryptedTrach2, Date, Amount, CVV2, AcquirerId, MerchantName, Mobile, CardNo, Email,
        Signature, PosConditionCode, BatchNo, IsOfflinePinValid, IsOnlinePinValid, Iso, MerchantRefId, ResponseCode,
        AuthCode, RRN, HostDate, TerminalId, TerminalNodeId, CurrencyId, TransactionMethodId, TxnTypeId, HostRefId,
        MerchantId, CardHolderName, ApplicationId, ApplicationName, ApplicationLabel, Lat, Lng, SettlementId, URN,
        ExternalReceiptNo, STAN, ReceiptToken, Reported, InstallCampaign, DCCTxnId, IsRefunded, OrderId, InvoiceNumber,
        InvoiceReference1, InvoiceReference2, InvoiceReference3, ExtraInformation, TahweelSchemeName, OriginalTxnId,
        AggregatorId, MerchantBranchId)
    VALUES (EncryptedTrach2, Date, Amount, CVV2, AcquirerID, MerchantName, Mobile, CardNo, email,
        signature, POSConditionCode, BatchNo, isOfflinePinValid, isOnlinePinValid, ISO, MerchantRefID, ResponseCode,
        AuthCode, RRN, HostDate, IFNULL(TerminalID, 0), TerminalNodeId, CurrencyID, TransactionMethodID, IFNULL(TxnTypeId, 0),
        HostRefID, MerchantID, CardHolderName, ApplicationID, ApplicationName, ApplicationLabel, Lat, Lng, SettlementID, URN,
        ExternalReceiptNo, STAN, ReceiptToken, IFNULL(Reported, 0), InstallCampaign, DCCTxnId, IFNULL(IsRefunded, 0),
        OrderId, InvoiceNumber, InvoiceReference1, InvoiceReference2, InvoiceReference3, ExtraInformation,
        TahweelSchemeName, OriginalTxnId, AggregatorId, MerchantBranchId);
    SELECT LAST_INSERT_ID();
END$$
DELIMITER ;

-- Merchant management
DROP PROCEDURE IF EXISTS solranex_TransactionSelect;
DELIMITER $$
CREATE PROCEDURE solranex_TransactionSelect(IN ID BIGINT)
BEGIN
    SELECT t.* FROM Transactions t WHERE t.ID = ID;
END$$
DELIMITER ;

-- Terminal (Cube) jobs: a transaction saved again (its signature, its type), the terminal's searches.
DROP PROCEDURE IF EXISTS solranex_TransactionUpdate;
DROP PROCEDURE IF EXISTS solranex_TransactionSelectByRRN;
DROP PROCEDURE IF EXISTS solranex_TransactionSelectByExternalReceiptNumberAndTerminal;
DROP PROCEDURE IF EXISTS solranex_LastTransactionByMerchantRefId;
DROP PROCEDURE IF EXISTS solranex_LastTransactionIncludeQR;
DROP PROCEDURE IF EXISTS solranex_TransactionsFetchByDate;
DROP PROCEDURE IF EXISTS solranex_TransactionForUpdateSignature;
DROP PROCEDURE IF EXISTS solranex_LastStanForTransaction;
DELIMITER $$
CREATE PROCEDURE solranex_TransactionUpdate(IN ID BIGINT, IN EncryptedTrach2 TEXT, IN Date DATETIME(3), IN Amount DECIMAL(20,4),
    IN CVV2 SMALLINT, IN AcquirerID INT, IN MerchantName TEXT, IN Mobile TEXT, IN CardNo TEXT, IN email TEXT,
    IN signature LONGBLOB, IN POSConditionCode TEXT, IN BatchNo INT, IN isOfflinePinValid TINYINT(1),
    IN isOnlinePinValid TINYINT(1), IN ISO TEXT, IN MerchantRefID INT, IN ResponseCode INT, IN AuthCode TEXT,
    IN RRN DECIMAL(20,0), IN HostDate DATETIME(3), IN TerminalID DECIMAL(20,0), IN TerminalNodeId INT,
    IN CurrencyID SMALLINT, IN TransactionMethodID INT, IN TxnTypeId INT, IN HostRefID INT, IN MerchantID DECIMAL(20,0),
    IN CardHolderName TEXT, IN ApplicationID TEXT, IN ApplicationName TEXT, IN ApplicationLabel TEXT, IN Lat DOUBLE,
    IN Lng DOUBLE, IN SettlementID INT, IN URN TEXT, IN ExternalReceiptNo TEXT, IN STAN TEXT, IN ReceiptToken TEXT,
    IN Reported INT, IN InstallCampaign TEXT, IN DCCTxnId BIGINT, IN IsRefunded TINYINT(1), IN OrderId TEXT,
    IN InvoiceNumber TEXT, IN InvoiceReference1 TEXT, IN InvoiceReference2 TEXT, IN InvoiceReference3 TEXT,
    IN ExtraInformation TEXT, IN TahweelSchemeName TEXT, IN OriginalTxnId BIGINT, IN AggregatorId INT, IN IsCaptured TINYINT(1),
    IN MerchantBranchId BIGINT)
BEGIN
    UPDATE Transactions t
    SET t.EncryptedTrach2 = EncryptedTrach2, t.Date = Date, t.Amount = Amount, t.CVV2 = CVV2, t.AcquirerId = AcquirerID,
        t.MerchantName = MerchantName, t.Mobile = Mobile, t.CardNo = CardNo, t.Email = email, t.Signature = signature,
        t.PosConditionCode = POSConditionCode, t.BatchNo = BatchNo, t.IsOfflinePinValid = isOfflinePinValid,
        t.IsOnlinePinValid = isOnlinePinValid, t.Iso = ISO, t.MerchantRefId = MerchantRefID, t.ResponseCode = ResponseCode,
        t.AuthCode = AuthCode, t.RRN = RRN, t.HostDate = HostDate, t.TerminalId = IFNULL(TerminalID, 0),
        t.TerminalNodeId = TerminalNodeId, t.CurrencyId = CurrencyID, t.TransactionMethodId = TransactionMethodID,
        t.TxnTypeId = IFNULL(TxnTypeId, 0), t.HostRefId = HostRefID, t.MerchantId = MerchantID, t.CardHolderName = CardHolderName,
        t.ApplicationId = ApplicationID, t.ApplicationName = ApplicationName, t.ApplicationLabel = ApplicationLabel, t.Lat = Lat,
        t.Lng = Lng, t.SettlementId = SettlementID, t.URN = URN, t.ExternalReceiptNo = ExternalReceiptNo, t.STAN = STAN,
        t.ReceiptToken = ReceiptToken, t.Reported = IFNULL(Reported, 0), t.InstallCampaign = InstallCampaign, t.DCCTxnId = DCCTxnId,
        t.IsRefunded = IFNULL(IsRefunded, 0), t.OrderId = OrderId, t.InvoiceNumber = InvoiceNumber,
        t.InvoiceReference1 = InvoiceReference1, t.InvoiceReference2 = InvoiceReference2, t.InvoiceReference3 = InvoiceReference3,
        t.ExtraInformation = ExtraInformation, t.TahweelSchemeName = TahweelSchemeName, t.OriginalTxnId = OriginalTxnId,
        t.AggregatorId = AggregatorId, t.IsCaptured = IsCaptured, t.MerchantBranchId = MerchantBranchId
    WHERE t.ID = ID;
    SELECT ID;
END$$

-- The transaction of a retrieval reference number (of a terminal, an invoice, a merchant where given).
CREATE PROCEDURE solranex_TransactionSelectByRRN(IN RRN TEXT, IN TermID DECIMAL(20,0), IN InvoiceNumber TEXT, IN MerchantRefId INT)
BEGIN
    SELECT t.*, c.Describtion AS Currency FROM Transactions t LEFT JOIN Currencies c ON c.Id = t.CurrencyId
    WHERE t.RRN = RRN AND (TermID IS NULL OR t.TerminalId = TermID) AND (InvoiceNumber IS NULL OR t.InvoiceNumber = InvoiceNumber)
      AND (MerchantRefId IS NULL OR t.MerchantRefId = MerchantRefId)
    ORDER BY t.ID DESC LIMIT 1;
END$$

CREATE PROCEDURE solranex_TransactionSelectByExternalReceiptNumberAndTerminal(IN externalReceiptNumber TEXT, IN TermID DECIMAL(20,0))
BEGIN
    SELECT t.*, c.Describtion AS Currency FROM Transactions t LEFT JOIN Currencies c ON c.Id = t.CurrencyId
    WHERE t.ExternalReceiptNo = externalReceiptNumber AND (TermID IS NULL OR t.TerminalId = TermID)
    ORDER BY t.ID DESC LIMIT 1;
END$$

-- The last transaction of a merchant (by its merchant id), of a terminal where given.
CREATE PROCEDURE solranex_LastTransactionByMerchantRefId(IN MerchantId DECIMAL(20,0), IN TerminalId DECIMAL(20,0))
BEGIN
    SELECT t.*, c.Describtion AS Currency FROM Transactions t LEFT JOIN Currencies c ON c.Id = t.CurrencyId
    WHERE t.MerchantId = MerchantId AND (TerminalId IS NULL OR t.TerminalId = TerminalId)
    ORDER BY t.ID DESC LIMIT 1;
END$$

-- The last transaction of a terminal with a merchant, its QR payments included.
CREATE PROCEDURE solranex_LastTransactionIncludeQR(IN merchantRefId INT, IN terminalNodeId INT)
BEGIN
    SELECT t.*, c.Describtion AS Currency FROM Transactions t LEFT JOIN Currencies c ON c.Id = t.CurrencyId
    WHERE t.MerchantRefId = merchantRefId AND t.TerminalNodeId = terminalNodeId
    ORDER BY t.ID DESC LIMIT 1;
END$$

-- Transactions between two dates that match every filter given (null or 0 leaves a filter out; IDs: transaction type
-- ids, "1,2,3", unless AllTypes), one page of them, each with the totals of the approved sales, voids and refunds.
CREATE PROCEDURE solranex_TransactionsFetchByDate(IN DisplayLength INT, IN DisplayStart INT, IN SortCol VARCHAR(128),
    IN SortDir VARCHAR(8), IN bankId BIGINT, IN HostRefId INT, IN SettlementID INT, IN MerchantRefID INT, IN BatchNumber INT,
    IN ResponseCode INT, IN TerminalID DECIMAL(20,0), IN minAmount DECIMAL(20,4), IN MaxAmount DECIMAL(20,4),
    IN startDate DATETIME(3), IN endDate DATETIME(3), IN CardNumber TEXT, IN MerchantName TEXT, IN STAN TEXT, IN URN TEXT,
    IN TransactionTypeId INT, IN TranID BIGINT, IN MerchantBranchId BIGINT, IN ExternalReceiptNumber TEXT, IN IsOffline TINYINT(1),
    IN Mobile TEXT, IN AllTypes TINYINT(1), IN IDs TEXT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
    CREATE TEMPORARY TABLE SearchResult AS
        SELECT t.*, c.Describtion AS Currency, h.HostName, rc.Description AS TransactionResponseCode
        FROM Transactions t
             LEFT JOIN Currencies c ON c.Id = t.CurrencyId
             LEFT JOIN Hosts h ON h.HostRefId = t.HostRefId
             LEFT JOIN TransactionResponseCodes rc ON rc.Code = t.ResponseCode
             LEFT JOIN Merchants m ON m.MerchantRefId = t.MerchantRefId
        WHERE (startDate IS NULL OR t.Date >= startDate) AND (endDate IS NULL OR t.Date <= endDate)
          AND (IFNULL(bankId, 0) = 0 OR m.BankId = bankId) AND (IFNULL(HostRefId, 0) = 0 OR t.HostRefId = HostRefId)
          AND (IFNULL(SettlementID, 0) = 0 OR t.SettlementId = SettlementID)
          AND (IFNULL(MerchantRefID, 0) = 0 OR t.MerchantRefId = MerchantRefID)
          AND (IFNULL(BatchNumber, 0) = 0 OR t.BatchNo = BatchNumber) AND (ResponseCode IS NULL OR t.ResponseCode = ResponseCode)
          AND (IFNULL(TerminalID, 0) = 0 OR t.TerminalId = TerminalID)
          AND (IFNULL(minAmount, 0) = 0 OR t.Amount >= minAmount) AND (IFNULL(MaxAmount, 0) = 0 OR t.Amount <= MaxAmount)
          AND (IFNULL(CardNumber, '') = '' OR t.CardNo LIKE CONCAT('%', CardNumber, '%'))
          AND (IFNULL(MerchantName, '') = '' OR t.MerchantName LIKE CONCAT('%', MerchantName, '%'))
          AND (IFNULL(STAN, '') = '' OR t.STAN = STAN) AND (IFNULL(URN, '') = '' OR t.URN = URN)
          AND (IFNULL(TransactionTypeId, 0) = 0 OR t.TxnTypeId = TransactionTypeId) AND (IFNULL(TranID, 0) = 0 OR t.ID = TranID)
          AND (IFNULL(MerchantBranchId, 0) = 0 OR t.MerchantBranchId = MerchantBranchId)
          AND (IFNULL(ExternalReceiptNumber, '') = '' OR t.ExternalReceiptNo = ExternalReceiptNumber)
          AND (IFNULL(Mobile, '') = '' OR t.Mobile = Mobile)
          AND (IFNULL(AllTypes, 0) = 1 OR IFNULL(IDs, '') = '' OR FIND_IN_SET(t.TxnTypeId, IDs) > 0);
    ALTER TABLE SearchResult
        ADD COLUMN TotalCountApprovedSale INT, ADD COLUMN TotalAmntApprovedSale DECIMAL(20,4),
        ADD COLUMN TotalCountApprovedVoid INT, ADD COLUMN TotalAmntApprovedVoid DECIMAL(20,4),
        ADD COLUMN TotalCountApprovedRefund INT, ADD COLUMN TotalAmntApprovedRefund DECIMAL(20,4);
    SELECT SUM(r.ResponseCode = 0 AND r.TxnTypeId = 1), IFNULL(SUM(IF(r.ResponseCode = 0 AND r.TxnTypeId = 1, r.Amount, 0)), 0),
           SUM(r.ResponseCode = 0 AND r.TxnTypeId = 3), IFNULL(SUM(IF(r.ResponseCode = 0 AND r.TxnTypeId = 3, r.Amount, 0)), 0),
           SUM(r.ResponseCode = 0 AND r.TxnTypeId = 2), IFNULL(SUM(IF(r.ResponseCode = 0 AND r.TxnTypeId = 2, r.Amount, 0)), 0)
    INTO @sales, @salesAmount, @voids, @voidsAmount, @refunds, @refundsAmount
    FROM SearchResult r;
    UPDATE SearchResult r
    SET r.TotalCountApprovedSale = IFNULL(@sales, 0), r.TotalAmntApprovedSale = @salesAmount,
        r.TotalCountApprovedVoid = IFNULL(@voids, 0), r.TotalAmntApprovedVoid = @voidsAmount,
        r.TotalCountApprovedRefund = IFNULL(@refunds, 0), r.TotalAmntApprovedRefund = @refundsAmount;
    CALL solranex_PageResult(SortCol, SortDir, DisplayStart, DisplayLength, 'ID');
END$$

-- The approved transaction a terminal took a signature for.
CREATE PROCEDURE solranex_TransactionForUpdateSignature(IN STAN TEXT, IN MerchantID DECIMAL(20,0), IN TerminalID DECIMAL(20,0),
    IN BatchNo INT, IN AuthCode TEXT, IN RRN DECIMAL(20,0))
BEGIN
    SELECT t.* FROM Transactions t
    WHERE t.STAN = STAN AND t.MerchantId = MerchantID AND t.TerminalId = TerminalID AND IFNULL(t.BatchNo, 0) = IFNULL(BatchNo, 0)
      AND IFNULL(t.AuthCode, '') = IFNULL(AuthCode, '') AND t.RRN = RRN
    ORDER BY t.ID DESC LIMIT 1;
END$$

-- The highest STAN of a terminal's batch with a merchant (above the given one, where given).
CREATE PROCEDURE solranex_LastStanForTransaction(IN MerchantRefId INT, IN NodeId INT, IN BatchId INT, IN stan TEXT)
BEGIN
    SELECT t.STAN FROM Transactions t
    WHERE t.MerchantRefId = MerchantRefId AND t.TerminalNodeId = NodeId AND t.BatchNo = BatchId
      AND (stan IS NULL OR CAST(t.STAN AS UNSIGNED) > CAST(stan AS UNSIGNED))
    ORDER BY CAST(t.STAN AS UNSIGNED) DESC LIMIT 1;
END$$
DELIMITER ;

-- mVisa P2M payments: the transactions made on another (its reversals, refunds), whether a transaction was
-- reported to its merchant.
DROP PROCEDURE IF EXISTS solranex_TransactionSelectByOriginalTxnId;
DROP PROCEDURE IF EXISTS solranex_UpdateTransactionReportedState;
DELIMITER $$
CREATE PROCEDURE solranex_TransactionSelectByOriginalTxnId(IN OriginalTxnId BIGINT)
BEGIN
    SELECT t.* FROM Transactions t WHERE t.OriginalTxnId = OriginalTxnId ORDER BY t.ID;
END$$

CREATE PROCEDURE solranex_UpdateTransactionReportedState(IN ID BIGINT, IN Reported INT)
BEGIN
    UPDATE Transactions t SET t.Reported = Reported WHERE t.ID = ID;
    SELECT ID;
END$$
DELIMITER ;
