using System.Drawing;

namespace CCWin.Properties
{
    /// <summary>
    /// The library's images are hidden resources: each is a blank (transparent) placeholder of the
    /// size the code needs.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        internal static Bitmap GetTabBackground() { return Blank(12, 12); }
        internal static Bitmap GetTabHeader() { return Blank(12, 12); }
        internal static Bitmap GetTabClose() { return Blank(12, 12); }
        internal static Bitmap GetTabArrow() { return Blank(12, 12); }
        internal static Bitmap GetTabIcon() { return Blank(30, 24); }
        internal static Bitmap GetTabPanel() { return Blank(30, 24); }
        internal static Bitmap separator { get { return Blank(1, 17); } }
        internal static Bitmap CaptureOverlay { get { return Blank(200, 100); } }
        internal static Bitmap zoomInButton { get { return Blank(21, 21); } }
        internal static Bitmap btnBrush { get { return Blank(21, 21); } }
        internal static Bitmap btnLine { get { return Blank(21, 21); } }
        internal static Bitmap rotateButton { get { return Blank(21, 21); } }
        internal static Bitmap textButton { get { return Blank(21, 21); } }
        internal static Bitmap copyButton { get { return Blank(21, 21); } }
        internal static Bitmap cancelButton { get { return Blank(21, 21); } }
        internal static Bitmap pinButton { get { return Blank(21, 21); } }
        internal static Bitmap printButton { get { return Blank(21, 21); } }
        internal static Bitmap arrowButton { get { return Blank(21, 21); } }
        internal static Bitmap btnArrow { get { return Blank(21, 21); } }
        internal static Bitmap btnRectangle { get { return Blank(21, 21); } }
        internal static Bitmap btnEllipse { get { return Blank(21, 21); } }
        internal static Bitmap VscrollUpNormal { get { return Blank(17, 17); } }
        internal static Bitmap VscrollDownNormal { get { return Blank(17, 17); } }
        internal static Bitmap VscrollThumbNormal { get { return Blank(17, 30); } }
        internal static Bitmap VscrollThumbMouseOver { get { return Blank(17, 30); } }
        internal static Bitmap VscrollThumbMouseDown { get { return Blank(17, 30); } }
        internal static Bitmap VscrollBack { get { return Blank(17, 100); } }
        internal static Bitmap BHH { get { return Blank(30, 30); } }
        internal static Bitmap tdk { get { return Blank(30, 30); } }
        internal static Bitmap colorbox { get { return Blank(165, 35); } }
        internal static Bitmap VsCloseDown { get { return Blank(45, 20); } }
        internal static Bitmap VsCloseMouse { get { return Blank(45, 20); } }
        internal static Bitmap VsCloseNormal { get { return Blank(45, 20); } }
        internal static Bitmap VsMaxDown { get { return Blank(25, 20); } }
        internal static Bitmap VsMaxMouse { get { return Blank(25, 20); } }
        internal static Bitmap VsMaxNormal { get { return Blank(25, 20); } }
        internal static Bitmap VsMiniDown { get { return Blank(26, 20); } }
        internal static Bitmap VsMiniMouse { get { return Blank(26, 20); } }
        internal static Bitmap VsMiniNormal { get { return Blank(26, 20); } }
        internal static Bitmap VsRestoreDown { get { return Blank(25, 20); } }
        internal static Bitmap VsRestoreMouse { get { return Blank(25, 20); } }
        internal static Bitmap VsRestoreNormal { get { return Blank(25, 20); } }
        internal static Bitmap _1 { get { return Blank(16, 16); } }
        internal static Bitmap MonthCalendarBack { get { return Blank(180, 180); } }
        internal static Bitmap dd { get { return Blank(13, 13); } }
        internal static Bitmap aa { get { return Blank(13, 13); } }
        internal static Bitmap bb { get { return Blank(13, 13); } }
        internal static Bitmap cc { get { return Blank(13, 13); } }
        internal static Bitmap RIVplTevk6 { get { return Blank(45, 20); } }
        internal static Bitmap Kbfp3JxwB3 { get { return Blank(45, 20); } }
        internal static Bitmap ANXpQywV7f { get { return Blank(45, 20); } }
        internal static Bitmap KTAtlgPxvb { get { return Blank(25, 20); } }
        internal static Bitmap tjqt363MAv { get { return Blank(25, 20); } }
        internal static Bitmap kNstQvW4sI { get { return Blank(25, 20); } }
        internal static Bitmap x3Ft2Dtd49 { get { return Blank(26, 20); } }
        internal static Bitmap wYUtqs4o44 { get { return Blank(26, 20); } }
        internal static Bitmap pAQtyhUTkG { get { return Blank(26, 20); } }
        internal static Bitmap uI2oqfhkjZ { get { return Blank(25, 20); } }
        internal static Bitmap ddXoyOkdrK { get { return Blank(25, 20); } }
        internal static Bitmap XcWoMFpH80 { get { return Blank(25, 20); } }
    }
}
