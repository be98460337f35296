using System.Collections;

namespace DRADETEC.Reader.Header {
    /// <summary>
    /// MIMEで定められたヘッダを解析します。
    /// </summary>
    internal class ContentParameters {
        private ArrayList parameters;

        public ContentParameters() {
            this.parameters = new ArrayList();
        }
    }

    /// <summary>
    /// One parameter value or one numbered piece of a split value.
    /// </summary>
    internal class ContentParameter {
        /// <summary>
        /// 分割ファイルの位置
        /// </summary>
        public readonly int number;
        /// <summary>
        /// Extendなファイル
        /// </summary>
        public readonly bool encoded;
        /// <summary>
        /// 値
        /// </summary>
        public readonly string value;

        /// <summary>
        /// offeset is the continuation index, 0 when the parameter has none; extend marks a value
        /// whose name ends in "*".
        /// </summary>
        public ContentParameter(int offeset, bool extend, string value) {
            this.number = offeset;
            this.encoded = extend;
            this.value = value;
        }
    }
}
