/*
 * Keeps a saved position on the desktop by testing a point against the rectangle that encloses
 * every screen's working area, and zeroing each coordinate that falls outside it.
 */
using System.Windows.Forms;
using System.Drawing;

namespace GlobalParams
{
    /// <summary>
    /// 屏幕操作类
    /// </summary>
    public class ScreenHelper
    {
        /// <summary>
        /// 坐标点超出所有屏幕工作区范围时归零
        /// </summary>
        /// <param name="_point"></param>
        /// <returns></returns>
        public static Point GetScreenPoint(Point _point)
        {
            // Bounds start at zero, so the origin always lies inside the box, even when all
            // screens sit at positive coordinates.
            int minXScreen = 0;
            int minYScreen = 0;
            int maxXScreen = 0;
            int maxYScreen = 0;
            Screen[] screens = Screen.AllScreens;
            foreach (Screen item in screens)
            {
                Rectangle area = item.WorkingArea;
                //水平方向
                if (area.X < minXScreen)
                {
                    minXScreen = area.X;
                }
                if (area.X + area.Width > maxXScreen)
                {
                    maxXScreen = area.X + area.Width;
                }
                //垂直方向
                if (area.Y < minYScreen)
                {
                    minYScreen = area.Y;
                }
                if (area.Y + area.Height > maxYScreen)
                {
                    maxYScreen = area.Y + area.Height;
                }
            }

            // Each axis is tested separately and the edges are inclusive; screens (0,0,1920,1040)
            // and (1920,0,1280,1000) give X 0..3200 and Y 0..1040, so (3500,500) becomes (0,500).
            if (_point.Y > maxYScreen || _point.Y < minYScreen)
            {
                _point.Y = 0;
            }
            if (_point.X > maxXScreen || _point.X < minXScreen)
            {
                _point.X = 0;
            }
            // Point is a struct, so only this returned copy changes and the caller's variable
            // stays as it was.
            return _point;
        }
    }
}
