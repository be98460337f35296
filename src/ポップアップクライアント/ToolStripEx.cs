using System;
using System.Windows.Forms;

namespace ポップアップクライアント
{
    /// <summary>
    /// Tool strip whose first click on an inactive window acts on the item instead of only
    /// activating the window.
    /// </summary>
    public class ToolStripEx : ToolStrip
    {
        private bool bolClickThrough;

        public bool ClickThrough
        {
            get { return bolClickThrough; }
            set { bolClickThrough = value; }
        }

        public ToolStripEx() : base()
        {
            bolClickThrough = true;
        }

        /// <summary>
        /// The base handler must run first, because the rewrite below depends on the result it
        /// sets.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // When a mouse activation message is answered with MA_ACTIVATEANDEAT,
            // return MA_ACTIVATE instead so that the click is not eaten.
            base.WndProc(ref m);
            if (bolClickThrough)
            {
                // Both operands are bool, so the non-short-circuit "&" gives the same result as
                // "&&".
                if ((m.Msg == NativeConstants.WM_MOUSEACTIVATE & (long)m.Result == NativeConstants.MA_ACTIVATEANDEAT))
                {
                    m.Result = (IntPtr)NativeConstants.MA_ACTIVATE;
                }
            }
        }
    }
}
