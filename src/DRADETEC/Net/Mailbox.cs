/*
 * Represents one IMAP mailbox and sends the commands behind its members through the owning client.
 * Names are kept in the server's modified UTF-7 form (EncodeName) and decoded on read.
 * EncodeFolderName uses ExString to split a name into runs of single-byte and other characters,
 * and base64-encodes only the latter. The count properties and MailDatas call RefreshStatus on
 * each read, which drops the cached MailData_Imap list when the UID validity or message count
 * changes. Search, fetch and rename send the mailbox's select command followed by the actual
 * command as one composite, and rename and delete report failure as false.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Text;

using System.IO;

using System.Security.Cryptography.X509Certificates;

using System.Text.RegularExpressions;

namespace DRADETEC.Net
{
    /// <summary>
    /// メールボックスを表す
    /// </summary>
    public partial class Mailbox
    {
        /// <summary>
        /// Holds one run of characters of the same class, judged by ISO-2022-JP byte count: one
        /// byte is a plain character, and more means the character goes into the base64 part of a
        /// folder name.
        /// </summary>
        private class ExString
        {
            private string code;
            private bool jisWord;

            public string Code
            {
                get
                {
                    return code;
                }
                private set
                {
                    code = value;
                }
            }

            public bool JISWord
            {
                get
                {
                    return jisWord;
                }
                private set
                {
                    jisWord = value;
                }
            }

            /// <summary>
            /// Takes characters from the front of code while they are in the same class as the
            /// first one, and stops at the first change, leaving the rest in code. For example,
            /// "ab日本c" returns "ab" (not JISWord) and leaves "日本c". It returns null only for empty
            /// input.
            /// </summary>
            public static ExString GetString(ref string code)
            {
                ExString exstr = null;
                while (code.Length != 0)
                {
                    string s = code.Substring(0, 1);
                    bool jisword = !(Imap.ImapCommand.Iso2022JpEncoding.GetByteCount(s) == 1);
                    if (exstr == null)
                    {
                        exstr = new ExString();
                        exstr.Code = s;
                        exstr.JISWord = jisword;
                    }
                    else
                    {
                        if (exstr.JISWord != jisword)
                        {
                            return exstr;
                        }
                        exstr.Code += s;
                    }
                    code = code.Substring(1);
                }

                return exstr;
            }
        }

        /// <summary>
        /// Message count read back through ExistsCount; GetMailDatas fetches messages 1 to this
        /// value.
        /// </summary>
        private int existsCount;

        private int recentCount;

        private long uidValidity;

        private List<string> attributes;

        /// <summary>
        /// Cached message list; null means the next MailDatas read fetches it again.
        /// </summary>
        private List<MailData_Imap> mailDatas = null;

        /// <summary>
        /// HandleDataForward sets this to true and nothing resets it; from then on OnDataForward
        /// calls handlers asynchronously.
        /// </summary>
        private bool asyncForward;

        private string pathName;

        private MailBoxFlags flags;

        private char delimiter;

        private string encodeName;

        private ImapClient client;

        internal string PathName
        {
            get
            {
                return pathName;
            }
            private set
            {
                pathName = value;
            }
        }

        public MailBoxFlags Flags
        {
            get
            {
                return flags;
            }
            private set
            {
                flags = value;
            }
        }

        internal char Delimiter
        {
            get
            {
                return delimiter;
            }
            private set
            {
                delimiter = value;
            }
        }

        /// <summary>
        /// Decodes the whole encoded path, delimiters included.
        /// </summary>
        public string FullName
        {
            get
            {
                return DecodeFolderName(EncodeName);
            }
        }

        public string EncodeName
        {
            get
            {
                return encodeName;
            }
            internal set
            {
                encodeName = value;
            }
        }

        public string Name
        {
            get
            {
                // Example: EncodeName "Work/Reports" with delimiter '/' gives "Reports"; only that
                // last segment is decoded.
                string[] parts = EncodeName.Split(this.Delimiter);
                if (parts.Length != 0)
                {
                    return DecodeFolderName(parts[parts.Length - 1]);
                }
                return null;
            }
        }

        public int ExistsCount
        {
            get
            {
                // Every read sends a status command first, so each access costs a server round
                // trip.
                RefreshStatus();
                return existsCount;
            }
            internal set
            {
                existsCount = value;
            }
        }

        public int RecentCount
        {
            get
            {
                RefreshStatus();
                return recentCount;
            }
            internal set
            {
                recentCount = value;
            }
        }

        public long UIDValidity
        {
            get
            {
                return uidValidity;
            }
            internal set
            {
                uidValidity = value;
            }
        }

        internal string[] Attributes
        {
            get
            {
                // The getter returns a copy and the setter copies the given array, so callers
                // never share the internal list.
                return attributes.ToArray();
            }
            set
            {
                attributes = new List<string>();
                attributes.AddRange(value);
            }
        }

        public MailData_Imap[] MailDatas
        {
            get
            {
                // Refreshes first so a stale cache is dropped, then fetches the list once and
                // hands out a new array copy on each read.
                RefreshStatus();
                if (mailDatas == null)
                {
                    mailDatas = new List<MailData_Imap>();
                    mailDatas.AddRange(GetMailDatas());
                }
                return mailDatas.ToArray();
            }
        }

        internal ImapClient Client
        {
            get
            {
                return client;
            }
            set
            {
                client = value;
            }
        }

        public Mailbox[] SubMailbox
        {
            get
            {
                // Asked from the client on every read; nothing is cached.
                return this.Client.GetChildMailboxes(this);
            }
        }

        public bool Subscribe
        {
            get
            {
                return this.Client.MailboxExists(this);
            }
            set
            {
                Imap.ImapCommand command;
                // true sends ImapSelectCommand and false sends MailboxCommand; the getter asks the
                // client through MailboxExists.
                if (value)
                {
                    command = new Imap.ImapSelectCommand(this);
                }
                else
                {
                    command = new Imap.MailboxCommand(this);
                }
                this.Client.SendCommand(command);
            }
        }

        internal Mailbox()
        {
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", FullName, Flags);
        }

        public event DataForwardHandler DataForward
        {
            add
            {
                // Lock-free add: build the combined delegate and retry if another thread replaced
                // dataForward between the read and CompareExchange.
                DataForwardHandler previousTarget, newTarget;
                do
                {
                    previousTarget = dataForward;
                    newTarget = (DataForwardHandler)System.Delegate.Combine(previousTarget, value);
                } while (System.Threading.Interlocked.CompareExchange(ref dataForward, newTarget, previousTarget) !=
                          previousTarget);
            }
            remove
            {
                DataForwardHandler previousTarget, newTarget;
                do
                {
                    previousTarget = dataForward;
                    // Same retry loop as add, removing the handler instead.
                    newTarget = (DataForwardHandler)System.Delegate.Remove(previousTarget, value);
                } while (System.Threading.Interlocked.CompareExchange(ref dataForward, newTarget, previousTarget) !=
                         previousTarget);
            }
        }

        private DataForwardHandler dataForward = null;

        /// <summary>
        /// DataForwardは別スレッドで起動するので別メソッドの助けを借りる
        /// </summary>
        /// <param name="e"></param>
        private void OnDataForward(DataForwardArgs e)
        {
            if (dataForward != null)
            {
                if (asyncForward)
                {
                    // BeginInvoke returns at once; handlers run on another thread and nothing
                    // waits for them.
                    dataForward.BeginInvoke(this, e, null, null);
                }
                else
                {
                    dataForward(this, e);
                }
            }
        }

        internal void HandleDataForward(object sender, DataForwardArgs e)
        {
            // Switches this mailbox to asynchronous delivery for good, then raises the event with
            // a new args object holding the same lengths.
            asyncForward = true;
            this.OnDataForward(new DataForwardArgs(e.DataLength, e.TotalLength));
        }

        /// <summary>
        /// Code page 1200 is little-endian UTF-16. The byte swaps in EncodeModifiedBase64 and
        /// DecodeMatch turn it into the big-endian order used inside encoded folder names.
        /// </summary>
        private static System.Text.Encoding utf16 = System.Text.Encoding.GetEncoding(1200);

        /// <summary>
        /// メールボックスの状態を更新し、変化があればメール一覧のキャッシュを破棄する
        /// </summary>
        private void RefreshStatus()
        {
            // Keeps the UID validity from before the status command, so a change made while that
            // command is handled can be detected.
            long uidv_ID_prev = UIDValidity;

            Imap.ImapCommand destExecute = this.Client.CommandFactory.CreateCommand(this);

            this.Client.SendCommand(destExecute);

            // A changed UID validity means cached UIDs may no longer name the same messages, so
            // the list is dropped.
            if (uidv_ID_prev != UIDValidity)
            {
                mailDatas = null;
            }

            // A count mismatch, for example 10 cached entries against 12 existing messages, also
            // drops the cache.
            if (mailDatas != null && mailDatas.Count != existsCount)
            {
                mailDatas = null;
            }
        }

        /// <summary>
        /// 指定した条件にマッチしたMailDataを取得します。
        /// </summary>
        /// <param name="searchkey"></param>
        /// <returns></returns>
        public MailData_Imap[] SearchMailData(params SearchKeyBase[] searchkey)
        {
            Imap.ImapCommand destSelectMailbox = this.Client.CommandFactory.CreateCommand(this);
            Imap.ImapSearchCommand search = new Imap.ImapSearchCommand(searchkey);
            // The mailbox's select command runs first so the search applies to this mailbox; the
            // two booleans are passed to CompositeCommand as given.
            Imap.CompositeCommand composite = new Imap.CompositeCommand(false, true, destSelectMailbox, search);
            this.Client.SendCommand(composite);

            // null results give an empty array rather than null.
            if (search.Results == null)
            {
                return new MailData_Imap[]
                {
                };
            }
            else
            {
                MailData_Imap[] all = MailDatas;
                // Reading MailDatas refreshes status and may refetch the whole list. A message is
                // kept when its UID is among the search results, and list order is preserved.
                return Array.FindAll(all, m => Array.Exists(search.Results, uid => uid == m.UID));
            }
        }

        private MailData_Imap[] GetMailDatas()
        {
            Imap.ImapCommand destSelectMailbox = this.Client.CommandFactory.CreateCommand(this);

            // Requests messages 1 to existsCount, the count left by the last refresh.
            Imap.FetchSizeFlagsCommand fetch = new Imap.FetchSizeFlagsCommand(1, existsCount);

            Imap.CompositeCommand composite = new Imap.CompositeCommand(false, true, destSelectMailbox, fetch);
            this.Client.SendCommand(composite);

            System.Collections.Generic.List<MailData_Imap> mailitems = new System.Collections.Generic.List<MailData_Imap>();
            if (fetch.Uids != null)
            {
                // Uids, Sizes and Flags are read as parallel arrays sharing one index.
                for (int i = 0; i <= fetch.Uids.Length - 1; i++)
                {
                    mailitems.Add(new MailData_Imap(fetch.Uids[i], fetch.Sizes[i], fetch.Flags[i], this));
                }
            }

            return mailitems.ToArray();
        }

        /// <summary>
        /// メールボックスの名前を変更します。
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Rename(string name)
        {
            string newEncodeName = EncodeFolderName(name);
            Imap.ImapCommand destSelectMailbox = this.Client.CommandFactory.CreateCommand(this);
            // The mailbox is still known by its old EncodeName while the command is sent; the new
            // encoded name is the target.
            Imap.SelectMailboxCommand rename = new Imap.SelectMailboxCommand(this, newEncodeName);
            Imap.CompositeCommand composite = new Imap.CompositeCommand(false, true, destSelectMailbox, rename);
            this.Client.SendCommand(composite);

            // A refused or interrupted command leaves EncodeName unchanged and returns false.
            if (composite.IsRejected || composite.IsAborted)
            {
                return false;
            }

            // Renaming INBOX reloads the client's mailbox list; otherwise the client renames the
            // children.
            if (EncodeName == "INBOX")
            {
                this.Client.Refresh();
            }
            else
            {
                this.Client.RenameChildren(this, newEncodeName);
            }
            // This is set last so that RenameChildren still sees the old name through this.
            EncodeName = newEncodeName;
            return true;
        }

        /// <summary>
        /// メールボックスを削除します。
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            // A mailbox with children is not deleted; false is returned without sending DELETE.
            if (SubMailbox.Length != 0)
            {
                return false;
            }

            Imap.DeleteMailboxCommand delete = new Imap.DeleteMailboxCommand(this);
            this.Client.SendCommand(delete);

            if (delete.IsRejected || delete.IsAborted)
            {
                return false;
            }

            // On success the client's mailbox list is reloaded.
            this.Client.Refresh();
            return true;
        }

        /// <summary>
        /// メールボックス名をIMAP用の修正UTF-7へ変換する
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static string EncodeFolderName(string name)
        {
            // Splits the name into alternating runs. GetString consumes at least one character of
            // non-empty input, so the loop ends.
            List<ExString> parts = new List<ExString>();
            string rest = name;
            while (rest.Length != 0)
            {
                ExString part = ExString.GetString(ref rest);
                if (part != null)
                {
                    parts.Add(part);
                }
            }

            string result = string.Empty;
            foreach (ExString part in parts)
            {
                if (!part.JISWord)
                {
                    // Single-byte runs are copied with '&' written as "&-", which DecodeMatch
                    // turns back into '&'.
                    result += part.Code.Replace("&", "&-");
                }
                else
                {
                    // Example: "日" becomes "&ZeU-".
                    result += "&" + EncodeModifiedBase64(part.Code) + "-";
                }
            }
            return result;
        }

        private static string EncodeModifiedBase64(string text)
        {
            byte[] bytes = utf16.GetBytes(text);
            // Swaps each byte pair of the little-endian UTF-16 output to big-endian.
            for (int i = 0; i < bytes.Length - 1; i += 2)
            {
                byte tmp = bytes[i];
                bytes[i] = bytes[i + 1];
                bytes[i + 1] = tmp;
            }

            string encoded = Convert.ToBase64String(bytes);
            // ',' stands in for '/', and trailing '=' padding is removed.
            encoded = encoded.Replace('/', ',');
            while (encoded[encoded.Length - 1] == '=')
            {
                encoded = encoded.Substring(0, encoded.Length - 1);
            }
            return encoded;
        }

        /// <summary>
        /// IMAP用の修正UTF-7からメールボックス名へ変換する
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static string DecodeFolderName(string name)
        {
            // Each "&...-" sequence is decoded; text outside these sequences is kept as it is.
            Regex regex = new Regex(@"&(?<code>[^\-]*)\-");
            return regex.Replace(name, new MatchEvaluator(DecodeMatch));
        }

        private static string DecodeMatch(Match match)
        {
            string code = match.Groups["code"].Value;
            // "&-" stands for a literal '&'.
            if (code.Length == 0)
            {
                return "&";
            }

            // Restores the padding and '/' removed when encoding. For example, "ZeU" becomes
            // "ZeU=", which decodes to bytes 0x65 0xE5; these are swapped to little-endian and
            // read as U+65E5.
            while (code.Length % 4 != 0)
            {
                code += "=";
            }
            code = code.Replace(',', '/');

            byte[] bytes = Convert.FromBase64String(code);
            for (int i = 0; i < bytes.Length - 1; i += 2)
            {
                byte tmp = bytes[i];
                bytes[i] = bytes[i + 1];
                bytes[i + 1] = tmp;
            }

            return utf16.GetString(bytes);
        }

        /// <summary>
        /// The Append overloads fill in MailFlags.none or an empty flag-name array where an
        /// argument is omitted, and pass the writer's GetData() result on unchanged.
        /// </summary>
        public bool Append(DRADETEC.Writer.IMailWriter writer, MailFlags mailflags)
        {
            return Append(writer.GetData(), mailflags, new string[0]);
        }

        public bool Append(DRADETEC.Writer.IMailWriter writer, params string[] flags)
        {
            return Append(writer.GetData(), MailFlags.none, flags);
        }

        public bool Append(DRADETEC.Writer.IMailWriter writer)
        {
            return Append(writer.GetData(), MailFlags.none, new string[0]);
        }

        public bool Append(DRADETEC.Writer.IMailWriter writer, MailFlags mailflags, params string[] flags)
        {
            return Append(writer.GetData(), mailflags, flags);
        }

        public bool Append(byte[] data, MailFlags mailflags)
        {
            return Append(data, mailflags, new string[0]);
        }

        public bool Append(byte[] data, params string[] flags)
        {
            return Append(data, MailFlags.none, flags);
        }

        public bool Append(byte[] data)
        {
            return Append(data, MailFlags.none, new string[0]);
        }

        public bool Append(byte[] data, MailFlags mailflags, params string[] flags)
        {
            // Wraps the bytes in a MemoryStream positioned at 0 and hands the work to the stream
            // overload.
            MemoryStream stream = new MemoryStream(data);
            return Append((Stream)stream, mailflags, flags);
        }

        public bool Append(Stream stream, MailFlags mailflags)
        {
            return Append(stream, mailflags, new string[0]);
        }

        public bool Append(Stream stream, params string[] flags)
        {
            return Append(stream, MailFlags.none, flags);
        }

        public bool Append(Stream stream)
        {
            return Append(stream, MailFlags.none, new string[0]);
        }
    }
}
