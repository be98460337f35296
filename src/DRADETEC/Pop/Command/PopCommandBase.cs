namespace DRADETEC.Pop.Command {
	/// <summary>
	/// POPコマンドクラス
	/// </summary>
	internal abstract class PopCommandBase : Core.ConnectionBase {
		protected const string LineEnd = "\r\n";
		protected const string MultilineTerminator = "\r\n.\r\n";

		public PopCommandBase(bool isConnected, bool option) : base(isConnected, option) {
		}
	}
}
