-- Tables of part 001: dbo.tabGiacenze and dbo.tabMagazzini as their mappings declare, dbo.tabBarcode as the handler queries it.
CREATE TABLE dbo.tabGiacenze (
    IdGiacenza int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdMagazzino int NOT NULL,
    Barcode nvarchar(50) NOT NULL,
    IdArticolo int NOT NULL,
    Giacenza float NOT NULL,
    Ordinato float NOT NULL,
    Arrivato float NOT NULL,
    Impegnato float NOT NULL,
    Disponibile float NOT NULL,
    ScortaMinima float NOT NULL,
    dataAgg datetime NULL,
    UtenteUltimoAccesso nvarchar(50) NULL
);
CREATE TABLE dbo.tabMagazzini (
    IdMagazzino int NOT NULL PRIMARY KEY,
    Magazzino nvarchar(50) NULL,
    Locked nvarchar(50) NULL,
    dataAgg datetime NULL,
    UtenteUltimoAccesso nvarchar(50) NULL,
    codice nvarchar(50) NULL,
    OrdineVisualizzazione int NULL,
    idcliente int NULL
);
CREATE TABLE dbo.tabBarcode (
    Barcode nvarchar(50) NOT NULL,
    Annullato bit NOT NULL
);
