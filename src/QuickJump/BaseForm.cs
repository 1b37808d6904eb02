/*
 * Base window that saves and restores its bounds as invariant-culture rectangle text and hands out
 * a lazily created DpiHelper. The text GetPlacement produces is the same format SetPlacement
 * parses, so the two can round-trip through stored settings.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuickJump
{
    public class BaseForm : Form
    {
        private DpiHelper dpiHelper;

        private IContainer components;

        public BaseForm()
        {
            Font = SystemFonts.MessageBoxFont;
            // Runs after the message-box font is assigned, so the font set inside
            // InitializeComponent is the one that remains.
            InitializeComponent();
        }

        internal DpiHelper GetHelper()
        {
            // Creates the helper on the first call and returns that same instance on later calls.
            if (dpiHelper == null)
                dpiHelper = new DpiHelper(this);
            return dpiHelper;
        }

        /// <summary>
        /// Bounds as "x, y, width, height"; an empty text or bounds off every screen leave the
        /// form where it is.
        /// </summary>
        internal void SetPlacement(string placement)
        {
            if (string.IsNullOrEmpty(placement))
                return;
            Rectangle bounds = (Rectangle)new RectangleConverter().ConvertFromInvariantString(placement);
            if (!SystemHelper.IsVisibleOnScreen(bounds.Location, bounds.Size))
                return;
            // Manual is required; with any other start position the form would be repositioned
            // when first shown, ignoring the Bounds assigned next.
            StartPosition = FormStartPosition.Manual;
            Bounds = bounds;
        }

        internal string GetPlacement()
        {
            // While minimized or maximized, Bounds is not the normal-size rectangle, so
            // RestoreBounds is saved instead and a later SetPlacement reopens at normal size.
            return new RectangleConverter().ConvertToInvariantString(WindowState == FormWindowState.Normal ? Bounds : RestoreBounds);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();

            AutoScaleDimensions = new SizeF(7f, 15f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(331, 301);
            Font = new Font(ResourceStrings.GetString(-1386164841), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = ResourceStrings.GetString(-1386152729);
            Text = ResourceStrings.GetString(-1386152729);

            ResumeLayout(false);
        }
    }
}
