using System;

namespace DRADETEC.Net
{
	/// <summary>
	/// データの読み込みが終了した際のイベントの情報を表します。
	/// </summary>
	public class DataLoadedArgs : EventArgs
	{
		/// <summary>
		/// True when loading the data ended in an error.
		/// </summary>
		public readonly bool Error;

		/// <summary>
		/// <see cref="DataLoadedArgs"/> クラスの新しいインスタンスを初期化する。
		/// </summary>
		/// <param name="Error">エラーが発生した場合は True 。</param>
		public DataLoadedArgs(bool Error)
		{
			this.Error = Error;
		}
	}
}
