/*
 * Runs a logon dialogue scripted by the IPopLogon. Starting from the greeting, each server reply
 * is passed to logon.Connection, which supplies the next command line until it returns false. A
 * null reply or a ProtocolException aborts the command, and stopping also counts as aborted unless
 * logon.Logon is true.
 */
namespace DRADETEC.Pop.Command {
    class PopLogonCommand : PopCommandBase {
        private readonly string greeting;
        private readonly global::DRADETEC.Net.IPopLogon logon;

        public PopLogonCommand(global::DRADETEC.Net.IPopLogon logon, string greeting) : base(false, true) {
            this.logon = logon;
            this.greeting = greeting;
        }

        protected override void Execute() {
            string response = this.greeting;
            do {
                if (response == null) {
                    this.aborted = true;
                    return;
                }

                string command;
                if (!this.logon.Connection(response, out command)) {
                    if (!this.logon.Logon) {
                        this.aborted = true;
                    }

                    return;
                }

                try {
                    response = this.SendAndReceive(command, "\r\n");
                } catch (global::DRADETEC.Net.ProtocolException) {
                    this.aborted = true;
                    return;
                }
            } while (!this.aborted);
        }
    }
}
