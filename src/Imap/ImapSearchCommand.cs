/*
 * Runs an IMAP UID SEARCH built from SearchKeyBase keys and stores the matching UIDs in Results.
 * Keys that carry a literal in the multi-key path are searched on their own first and replaced by
 * an OR chain of their UIDs, so the final command holds at most one literal, the last key's. One
 * command object may issue several SEARCH exchanges, so Search resets the line filter and
 * multiline mode each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using DRADETEC.Net;

namespace Imap {
    /// <summary>
    /// SEARCHコマンドを送信します。
    /// </summary>
    internal class ImapSearchCommand : ImapCommand {
        private SearchKeyBase[] keys;
        private string[] results;

        public string[] Results {
            get { return this.results; }
            private set { this.results = value; }
        }

        /// <summary>
        /// Null entries are removed, and a null array means no keys.
        /// </summary>
        public ImapSearchCommand(SearchKeyBase[] keys) : base(false, true) {
            if (keys != null) {
                this.keys = Array.FindAll( keys, IsNotNull );
            }
            else {
                this.keys = new SearchKeyBase[0];
            }
            // Sorting by IsNegated puts non-negated keys first (false before true); Array.Sort
            // does not keep the order of equal keys.
            Array.Sort( this.keys, CompareNegation);
        }

        protected override void Execute() {
            if (this.keys.Length == 0) {
                this.Results = this.Search(new SearchKeyBase.SendData("ALL", null));
            } else if (this.keys.Length == 1) {
                SearchKeyBase.SendData data = this.keys[0].CreateSendData(this.BuildCondition);
                this.Results = this.Search(data);
            } else {
                List<string> conditions = new List<string>();
                SearchKeyBase.SendData[] items = Array.ConvertAll(this.keys, ToSendData);

                // Every key but the last becomes plain condition text; the last keeps its Text and
                // literal for the final command.
                for (int i = 0; i < (items.Length - 1); i++) {
                    SearchKeyBase.SendData item = items[i];
                    string condition = this.BuildCondition(item);
                    if (condition == null) {
                        // A failed sub-search ends Execute with Results still null.
                        return;
                    }

                    conditions.Add(condition);
                }

                SearchKeyBase.SendData last = items[items.Length - 1];
                // Example: the conditions "UID 4" and "SEEN" with the last text "NOT DELETED" give
                // "UID 4 SEEN NOT DELETED", which IMAP treats as an AND of all three.
                string text = String.Join(" ", conditions.ToArray()) + " " + last.Text;
                this.Results = this.Search(new SearchKeyBase.SendData(text, last.Data));
            }
        }

        private string BuildCondition(SearchKeyBase.SendData data) {
            // A key with a literal is resolved by a separate search. Example: UIDs 3, 7 and 9 give
            // "UID 3", then "OR UID 3 UID 7", then "OR OR UID 3 UID 7 UID 9"; no UIDs give "NOT
            // ALL", which matches nothing.
            if (data.Data != null) {
                string[] uids = this.Search(data);

                if (uids == null) {
                    return null;
                }

                string condition = null;
                foreach (string uid in uids) {
                    if (condition == null) {
                        condition = "UID " + uid;
                    } else {
                        condition = "OR " + condition + " UID " + uid;
                    }
                }

                if (condition == null) {
                    condition = "NOT ALL";
                }

                return condition;
            } else {
                return data.Text;
            }
        }

        private string[] Search(SearchKeyBase.SendData data) {
            string command = "UID SEARCH CHARSET utf-8";

            command += " " + data.Text;

            string response = String.Empty;

            this.lineFilter = null;
            this.multiline = false;

            // With a literal, IsContinuationLine is the line filter while the command line is
            // sent, and the literal follows in multiline mode.
            if (data.Data != null) {
                this.lineFilter = IsContinuationLine;
            }
            response = this.SendCommand(command);
            this.aborted = this.aborted || (response == null);

            if (this.aborted) {
                return null;
            }

            if (data.Data != null) {
                this.multiline = true;
                this.lineFilter = null;
                MemoryStream literal = new MemoryStream(data.Data);
                literal.Position = 0;
                response = this.SendCommand(literal);

                this.aborted = this.aborted || (response == null);

                if (this.aborted) {
                    return null;
                }
            }
            // Results come from the first "* SEARCH" line with numbers; a reply without such a
            // line yields an empty array, and only an abort yields null.
            Match match = searchResultPattern.Match(response);
            List<string> uids = new List<string>();
            if (match.Success) {
                uids.AddRange(match.Groups["num"].Value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            }
            return uids.ToArray();
        }

        private static bool IsNotNull(SearchKeyBase key) {
            return key != null;
        }

        private static int CompareNegation(SearchKeyBase x, SearchKeyBase y) {
            return x.IsNegated.CompareTo(y.IsNegated);
        }

        private SearchKeyBase.SendData ToSendData(SearchKeyBase key) {
            return key.CreateSendData(this.BuildCondition);
        }

        private static bool IsContinuationLine(string line) {
            return line.StartsWith("+ ");
        }

        /// <summary>
        /// メール検索結果
        /// </summary>
        private static Regex searchResultPattern = new Regex(@"\* SEARCH(?<num>( [\d]+)+)", RegexOptions.Multiline);
    }
}
