namespace Imap
{
    using System;
    using DRADETEC.Net;

    internal abstract partial class ImapFetchTask
    {
        private sealed partial class ResultHolder
        {
            /// <summary>
            /// The flags that the reply gives for the mail's UID; the mail's own flags when the
            /// reply has none for it. Never null.
            /// </summary>
            public string[] ConvertMail(MailData_Imap mail)
            {
                FetchResponseParser.FetchItem item = Array.Find(this.parsedMails, i => i.Uid == mail.UID && i.Flags != null);
                return item != null ? Array.FindAll(item.Flags, f => f.Length != 0) : mail.Flags;
            }
        }
    }
}
