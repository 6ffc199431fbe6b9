// Stand-in for the Boo runtime and UnityScript's library, which no registry serves: the scripts
// converted from UnityScript import both and call only the string concatenation.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
    }
}

namespace UnityScript.Lang
{
    // The scripts import this namespace and call nothing in it.
    static class Imported
    {
    }
}
