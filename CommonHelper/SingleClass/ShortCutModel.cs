namespace CommonHelper.SingleClass
{
    /// <summary>One shortcut: its display name, the path of the shortcut file and the path it points to.</summary>
    public class ShortCutModel
    {
        public string Name { get; set; }
        public string Filepath { get; set; }
        public string FileTargetPath { get; set; }
    }
}
