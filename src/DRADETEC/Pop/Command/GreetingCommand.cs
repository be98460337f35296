namespace DRADETEC.Pop.Command {
    using Core;
    using DRADETEC.Net;

    internal class GreetingCommand : PopCommandBase, IGreetingCommand {
        private string greeting;

        public string Greeting {
            get {
                return this.greeting;
            }
        }

        public GreetingCommand()
            : base(false, false) {
        }

        /// <summary>
        /// Sends nothing and only reads the server's first line. Both a null greeting and a
        /// protocol error set aborted.
        /// </summary>
        protected override void Run() {
            try {
                this.greeting = this.SendAndReceive(null, "\r\n");
            } catch (ProtocolException) {
                this.aborted = true;
                return;
            }
            this.aborted = this.greeting == null;
        }
    }
}
