using System;
using System.Windows.Forms;

namespace QuickJump
{
    /// <summary>
    /// A message-only window that owns the global hotkeys and raises an event on WM_HOTKEY.
    /// </summary>
    internal sealed class HotKeyRegistry : NativeWindow
    {
        private const int WM_HOTKEY = 0x0312;
        private EventHandler<ActivatedEventArgs> activated;

        internal sealed class ActivatedEventArgs : EventArgs
        {
        }

        internal HotKeyRegistry()
        {
            CreateHandle(new CreateParams { Caption = string.Empty });
        }

        internal void AddActivatedHandler(EventHandler<ActivatedEventArgs> handler)
        {
            activated += handler;
        }

        internal bool Register(int id, Launcher hotKey)
        {
            // MOD_ALT 1, MOD_CONTROL 2, MOD_SHIFT 4, MOD_WIN 8; a letter's virtual key is its upper
            // case character.
            uint modifiers = (hotKey.HasAlt() ? 1u : 0u) | (hotKey.HasCtrl() ? 2u : 0u) | (hotKey.HasShift() ? 4u : 0u) | (hotKey.HasWin() ? 8u : 0u);
            return Win32Wrapper.RegisterHotKey(Handle, id, modifiers, hotKey.GetKey()[0]);
        }

        internal void Unregister(int id)
        {
            Win32Wrapper.UnregisterHotKey(Handle, id);
        }

        internal static string Describe(Launcher hotKey)
        {
            string text = string.Empty;
            if (hotKey.HasCtrl()) text += "Ctrl+";
            if (hotKey.HasAlt()) text += "Alt+";
            if (hotKey.HasShift()) text += "Shift+";
            if (hotKey.HasWin()) text += "Win+";
            return text + hotKey.GetKey();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HOTKEY && activated != null)
                activated(this, new ActivatedEventArgs());
            base.WndProc(ref m);
        }
    }

    /// <summary>
    /// A hotkey: one letter key with its modifiers.
    /// </summary>
    internal sealed class Launcher
    {
        private readonly string key;
        private readonly bool alt, ctrl, shift, win;

        internal static readonly Launcher Default = new Launcher("Q", false, true, true, false);

        private Launcher(string key, bool alt, bool ctrl, bool shift, bool win)
        {
            this.key = key;
            this.alt = alt;
            this.ctrl = ctrl;
            this.shift = shift;
            this.win = win;
        }

        /// <summary>
        /// Returns the fallback when the key is not one ASCII letter.
        /// </summary>
        internal static Launcher Create(string key, bool alt, bool ctrl, bool shift, bool win, Launcher fallback)
        {
            if (key == null || key.Length != 1 || !(('A' <= key[0] && key[0] <= 'Z') || ('a' <= key[0] && key[0] <= 'z')))
                return fallback;
            return new Launcher(key.ToUpperInvariant(), alt, ctrl, shift, win);
        }

        internal bool HasAlt()
        {
            return alt;
        }

        internal bool HasCtrl()
        {
            return ctrl;
        }

        internal bool HasShift()
        {
            return shift;
        }

        internal bool HasWin()
        {
            return win;
        }

        internal string GetKey()
        {
            return key;
        }
    }
}
