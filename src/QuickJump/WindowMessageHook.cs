using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace QuickJump
{
    sealed class WindowMessageHook : NativeWindow
    {
        private bool _registered;

        /// <summary>
        /// Override the window procedure in order to trap those that we
        /// registered and respond to them appropriately.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Listen for operating system messages
            // 0x4E = WM_NOTIFY
            if (!_registered && m.Msg == 0x004E)
            {
                var wpb = (Win32Wrapper.CopyDataInfo) Marshal.PtrToStructure(m.LParam, typeof(Win32Wrapper.CopyDataInfo));
                // -521 = TTN_SHOW
                if (wpb.PowerBroadcastCode == -521)
                {
                    // An insert-after handle of -1 puts the tooltip on top; the flags keep its
                    // position, size, activation and owner order unchanged.
                    Win32Wrapper.SetWindowPos(wpb.WndHandle, new IntPtr(-1), 0, 0, 0, 0,
                        (uint)Win32Wrapper.SetWindowPosFlags.SWP_NOACTIVATE_F |
                        (uint)Win32Wrapper.SetWindowPosFlags.SWP_NOMOVE_F |
                        (uint)Win32Wrapper.SetWindowPosFlags.SWP_NOSIZE_F |
                        (uint)Win32Wrapper.SetWindowPosFlags.SWP_NOOWNERZORDER_F);
                    _registered = true;
                }
            }

            // Message 0x8 is not passed to the base window procedure.
            if(m.Msg != 0x8)
            {
                base.WndProc(ref m);
            }
        }
    }
}
