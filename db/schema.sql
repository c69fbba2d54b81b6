-- Tables that the trade history page's business classes read and write.
CREATE TABLE ipo_master (
    sIPOCode      varchar(20) PRIMARY KEY,
    dtIPOEndDate  timestamp NOT NULL
);

CREATE TABLE exchange_master (
    nExchangeID    int PRIMARY KEY,
    sExchangeName  varchar(20) NOT NULL
);

CREATE TABLE bid_status (
    sBidStatusCode  varchar(4) PRIMARY KEY,
    sBidStatus      varchar(40) NOT NULL
);

CREATE TABLE group_master (
    sGroupID    varchar(20) PRIMARY KEY,
    sGroupName  varchar(40) NOT NULL
);

CREATE TABLE client_master (
    sClientId    varchar(20),
    sGroupID     varchar(20) REFERENCES group_master,
    sClientName  varchar(60) NOT NULL,
    PRIMARY KEY (sClientId, sGroupID)
);

-- A client's user id is its client id.
CREATE TABLE users (
    sUserId   varchar(20) PRIMARY KEY,
    sGroupID  varchar(20) REFERENCES group_master,
    bIsAdmin  boolean NOT NULL
);

-- Amounts are kept in hundredths. sSentToExchange and sExchConfirmed are "Y" or "N".
CREATE TABLE bids (
    nTransactionNo    serial PRIMARY KEY,
    nApplicationNo    int NOT NULL,
    sIPOCode          varchar(20) NOT NULL REFERENCES ipo_master,
    nExchangeID       int NOT NULL REFERENCES exchange_master,
    sClientId         varchar(20) NOT NULL,
    sGroupID          varchar(20) NOT NULL,
    sCategory         varchar(10) NOT NULL,
    sBidID            varchar(20) NOT NULL,
    nQuantity         int NOT NULL,
    nBidPrice         bigint NOT NULL,
    nBidAmount        bigint NOT NULL,
    nAmountBlocked    bigint NOT NULL,
    sBidStatusCode    varchar(4) NOT NULL REFERENCES bid_status,
    nApplicationType  int NOT NULL,
    dtBidDate         timestamp NOT NULL,
    sExchangeOrderNo  varchar(20) NOT NULL,
    sPANNo            varchar(10) NOT NULL,
    sUPIId            varchar(40) NOT NULL,
    sEnteredBy        varchar(20) NOT NULL,
    sBidSource        varchar(10) NOT NULL,
    sRemarks          varchar(100) NOT NULL,
    sSentToExchange   char(1) NOT NULL,
    sExchConfirmed    char(1) NOT NULL,
    UNIQUE (sIPOCode, nApplicationNo),
    FOREIGN KEY (sClientId, sGroupID) REFERENCES client_master
);

-- Each revision keeps the bid as it stood at that revision.
CREATE TABLE bid_revisions (
    nTransactionNo    int REFERENCES bids,
    nRevisionNo       int,
    nQuantity         int NOT NULL,
    nBidPrice         bigint NOT NULL,
    nBidAmount        bigint NOT NULL,
    nAmountBlocked    bigint NOT NULL,
    sBidStatusCode    varchar(4) NOT NULL REFERENCES bid_status,
    sCategory         varchar(10) NOT NULL,
    sBidID            varchar(20) NOT NULL,
    sExchangeOrderNo  varchar(20) NOT NULL,
    dtRevisionDate    timestamp NOT NULL,
    nApplicationType  int NOT NULL,
    PRIMARY KEY (nTransactionNo, nRevisionNo)
);
