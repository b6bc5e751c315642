CREATE TABLE PATENTS (
    PublicationDate DATETIME,
    Patenttype INTEGER,
    State TEXT,
    COUNTRY TEXT,
    PA TEXT
);
