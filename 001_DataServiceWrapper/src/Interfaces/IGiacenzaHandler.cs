/*
 * Declares the COM-visible dual interface for the stock handler: five methods that download stock
 * rows and save them locally, each returning text. The two GetGiacenza overloads carry distinct
 * DispIds 1 and 2, so late-bound COM clients can tell them apart.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DataServiceWrapper.Interfaces
{
    [Guid("7B3CAB33-A3D3-6BA7-984D-DDE1C9876CA0")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IGiacenzaHandler
    {
        [DispId(1)]
        string GetGiacenza(List<int> listaMagazziniByID, bool saltaBarcodeInesistenti, bool cancellaByMagazzino);


        [DispId(2)]
        string GetGiacenza(List<string> listaMagazziniByDescrizione, bool saltaBarcodeInesistenti, bool cancellaByMagazzino);


        [DispId(3)]
        string GetGiacenzaExceptIDLIst(List<int> listaMagazziniByID, bool saltaBarcodeInesistenti, bool cancellaByMagazzino);


        [DispId(4)]
        string GetGiacenzaArticoli(List<int> listaArticoliByID, bool saltaBarcodeInesistenti, bool cancellaByArticolo);

        [DispId(5)]
        string GetGiacenzaArticoliByBarcode(List<string> listaArticoliByBarcode, List<string> listaMagazziniByDescrizione, bool saltaBarcodeInesistenti);


    }
}
