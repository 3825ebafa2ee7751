// Stand-in for the handheld's Microsoft.WindowsCE.Forms: a hidden window whose messages reach
// WndProc, sent with SendMessage. No hardware buttons exist here, so the keyboard stands for them:
// a key pressed in the program's windows reaches every message window as WM_HOTKEY, with the key's
// virtual-key code as WParam (the code the handheld's buttons have).
namespace Microsoft.WindowsCE.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public struct Message
    {
        public IntPtr HWnd { get; private set; }
        public int Msg { get; private set; }
        public IntPtr WParam { get; private set; }

        public static Message Create(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            return new Message { HWnd = hWnd, Msg = msg, WParam = wparam };
        }
    }

    public class MessageWindow
    {
        private static readonly Dictionary<IntPtr, MessageWindow> Windows = new Dictionary<IntPtr, MessageWindow>();
        private readonly NativeWindow window = new NativeWindow();

        static MessageWindow()
        {
            Application.AddMessageFilter(new KeyFilter());
        }

        public MessageWindow()
        {
            window.CreateHandle(new CreateParams { Caption = "" });
            lock (Windows) Windows[window.Handle] = this;
        }

        public IntPtr Hwnd { get { return window.Handle; } }

        protected virtual void WndProc(ref Message m)
        {
        }

        /// <summary>
        /// Delivers the message to the window it names.
        /// </summary>
        public static void SendMessage(ref Message m)
        {
            MessageWindow target;
            lock (Windows) Windows.TryGetValue(m.HWnd, out target);
            if (target != null) target.WndProc(ref m);
        }

        /// <summary>
        /// Hands each key pressed in the program's windows to every message window as WM_HOTKEY,
        /// and lets the key go on to its window.
        /// </summary>
        private class KeyFilter : IMessageFilter
        {
            private const int WM_KEYDOWN = 0x0100, WM_SYSKEYDOWN = 0x0104, WM_HOTKEY = 0x0312;

            public bool PreFilterMessage(ref System.Windows.Forms.Message m)
            {
                if (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) return false;
                List<MessageWindow> targets;
                lock (Windows) targets = new List<MessageWindow>(Windows.Values);
                foreach (MessageWindow target in targets)
                {
                    Message hotkey = Message.Create(target.Hwnd, WM_HOTKEY, m.WParam, IntPtr.Zero);
                    target.WndProc(ref hotkey);
                }
                return false;
            }
        }
    }
}
