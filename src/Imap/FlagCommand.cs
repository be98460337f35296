namespace Imap
{
    using DRADETEC.Net;

    /// <summary>
    /// UID STORE uids +FLAGS (flags): adds flags to the mails; Results holds each mail's flags after.
    /// </summary>
    internal class FlagCommand : ImapFetchTask
    {
        public FlagCommand(string[] flags, params MailData_Imap[] mails) : base(flags, mails)
        {
        }

        protected override string SendCommand(string uidSet, string[] flags)
        {
            return this.SendCommand("UID STORE " + uidSet + " +FLAGS (" + string.Join(" ", flags) + ")");
        }
    }

    /// <summary>
    /// UID STORE uids -FLAGS (flags): removes flags from the mails; Results holds each mail's flags after.
    /// </summary>
    internal class RemoveFlagCommand : ImapFetchTask
    {
        public RemoveFlagCommand(string[] flags, params MailData_Imap[] mails) : base(flags, mails)
        {
        }

        protected override string SendCommand(string uidSet, string[] flags)
        {
            return this.SendCommand("UID STORE " + uidSet + " -FLAGS (" + string.Join(" ", flags) + ")");
        }
    }
}
