namespace TabControlDesigners
{
    /// <summary>The tab control designer's verb captions and the property names it changes.</summary>
    internal static class StringResources
    {
        public const string AddTabPage = "Add Tab";
        public const string DeleteTabPage = "Remove Tab";
        public const string TabPages = "TabPages";
        public const string Text = "Text";
    }
}
