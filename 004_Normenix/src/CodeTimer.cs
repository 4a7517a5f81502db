using System.Runtime.InteropServices;

namespace Normenix
{
    /// <summary>
    /// Coclass interface: the default interface and the timer's events, created as CodeTimerClass.
    /// </summary>
    [Guid("D07804D8-CBF1-4985-8BB1-3101029883B2")]
    [CoClass(typeof(CodeTimerClass))]
    [ComImport]
    public interface CodeTimer : _CodeTimer, __CodeTimer_Event
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    [Guid("CD2563F1-B166-40C0-83C3-0880A9555C69")]
    public struct IntervalData
    {
    }
}
