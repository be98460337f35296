namespace Imap
{
    using System;
    using DRADETEC.Net;

    internal abstract partial class ImapFetchTask : ImapCommand
    {
        private Mailbox mb;
        private MailData_Imap[] md;
        private string[] mddata;
        private string mdText;
        private string[][] rt;

        /// <summary>
        /// MailData must be non-empty; the mailbox is taken from the first item, so all items are
        /// taken to share it.
        /// </summary>
        protected ImapFetchTask(string[] MailBoxData, MailData_Imap[] MailData) : base(false, true)
        {
            this.mddata = MailBoxData;
            // The UIDs are joined as a comma-separated set, for example "12,15,20".
            this.mdText = string.Join(",", Array.ConvertAll<MailData_Imap, string>(MailData, m => m.UID));
            this.md = MailData;
            this.mb = MailData[0].Mailbox;
        }

        protected override void Execute()
        {
            ResultHolder holder = new ResultHolder();
            string str = this.SendCommand(this.mdText, this.mddata);
            // Once aborted, the task stays aborted; a null response also counts as an abort.
            base.aborted = (!base.aborted ? str == null : true);
            if (!base.aborted)
            {
                holder.parsedMails = FetchResponseParser.ParseFetchResponses(str);
                // There is one result per requested mail, in request order, not in the order of
                // the server's responses.
                this.Results = Array.ConvertAll<MailData_Imap, string[]>(this.md, new Converter<MailData_Imap, string[]>(holder.ConvertMail));
                FetchResponseParser.RefreshMailBoxString(str, this.mb);
            }
        }

        protected abstract string SendCommand(string MailDataText, string[] MailBoxData);

        public string[][] Results
        {
            get => 
                this.rt;
            private set
            {
                this.rt = value;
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
