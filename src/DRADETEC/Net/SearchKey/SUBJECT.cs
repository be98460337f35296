using System;
using System.Text;

namespace DRADETEC.Net.SearchKey
{
    /// <summary>
    /// メールの表題に指定した文字列を含むメッセージを検索します。
    /// </summary>
    public class SUBJECT : SearchKeyBase
    {
        /// <summary>
        /// 検索文字列
        /// </summary>
        public string Value
        {
            get;
            private set;
        }

        /// <summary>
        /// 表題に指定した文字列を含むメッセージを検索します。
        /// </summary>
        /// <param name="value">表題にマッチさせる為の文字列</param>
        public SUBJECT(string value)
        {
            this.Value = value;

            byte[] data = TextEncoding.GetBytes(Value);
            // Text with a byte count that differs from its length, or with a double quote, is sent
            // as a literal.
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

            // For example, a value that encodes to 6 bytes gives "SUBJECT {6}", with the bytes
            // sent as data.
            if (IsNegated) { return new SendData(string.Format("SUBJECT {0}", "{" + data.Length + "}"), data); }

            // Quoting is used only here, where the value is known to hold no double quote; a
            // backslash is escaped.
            return new SendData(string.Format("SUBJECT \"{0}\"", Value.Replace("\\", "\\\\")), null);
        }
    }
}
