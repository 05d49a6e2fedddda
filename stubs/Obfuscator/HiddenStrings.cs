// Stand-in for the obfuscator's runtime: every hidden-string accessor the project calls.
// Each lookup gives the placeholder "S" + id; there is no table and no decoding.
namespace PSQRDkJLjxa3qTLtlk
{
    public static class vrrgt4VIFEjfO5ITUY
    {
        public static object RQIb2yCVY1(int id) { return "S" + id; }
    }
}

namespace Localization
{
    public static class ResourceStrings
    {
        public static string ujyKrtMOih(int id) { return "S" + id; }
    }
}

namespace ECA8FACy11eFZ6rhfx
{
    public static class C0900LwD3WJ7aqeNuN
    {
        public static object sUhVyDkJB(int id) { return "S" + id; }
    }
}

namespace RuntimeStrings
{
    public static class StringTable
    {
        public static string GetString(int id) { return "S" + id; }
    }
}

namespace RuntimeSupport
{
    /// <summary>Resolves hidden type tokens: placeholder, the handle of object.</summary>
    public static class TypeHandleResolver
    {
        public static System.RuntimeTypeHandle Resolve(int token) { return typeof(object).TypeHandle; }
    }
}

/// <summary>The obfuscator's start-up call: does nothing.</summary>
public class NativeHost
{
    public static NativeHost Current { get; } = new NativeHost();

    public void Initialize() { }
}
