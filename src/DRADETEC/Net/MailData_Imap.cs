/*
 * Represents one IMAP message by its UID, size, flags and owning mailbox, and loads its header and
 * body bytes only when asked. The synchronous reads send a composite of a mailbox-select command
 * and a fetch through the mailbox's client, and keep the result. The asynchronous reads attach
 * handlers to the fetch command's DataReceive and ThreadFinish and forward them as this class's
 * progress and loaded events; a Starting hook cancels the fetch when the data is already present.
 * Flag changes and copies go through CallAnsycCommand, which groups mails by mailbox and can
 * refresh the shared flags list from the server's results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Imap;
using Core;

namespace DRADETEC.Net
{
	/// <summary>電子メールのデータを格納するクラスです。</summary>
	public class MailData_Imap: IMailData
	{
		#region private member

		/// <summary>
		/// Taken by the instance-level Copy, AddFlag, RemoveFlag, ReadHeader, ReadBody and
		/// DeleteAnsync so that this mail's commands are sent one at a time; the static overloads
		/// do not take it, and the flags list is guarded by locking the list itself.
		/// </summary>
		private readonly object data_lock = new object();

		/// <summary>フラグのリストです。</summary>
		private List<string> flags;

		/// <summary>本文のデータです。</summary>
		private byte[] body_data;

		/// <summary>ヘッダのデータです。</summary>
		private byte[] header_data;

		/// <summary>本文のバッファの読み込みバイト数です。</summary>
		private int body_receive_size;

		/// <summary>ヘッダのバッファの読み込みバイト数です。</summary>
		private int header_receive_size;

		/// <summary>コールバックの呼び出しです。</summary>
		private bool invoke_data_receive;

		/// <summary>UIDです。</summary>
		private string uid;

		/// <summary>データのサイズです。</summary>
		private int length;

		/// <summary>メールボックスのデータです。</summary>
		private Mailbox mailbox;

		#endregion

		#region event

		//--------------------------------------------------------------------------
		//
		//	イベント
		//
		//--------------------------------------------------------------------------

		/// <summary>本文のデータをブロックで受け取った時に呼ばれます。</summary>
		public event DataReceiveHandler BodyDataReceive;

		/// <summary>本文のデータをブロックで受け取った時のイベントの呼び出しです。</summary>
		protected virtual void OnBodyDataReceive(DataReceiveArgs e)
		{
			// invoke_data_receive is set to true by both fetch progress handlers and is not reset
			// anywhere in this class, so once an async fetch has reported progress, every later
			// raise goes through BeginInvoke.
			if (BodyDataReceive != null) {
				// コールバックが同期出来ない時はデリゲートを使って非同期で受け取ります。
				if (invoke_data_receive) {
					// BeginInvoke runs each handler (it takes one target only) on a thread-pool
					// thread, so it may still be running after this method returns and may overlap
					// later progress events.
					foreach (DataReceiveHandler handler in BodyDataReceive.GetInvocationList()) {
						handler.BeginInvoke(this, e, null, null);
					}
				}
				else {
					// Synchronous path: handlers run in order on the calling thread, and an
					// exception thrown by one stops the ones after it.
					BodyDataReceive(this, e);
				}
			}
		}

		/// <summary>ヘッダのデータをブロックで受け取った時に呼ばれます。</summary>
		public event DataReceiveHandler HeaderDataReceive;
		/// <summary>ヘッダのデータをブロックで受け取った時のイベントの呼び出しです。</summary>
		protected virtual void OnHeaderDataReceive(DataReceiveArgs e)
		{
			if (HeaderDataReceive != null) {
				// コールバックが同期出来ない時はデリゲートを使って非同期で受け取ります。
				if (invoke_data_receive) {
					// Mirrors the body progress path, invoking each handler separately.
					foreach (DataReceiveHandler handler in HeaderDataReceive.GetInvocationList()) {
						handler.BeginInvoke(this, e, null, null);
					}
				}
				else {
					HeaderDataReceive(this, e);
				}
			}
		}

		/// <summary>本文をすべて受け取った時に呼ばれます。</summary>
		public event EventHandler BodyLoaded;
		/// <summary>本文データをすべて受け取った時のイベントの呼び出しです。</summary>
		protected virtual void OnBodyLoaded(EventArgs e)
		{
			// Always asynchronous, one handler at a time, so a handler may run after body_data is
			// set but on another thread; read the data through DataStream rather than relying on
			// call order.
			if (BodyLoaded != null) {
				foreach (EventHandler handler in BodyLoaded.GetInvocationList()) {
					handler.BeginInvoke(this, e, null, null);
				}
			}
		}

		/// <summary>ヘッダをすべて受け取った時に呼ばれます。</summary>
		public event EventHandler HeaderLoaded;
		/// <summary>ヘッダをすべて受け取った時のイベントの呼び出しです。</summary>
		protected virtual void OnHeaderLoaded(DataLoadedArgs e)
		{
			// Handlers receive e typed as EventArgs; the caller passes a DataLoadedArgs built from
			// the fetch's IsAborted, so a handler can cast e to learn whether the fetch failed.
			if (HeaderLoaded != null) {
				foreach (EventHandler handler in HeaderLoaded.GetInvocationList()) {
					handler.BeginInvoke(this, e, null, null);
				}
			}
		}

		#endregion

		#region property

		//--------------------------------------------------------------------------
		//
		//	プロパティ
		//
		//--------------------------------------------------------------------------

		/// <summary>メールのUIDを取得します。</summary>
		/// <remarks>メールの UIDは一意です。</remarks>
		public string UID { get { return uid; } private set { uid = value; } }

		/// <summary>データのサイズを取得します。</summary>
		public int Length { get { return length; } private set { length = value; } }

		/// <summary>ヘッダの受信済みサイズを取得します。</summary>
		public int HeaderLoadedLength { get { return header_receive_size; } }

		/// <summary>本文の受信済みサイズを取得します。</summary>
		public int BodyLoadedLength { get { return body_receive_size; } }

		/// <summary>メール本文のデータストリームを取得します。</summary>
		public Stream DataStream {
			// Each call wraps body_data in a new MemoryStream at position 0, so callers get
			// independent read positions over the same array; null means the body has not been
			// loaded.
			get {
				if (body_data == null) {
					return null;
				}
				else {
					return new MemoryStream(body_data);
				}
			}
		}
		/// <summary>メールのヘッダのみのデータストリームを取得します。</summary>
		public Stream HeaderStream {
			// Same as DataStream, but over header_data.
			get {
				if (header_data == null) {
					return null;
				}
				else {
					return new MemoryStream(header_data);
				}
			}
		}
		/// <summary>フラグのリストを取得します。</summary>
		/// <remarks>The list is locked while read or refilled, as DeleteAnsync refills it on the client thread.</remarks>
		public string[] Flags { get { lock (flags) { return flags.ToArray(); } } }
		/// <summary>このメールの所属するメールボックスを取得します。</summary>
		public Mailbox Mailbox { get { return mailbox; } private set { mailbox = value; } }
		#endregion

		#region constructor

		//--------------------------------------------------------------------------
		//
		//	コンストラクタ
		//
		//--------------------------------------------------------------------------

		/// <summary>データのサイズとUIDを指定して、新しいインスタンスを初期化します。</summary>
		internal MailData_Imap(string uid, int length, List<string> flags, Mailbox mailbox)
		{
			// The flags list is stored as given, not copied; later flag updates clear and refill
			// this same list in place.
			this.UID = uid;
			this.Length = length;
			this.Mailbox = mailbox;
			this.flags = flags;
		}

		#endregion
		#region method

		//--------------------------------------------------------------------------
		//
		//	メソッド
		//
		//--------------------------------------------------------------------------

		/// <summary>このメールを指定したメールボックスにコピーします。</summary>
		public bool Copy(Mailbox mailbox)
		{
			// コピー先がnullの場合はfalseで返します。
			if (mailbox == null) return false;
			// Delegates to the static overload with a one-element array, while holding data_lock
			// so this mail's own commands do not overlap.
			lock (data_lock) {
				return MailData_Imap.Copy(new MailData_Imap[]{this}, mailbox);
			}
		}
		/// <summary>メールを指定したメールボックスにコピーします。</summary>
		public static bool Copy(MailData_Imap[] mails, Mailbox mailbox)
		{
			// コピー先がnullの場合はfalseで返します。
			if (mailbox == null) return false;
			// A UidListCommand is built for each mailbox group with the destination; the result is
			// false if any source mailbox is disconnected or a command aborts.
			return CallAnsycCommand(mails, ml => new UidListCommand(ml, mailbox));
		}
		/// <summary>指定したフラグを持っているかどうかを判定します。</summary>
		public bool HasFlag(params string[] flags)
		{
			// Every requested flag must be present, compared with == so the match is exact and
			// case-sensitive; an empty argument list returns true.
			lock (this.flags) {
				foreach(string f in flags) {
					if (!this.flags.Exists(ff => ff == f)) {
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>指定したフラグを持っているかどうかを判定します。</summary>
		public bool HasFlag(MailFlags flag)
		{
			// A combined value is expanded to its names, so HasFlag(Seen | Flagged) needs both; a
			// value with none of the six known bits gives an empty array and returns true.
			return HasFlag(ToFlagStrings(flag));
		}
		/// <summary>このメールのフラグを追加します。</summary>
		public bool AddFlag(MailFlags flag)
		{
			return AddFlag(ToFlagStrings(flag));
		}
		/// <summary>このメールのフラグを追加します。</summary>
		public bool AddFlag(params string[] flags)
		{
			// 引数がない場合はそのまま返します。
			if (flags == null || flags.Length == 0) return true;
			lock (data_lock) {
				return MailData_Imap.AddFlag(new MailData_Imap[]{this}, flags);
			}
		}
		/// <summary>メールのフラグを追加します。</summary>
		public static bool AddFlag(MailData_Imap[] mails, MailFlags flag)
		{
			return MailData_Imap.AddFlag(mails, MailData_Imap.ToFlagStrings(flag));
		}
		/// <summary>メールのフラグを追加します。</summary>
		public static bool AddFlag(MailData_Imap[] mails, params string[] flags)
		{
			// 引数がない場合はそのまま返します。
			if (flags == null || flags.Length == 0) return true;
			// The command receives the flag names and the mails of one mailbox group; when it is
			// an ImapFetchTask, its results replace the local flags.
			return CallAnsycCommand(mails, ml => new FlagCommand(flags, ml));
		}
		/// <summary>このメールのフラグを削除します。</summary>
		public bool RemoveFlag(MailFlags flag)
		{
			return RemoveFlag(ToFlagStrings(flag));
		}
		/// <summary>このメールのフラグを削除します。</summary>
		public bool RemoveFlag(params string[] flags)
		{
			// 引数がない場合はそのまま返します。
			if (flags == null || flags.Length == 0) return true;
			lock(data_lock) {
				return RemoveFlag(new MailData_Imap[]{this}, flags);
			}
		}
		/// <summary>メールのフラグを削除します。</summary>
		public static bool RemoveFlag(MailData_Imap[] mails, MailFlags flag)
		{
			return RemoveFlag(mails, MailData_Imap.ToFlagStrings(flag));
		}
		/// <summary>メールのフラグを削除します。</summary>
		public static bool RemoveFlag(MailData_Imap[] mails, params string[] flags)
		{
			// 引数がない場合はそのまま返します。
			if (flags == null || flags.Length == 0) return true;
			return CallAnsycCommand(mails, ml => new RemoveFlagCommand(flags, ml));
		}
		/// <summary>
		/// AnsycCommandを呼び出すメソッドです。<br/>
		/// 送信の失敗はFalseか例外でなげる。
		/// </summary>
		private static bool CallAnsycCommand(MailData_Imap[] mails, Converter<MailData_Imap[], ImapCommand> command)
		{
			// 引数チェック
			if (mails == null) return true;
			// それぞれのメールボックスごとのLISTを準備
			var mailboxs = new Dictionary<Mailbox, List<MailData_Imap>>();
			// Groups by Mailbox used as a dictionary key: mails in mailboxes A, B, A give two
			// groups, A with two mails and B with one. A mail whose Mailbox is null makes
			// TryGetValue throw ArgumentNullException.
			foreach(MailData_Imap m in mails) {
				List<MailData_Imap> l;
				if (mailboxs.TryGetValue(m.Mailbox, out l)) {
					l.Add(m);
				}
				else {
					mailboxs.Add(m.Mailbox, new List<MailData_Imap>{m});
				}
			}

			// 処理を開始する前にすべてのメールボックスが利用可能か確認する
			foreach(var m in mailboxs.Keys) {
				// Every mailbox is checked before any command is sent, so one disconnected client
				// fails the whole call before anything changes on the server.
				if (!m.Client.Connected) {
					return false;
				}
			}

			// Each group is sent as its own composite; ms[0] stands for the group, since all mails
			// in it share one Mailbox.
			foreach(var ms in mailboxs.Values) {
				// 全てのメールで共通のメールボックスを持っているので代表で取る。
				MailData_Imap first = ms[0];

				// メールボックスの選択
				var select = first.Mailbox.Client.CommandFactory.CreateCommand(first.Mailbox);

				// コマンドの作成
				ImapCommand c = command(ms.ToArray());

				var composite = new CompositeCommand(false, false, new ImapCommand[]{select, c});

				// 送信と受信を実行する
				first.Mailbox.Client.SendCommand(composite);

				// An abort returns at once: groups already sent keep their changes, and later
				// groups are not sent.
				if (c.IsAborted) {
					// コマンド実行に失敗したら、失敗を返すよ
					return false;
				}
				else if (c is ImapFetchTask) {
					// ストアコマンドならフラグを置き換える
					for(int i = 0; i<ms.Count; i++) {
						// Results is indexed like ms, so Results[i] is taken as the server's flag
						// set for ms[i]. Each list is cleared and refilled under its own lock, so
						// Flags and HasFlag see the old set or the new one, never a half-filled
						// list.
						lock (ms[i].flags) {
							ms[i].flags.Clear();
							ms[i].flags.AddRange(((ImapFetchTask)c).Results[i]);
						}
					}
				}
			}
			return true;
		}
		/// <summary>MailFlags列挙体の請求を文字配列にします</summary>
		internal static string[] ToFlagStrings(MailFlags flag)
		{
			// The bits are checked in a fixed order, so Deleted | Seen gives ["\\Seen",
			// "\\Deleted"]; bits outside these six are ignored, and 0 gives an empty array.
			List<string> flags = new List<string>();
			// \Seen フラグをもつメール
			if ((flag & MailFlags.Seen) != 0) {
				flags.Add("\\Seen");
			}
			// \Answered フラグをもつメール
			if ((flag & MailFlags.Answered) != 0) {
				flags.Add("\\Answered");
			}
			// \Flagged フラグをもつメール
			if ((flag & MailFlags.Flagged) != 0) {
				flags.Add("\\Flagged");
			}
			// \Deleted フラグをもつメール
			if ((flag & MailFlags.Deleted) != 0) {
				flags.Add("\\Deleted");
			}
			// \Draft フラグをもつメール
			if ((flag & MailFlags.Draft) != 0) {
				flags.Add("\\Draft");
			}
			// \Recent フラグをもつメール
			if ((flag & MailFlags.Recent) != 0) {
				flags.Add("\\Recent");
			}
			return flags.ToArray();
		}

		/// <summary>
		/// Progress from the async body fetch: it stores the running byte count, switches progress
		/// events to async delivery, and re-raises the count with a fresh args object.
		/// </summary>
		private void OnFetchBodyDataReceive(Object sender, DataReceiveArgs e)
		{
			body_receive_size = e.ReadLength;
			invoke_data_receive = true;
			OnBodyDataReceive(new DataReceiveArgs(body_receive_size));
		}
		/// <summary>
		/// Runs when the fetch thread finishes. Both handlers are detached first, so the command no
		/// longer calls back into this mail. body_data then takes BodyBytes even when the fetch
		/// aborted, unlike ReadBody, which keeps them only on success.
		/// </summary>
		private void OnBodyAnsycCommand_Completed(Object sender, EventArgs e)
		{
			FetchBodyCommand fetch_c = (FetchBodyCommand)sender;
			// 進捗イベントを取ったら、削除する
			fetch_c.DataReceive -= new DataReceiveHandler(OnFetchBodyDataReceive);
			fetch_c.ThreadFinish -= new EventHandler(OnBodyAnsycCommand_Completed);
			// データをコピーします。
			body_data = fetch_c.BodyBytes;
			OnBodyLoaded(new DataLoadedArgs(fetch_c.IsAborted));
		}
		private void OnFetchHeaderDataReceive(Object sender, DataReceiveArgs e)
		{
			header_receive_size = e.ReadLength;
			invoke_data_receive = true;
			OnHeaderDataReceive(new DataReceiveArgs(header_receive_size));
		}
		private void OnHeaderAnsycCommand_Completed(Object sender, EventArgs e)
		{
			// Header counterpart of the body completion; the sender is cast to UidCommand, so this
			// handler is only attached to the command made in ReadHeaderAnsync.
			UidCommand fetch_h = (UidCommand)sender;
			fetch_h.DataReceive -= new DataReceiveHandler(OnFetchHeaderDataReceive);
			fetch_h.ThreadFinish -= new EventHandler(OnHeaderAnsycCommand_Completed);
			header_data = fetch_h.Header;
			OnHeaderLoaded(new DataLoadedArgs(fetch_h.IsAborted));
		}

		/// <summary>本文を受信済みなら処理を中止させます。</summary>
		private void SkipIfBodyLoaded(object sender, ConnectionBase.CancelArgs e)
		{
			// Attached to the composite's Starting event: if body_data was filled while the
			// command waited in the queue, setting Cancel skips the fetch.
			if (this.body_data != null) {
				// データを受け取り済みなら読み込みを停止する
				e.Cancel = true;
			}
		}
		/// <summary>本文を受信済みなら処理を中止させます。</summary>
		private void OnAddFlagData_Completed(object sender, ConnectionBase.CancelArgs e)
		{
			if (this.body_data != null) {
				// データを受け取り済みなら読み込みを停止する
				e.Cancel = true;
			}
		}
		/// <summary>ヘッダを受信済みなら処理を中止させます。</summary>
		private void SkipIfHeaderLoaded(object sender, ConnectionBase.CancelArgs e)
		{
			// Header counterpart of SkipIfBodyLoaded, used by ReadHeaderAnsync.
			if (this.header_data != null) {
				// データを受け取り済みなら読み込みを停止する
				e.Cancel = true;
			}
		}
		/// <summary>本文を受信済みなら処理を中止させます。</summary>
		private void OnDeleteData_OnAddFlagData_Completed(object sender, ConnectionBase.CancelArgs e)
		{
			if (this.body_data != null) {
				// データを受け取り済みなら読み込みを停止する
				e.Cancel = true;
			}
		}

		#endregion

		/// <summary>ヘッダを読み込みます。読み込み済みならそのまま true です。</summary>
		public bool ReadHeader()
		{
			// A cached header returns true without contacting the server; a disconnected client
			// returns false without sending anything.
			if (header_data != null) return true;
			if (!this.Mailbox.Client.Connected) return false;
			lock (data_lock) {
				UidCommand fetch_h = new UidCommand(this);
				this.Mailbox.Client.SendCommand(new CompositeCommand(false, true, this.Mailbox.Client.CommandFactory.CreateCommand(this.Mailbox), fetch_h));
				// The header is kept only when the fetch neither aborted nor was rejected;
				// otherwise header_data stays null and the method returns false.
				if (!fetch_h.IsAborted && !fetch_h.IsRejected) {
					header_data = fetch_h.Header;
				}
			}
			return header_data != null;
		}

		/// <summary>メール全体を読み込みます。読み込み済みならそのまま true です。</summary>
		public bool ReadBody()
		{
			// Same flow as ReadHeader, using FetchBodyCommand and body_data.
			if (body_data != null) return true;
			if (!this.Mailbox.Client.Connected) return false;
			lock (data_lock) {
				FetchBodyCommand fetch_c = new FetchBodyCommand(this);
				this.Mailbox.Client.SendCommand(new CompositeCommand(false, true, this.Mailbox.Client.CommandFactory.CreateCommand(this.Mailbox), fetch_c));
				if (!fetch_c.IsAborted && !fetch_c.IsRejected) {
					body_data = fetch_c.BodyBytes;
				}
			}
			return body_data != null;
		}

		/// <summary>ヘッダを非同期に読み込みます。進み具合は HeaderDataReceive、終わりは HeaderLoaded で分かります。</summary>
		public void ReadHeaderAnsync()
		{
			// There is no connection check or lock here: the command is queued as built, and
			// SkipIfHeaderLoaded decides at start time whether the fetch still runs.
			UidCommand fetch_h = new UidCommand(this);
			fetch_h.DataReceive += new DataReceiveHandler(OnFetchHeaderDataReceive);
			fetch_h.ThreadFinish += new EventHandler(OnHeaderAnsycCommand_Completed);
			CompositeCommand composite = new CompositeCommand(true, true, this.Mailbox.Client.CommandFactory.CreateCommand(this.Mailbox), fetch_h);
			// 受信済みなら読み込まない
			composite.Starting += new ConnectionBase.ConnectionEventHandler(SkipIfHeaderLoaded);
			this.Mailbox.Client.SendCommand(composite);
		}

		/// <summary>メール全体を非同期に読み込みます。進み具合は BodyDataReceive、終わりは BodyLoaded で分かります。</summary>
		public void ReadBodyAnsync()
		{
			// Same wiring as ReadHeaderAnsync, with the body handlers and SkipIfBodyLoaded.
			FetchBodyCommand fetch_c = new FetchBodyCommand(this);
			fetch_c.DataReceive += new DataReceiveHandler(OnFetchBodyDataReceive);
			fetch_c.ThreadFinish += new EventHandler(OnBodyAnsycCommand_Completed);
			CompositeCommand composite = new CompositeCommand(true, true, this.Mailbox.Client.CommandFactory.CreateCommand(this.Mailbox), fetch_c);
			composite.Starting += new ConnectionBase.ConnectionEventHandler(SkipIfBodyLoaded);
			this.Mailbox.Client.SendCommand(composite);
		}

		/// <summary>メールをリモートで削除します。</summary>
		public bool Delete()
		{
			// This only sets \Deleted on the server; under IMAP the message stays in the mailbox
			// until it is expunged.
			return this.AddFlag("\\Deleted");
		}

		/// <summary>メールをリモートで削除します。</summary>
		public static bool Delete(MailData_Imap[] mails)
		{
			return AddFlag(mails, "\\Deleted");
		}
		/// <summary>メールを非同期でリモートで削除します。</summary>
		public bool DeleteAnsync()
		{
			// Returns false only when disconnected; true means the command was handed to the
			// client, not that the flag was stored.
			if (!this.Mailbox.Client.Connected) {
				return false;
			}
			lock(data_lock) {
				// メールボックス選択
				ImapCommand s = this.Mailbox.Client.CommandFactory.CreateCommand(this.Mailbox);
				// \Deleted フラグを追加するコマンド
				FlagCommand store_h = new FlagCommand(new string[]{"\\Deleted"}, this);
				CompositeCommand composite = new CompositeCommand(true, false, new ImapCommand[]{s, store_h});
				// 終了後のイベントを登録
				((ConnectionBase)store_h).ThreadFinish += (sender, e) => {
					if (!store_h.IsAborted) {
						lock (flags) {
							flags.Clear();
							flags.AddRange(store_h.Results[0]);
						}
					}
				};

				// 送信と受信を実行する
				this.Mailbox.Client.SendCommand(composite);
			}
			return true;
		}
	}

}
