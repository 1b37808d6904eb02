using System.Drawing;
using System.Windows.Forms;

namespace QuickJump
{
    /// <summary>
    /// Scales pixel values according to the screen DPI of a form.
    /// </summary>
    sealed class DpiHelper
    {
        /// <summary>
        /// 96 DPI is the unscaled baseline and stays the value when the constructor does not assign
        /// one.
        /// </summary>
        private readonly int _dpiX = 96;
        private readonly int _dpiY = 96;

        internal DpiHelper(Form form)
        {
            using (Graphics graphics = form.CreateGraphics())
            {
                // Fractional DPI values are truncated.
                _dpiX = (int)graphics.DpiX;
                _dpiY = (int)graphics.DpiY;
            }
        }

        private int GetDpiX()
        {
            return _dpiX;
        }

        private int GetDpiY()
        {
            return _dpiY;
        }

        internal bool IsScaledDpi()
        {
            return GetDpiX() != 96 || GetDpiY() != 96;
        }

        internal int ScaleX(int value)
        {
            return Scale(value, GetDpiX());
        }

        internal int ScaleY(int value)
        {
            return Scale(value, GetDpiY());
        }

        private static int Scale(int value, int dpi)
        {
            // Multiplying before dividing keeps precision; e.g. 100 at 144 DPI gives 14400 / 96 =
            // 150. Results are truncated toward zero.
            return value * dpi / 96;
        }
    }
}
