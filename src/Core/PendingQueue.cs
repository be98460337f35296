/*
 * Holds pending commands in order. A command with IsConnected false is placed ahead of every
 * command with IsConnected true, while each group keeps its own arrival order. Every operation
 * locks the list, so the sender thread and callers can share one instance.
 */
using System.Collections;
using System.Threading;

namespace Core
{
	/// <summary>
	/// キュー操作を行います。
	/// </summary>
	internal class PendingQueue
	{
		private ArrayList m_ArrayList;

		/// <summary>
		/// キューに保持されているオブジェクトの総数を取得する。
		/// </summary>
		public int Count
		{
			get 
			{
				lock (m_ArrayList)
				{
					return m_ArrayList.Count;
				}
			}
		}

		/// <summary>
		/// <see cref="PendingQueue"/> クラスの新しいインスタンスを初期化する。
		/// </summary>
		public PendingQueue()
		{
			m_ArrayList = ArrayList.Synchronized(new ArrayList());
		}

		/// <summary>
		/// 送受信が終了したオブジェクトを削除する。
		/// </summary>
		public void RemoveCompleted()
		{
			lock (m_ArrayList)
			{
				// Walks backwards so that RemoveAt does not shift entries not yet visited. Only
				// entries that are both IsConnected and IsCompleted are removed.
				for (int i = m_ArrayList.Count - 1; 0 <= i; --i)
				{
					if (((ConnectionBase)m_ArrayList[i]).IsConnected && ((ConnectionBase)m_ArrayList[i]).IsCompleted)
						m_ArrayList.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// オブジェクトをキューの最後に追加する。
		/// </summary>
		/// <param name="Obj">追加するオブジェクト。</param>
		public void Enqueue(ConnectionBase Obj)
		{
			lock (m_ArrayList)
			{
				if (Obj.IsConnected)
				{
					m_ArrayList.Add(Obj);
				}
				else
				{
					// Inserts before the first IsConnected entry. Example: queue [A(no), B(yes),
					// C(yes)] plus D(no) gives [A, D, B, C].
					for (int i = 0; i < m_ArrayList.Count; ++i)
					{
						if (((ConnectionBase)m_ArrayList[i]).IsConnected)
						{
							m_ArrayList.Insert(i, Obj);
							return;
						}
					}

					m_ArrayList.Add(Obj);
				}
			}
		}

		/// <summary>
		/// キューの先頭のオブジェクトを削除し、削除したオブジェクトを返す。
		/// </summary>
		/// <returns>削除したオブジェクト。</returns>
		public ConnectionBase Dequeue()
		{
			lock (m_ArrayList)
			{
				// An empty queue throws; callers test Count first.
				if (m_ArrayList.Count == 0)
				{
					throw new System.InvalidOperationException();
				}

				ConnectionBase Obj = (ConnectionBase)m_ArrayList[0];
				m_ArrayList.RemoveAt(0);

				return Obj;
			}
		}
	}
}
