using System.Runtime.InteropServices;

namespace Normenix
{
    /// <summary>
    /// Skin manager passed to DueLayoutCodejock as an interface pointer; none of its members is called here.
    /// </summary>
    [TypeLibType(4160)]
    [Guid("B63C2355-63A0-4AF4-BC8C-92380723E6BE")]
    [ComImport]
    public interface Easypos_SkinManager
    {
    }
}
