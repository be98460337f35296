using System;
using System.Text;

namespace DRADETEC.Net.SearchKey
{
    /// <summary>
    /// メールのヘッダー情報からマッチする情報を検索します。
    /// </summary>
    public class HEADER : SearchKeyBase
    {
        /// <summary>
        /// 見出しの文字列
        /// </summary>
        public string Value
        {
            get;
            private set;
        }

        /// <summary>
        /// フィールド名
        /// </summary>
        public string FieldName
        {
            get;
            private set;
        }

        /// <summary>
        /// 指定された名前のフィールドに指定した文字列を含むメッセージを検索します。
        /// </summary>
        /// <param name="filedname">フィールド名</param>
        /// <param name="value">フィールドに含まれる文字列</param>
        public HEADER(string filedname, string value)
        {
            // The field name is not checked. It is always wrapped in quotes, even in literal form.
            FieldName = filedname;
            this.Value = value;

            byte[] data = TextEncoding.GetBytes(Value);
            // Only Value decides the literal form; FieldName is not counted.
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

            // For example, a field "X-A" and a 4-byte value give HEADER "X-A" {4}, with the bytes
            // sent as data.
            if (IsNegated) { return new SendData(string.Format("HEADER \"{0}\" {1}", FieldName, "{" + data.Length + "}"), data); }

            // In the quoted form a backslash in the value is escaped.
            return new SendData(string.Format("HEADER \"{0}\" \"{1}\"", FieldName, Value.Replace("\\", "\\\\")), null);
        }
    }
}
