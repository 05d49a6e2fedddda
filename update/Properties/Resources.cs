namespace update.Properties
{
    internal static class Resources
    {
        // Hidden resource (the bundled unpacking tool): placeholder, an empty array.
        internal static byte[] aYnqeKEjX() { return new byte[0]; }
    }
}
