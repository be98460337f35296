using System;

namespace DRADETEC.Net.SearchKey
{
    /// <summary>
    /// どちらかの条件に合うメール (a + b) を検索します。
    /// </summary>
    public class OR : SearchKeyBase
    {
        public SearchKeyBase Value1 { get; private set; }

        public SearchKeyBase Value2 { get; private set; }

        public OR(SearchKeyBase value1, SearchKeyBase value2)
        {
            this.Value1 = value1;
            this.Value2 = value2;
        }

        /// <summary>
        /// "OR (a) (b)", each operand as plain text (see <see cref="AND"/>).
        /// </summary>
        internal override SendData CreateSendData(GetCommandMethod method)
        {
            return new SendData("OR (" + AND.Operand(Value1, method) + ") (" + AND.Operand(Value2, method) + ")", null);
        }
    }
}
