namespace DRADETEC.Pop.Command {
    using h;

    internal class ListCommand : PopCommandBase {
        private string listing;

        public ListCommand()
            : base(false, true) {
            this.listing = null;
        }

        protected override void Run() {
            this.listing = this.jc("LIST", "\r\n.\r\n");
            // ii may already be set by jc. A null listing also marks failure, and an earlier
            // failure is never cleared.
            this.ii = this.ii || (this.listing == null);
        }

        public string Listing {
            get {
                return this.listing;
            }
        }
    }
}
