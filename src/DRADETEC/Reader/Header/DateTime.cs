/*
 * Works out a message's date from its headers. It uses the Date field when present, or else the
 * part after the first ';' in the first tab-separated piece of the received field. The text is
 * stripped of some zone names and comments, then parsed against a fixed list of formats. Error is
 * set when neither header exists or parsing fails, and Value then keeps its default.
 */
using System.Globalization;

namespace DRADETEC.Reader.Header {
    using System;

    public class DateTime
    {
        private System.DateTime value;
        private bool error;

        public System.DateTime Value
        {
            get
            {
                return this.value;
            }
        }

        public bool Error
        {
            get
            {
                return this.error;
            }
        }

        public DateTime(MailReader Reader)
        {
            this.error = false;
            this.ReadHeader(Reader);
        }

        private void ReadHeader(MailReader reader)
        {
            string str = reader.HeaderCollection["Date"];
            if (str != null)
            {
                this.value = this.ParseDate(str);
            }
            else if (reader.HeaderCollection["received"] != null)
            {
                string[] strArray = reader.HeaderCollection["received"].Split(new char[] { '\t' });
                // When there is no ';', IndexOf returns -1, so Substring(0) parses the whole
                // piece.
                this.value = this.ParseDate(strArray[0].Substring(strArray[0].IndexOf(';') + 1));
            }
            else
            {
                this.error = true;
            }
        }

        private System.DateTime ParseDate(string text)
        {
            string s = text;
            s = s.Replace("(JST)", "");
            s = s.Replace("JST", "");
            s = s.Replace("EDT", "");
            // Runs of spaces are collapsed so the text fits the single-space formats.
            while (s.IndexOf("  ") != -1)
            {
                s = s.Replace("  ", " ");
            }
            s = s.Trim();
            if (s.IndexOf('(') != -1)
            {
                // Everything from the first '(' onward is dropped, including a trailing comment
                // such as "(UTC)".
                s = s.Substring(0, s.IndexOf('(')).Trim();
            }
            string[] formats = new string[] { "ddd, MMM d yyyy HH':'mm':'ss zzz", "ddd, d MMM yyyy H':'m':'s zzz", "ddd, d MMM yyyy HH':'mm':'ss", "d MMM yyyy HH':'mm':'ss zzz", "ddd MMM d HH':'mm':'ss yyyy", "yyyy'/'MM'/'dd HH':'mm", "yyyy'/'MM'/'dd H':'mm", "r" };
            System.DateTime result;
            try
            {
                result = System.DateTime.ParseExact(s, formats, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
            }
            catch
            {
                this.error = true;
                // this.value has not been assigned yet at this point, so a failed parse yields the
                // default System.DateTime.
                result = this.value;
            }
            return result;
        }
    }
}
