using System;

namespace DRADETEC.Net.SearchKey
{
    /// <summary>
    /// 条件に合わないメール (!a) を検索します。
    /// </summary>
    public class NOT : SearchKeyBase
    {
        public SearchKeyBase Value { get; private set; }

        public NOT(SearchKeyBase value)
        {
            this.Value = value;
        }

        /// <summary>
        /// "NOT (a)", the operand as plain text (see <see cref="AND"/>).
        /// </summary>
        internal override SendData CreateSendData(GetCommandMethod method)
        {
            return new SendData("NOT (" + AND.Operand(Value, method) + ")", null);
        }
    }
}
