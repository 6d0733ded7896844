// Stand-in for the script runtime helpers that compiled scripts call (Boo.Lang.Runtime and
// UnityScript.Lang); their package is not served.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Numbers of any type compare by value; anything else by Equals, with the engine's null rule.
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs is UnityEngine.Object l && !l) lhs = null;
            if (rhs is UnityEngine.Object r && !r) rhs = null;
            if (lhs == null || rhs == null) return lhs == rhs;
            if (lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string))
                return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            return lhs.Equals(rhs);
        }

        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
    }
}

namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(Array a) => a.Length;
    }
}
