// Stand-in for the handheld's Microsoft.WindowsCE.Forms: a hidden window whose messages reach
// WndProc. No hardware buttons exist here, so its messages come through SendMessage.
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
    }
}
