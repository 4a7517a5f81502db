/*
 * Numbers four kinds of folder location from 1 to 4, so the default value zero names none of them.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Normenix
{
    [Guid("AA4B35F4-4565-4FE3-AC22-BE5EDEA8F288")]
    public enum CSIDLPATH
    {
        CSIDLPATH_APPDATA = 1,
        CSIDLPATH_PROFILE = 2,
        CSIDLPATH_MYDOCUMENT = 3,
        CSIDLPATH_MYPICTURES = 4
    }
}
