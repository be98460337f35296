/*
 * Thread-safe first-in first-out history of messages, each tagged as received or sent;
 * ConnectionBase.RaiseMessage adds each sent message here.
 */
using System.Collections.Generic;



using System.Collections;



namespace Core {
	/// <summary>
	/// 転送されたデータと予め受け取っていたデータを保持します。
	/// </summary>
	internal class MessageQueue {
		/// <summary>
		/// 保持しているデータの数
		/// </summary>
		public int Count {
			get {
				lock (items) {
					return items.Count;
				}
			}
		}

		/// <summary>
		/// Queue.Synchronized makes each Enqueue and Dequeue call thread-safe on its own.
		/// </summary>
		private Queue items = Queue.Synchronized(new Queue());

		/// <summary>
		/// データを履歴に記録します
		/// </summary>
		/// <param name="message"></param>
		public void Enqueue(QueuedMessage message) {
			items.Enqueue(message);
		}

		/// <summary>
		/// 記録されたデータを返却します
		/// </summary>
		public QueuedMessage Dequeue() {
			// Removes the oldest entry. On an empty queue, Queue.Dequeue throws
			// InvalidOperationException, so check Count first.
			return (QueuedMessage)items.Dequeue();
		}

		public class QueuedMessage {

			public enum MessageKind {
				Received,
				Sent
			}

			public readonly MessageKind Kind;

			public readonly DRADETEC.Net.MessageArgs Args;

			public QueuedMessage(MessageKind kind, DRADETEC.Net.MessageArgs args) : base() {
				Kind = kind;
				Args = args;
			}
		}
	}
}
