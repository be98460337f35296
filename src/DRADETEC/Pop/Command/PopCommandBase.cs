namespace DRADETEC.Pop.Command {
	/// <summary>
	/// POPコマンドクラス
	/// </summary>
	internal abstract class PopCommandBase : Core.ConnectionBase {
		protected const string LineEnd = "\r\n";
		protected const string MultilineTerminator = "\r\n.\r\n";

		public PopCommandBase(bool isConnected, bool parallel) : base(isConnected, parallel) {
		}

		/// <summary>
		/// コマンドの処理 (<see cref="Run"/>) を実行します。
		/// </summary>
		protected override void Execute() {
			this.Run();
		}

		/// <summary>
		/// コマンドの処理です。
		/// </summary>
		protected virtual void Run() {
		}
	}
}
