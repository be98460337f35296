namespace DRADETEC.Pop.Command {
    using h;
    using DRADETEC.Net;

    internal class UidlCommand : PopCommandBase {
        private string uniqueId;

        /// <summary>
        /// Uses the same base flags as ListCommand and CapabilityCommand.
        /// </summary>
        public UidlCommand()
            : base(false, true) {
            this.uniqueId = null;
        }
    }
}
