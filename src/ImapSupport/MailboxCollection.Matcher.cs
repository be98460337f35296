namespace ImapSupport {
    partial class MailboxCollection {
        private sealed partial class MailboxNameMatcher {
            /// <summary>The mailbox whose encoded name is Name.</summary>
            public bool Matches(global::DRADETEC.Net.Mailbox mailbox) {
                return mailbox.EncodeName == this.Name;
            }
        }
    }
}
