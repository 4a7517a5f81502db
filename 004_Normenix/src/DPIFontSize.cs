/*
 * Font size levels numbered 1 to 4, plus DPIFS_DNF at -1, outside that range.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Normenix
{
    [Guid("76DA61E6-DA45-43C4-A316-172264DCECB0")]
    public enum DPIFontSize
    {
        DPIFS_DNF = -1,
        DPIFS_Small = 1,
        DPIFS_Medium = 2,
        DPIFS_Large = 3,
        DPIFS_ExtraLarge = 4
    }
}
