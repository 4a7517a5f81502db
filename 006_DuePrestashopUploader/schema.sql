-- Table of part 006: dbo.tabWeb_Aggiornamenti as its mapping declares.
CREATE TABLE dbo.tabWeb_Aggiornamenti (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    idTipoDato int NULL,
    Codice1 nvarchar(255) NULL,
    Codice2 nvarchar(255) NULL,
    DescrizioneBreve nvarchar(255) NULL,
    Processato bit NULL,
    DataAgg datetime NULL,
    UtenteUltimoAccesso nvarchar(255) NULL,
    ChangedPDF bit NULL,
    ChangedIMG bit NULL,
    isAttivo bit NULL,
    idTipoOperazione int NULL,
    DataInizioElaborazione datetime NULL,
    DataFineElaborazione datetime NULL,
    idBatchAggiornamenti int NULL,
    errore bit NULL,
    descrizioneErrore nvarchar(max) NULL,
    alreadyResynchronized bit NULL,
    entityDeleted bit NULL,
    deletedEntityInfo nvarchar(max) NULL,
    percorso nvarchar(max) NULL
);
