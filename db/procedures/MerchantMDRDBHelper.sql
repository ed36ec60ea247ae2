-- MerchantMDRDBHelper
DROP PROCEDURE IF EXISTS SOLRANEX_MerchantMDRByMerchantSettlementId;
DELIMITER $$
CREATE PROCEDURE SOLRANEX_MerchantMDRByMerchantSettlementId(IN Id INT, IN TerminalTypeId INT)
BEGIN
    SELECT mdr.* FROM MerchantMDRs mdr
    WHERE mdr.MerchantSettlement_Id = Id AND (IFNULL(TerminalTypeId, 0) = 0 OR mdr.TerminalTypeId = TerminalTypeId);
END$$
DELIMITER ;

DROP PROCEDURE IF EXISTS SOLRANEX_MerchantMDRByAggregatorId;
DELIMITER $$
CREATE PROCEDURE SOLRANEX_MerchantMDRByAggregatorId(IN Id INT)
BEGIN
    -- The MDRs of the aggregator merchant (its settlement).
    SELECT mdr.* FROM MerchantMDRs mdr JOIN Merchants m ON m.SettlementId = mdr.MerchantSettlement_Id
    WHERE m.MerchantRefId = Id;
END$$
DELIMITER ;
