CREATE TABLE vwGraf03 (vwMesOrd smallint, vwTotal bigint, vwEstId varchar(20) NOT NULL, TIPCONS varchar(20) NOT NULL, vwMesDescC varchar(40), vwMesId bigint NOT NULL);
