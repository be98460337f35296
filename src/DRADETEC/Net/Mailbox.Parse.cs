using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace DRADETEC.Net
{
    public partial class Mailbox
    {
        /// <summary>
        /// * LIST (attributes) "delimiter" name / * LSUB ...; the name quoted or an atom.
        /// </summary>
        private static readonly Regex listPattern = new Regex(
            @"^\* (LIST|LSUB) \((?<attrs>[^)]*)\) (""(?<delim>(\\.|[^""\\])*)""|NIL) (?<name>.*)$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// LIST / LSUB の応答行からメールボックスを作ります。その他の行は null です。
        /// mailboxCollection があれば同じ名前のメールボックスはそこから取ります。
        /// </summary>
        internal static Mailbox Parse(string line, ImapSupport.MailboxCollection mailboxCollection)
        {
            // TrimEnd drops the trailing CRLF, which would otherwise stay in the name group.
            Match match = listPattern.Match(line.TrimEnd());
            if (!match.Success)
            {
                return null;
            }
            string name = match.Groups["name"].Value;
            // The Length check stops a lone quote from passing both tests and breaking Substring.
            // A quoted "My \"Box\"" becomes My "Box".
            if (name.StartsWith("\"") && name.EndsWith("\"") && name.Length >= 2)
            {
                name = Regex.Replace(name.Substring(1, name.Length - 2), @"\\(.)", "$1");
            }
            // Taking the entry from the collection keeps one Mailbox per name, and that entry gets
            // the new attributes.
            Mailbox mailbox = mailboxCollection != null ? mailboxCollection.GetOrAdd(name) : new Mailbox();
            mailbox.EncodeName = name;
            // A flat hierarchy (NIL) gets a delimiter that no name holds.
            string delimiter = Regex.Replace(match.Groups["delim"].Value, @"\\(.)", "$1");
            // The NIL alternative leaves the delim group empty, which gives '\0'.
            mailbox.Delimiter = delimiter.Length != 0 ? delimiter[0] : '\0';
            string[] attributes = match.Groups["attrs"].Value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            mailbox.Attributes = attributes;
            MailBoxFlags flags = MailBoxFlags.none;
            foreach (string attribute in attributes)
            {
                MailBoxFlags flag;
                // Names such as \HasChildren are matched ignoring case; an unknown attribute stays
                // only in Attributes.
                if (Enum.TryParse(attribute.TrimStart('\\'), true, out flag))
                {
                    flags |= flag;
                }
            }
            mailbox.Flags = flags;
            return mailbox;
        }

        /// <summary>
        /// メールを追加します (APPEND)。mailflags と flags がそのメールのフラグになります。
        /// </summary>
        public bool Append(Stream stream, MailFlags mailflags, params string[] flags)
        {
            List<string> all = new List<string>(MailData_Imap.ToFlagStrings(mailflags));
            // A null flags array is treated as no extra flags.
            all.AddRange(flags ?? new string[0]);
            Imap.ImapAppendCommand composite = new Imap.ImapAppendCommand(this, all.ToArray(), stream);
            composite.DataForward += this.HandleDataForward;
            this.Client.SendCommand(composite);
            composite.DataForward -= this.HandleDataForward;
            // The cached mail list is dropped because APPEND changes the mailbox contents.
            mailDatas = null;
            // Success needs the command to be neither aborted nor rejected.
            return !composite.IsAborted && !composite.IsRejected;
        }

        /// <summary>
        /// \Deleted フラグの付いたメールを削除します (EXPUNGE)。
        /// </summary>
        public bool Expunge()
        {
            Imap.ImapCommand destSelectMailbox = this.Client.CommandFactory.CreateCommand(this);
            Imap.ExpungeCommand expunge = new Imap.ExpungeCommand();
            Imap.CompositeCommand composite = new Imap.CompositeCommand(false, true, destSelectMailbox, expunge);
            this.Client.SendCommand(composite);
            mailDatas = null;
            return !composite.IsAborted && !composite.IsRejected;
        }
    }
}
