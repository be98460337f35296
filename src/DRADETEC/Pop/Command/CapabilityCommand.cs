/*
 * Asks a POP3 server for its capability list with CAPA and answers whether a given command can be
 * used. Run keeps the lines of the reply between the status line and the terminating dot.
 * CheckSupport treats the core commands as always supported, with no server query needed. It looks
 * up CAPA, TOP, UIDL and STLS by prefix in the stored list, and reports Unknown until a successful
 * Run has filled that list.
 */
namespace DRADETEC.Pop.Command {
    using Core;
    using System.Collections.Generic;

    internal class CapabilityCommand : PopCommandBase
    {
        private List<string> capabilities;

        public CommandSupport CheckSupport(PopCommandBase command)
        {
            if ((((command is ListCommand) || (command is DeleteCommand)) || ((command is PopNoopCommand) || (command is LogonCommand))) || ((command is RetrCommand) || (command is PopResetCommand)))
            {
                return CommandSupport.Supported;
            }
            // A null list means Run has not completed, or was aborted.
            if (this.capabilities == null)
            {
                return CommandSupport.Unknown;
            }
            string str = null;
            if (command is CapabilityCommand)
            {
                str = "CAPA";
            }
            if (command is TopCommand)
            {
                str = "TOP";
            }
            if (command is UidlCommand)
            {
                str = "UIDL";
            }
            if (command is StartTlsCommand)
            {
                str = "STLS";
            }
            if (str == null)
            {
                return CommandSupport.Unknown;
            }
            foreach (string capability in this.capabilities)
            {
                // The match is by prefix, so a line such as "UIDL" or "TOP" followed by parameters
                // still counts.
                if (capability.StartsWith(str))
                {
                    return CommandSupport.Supported;
                }
            }
            return CommandSupport.NotSupported;
        }

        public CapabilityCommand() : base(false, true)
        {
            this.capabilities = null;
        }

        protected override void Run()
        {
            string text = this.SendAndReceive("CAPA", "\r\n.\r\n");
            if (this.aborted)
            {
                this.capabilities = null;
                return;
            }
            this.capabilities = new List<string>();
            // Example: "+OK\r\nTOP\r\nUIDL\r\n.\r\n" splits into ["+OK","TOP","UIDL",".",""]. The
            // loop skips the status line at index 0, along with the dot and the empty tail, and
            // keeps TOP and UIDL.
            string[] textArray = text.Replace("\r\n", "\n").Split(new char[] { '\n' });
            for (int i = 1; i < (textArray.Length - 2); i++)
            {
                this.capabilities.Add(textArray[i]);
            }
        }
    }
}
