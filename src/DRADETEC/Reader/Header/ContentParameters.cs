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

        /// <summary>
        /// Adds one piece (name*0, name*1, ...) of a parameter to the field of that name.
        /// </summary>
        public void AddPart(string name, ContentParameter parameter) {
            HeaderField field = this.Field(name);
            if (field == null) {
                field = new HeaderField(name);
                this.parameters.Add(field);
            }
            field.AddPart(parameter);
        }

        /// <summary>
        /// The decoded value of the parameter, or defaultValue when it is missing.
        /// </summary>
        public string GetValue(string name, string defaultValue) {
            HeaderField field = this.Field(name);
            return field == null ? defaultValue : field.Decode();
        }

        private HeaderField Field(string name) {
            foreach (HeaderField field in this.parameters) {
                if (field.FieldName == name.ToLower()) {
                    return field;
                }
            }
            return null;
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
