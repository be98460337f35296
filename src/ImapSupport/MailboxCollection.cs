using System.Collections.Generic;
using DRADETEC.Net;

namespace ImapSupport {
    partial class MailboxCollection {
        private List<global::DRADETEC.Net.Mailbox> mailboxes;

        public MailboxCollection() {
            this.mailboxes = new List<global::DRADETEC.Net.Mailbox>();
        }

        /// <summary>
        /// Returns the first stored mailbox that matcher.Matches accepts, otherwise adds a new one. The
        /// new Mailbox is not given the name it was searched for.
        /// </summary>
        public global::DRADETEC.Net.Mailbox GetOrAdd(string name) {
            MailboxCollection.MailboxNameMatcher matcher = new MailboxCollection.MailboxNameMatcher();
            matcher.Name = name;
            // List.Find returns null when nothing matches, which leads to the add below.
            global::DRADETEC.Net.Mailbox mailbox = this.mailboxes.Find(matcher.Matches);
            if (mailbox == null) {
                mailbox = new global::DRADETEC.Net.Mailbox();
                this.mailboxes.Add(mailbox);
            }

            return mailbox;
        }

        private sealed partial class MailboxNameMatcher {
            public string Name;
            public MailboxNameMatcher() {
            }
        }
    }
}
