/*
 * Routes hardware key presses on a Windows CE device to game actions. HButtons creates a
 * myMessageWindow and registers four keys as hotkeys on that window's handle through
 * RegisterHKeys. When a registered key is pressed, the window receives WM_HOTKEY and passes the
 * hotkey id to HButtons.ButtonPressed. Only F_1 changes state, by switching on automatic attack in
 * the shared Evolucion object.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Runtime.InteropServices;
namespace Test
{
    public class HButtons : Form
    {

        myMessageWindow messageWindow;
        Evolucion evolucion;
        public HButtons(Evolucion evo) 
        {
            evolucion = evo;
            // The message window must exist before registration, because its Hwnd is the target
            // that receives the hotkey messages.
            this.messageWindow = new myMessageWindow(this);
            RegisterHKeys.RegisterRecordKey(this.messageWindow.Hwnd);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        /// <summary>
        /// The button value is the hotkey id carried in WParam. Because each key is registered with
        /// its own key value as id, it can be compared directly with the keyIDList values. Ids that
        /// match no case are ignored.
        /// </summary>
        public void ButtonPressed(int button)
        {

            switch (button)
            {
                case (int)keyIDList.Record:
                    break;

                case (int)keyIDList.F_1:
                    // This sets a flag only; nothing here clears it again.
                    evolucion.autoAtaque=true;
                    break;
                case (int)keyIDList.F_2:
                    break;
                case (int)keyIDList.F_3:
                    break;
            }
        }
       
    }
    
    public class myMessageWindow : MessageWindow
    {
        public const int WM_HOTKEY = 0x0312;

        HButtons botones;
        public myMessageWindow(HButtons botones)
        {
            this.botones = botones;
        }

        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
        {
            switch (msg.Msg)
            {
                // Hotkey messages are consumed here and return without reaching base.WndProc. All
                // other messages fall through to the default handling.
                case WM_HOTKEY:
                    {
                        botones.ButtonPressed(msg.WParam.ToInt32());
                        return;
                    }
            }

            base.WndProc(ref msg);
        }

    }
    public class RegisterHKeys{
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(
            IntPtr hWnd,
            int id,
            KeyModifiers Modifiers,
            int key);
        [DllImport("coredll.dll")]
        private static extern bool UnregisterFunc1(KeyModifiers modifiers, int keyID);
        public static void RegisterRecordKey(IntPtr hWnd)
        {
            

            // For each key, UnregisterFunc1 is called with the same modifier and key before
            // RegisterHotKey. The key value is also passed as the id, so WParam identifies the
            // key.
            UnregisterFunc1(KeyModifiers.Windows, (int)keyIDList.Record);
            RegisterHotKey(
                hWnd,
                (int)keyIDList.Record,
                KeyModifiers.Windows,
                (int)keyIDList.Record);


            UnregisterFunc1(KeyModifiers.Windows, (int)keyIDList.F_1);
            RegisterHotKey(
                hWnd,
                (int)keyIDList.F_1,
                KeyModifiers.Windows,
                (int)keyIDList.F_1);


            UnregisterFunc1(KeyModifiers.Windows, (int)keyIDList.F_2);
            RegisterHotKey(
                hWnd,
                (int)keyIDList.F_2,
                KeyModifiers.Windows,
                (int)keyIDList.F_2);


            UnregisterFunc1(KeyModifiers.Windows, (int)keyIDList.F_3);
            RegisterHotKey(
                hWnd,
                (int)keyIDList.F_3,
                KeyModifiers.Windows,
                (int)keyIDList.F_3);
        }
    }

    
}
