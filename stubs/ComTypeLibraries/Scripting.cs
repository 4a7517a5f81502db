// Stand-in for the Microsoft Scripting Runtime type library (Scripting): only the Dictionary type that part 002 passes.
using System.Runtime.InteropServices;

namespace Scripting
{
    [ComImport]
    [Guid("42C642C1-97E1-11CF-978F-00A02463E06F")]
    public interface Dictionary
    {
    }
}
