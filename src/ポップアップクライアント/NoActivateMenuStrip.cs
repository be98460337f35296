/*
 * Replies to the mouse-activation message with MA_NOACTIVATE at run time, so clicking this menu
 * strip does not activate its window. Every other message, and all messages in the designer, go to
 * MenuStrip unchanged.
 */
using System;
using System.Windows.Forms;

namespace ポップアップクライアント
{
    public class NoActivateMenuStrip : MenuStrip
    {
        // Message
        private const Int32 WM_MOUSEACTIVATE = 0x21;

        // Return codes
        private const Int32 MA_ACTIVATE = 1;
        private const Int32 MA_ACTIVATEANDEAT = 2;
        private const Int32 MA_NOACTIVATE = 3;
        private const Int32 MA_NOACTIVATEANDEAT = 4;

        public NoActivateMenuStrip() : base()
        {
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_MOUSEACTIVATE && !DesignMode)
            {
                // Setting Result without calling base answers the message here.
                m.Result = new IntPtr(MA_NOACTIVATE);
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }
}
