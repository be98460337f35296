/*
 * Lists the subscribed mailboxes with LSUB and returns each non-empty raw response line as one
 * entry.
 */
using System;

namespace Imap
{
	/// <summary>IMAP サーバのメールボックスのリストを取得します。</summary>
	internal class ListFoldersCommand : ImapCommand
	{
		private string[] folders;

		/// <summary>メールボックスのリストを取得します。</summary>
		public string[] Folders { get { return folders; } private set { folders = value; } }

		public ListFoldersCommand() : base(false, true)
		{
			Folders = null;
		}

		protected override void Execute()
		{
			string response = SendCommand("LSUB \"\" *");
			aborted = aborted || response == null;
			if (response != null) {
				Folders = response.Split(new string[]{"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
				return;
			}
			// When the response is null, the command is aborted and Folders becomes an empty array
			// rather than null.
			Folders = new string[0];
		}
	}
}
