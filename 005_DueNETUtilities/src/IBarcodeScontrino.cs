using System;
using System.Runtime.InteropServices;

namespace Due_NETUtilities
{
    /// <summary>
    /// Defines the interface we expose to COM
    /// </summary>
    [Guid("6F1B2C7E-3D45-4A9B-8C21-5E7D9A0B1C3F")]
    public interface IBarcodeScontrino
    {
        string GetBarcodeScontrinoToPrint(DateTime dataScontrino, int numeroScontrino, int idCassa);

        bool IsBarcodeScontrinoNewGen(string barcode, out DateTime dataScontrino, out int numeroScontrino, out int idCassa);
    }
}
