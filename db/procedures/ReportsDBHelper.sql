-- ReportsDBHelper: the fraud reports of a bank. A report cycle (FraudReports) covers one day (ReportDate); the
-- merchant report lists the bank's merchants registered, modified or deleted on that day, the transaction report the
-- transactions made on that day at the bank's terminals (or, without a terminal, of the bank's merchants).
-- ActionType is a Common.Constants.MerchantAction: 1 Register (made that day), 2 Modify (changed that day), 3 Delete
-- (deleted that day). No MDR or acquirer fee is kept per transaction: MDRValue, AcquirerFees and TransactionNetAmount
-- are null, and no NPS card number is kept (NPSEncryptedCardNo null: the report shows the PAN).
DROP PROCEDURE IF EXISTS solranex_FraudReportInsert;
DROP PROCEDURE IF EXISTS solranex_LastFraudReportsByBank;
DROP PROCEDURE IF EXISTS solranex_FraudMerchantReport;
DROP PROCEDURE IF EXISTS solranex_FraudTransactionReport;
DELIMITER $$
CREATE PROCEDURE solranex_FraudReportInsert(IN InsertionDate DATETIME(3), IN BankId BIGINT, IN ReportDate DATETIME(3))
BEGIN
    INSERT INTO FraudReports (InsertionDate, BankId, ReportDate) VALUES (IFNULL(InsertionDate, NOW(3)), BankId, ReportDate);
    SELECT LAST_INSERT_ID();
END$$

-- The bank's latest report cycle (the latest report day; of a day, the last made).
CREATE PROCEDURE solranex_LastFraudReportsByBank(IN BankId BIGINT)
BEGIN
    SELECT fr.* FROM FraudReports fr
    WHERE fr.BankId = BankId
    ORDER BY fr.ReportDate DESC, fr.Id DESC
    LIMIT 1;
END$$

CREATE PROCEDURE solranex_FraudMerchantReport(IN BankId BIGINT, IN ByDate DATETIME(3))
BEGIN
    DECLARE dayStart DATETIME(3) DEFAULT DATE(ByDate);
    DECLARE dayEnd DATETIME(3) DEFAULT DATE(ByDate) + INTERVAL 1 DAY;
    SELECT r.* FROM (
        SELECT CASE WHEN m.IsDeleted = 1 AND md.DeletionDate >= dayStart AND md.DeletionDate < dayEnd THEN 3
                    WHEN m.CreationDate >= dayStart AND m.CreationDate < dayEnd THEN 1
                    ELSE 2 END AS ActionType,
               CAST(m.MerchantId AS CHAR) AS MerchantId,
               CAST(COALESCE(pm.MerchantId, am.MerchantId, md.ParentMerchantId, md.AggregatorMerchantId) AS CHAR) AS ParentMerchantID,
               m.AcquirerId AS AcquiringMerchantID, m.MerchantName, cs.Name AS MerchantCity, m.Address1, m.Address2,
               CAST(m.CategoryCodeId AS CHAR) AS MerchantCategoryCode, mcc.CatName AS MerchantCategoryName,
               CAST(m.Lat AS CHAR) AS Latitude, CAST(m.Lang AS CHAR) AS Longitude,
               m.CommercialRegNo AS CommercialRegistrationNumber, m.ContactPersonPhone AS ContactNumber,
               IFNULL(m.CanRefund, 0) AS CanRefund, ms.SettBankAccNumber AS BACC, ms.SettCurrency AS Currency,
               m.IsSVAAccount AS IsSVA, tl.MinTxnAmount AS MinTransactionAmount, tl.MaxTxnLimit AS MaxTransactionAmount,
               tl.MonthlyLimitAmount, tl.DailyLimitAmount, tl.MaxTxnCountDay AS MaxTransactionCountPerDay,
               m.IsTahweel AS TahweelEnabled, m.IsmVisa AS mVisaEnabled, m.IsMeeza AS MeezaEnabled,
               m.IsPayLink AS PayLinkEnabled, m.IsInvoiceCloud AS InvoiceCloud, md.MerchantEmail AS EmailAddress,
               wa.MerchantIdTahweel AS TahweelId, mva.AccountId AS mVisaId, wa.MobileNumber AS TahweelMobileNumber,
               m.IsMDRExp AS MDRExceptional, (m.BankMDRTemplateId IS NOT NULL OR m.IsMDRExp = 1) AS MDREnabled,
               m.CreationDate, maker.UserName AS CreationUser, approver.UserName AS ApprovedBy,
               m.LastUpdateDate AS LastModificationDate,
               (SELECT COUNT(DISTINCT tm.NodeId) FROM TerminalMerchants tm JOIN Terminals te ON te.NodeId = tm.NodeId
                WHERE tm.MerchantRefId = m.MerchantRefId AND te.IsDeleted = 0) AS NumberOfTerminals,
               (SELECT COUNT(*) FROM MerchantBranches mb WHERE mb.MerchantRefId = m.MerchantRefId AND mb.IsDeleted = 0) AS NumberOfBranches,
               m.IsAggregator, m.AggregatorId, m.MerchantRefId
        FROM Merchants m
        LEFT JOIN MerchantDatas md ON md.Id = (SELECT MAX(md2.Id) FROM MerchantDatas md2 WHERE md2.MerchantRefId = m.MerchantRefId)
        LEFT JOIN Merchants pm ON pm.MerchantRefId = m.MerchantParentId
        LEFT JOIN Merchants am ON am.MerchantRefId = m.AggregatorId
        LEFT JOIN CountryStates cs ON cs.Id = m.StateId
        LEFT JOIN MerchantCategoryCodes mcc ON mcc.Id = m.CategoryCodeId
        LEFT JOIN MerchantSettlements ms ON ms.Id = m.SettlementId
        LEFT JOIN TransactionLimits tl ON tl.Id = m.TransactionLimitId
        LEFT JOIN WalletAccounts wa ON wa.Id = m.WalletAccountId
        LEFT JOIN mVisaAccounts mva ON mva.Id = m.mVisaAccountId
        LEFT JOIN UserProfiles maker ON maker.UserId = md.MakerUserId
        LEFT JOIN UserProfiles approver ON approver.UserId = md.ApprovalUserId
        WHERE m.BankId = BankId
          AND ((m.CreationDate >= dayStart AND m.CreationDate < dayEnd)
               OR (m.LastUpdateDate >= dayStart AND m.LastUpdateDate < dayEnd)
               OR (m.IsDeleted = 1 AND md.DeletionDate >= dayStart AND md.DeletionDate < dayEnd))) r
    ORDER BY r.ActionType, r.MerchantRefId;
