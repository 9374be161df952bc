/*
 * Returns the calling member's name, supplied through CallerMemberName at each call site.
 */
using System.Runtime.CompilerServices;

namespace Obdero.ErpShared;

public static class CompilerServices
{
    public static string CallerMember([CallerMemberName] string memberName = "")
    {
        return memberName;
    }
}
