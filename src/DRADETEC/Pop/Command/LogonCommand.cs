/*
 * Runs a POP3 logon as a dialogue driven by an IPopLogon. In each round the logon object turns the
 * last reply into the next request, which is sent, and its single-line reply is read. The loop
 * repeats while the logon object asks for more.
 */
namespace DRADETEC.Pop.Command {

    using DRADETEC.Net;

    internal class LogonCommand : PopCommandBase
    {
        private IPopLogon logon;

        public LogonCommand(IPopLogon logon, bool flag) : base(flag, false)
        {
            this.logon = logon;
        }

        protected override void Run()
        {
            string response = null;
            string request;
            bool more;
            do
            {
                // The first call receives null as the reply. The returned flag decides whether
                // another round follows this request.
                more = this.logon.Exit(response, out request);
                try
                {
                    response = this.SendAndReceive(request, "\r\n");
                }
                catch (ProtocolException)
                {
                    // A protocol error or a missing reply sets aborted and ends the logon at once.
                    this.aborted = true;
                    return;
                }
                if (response == null)
                {
                    this.aborted = true;
                    return;
                }
            }
            while (more);
        }
    }
}
