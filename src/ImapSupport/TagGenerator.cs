using System.Net.Security;




using System.Threading;

using System.Runtime.CompilerServices;





namespace ImapSupport {
	/// <summary>
	/// コマンドのキーを生成する
	/// </summary>
	internal class TagGenerator {

		/// <summary>
		/// コマンドのキーを生成するためのカウンター
		/// </summary>
		private int counter;

		/// <summary>
		/// コマンドを送信する時に使用するキーを生成する
		/// </summary>
		/// <returns></returns>
		public string NextTag() {
			// The incremented value is used as returned, so two threads never share a tag.
			return Interlocked.Increment(ref counter).ToString("x2").PadLeft(4, '0') + " ";
		}
	}
}
