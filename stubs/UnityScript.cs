// Stand-in for the UnityScript and Boo runtime helpers left in the converted scripts: the two members they call.
namespace UnityScript.Lang {
	public static class UnityBuiltins {
		public static float parseFloat(int value) { return value; }
	}
}

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static bool EqualityOperator(object lhs, object rhs) { return object.Equals(lhs, rhs); }
	}
}
