/*
 * Lists button colour choices; the members take implicit values from 0 upward in declared order,
 * so each value depends on its position.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Normenix
{
    [Guid("B0033BE2-9859-4260-A998-5ACC9E3AC49D")]
    public enum CdjBtnColor
    {
        /// <summary>
        /// CdjBtnStandard is 0 and so is the enum's default value.
        /// </summary>
        CdjBtnStandard,
        CdjBtnRed,
        CdjBtnBlack,
        CdjBtnDarkRed,
        CdjBtnOrange,
        CdjBtnYellow,
        CdjBtnDarkGreen,
        CdjBtnBlue,
        CdjBtnDarkBlue,
        CdjBtnPurple,
        CdjBtnGray,
        CdjBtnBrown,
        CdjBtnPink,
        CdjBtnDarkYellow,
        CdjBtnOcra,
        CdjBtnGreen,
        CdjBtnSky,
        CdjBtnDarkSky,
        CdjBtnDarkPink
    }
}
