using System;

namespace DRADETEC.Net.SearchKey
{
    /// <summary>
    /// 両方の条件に合うメール (a * b) を検索します。
    /// </summary>
    public class AND : SearchKeyBase
    {
        public SearchKeyBase Value1 { get; private set; }

        public SearchKeyBase Value2 { get; private set; }

        public AND(SearchKeyBase value1, SearchKeyBase value2)
        {
            this.Value1 = value1;
            this.Value2 = value2;
        }

        /// <summary>
        /// "(a b)". An operand that needs a literal is first turned into the UIDs it finds, as no
        /// text may follow a literal.
        /// </summary>
        internal override SendData CreateSendData(GetCommandMethod method)
        {
            return new SendData("(" + Operand(Value1, method) + " " + Operand(Value2, method) + ")", null);
        }

        /// <summary>
        /// The operand as plain search text; "NOT ALL" (no mail) when its search failed.
        /// </summary>
        internal static string Operand(SearchKeyBase key, GetCommandMethod method)
        {
            return method(key.CreateSendData(method)) ?? "NOT ALL";
        }
    }
}
