using System;
using System.Drawing;

namespace CCWin.SkinControl
{
    public partial class SkinMonthCalendar
    {
        private bool dayHandlersAttached;

        /// <summary>
        /// Shows the month: the header, and in the 42 day cells the six weeks from the Sunday on or
        /// before the first, each cell's date in its Tag; days of the neighbouring months are grey.
        /// The cells' mouse handlers are attached on the first call only.
        /// </summary>
        private void OperationTime(int year, int month)
        {
            DateTime first = new DateTime(year, month, 1);
            DateTime start = first.AddDays(-(int)first.DayOfWeek);
            lblUpYear.Text = year + "年" + month + "月";
            for (int i = 0; i < 42; i++)
            {
                dateArray[i] = start.AddDays(i);
                SkinLabel cell = (SkinLabel)FindtheControl("SkinLabel" + i);
                cell.Text = dateArray[i].Day.ToString();
                cell.Tag = dateArray[i];
                cell.ForeColor = dateArray[i].Month != month ? Color.Gray : Color.Black;
                if (!dayHandlersAttached)
                {
                    cell.MouseEnter += LableDay_MouseEnter;
                    cell.MouseLeave += LableDay_MouseLeave;
                    cell.MouseClick += LableDay_MouseClick;
                }
            }
            dayHandlersAttached = true;
        }
    }
}
