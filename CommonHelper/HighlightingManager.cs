using GlobalParams;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonHelper
{
    public class HighlightingManager: IDisposable
    {
        /// <summary>
        /// Область выделения
        /// </summary>
        Rectangle rectTarget = Rectangle.Empty;
        /// <summary>
        /// Режим выделения (полное выделение дочерних элементов)
        /// </summary>
        bool enbaleSelectionMode = false;
        /// <summary>
        /// Переменная отображения 
        /// </summary>
        int notCorrectExpession;
        /// <summary>
        /// Пережаписываемый таймер
        /// </summary>
        Timer tempTimer;
        /// <summary>
        ///  запрет отображения
        /// </summary>
        bool eternalHighlightingStop = false;

        /// <summary>
        /// Перезаписываемый Handle Эл-та
        /// </summary>
        public IntPtr SelectHandle { get; set; } = IntPtr.Zero;

        /// <summary>
        /// Область подсветки: при присвоении прямоугольника старая область
        /// стирается, а новая рисуется в окне SelectHandle.
        /// </summary>
        public Rectangle Target
        {
            set
            {
                // An unchanged area is neither redrawn nor erased, which keeps the visible frame
                // in step with rectTarget.
                if (rectTarget == value)
                    return;
                // While suspended, the new area is ignored and rectTarget keeps the old value.
                if (eternalHighlightingStop)
                    return;

                tempTimer.Enabled = false;

                // стираем старую область
                //---------------------------------------------------
                if (rectTarget != Rectangle.Empty)
                {
                    // Drawing the same area again erases it. Outside selection mode, the old frame
                    // is redrawn only when the counter is odd, which is the state in which it was
                    // last drawn.
                    if (SelectionMode || notCorrectExpession % 2 != 0)
                    {
                        GdiHelper.DrawRegion(rectTarget, SelectHandle);
                    }
                }

                // Passing Rectangle.Empty clears the highlight without drawing anything new or
                // restarting the timer.
                rectTarget = value;

                //---------------------------------------------------
                if (rectTarget == Rectangle.Empty)
                    return;

                // рисуем новую область
                GdiHelper.DrawRegion(rectTarget, SelectHandle);

                if (SelectionMode)
                    return;

                // вне режима выделения включаем мерцание по таймеру
                notCorrectExpession = 1;
                tempTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Для глобальной подсветки отдельным классом, при 
        /// смене режима текущая область сбрасывается
        /// </summary>
        public bool SelectionMode
        {
            set
            {
                if (enbaleSelectionMode == value)
                    return;
                // Switching modes clears the current area, so a frame drawn under one mode is
                // never erased under the other mode's rule.
                Target = Rectangle.Empty;
                enbaleSelectionMode = value;
            }
            get
            {
                return enbaleSelectionMode;
            }
        }

        /// <summary>
        /// Конструктор: создает таймер мерцания подсветки
        /// </summary>
        public HighlightingManager()
        {
            tempTimer = new Timer();
            // Blink interval in milliseconds.
            tempTimer.Interval = 300; // 0.3 c.
            tempTimer.Tick += tmpTimer_Tick;
        }

        /// <summary>
        /// Стоп подсветка, у текущего обьекта
        /// </summary>
        public void Suspend()
        {
            eternalHighlightingStop = true;
        }

        /// <summary>
        /// The argument is ignored; the only effect is to stop the blink timer.
        /// </summary>
        public void IsContinueHight(bool enbale) {
            tempTimer.Enabled = false;
        }

        /// <summary>
        /// Запуск подсветки, у текущего обьекта
        /// </summary>
        public void Resume()
        {
            eternalHighlightingStop = false;
        }

        internal void Placeholder()
        {
        }

        public void Dispose()
        {
            // Dispose only stops the timer. A frame still on screen is not erased.
            if ((tempTimer != null))
            {
                tempTimer.Dispose();
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Each tick draws the same area again, toggling the frame on and off. When there is no
        /// area, the timer stops itself.
        /// </summary>
        private void tmpTimer_Tick(object sender, EventArgs e)
        {
            // перерисовываем текущую область (мерцание)
            //---------------------------------------------------
            if (rectTarget != Rectangle.Empty)
            {
                GdiHelper.DrawRegion(rectTarget, SelectHandle);
                notCorrectExpession++;
                return;
            }

            tempTimer.Enabled = false;
        }
    }
}
