// Stand-in for the XtremeSuiteControls ActiveX type library: only the AppearanceStyle enum that part 004 uses.
namespace XtremeSuiteControls
{
    public enum AppearanceStyle
    {
        xtpAppearanceStandard = 0
    }
}
