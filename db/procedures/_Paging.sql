-- Paging and sorting of a search: a search procedure fills the temporary table SearchResult with its rows,
-- then calls this procedure, which returns one page of them sorted by SortCol/SortDir, each with TotalCount.
DROP PROCEDURE IF EXISTS solranex_PageResult;
DELIMITER $$
CREATE PROCEDURE solranex_PageResult(IN SortCol VARCHAR(128), IN SortDir VARCHAR(8), IN DisplayStart INT,
                                      IN DisplayLength INT, IN DefaultSortCol VARCHAR(128))
BEGIN
    DECLARE total BIGINT;
    SELECT COUNT(*) INTO total FROM SearchResult;
    SET @pageSql = CONCAT('SELECT r.*, ', total, ' AS TotalCount FROM SearchResult r ORDER BY `',
        IF(SortCol REGEXP '^[A-Za-z_][A-Za-z0-9_]*$', SortCol, DefaultSortCol), '` ',
        IF(LOWER(IFNULL(SortDir, '')) = 'desc', 'DESC', 'ASC'),
        ' LIMIT ', GREATEST(IFNULL(DisplayStart, 0), 0), ', ', IF(IFNULL(DisplayLength, 0) <= 0, 2147483647, DisplayLength));
    PREPARE pageStatement FROM @pageSql;
    EXECUTE pageStatement;
    DEALLOCATE PREPARE pageStatement;
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
END$$
DELIMITER ;

-- The same for a search whose caller passes the total it already knows (KnownTotal; null: count the rows).
DROP PROCEDURE IF EXISTS solranex_PageResultKnownTotal;
DELIMITER $$
CREATE PROCEDURE solranex_PageResultKnownTotal(IN SortCol VARCHAR(128), IN SortDir VARCHAR(8), IN DisplayStart INT,
                                                IN DisplayLength INT, IN DefaultSortCol VARCHAR(128), IN KnownTotal BIGINT)
BEGIN
    DECLARE total BIGINT;
    IF KnownTotal IS NULL THEN
        SELECT COUNT(*) INTO total FROM SearchResult;
    ELSE
        SET total = KnownTotal;
    END IF;
    SET @pageSql = CONCAT('SELECT r.*, ', total, ' AS TotalCount FROM SearchResult r ORDER BY `',
        IF(SortCol REGEXP '^[A-Za-z_][A-Za-z0-9_]*$', SortCol, DefaultSortCol), '` ',
        IF(LOWER(IFNULL(SortDir, '')) = 'desc', 'DESC', 'ASC'),
        ' LIMIT ', GREATEST(IFNULL(DisplayStart, 0), 0), ', ', IF(IFNULL(DisplayLength, 0) <= 0, 2147483647, DisplayLength));
    PREPARE pageStatement FROM @pageSql;
    EXECUTE pageStatement;
    DEALLOCATE PREPARE pageStatement;
    DROP TEMPORARY TABLE IF EXISTS SearchResult;
END$$
DELIMITER ;
