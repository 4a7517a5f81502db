/*
 * The shared Guid and the CoClass attribute let `new CheckListOperazioni()` create
 * CheckListOperazioniClass. tipoRigaRiepilogo's values are fixed at 0, 1 and 2.
 */
using System.Runtime.InteropServices;

namespace Normenix
{
    [Guid("19800149-D0DD-47F7-A526-7A1634B6E0C5")]
    [CoClass(typeof(CheckListOperazioniClass))]
    [ComImport]
    public interface CheckListOperazioni : _CheckListOperazioni
    {
    }

    [Guid("E05B559C-8CDC-4F6F-A7DE-762C2CBE3E4D")]
    public enum tipoRigaRiepilogo
    {
        tipoRiga_Info = 0,
        tipoRiga_Ok = 1,
        tipoRiga_Errore = 2
    }
}
