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

namespace ResourceAccess
{
    public static class ResourceLoader
    {
        public static string GetString(int id) { return "S" + id; }
    }
}

namespace Lookups
{
    /// <summary>Cached hidden strings: the placeholder of their number.</summary>
    public static class ResourceCache
    {
        public static object CachedResource01 { get { return "S1"; } }
        public static object CachedResource02 { get { return "S2"; } }
        public static object CachedResource03 { get { return "S3"; } }
        public static object CachedResource04 { get { return "S4"; } }
        public static object CachedResource05 { get { return "S5"; } }
        public static object CachedResource06 { get { return "S6"; } }
        public static object CachedResource07 { get { return "S7"; } }
    }
}

namespace Bootstrap2
{
    public static class StartupHelper
    {
        public static void GFFAUm2zWPuME() { }
    }
}

namespace StaticBootstrap
{
    public static class StaticInitializer
    {
        public static void kLjw4iIsCLsZtxc4lksN0j() { }
    }
}
