namespace DRADETEC.Pop.Command {

    internal class ListCommand : PopCommandBase {
        private string listing;

        public ListCommand()
            : base(false, true) {
            this.listing = null;
        }

        protected override void Run() {
            this.listing = this.SendAndReceive("LIST", "\r\n.\r\n");
            // aborted may already be set by SendAndReceive. A null listing also marks failure, and an earlier
            // failure is never cleared.
            this.aborted = this.aborted || (this.listing == null);
        }

        public string Listing {
            get {
                return this.listing;
            }
        }
    }
}
