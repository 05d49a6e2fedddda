using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class WLScrollBar
    {
        public WLScrollBar(Control owner, Orientation orientation)
            : base(owner)
        {
            _BarOrientation = orientation;
            _Maximum = 100;
            _SmallChange = 1;
            _LargeChange = 10;
            _pointAndValuePresenter = new CutePointAndValuePresenter();
            InitButtons();
            MouseDownWatchTimer.Interval = 400;
            MouseDownWatchTimer.Tick += MouseDownTimerTick;
        }
    }
}
