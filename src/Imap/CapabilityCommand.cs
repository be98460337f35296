using System;

using System.Collections.Generic;




using System.Text.RegularExpressions;

namespace Imap
{
    internal class CapabilityCommand : ImapCommand
    {
        private List<string> capabilities = null;

        public CapabilityCommand() : base(false, true)
        {
        }

        protected override void Execute()
        {
            string ret_cap = SendCommand("CAPABILITY");
            aborted = aborted || Equals(ret_cap, null);
            if (aborted)
            {
                return;
            }
            System.Text.RegularExpressions.Regex re = new Regex(@"\* CAPABILITY (?<value>.*)");
            string[] ret_cap_spl = ret_cap.Replace("\r\n", "\n").Split('\n');

            System.Text.RegularExpressions.Match reMatch = re.Match(ret_cap_spl[0]);

            if (reMatch.Success)
            {
                //*CAPABILITY~値を保存
                capabilities = new List<string>();
                capabilities.AddRange(reMatch.Groups["value"].Value.Split(' '));
            }
            else
            {
                capabilities = null;
            }
        }

        public Core.CommandSupport CheckStartTls(ImapCommand command)
        {
            string commandName = null;

            if (command is ListCommand)
            {
                commandName = "STARTTLS";
            }

            if (commandName == null) return Core.CommandSupport.NotApplicable;
            if (this.capabilities == null) return Core.CommandSupport.NotSupported;

            foreach (string capability in this.capabilities)
            {
                if (capability.StartsWith(commandName)) return Core.CommandSupport.Supported;
            }

            return Core.CommandSupport.NotSupported;
        }
    }

    internal class ListCommand : ImapCommand
    {

        private List<string> items;
        public List<string> Items
        {
            get
            {
                return items;
            }
            private set
            {
                items = value;
            }
        }

        public ListCommand() : base(false, true)
        {
        }

        protected override void Execute()
        {
            // A NO or BAD answer fails too: TLS must not start on a plain session.
            string res = SendCommand("STARTTLS");
            aborted = aborted || Equals(res, null) || IsRejected;
        }
    }
}
