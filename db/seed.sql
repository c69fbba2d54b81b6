-- Seed data, dated from the current date so that every job of the page can be tried on a fresh start.
-- ALPHA is open for days, BETA ended a few minutes ago today and GAMMA ended yesterday.
INSERT INTO ipo_master VALUES
    ('ALPHA', current_date + 5 + time '17:00'),
    ('BETA', greatest(current_date::timestamp, localtimestamp - interval '5 minutes')),
    ('GAMMA', current_date - 1 + time '17:00');

INSERT INTO exchange_master VALUES (1, 'NSE'), (2, 'BSE');

INSERT INTO bid_status VALUES
    ('P', 'Pending'), ('M', 'Modified'), ('CF', 'Confirmed'), ('C', 'Cancelled'), ('REJ', 'Rejected'),
    ('RR', 'Revision Request'), ('CR', 'Cancellation Request'), ('UC', 'User Cancelled'), ('AC', 'Admin Cancelled'),
    ('EC', 'Exchange Cancelled'), ('RREJ', 'Revision Rejected'), ('CREJ', 'Cancellation Rejected');

INSERT INTO group_master VALUES ('G1', 'Group One'), ('G2', 'Group Two');

INSERT INTO client_master VALUES ('C1', 'G1', 'Client One'), ('C2', 'G1', 'Client Two'), ('C3', 'G2', 'Client Three');

INSERT INTO users VALUES ('ADMIN', 'G1', true), ('C1', 'G1', false), ('C2', 'G1', false), ('C3', 'G2', false);

-- ago is the bid's age in days; the bids of one day are a minute apart, in application number order.
INSERT INTO bids (nApplicationNo, sIPOCode, nExchangeID, sClientId, sGroupID, sBidStatusCode, nApplicationType,
                  sSentToExchange, sExchConfirmed, dtBidDate, nQuantity, nBidPrice, nBidAmount, nAmountBlocked,
                  sCategory, sBidID, sExchangeOrderNo, sPANNo, sUPIId, sEnteredBy, sBidSource, sRemarks)
SELECT app, ipo, exch, cl, grp, st, typ, sent, conf, current_date - ago + make_interval(mins => app - 1000),
       qty, 12550, qty * 12550, CASE typ WHEN 2 THEN qty * 12550 / 2 ELSE qty * 12550 END,
       CASE WHEN qty > 1000 THEN 'HNI' ELSE 'RETAIL' END, 'B' || app, CASE sent WHEN 'Y' THEN 'X' || app ELSE '-' END,
       'ABCDE' || app || 'F', lower(cl) || '@upi', cl, 'WEB', 'Seeded bid'
FROM (VALUES
    (1001, 'ALPHA', 1, 'C1', 'G1', 'P',    0, 'N', 'N', 0, 100),
    (1002, 'ALPHA', 1, 'C1', 'G1', 'M',    1, 'Y', 'Y', 0, 120),
    (1003, 'ALPHA', 2, 'C1', 'G1', 'CF',   2, 'Y', 'Y', 0, 1500),
    (1004, 'ALPHA', 1, 'C1', 'G1', 'C',    0, 'N', 'N', 0, 100),
    (1005, 'ALPHA', 1, 'C1', 'G1', 'P',    0, 'Y', 'N', 0, 100),
    (1006, 'BETA',  1, 'C1', 'G1', 'P',    0, 'N', 'N', 0, 100),
    (1007, 'ALPHA', 1, 'C2', 'G1', 'P',    0, 'N', 'N', 0, 100),
    (1008, 'ALPHA', 2, 'C2', 'G1', 'P',    1, 'N', 'N', 0, 200),
    (1009, 'ALPHA', 1, 'C2', 'G1', 'REJ',  0, 'N', 'N', 0, 100),
    (1010, 'ALPHA', 1, 'C3', 'G2', 'RR',   1, 'Y', 'Y', 0, 100),
    (1011, 'ALPHA', 2, 'C3', 'G2', 'CR',   0, 'Y', 'Y', 0, 100),
    (1012, 'ALPHA', 1, 'C3', 'G2', 'UC',   0, 'N', 'N', 0, 100),
    (1013, 'ALPHA', 1, 'C3', 'G2', 'AC',   2, 'Y', 'Y', 0, 100),
    (1014, 'ALPHA', 2, 'C3', 'G2', 'EC',   0, 'Y', 'Y', 0, 100),
    (1015, 'ALPHA', 1, 'C3', 'G2', 'RREJ', 0, 'Y', 'Y', 0, 100),
    (1016, 'ALPHA', 1, 'C3', 'G2', 'CREJ', 1, 'Y', 'Y', 0, 100),
    (1017, 'GAMMA', 1, 'C1', 'G1', 'CF',   0, 'Y', 'Y', 1, 100),
    (1018, 'ALPHA', 2, 'C1', 'G1', 'P',    0, 'N', 'N', 3, 100),
    (1019, 'ALPHA', 1, 'C2', 'G1', 'P',    0, 'N', 'N', 2, 100),
    (1020, 'ALPHA', 1, 'C2', 'G1', 'M',    1, 'N', 'N', 2, 100)
) AS v (app, ipo, exch, cl, grp, st, typ, sent, conf, ago, qty);

-- 1002 has two revisions and 1003 three, the limit of web.config; the other bids have none.
INSERT INTO bid_revisions
SELECT nTransactionNo, n, nQuantity - 10 * n, nBidPrice, (nQuantity - 10 * n) * nBidPrice, (nQuantity - 10 * n) * nBidPrice,
       CASE n WHEN 1 THEN 'P' ELSE 'M' END, sCategory, sBidID, sExchangeOrderNo, dtBidDate + make_interval(secs => n), nApplicationType
FROM bids, generate_series(1, 3) AS n
WHERE nApplicationNo = 1003 OR (nApplicationNo = 1002 AND n <= 2);
