// Stand-in for the Visual Basic runtime objects and procedures type library (VBRUN): only the two enums that part 004 uses.
namespace VBRUN
{
    public enum FormShowConstants
    {
        vbModeless = 0,
        vbModal = 1
    }

    public enum ZOrderConstants
    {
        vbBringToFront = 0,
        vbSendToBack = 1
    }
}
