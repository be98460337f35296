/*
 * Keeps an append-only list of MessageArgs with a read cursor, so it acts as a queue that can be
 * replayed. AddMessage appends and marks data as pending, Dequeue returns the item at the cursor
 * and advances it, MoveFirst rewinds the cursor, and Clear empties the list and resets the cursor.
 * A ReaderWriterLock guards the list and cursor; Dequeue and MoveFirst take the writer lock
 * because they move the cursor. MessageNew fires only through RaiseMessageNew, which clears the
 * pending flag first.
 */
using System;
using System.Collections;
using System.Threading;

namespace DRADETEC.Net
{
	/// <summary>
	/// メッセージの受信時の進捗状況を通知する機能を提供します。
	/// </summary>
	public class MessageLog
	{
		//**********************************************************************
		//パブリックイベント
		//**********************************************************************
		/// <summary>進捗状況が更新された時のイベントです。</summary>
		public event EventHandler MessageNew;
		/// <summary>MessageNew のオーバーライド メソッドを作成します</summary>
		protected virtual void OnMessageNew(EventArgs e)
		{
			// Handlers run synchronously on the thread that calls RaiseMessageNew, outside the
			// list lock.
			if(MessageNew != null) MessageNew(this, e);
		}

		//**********************************************************************
		//プライベート変数定義
		//**********************************************************************
		/// <summary>進捗状況が更新されました</summary>
		private bool messageNew;
		/// <summary>メッセージ配列</summary>
		private ArrayList messages;
		/// <summary>キューの先頭にあるオブジェクトへのポインタ</summary>
		private int pos;
		/// <summary>メッセージ配列 同期オブジェクト</summary>
		private readonly ReaderWriterLock messages_readWriteLock;

		//**********************************************************************
		//コンストラクタ
		//**********************************************************************
		/// <summary>MessageLogクラスのインスタンスを初期化します。</summary>
		internal MessageLog()
		{
			messages = new ArrayList();
			messageNew = false;
			pos = 0;

			messages_readWriteLock = new ReaderWriterLock();
		}

		internal bool HasPending
		{
			// Set by AddMessage and cleared only by RaiseMessageNew; neither Dequeue nor Clear
			// resets it.
			get{return messageNew;}
		}

		/// <summary>
		/// MessageLogの最後まで読んだかどうかを調べます。
		/// </summary>
		public bool Eof()
		{
			bool result;
			try
			{
				messages_readWriteLock.AcquireReaderLock(-1);
				// A timeout of -1 waits indefinitely. The result is true once the cursor has
				// reached the end, including an empty log (0 <= 0).
				result = (messages.Count <= pos);
			}
			finally
			{
				messages_readWriteLock.ReleaseReaderLock();
			}
			return result;
		}

		/// <summary>
		/// MessageLogの先頭へ移動します。
		/// </summary>
		public void MoveFirst()
		{
			try
			{
				messages_readWriteLock.AcquireWriterLock(-1);
				pos = 0;
			}
			finally
			{
				messages_readWriteLock.ReleaseWriterLock();
			}
		}
		//**********************************************************************
		//パブリックメソッド定義
		//**********************************************************************
		/*++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
		//機能	メッセージを設定する
		//引数	MessageArgs:メッセージ
		//戻値	無し
		//備考	スレッドセーフ
		++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++*/
		internal void AddMessage(MessageArgs e)
		{
			try
			{
				messages_readWriteLock.AcquireWriterLock(-1);
				messages.Add(e);
				messageNew = true;
			}
			finally
			{
				messages_readWriteLock.ReleaseWriterLock();
			}
		}

		/*++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
		//機能	メッセージを取得する
		//引数	無し
		//戻値	MessageArgs:メッセージ 先頭要素が見つからない場合は null
		//備考	スレッドセーフ
		++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++*/
		/// <summary>トラフィック情報を格納する(MessageArgs)オブジェクトを取得します。</summary>
		/// <returns>シリアルからの先頭の(MessageArgs)オブジェクト</returns>
		/// <remarks>読みっぱぐれた場合は null が戻ります。</remarks>
		public MessageArgs Dequeue()
		{
			MessageArgs item;
			try
			{
				// 書き込みをブロックしてキューを読み込む
				messages_readWriteLock.AcquireWriterLock(-1);
				// Past the end, null is returned and pos does not move. With 3 items and pos at 3,
				// this returns null; after one more AddMessage, the next call returns the fourth
				// item.
				if (messages.Count <= pos) return null;
				item = (MessageArgs)messages[pos];
				// Read items stay in the list, so MoveFirst can replay them from the start.
				pos++;
			}
			finally
			{
				messages_readWriteLock.ReleaseWriterLock();
			}
			return item;
		}
		
		/*++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
		//機能	要素をクリアする
		//引数	無し
		//戻値	無し
		//備考	スレッドセーフ
		++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++*/
		/// <summary>MessageLog クラスの要素をすべて削除します</summary>
		public void Clear()
		{
			try
			{
				messages_readWriteLock.AcquireWriterLock(-1);
				// messageNew is left as it is, so HasPending can stay true after the list has been
				// emptied.
				messages.Clear();
				pos = 0;
			}
			finally
			{
				messages_readWriteLock.ReleaseWriterLock();
			}
		}
		//**********************************************************************
		//プライベートメッソッド定義
		//**********************************************************************
		/// <summary>
		///	MessageNewイベントを発生します
		/// </summary>
		internal void RaiseMessageNew()
		{
			// Clearing the flag before raising the event means a message added while a handler
			// runs sets it again for the next check.
			this.messageNew = false;
			this.OnMessageNew(EventArgs.Empty);
		}
	}
}
