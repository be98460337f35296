/*
 * Parses IMAP FETCH replies into FetchItem records and copies untagged EXISTS and RECENT counts
 * onto a Mailbox. ParseFetchResponses walks each "* n FETCH (...)" match, splits its list into
 * name and value pairs with ItemPattern, and keeps UID, RFC822.SIZE and FLAGS while skipping other
 * items. Numbers go through int.Parse, so a non-numeric value throws.
 */
using System;
using System.Text.RegularExpressions;
using DRADETEC.Net;	
using DRADETEC.Writer;

namespace Imap {
    /// <summary>
    /// FETCH 応答を解析します。
    /// </summary>
    internal class FetchResponseParser {
        /// <summary>
        /// メール情報を取得する。
        /// </summary>
        /// <param name="s">FETCH 応答の文字列。</param>
        /// <returns>メール情報の配列。</returns>
        public static FetchItem[] ParseFetchResponses(string s) {
            System.Collections.Generic.List<FetchItem> items = new System.Collections.Generic.List<FetchItem>();
            Match m = FetchPattern.Match(s);
            // Example: "* 3 FETCH (UID 42 RFC822.SIZE 1200 FLAGS (\Seen \Answered))" gives Number
            // 3, Uid "42", Size 1200 and Flags ["\Seen", "\Answered"]. Fields absent from a reply
            // keep their defaults: 0 or null.
            while (m.Success) {
                FetchItem item = new FetchItem();
                item.Number = int.Parse(m.Groups["num"].Value);

                string itemList = m.Groups["para"].Value;
                Match itemMatch = ItemPattern.Match(itemList);
                while (itemMatch.Success) {
                    // Names are upper-cased, so "uid" and "UID" are treated alike.
                    string name = itemMatch.Groups["tag"].Value.ToUpper();
                    string value = itemMatch.Groups["values"].Value;
                    itemMatch = itemMatch.NextMatch();

                    switch (name) {
                        case "UID":
                            item.Uid = value;
                            break;
                        case "RFC822.SIZE":
                            item.Size = int.Parse(value);
                            break;
                        case "FLAGS":
                            Match flagMatch = FlagPattern.Match(value);
                            if (flagMatch.Success) {
                                // An empty list, "()", gives no flags.
                                item.Flags = flagMatch.Groups["flag"].Value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            } else {
                                // A FLAGS value without parentheses becomes a single flag.
                                item.Flags = new string[] { value };
                            }
                            break;
                    }
                }
                m = m.NextMatch();

                items.Add(item);
            }
            return items.ToArray();
        }

        /// <summary>
        /// Applies the untagged EXISTS and RECENT counts of a reply to the mailbox.
        /// </summary>
        public static void RefreshMailBoxString(string response, Mailbox mailbox) {
            // Multiline lets ^ match each line of the reply. A count missing from the reply leaves
            // the mailbox value unchanged.
            Match exists = Regex.Match(response, @"^\* (\d+) EXISTS", RegexOptions.Multiline);
            if (exists.Success) {
                mailbox.ExistsCount = int.Parse(exists.Groups[1].Value);
            }
            Match recent = Regex.Match(response, @"^\* (\d+) RECENT", RegexOptions.Multiline);
            if (recent.Success) {
                mailbox.RecentCount = int.Parse(recent.Groups[1].Value);
            }
        }

        /// <summary>
        /// The list may contain parentheses only one level deep; a FETCH with deeper nesting does
        /// not match and is skipped.
        /// </summary>
        private static System.Text.RegularExpressions.Regex FetchPattern = new System.Text.RegularExpressions.Regex(@"\* (?<num>[\d]+) FETCH \((?<para>([^\(\)]|\([^\)]*\))*)\)"
            , System.Text.RegularExpressions.RegexOptions.Multiline);
        /// <summary>
        /// A value is either a run of characters without spaces or parentheses, or one
        /// parenthesised group, so "FLAGS (\Seen \Answered)" is read as one pair.
        /// </summary>
        private static System.Text.RegularExpressions.Regex ItemPattern = new System.Text.RegularExpressions.Regex(@"(?<tag>[^ ]+) (?<values>([^\(\) ]|\([^\)]*\))+)");
        private static System.Text.RegularExpressions.Regex FlagPattern = new System.Text.RegularExpressions.Regex(@"\((?<flag>.*)\)");

        /// <summary>
        /// メールデータの情報を表します。
        /// </summary>
        public class FetchItem {
            /// <summary>
            /// メッセージ番号。
            /// </summary>
            public int Number;
            /// <summary>
            /// ユニークＩＤ
            /// </summary>
            public string Uid;
            /// <summary>
            /// メールのサイズ
            /// </summary>
            public int Size;
            /// <summary>
            /// フラグ。
            /// </summary>
            public string[] Flags;
        }
    }
}
