-- Tables of part 005: the import layouts that BulkImport reads (dbo.ImportFromFile is made by due_import.CreaTabellaImportCsvFile).
CREATE TABLE dbo.tabTestateImportazione (
    idImportazione int NOT NULL PRIMARY KEY,
    tipofile int NOT NULL,
    tiporiga nvarchar(1) NULL,
    RigheIntestazione int NOT NULL,
    SeparatoreCampo nvarchar(10) NULL
);
CREATE TABLE dbo.tabdettaglioimportazione (
    idImportazione int NOT NULL,
    idcampo int NOT NULL,
    Lunghezza int NULL
);
