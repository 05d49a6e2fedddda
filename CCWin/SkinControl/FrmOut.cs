using System.Drawing;

namespace CCWin.SkinControl
{
    /// <summary>A captured picture in a window of its own, to look at or edit further.</summary>
    public class FrmOut : ImageForm
    {
        public FrmOut(Bitmap picture)
            : base(picture)
        {
        }

        public void ShowBigPic()
        {
            Show();
        }
    }
}
