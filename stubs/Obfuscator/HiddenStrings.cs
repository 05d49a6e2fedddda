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
