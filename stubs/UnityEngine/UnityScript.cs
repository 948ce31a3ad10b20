// Stand-in of the engine's UnityScript runtime namespace: empty, so the scripts' using compiles.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
	}
}
