/*
 * Builds the search key that matches messages carrying a given tag. The constructor decides once
 * whether the value can go inline, and CreateSendData then emits either a counted literal with the
 * encoded bytes, a dedicated key for a system flag, or a plain KEYWORD key.
 */
using System;
using System.Text;

namespace DRADETEC.Net.SearchKey
{
    /// <summary>
    /// タグ付きのメールをサーバーから検索します。
    /// </summary>
    public class KEYWORD : SearchKeyBase
    {
        /// <summary>
        /// タグ文字列
        /// </summary>
        public string Value
        {
            get;
            private set;
        }

        /// <summary>
        /// タグ付きのメールをサーバーから検索します。
        /// </summary>
        /// <param name="value">タグ文字列</param>
        public KEYWORD(string value)
        {
            this.Value = value;

            byte[] data = TextEncoding.GetBytes(Value);
            // A value containing a double quote, or whose encoded byte count differs from its
            // character count, sets IsNegated so that CreateSendData sends it as a literal rather
            // than inline.
            if (data.Length != Value.Length || Value.Contains("\"")) { IsNegated = true; }
        }

        /// <summary>
        /// 指定された形式でコマンドを取得します。
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        internal override SendData CreateSendData(GetCommandMethod method)
        {
            byte[] data = TextEncoding.GetBytes(Value);

            // Only the byte count goes into the command text. For example, a value encoded to 7
            // bytes gives "KEYWORD {7}", and the bytes themselves travel separately as the data.
            if (IsNegated) { return new SendData(string.Format("KEYWORD {0}", "{" + data.Length + "}"), data); }

            // Exact, case-sensitive matches on the six system flags become their own keys, so
            // "\Seen" is sent as "SEEN". Any other value falls through to an unquoted KEYWORD key.
            switch (Value)
            {
                case @"\Answered": return new SendData("ANSWERED", null);
                case @"\Deleted": return new SendData("DELETED", null);
                case @"\Draft": return new SendData("DRAFT", null);
                case @"\Flagged": return new SendData("FLAGGED", null);
                case @"\Recent": return new SendData("RECENT", null);
                case @"\Seen": return new SendData("SEEN", null);
            }

            return new SendData(string.Format("KEYWORD {0}", Value), null);
        }
    }
}
