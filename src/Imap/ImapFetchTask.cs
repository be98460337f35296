/*
 * Serves as the abstract base for commands that fetch data for a group of mails in one mailbox.
 * The constructor joins the mails' UIDs into a single comma-separated set. Execute passes that set
 * and the flags to the subclass's SendCommand and treats a null reply as an abort. It then parses
 * the reply into one string[] per mail and refreshes the mailbox from the same text. Results stays
 * null when the command is aborted.
 */
namespace Imap
{
    using System;
    using DRADETEC.Net;

    internal abstract partial class ImapFetchTask : ImapCommand
    {
        private Mailbox mailbox;
        private MailData_Imap[] mails;
        private string[] flags;
        private string uidSet;
        private string[][] results;

        /// <summary>
        /// mails must be non-empty; the mailbox is taken from the first item, so all items are
        /// taken to share it.
        /// </summary>
        protected ImapFetchTask(string[] flags, MailData_Imap[] mails) : base(false, true)
        {
            this.flags = flags;
            // For example, mails with UIDs "12" and "15" produce the set "12,15".
            this.uidSet = string.Join(",", Array.ConvertAll<MailData_Imap, string>(mails, m => m.UID));
            this.mails = mails;
            this.mailbox = mails[0].Mailbox;
        }

        protected override void Execute()
        {
            ResultHolder holder = new ResultHolder();
            string str = this.SendCommand(this.uidSet, this.flags);
            // An abort already raised is kept; otherwise a null reply marks the command as
            // aborted.
            base.aborted = (!base.aborted ? str == null : true);
            if (!base.aborted)
            {
                // The parsed items are stored on the holder so that its ConvertMail method can use
                // them for every mail.
                holder.parsedMails = FetchResponseParser.ParseFetchResponses(str);
                // Results has one entry per input mail, in the order the mails were given.
                this.Results = Array.ConvertAll<MailData_Imap, string[]>(this.mails, new Converter<MailData_Imap, string[]>(holder.ConvertMail));
                FetchResponseParser.RefreshMailBoxString(str, this.mailbox);
            }
        }

        protected abstract string SendCommand(string uidSet, string[] flags);

        public string[][] Results
        {
            get => 
                this.results;
            private set
            {
                this.results = value;
            }
        }

        private sealed partial class ResultHolder
        {
            public FetchResponseParser.FetchItem[] parsedMails;

            internal sealed class ItemHolder
            {
                public ResultHolder holder;
                public MailData_Imap mail;
            }
        }
    }
}
