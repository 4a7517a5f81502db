using System;
using System.Runtime.InteropServices;

namespace Due_NETUtilities
{
    /// <summary>
    /// Defines the events interface we expose to COM: one member for each event DataService raises
    /// </summary>
    [Guid("2B6E4F0A-7C19-4D38-9E52-A1C3B5D7E9F1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataServiceEvents
    {
        [DispId(1)]
        void OnError(string message);

        [DispId(2)]
        void OnProgress(string message, int CurrentVal, int TotalVal);

        [DispId(3)]
        void OnOperationComplete(string message);
    }
}
