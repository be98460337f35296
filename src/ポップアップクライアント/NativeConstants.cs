/*
 * Win32 values for WM_MOUSEACTIVATE and its four reply codes, read by controls that override
 * WndProc.
 */
using System.Windows.Forms;

namespace ポップアップクライアント
{
    internal class NativeConstants
    {
        internal const uint WM_MOUSEACTIVATE = 0x21U;
        internal const uint MA_ACTIVATE = 1U;
        internal const uint MA_ACTIVATEANDEAT = 2U;
        internal const uint MA_NOACTIVATE = 3U;
        internal const uint MA_NOACTIVATEANDEAT = 4U;

    }
}
