/*
 * Abstract base for search conditions that are combined with operators into a tree of OR, AND and
 * NOT nodes. The operator + builds OR, * builds AND, ! builds NOT, and - builds AND of the left
 * key with NOT of the right key. Each concrete key turns itself into a SendData, a text plus raw
 * bytes, through CreateSendData, using the GetCommandMethod converter it receives. TextEncoding is
 * a shared UTF-8 encoding set once by the static constructor.
 */
using System;
using System.Text;

namespace DRADETEC.Net {
	/// <summary>
	/// 検索を行う際の基本となる
	/// </summary>
	public abstract class SearchKeyBase
	{
		#region 演算子
		#region + (演算子)
		/// <summary>
		/// OR検索を行います
		/// </summary>
		/// <param name="value1">OR検索の左に表示される要素</param>
		/// <param name="value2">OR検索の右に表示される要素</param>
		/// <returns>OR指定のSearcheKeyBaseクラス</returns>
		/// <exception cref="System.NullReferenceException">変数がnullの場合に送出</exception>
		public static SearchKeyBase operator + (SearchKeyBase value1, SearchKeyBase value2)
		{
			// E.g. a + b yields OR(a, b); both operands are stored as given.
			return new SearchKey.OR(value1, value2);
		}
		#endregion

		#region - (演算子)
		/// <summary>
		/// 両方の項目と一致する検索の内、片方の要素(<paramref name="value1"/>)の項目のみと一致する項目を検索します
		/// </summary>
		/// <param name="value1">一致する要素</param>
		/// <param name="value2">一致しない要素</param>
		/// <returns>片方の項目のみ指定したSearcheKeyBaseクラス</returns>
		/// <exception cref="System.NullReferenceException">変数がnullの場合に送出</exception>
		public static SearchKeyBase operator - (SearchKeyBase value1, SearchKeyBase value2)
		{
			// E.g. a - b yields AND(a, NOT(b)), matching items that match a but not b.
			return new SearchKey.AND(value1, !(value2));
		}
		#endregion

		#region * (演算子)
		/// <summary>
		/// 両方の項目と一致する検索を行います
		/// </summary>
		/// <param name="value1">検索の左に表示される要素</param>
		/// <param name="value2">検索の右に表示される要素</param>
		/// <returns>AND検索指定のSearcheKeyBaseクラス</returns>
		/// <exception cref="System.NullReferenceException">変数がnullの場合に送出</exception>
		public static SearchKeyBase operator * (SearchKeyBase value1, SearchKeyBase value2)
		{
			// E.g. a * b yields AND(a, b), matching items that satisfy both keys.
			return new SearchKey.AND(value1, value2);
		}
		#endregion

		#region ! (演算子)
		/// <summary>
		/// 逆の項目を返すハンドラです
		/// </summary>
		/// <param name="value">検索を行いたい要素</param>
		/// <returns>引数の条件からNOT指定のSearcheKeyBaseクラス</returns>
		/// <exception cref="System.NullReferenceException">変数がnullの場合に送出</exception>
		public static SearchKeyBase operator ! (SearchKeyBase value)
		{
			// !a wraps a in a NOT node; applying it twice nests two NOT nodes rather than
			// cancelling them.
			return new SearchKey.NOT(value);
		}
		#endregion
		#endregion

		#region サブクラス
		/// <summary>
		/// Pairs the command text with optional raw bytes; the setters are protected, so after
		/// construction only derived classes can change them.
		/// </summary>
		internal class SendData {
			private byte[] sendData;
			private string sendText;

			public byte[] Data
			{
				get {
					return this.sendData;
				}
				protected set {
					this.sendData = value;
				}
			}

			public string Text
			{
				get {
					return this.sendText;
				}
				protected set {
					this.sendText = value;
				}
			}

			public SendData(string text, byte[] data) {
				this.Text = text;
				this.Data = data;
			}
		}
		/// <summary>
		/// Converter handed to CreateSendData; it turns a key's SendData into a command string.
		/// </summary>
		internal delegate string GetCommandMethod(SendData senddata);
		#endregion

		#region メンバ変数

		/// <summary>
		/// 文字エンコーディング (UTF-8)
		/// </summary>
		internal static System.Text.Encoding TextEncoding;

		private bool isNegated;
		private bool isGrouped;
		#endregion
		
		// クラスプロパティ

		internal bool IsNegated {
			get {
				return this.isNegated;
			}
			set {
				this.isNegated = value;
			}
		}
		internal bool IsGrouped {
			get {
				return this.isGrouped;
			}
			set {
				this.isGrouped = value;
			}
		}
		
		#region Static Construction(静的初期化子
		static SearchKeyBase()
		{
			// Runs once before first use of the type, so every key shares one UTF-8 encoding
			// instance.
			TextEncoding = System.Text.Encoding.GetEncoding("utf-8");
		}
		#endregion
		
		// コンストラクタ

		#region SearchKeyBase(コンストラクタ)
		internal SearchKeyBase()
		{
		}
		#endregion

		/// <summary>
		/// Each concrete key builds its own SendData here, using converting where it needs to turn
		/// nested keys into command text.
		/// </summary>
		internal abstract SearchKeyBase.SendData CreateSendData(SearchKeyBase.GetCommandMethod converting);
	}
}