END$$

CREATE PROCEDURE solranex_FraudTransactionReport(IN BankId BIGINT, IN ByDate DATETIME(3))
BEGIN
    DECLARE dayStart DATETIME(3) DEFAULT DATE(ByDate);
    DECLARE dayEnd DATETIME(3) DEFAULT DATE(ByDate) + INTERVAL 1 DAY;
    SELECT CAST(COALESCE(t.MerchantId, m.MerchantId) AS CHAR) AS MerchantId,
           COALESCE(CAST(t.AcquirerId AS CHAR), m.AcquirerId) AS AcquirerID,
           t.ID AS SystemTransactionID, t.Date AS TransactionDate, t.CardNo AS PAN, CAST(t.CurrencyId AS CHAR) AS Currency,
           CAST(t.TerminalId AS CHAR) AS TerminalID,
           IF(t.TerminalTypeId > 0, t.TerminalTypeId, IFNULL(te.TerminalTypeId, 0)) AS TerminalType,
           t.AuthCode AS AuthResponseCode, t.TxnTypeId AS TransactionType, t.OriginalTxnId AS OriginalTransactionID,
           t.Amount AS TransactionAmount, IFNULL(t.TipAmount, 0) + IFNULL(t.FeeAmount, 0) AS TipsorConvFees,
           CAST(NULL AS DECIMAL(20,4)) AS MDRValue, CAST(NULL AS DECIMAL(20,4)) AS AcquirerFees,
           IFNULL(t.Amount, 0) + IFNULL(t.TipAmount, 0) + IFNULL(t.FeeAmount, 0) AS ConsumerAmount,
           CAST(NULL AS DECIMAL(20,4)) AS TransactionNetAmount,
           CAST(t.RRN AS CHAR) AS NetworkReferenceNumber, CAST(NULL AS CHAR) AS NPSEncryptedCardNo
    FROM Transactions t
    LEFT JOIN Terminals te ON te.NodeId = t.TerminalNodeId
    LEFT JOIN Merchants m ON m.MerchantRefId = t.MerchantRefId
    WHERE t.Date >= dayStart AND t.Date < dayEnd
      AND IFNULL(te.BankId, m.BankId) = BankId
    ORDER BY t.Date, t.ID;
END$$
DELIMITER ;
