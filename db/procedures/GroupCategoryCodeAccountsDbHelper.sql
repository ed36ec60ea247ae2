-- GroupCategoryCodeAccountsDbHelper
DROP PROCEDURE IF EXISTS solranex_GroupCategoryCodeAccountsInsert;
DROP PROCEDURE IF EXISTS solranex_GroupCategoryCodeAccountsUpdate;
DROP PROCEDURE IF EXISTS solranex_GetGroupCategoryCodeAccountsByGroupId;
DROP PROCEDURE IF EXISTS solranex_GetGroupCategoryCodeAccountsByGroupIdAndBankId;
DELIMITER $$
CREATE PROCEDURE solranex_GroupCategoryCodeAccountsInsert(IN GroupId BIGINT, IN CyberSourceAccountId BIGINT,
    IN MIGSAccountId BIGINT, IN MPGSAccountId BIGINT, IN PayLinkEnabled TINYINT(1), IN EnForce3DS TINYINT(1),
    IN IsTokenized TINYINT(1), IN TokenizationType INT, IN InvoiceCloudEnable TINYINT(1), IN SettlementCurrency INT,
    IN MomopayEnable TINYINT(1), IN NotifyURL TEXT)
BEGIN
    INSERT INTO GroupCategoryCodeAccounts (GroupId, CyberSourceAccountId, MIGSAccountId, MPGSAccountId, PayLinkEnabled,
                                           EnForce3DS, IsTokenized, TokenizationType, InvoiceCloudEnable,
                                           SettlementCurrency, MomopayEnable, NotifyURL)
    VALUES (GroupId, CyberSourceAccountId, MIGSAccountId, MPGSAccountId, IFNULL(PayLinkEnabled, 0),
            IFNULL(EnForce3DS, 0), IFNULL(IsTokenized, 0), TokenizationType, IFNULL(InvoiceCloudEnable, 0),
            IFNULL(SettlementCurrency, 0), IFNULL(MomopayEnable, 0), NotifyURL);
    SELECT LAST_INSERT_ID();
END$$

CREATE PROCEDURE solranex_GroupCategoryCodeAccountsUpdate(IN Id BIGINT, IN GroupId BIGINT,
    IN CyberSourceAccountId BIGINT, IN MIGSAccountId BIGINT, IN MPGSAccountId BIGINT, IN PayLinkEnabled TINYINT(1),
    IN EnForce3DS TINYINT(1), IN IsTokenized TINYINT(1), IN TokenizationType INT, IN InvoiceCloudEnable TINYINT(1),
    IN SettlementCurrency INT, IN MomopayEnable TINYINT(1), IN NotifyURL TEXT)
BEGIN
    UPDATE GroupCategoryCodeAccounts a
    SET a.GroupId = GroupId, a.CyberSourceAccountId = CyberSourceAccountId, a.MIGSAccountId = MIGSAccountId,
        a.MPGSAccountId = MPGSAccountId, a.PayLinkEnabled = IFNULL(PayLinkEnabled, 0),
        a.EnForce3DS = IFNULL(EnForce3DS, 0), a.IsTokenized = IFNULL(IsTokenized, 0),
        a.TokenizationType = TokenizationType, a.InvoiceCloudEnable = IFNULL(InvoiceCloudEnable, 0),
        a.SettlementCurrency = IFNULL(SettlementCurrency, 0), a.MomopayEnable = IFNULL(MomopayEnable, 0),
        a.NotifyURL = NotifyURL
    WHERE a.Id = Id;
    SELECT Id;
END$$

-- The accounts and settings of a group: its latest saved row.
CREATE PROCEDURE solranex_GetGroupCategoryCodeAccountsByGroupId(IN GroupId BIGINT)
BEGIN
    SELECT a.Id, a.GroupId, a.CyberSourceAccountId, a.MPGSAccountId, a.MIGSAccountId, a.PayLinkEnabled, a.EnForce3DS,
           a.IsTokenized, a.TokenizationType, a.InvoiceCloudEnable, a.SettlementCurrency, a.MomopayEnable, a.NotifyURL
    FROM GroupCategoryCodeAccounts a
    WHERE a.GroupId = GroupId
    ORDER BY a.Id DESC
    LIMIT 1;
END$$

-- The same, only where the group belongs to the bank.
CREATE PROCEDURE solranex_GetGroupCategoryCodeAccountsByGroupIdAndBankId(IN GroupId BIGINT, IN BankId BIGINT)
BEGIN
    SELECT a.Id, a.GroupId, a.CyberSourceAccountId, a.MPGSAccountId, a.MIGSAccountId, a.PayLinkEnabled, a.EnForce3DS,
           a.IsTokenized, a.TokenizationType, a.InvoiceCloudEnable, a.SettlementCurrency, a.MomopayEnable, a.NotifyURL
    FROM GroupCategoryCodeAccounts a
         JOIN GroupCategoryCodes g ON g.Id = a.GroupId
    WHERE a.GroupId = GroupId AND g.BankId = BankId
    ORDER BY a.Id DESC
    LIMIT 1;
END$$
DELIMITER ;
