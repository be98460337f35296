using System;
using DRADETEC.Net;

namespace Imap
{
	/// <summary>
	/// EXPUNGEコマンドを実行します。
	/// </summary>
	internal class ExpungeCommand : ImapCommand
	{
		public ExpungeCommand() : base(false, false)
		{
		}

		protected override void Execute()
		{
			string response = SendCommand("EXPUNGE ");
			// Once aborted stays aborted; a null response also aborts.
			aborted = aborted || response == null;
		}
	}

	/// <summary>
	/// 複数のメールのUIDを対象にするコマンドです。
	/// </summary>
	internal class UidListCommand : ImapCommand
	{
		private Mailbox mailbox;

		private string uidList;

		private MailData_Imap[] mails;

		public UidListCommand(MailData_Imap[] mails, Mailbox mailbox) : base(false, true)
		{
			this.mailbox = mailbox;
			// UIDs joined by commas, e.g. "12,15,20", as an IMAP set.
			uidList = string.Join(",", Array.ConvertAll<MailData_Imap, string>(mails, mail => mail.UID));
			this.mails = mails;
		}

		/// <summary>UID COPY uids "destination"</summary>
		protected override void Execute()
		{
			string response = SendCommand("UID COPY " + uidList + " " + Quote(mailbox.EncodeName));
			aborted = aborted || response == null || IsRejected;
		}
	}

	/// <summary>
	/// メール本体を取得するコマンドです。
	/// </summary>
	internal class FetchBodyCommand : ImapCommand
	{
		private string uid;

		public byte[] BodyBytes
		{
			get
			{
				// Takes the first stream only; the body is assumed to be in streams[0]. Null when
				// nothing was fetched.
				return streams.Count == 0 ? null : streams[0].ToArray();
			}
		}

		public FetchBodyCommand(MailData_Imap mail) : base(false, true)
		{
			uid = mail.UID;
		}

		/// <summary>UID FETCH uid (BODY.PEEK[]): the whole mail as a literal, without setting \Seen.</summary>
		protected override void Execute()
		{
			string response = SendCommand("UID FETCH " + uid + " (BODY.PEEK[])");
			aborted = aborted || response == null || streams.Count == 0;
		}
	}

	/// <summary>
	/// 一通のメールのUIDを対象にするコマンドです。
	/// </summary>
	internal class UidCommand : ImapCommand
	{
		private string uid;

		public UidCommand(MailData_Imap mail) : base(false, true)
		{
			uid = mail.UID;
		}

		/// <summary>The fetched header; null when nothing was fetched.</summary>
		public byte[] Header
		{
			get
			{
				return streams.Count == 0 ? null : streams[0].ToArray();
			}
		}

		/// <summary>UID FETCH uid (BODY.PEEK[HEADER])</summary>
		protected override void Execute()
		{
			string response = SendCommand("UID FETCH " + uid + " (BODY.PEEK[HEADER])");
			aborted = aborted || response == null || streams.Count == 0;
		}
	}

	/// <summary>
	/// 複数のコマンドをまとめて実行します。
	/// </summary>
	internal class CompositeCommand : ImapCommand
	{
		private ImapCommand[] commands;

		/// <summary>
		/// The children are stored in the given order.
		/// </summary>
		public CompositeCommand(bool hasResult, bool hasPosition, params ImapCommand[] commands) : base(hasResult, hasPosition)
		{
			this.commands = commands;
		}

		/// <summary>
		/// Runs the children in order on this command's stream and tags. The first child that
		/// aborts or is rejected passes that on, and the children after it are aborted unrun.
		/// </summary>
		protected override void Execute()
		{
			bool failed = false;
			foreach (ImapCommand command in commands)
			{
				if (failed)
				{
					command.SetResult(true, false);
					continue;
				}
				command.Tags = Tags;
				command.SendMessage += OnChildMessage;
				command.ReceiveMessage += OnChildProgress;
				command.ThreadAction(ActiveStream, TimeoutSeconds);
				command.SendMessage -= OnChildMessage;
				command.ReceiveMessage -= OnChildProgress;
				if (command.IsAborted || command.IsRejected)
				{
					SetResult(command.IsAborted, command.IsRejected);
					failed = true;
				}
			}
		}

		/// <summary>
		/// Forwards child events as this command's own, so listeners see one command.
		/// </summary>
		private void OnChildMessage(object sender, MessageArgs e)
		{
			RaiseMessage(e);
		}

		private void OnChildProgress(object sender, MessageArgs e)
		{
			RaiseReceivedMessage(e);
		}
	}
}
