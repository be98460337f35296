/*
 * Fetches UID, RFC822.SIZE and FLAGS for a range of message sequence numbers in one FETCH command,
 * then spreads the parsed items into three parallel arrays that share one index.
 */
using System;
using System.Collections.Generic;

namespace Imap
{
	/// <summary>指定した範囲のメールの UID、サイズ、フラグを取得します。</summary>
	internal class FetchSizeFlagsCommand : ImapCommand
	{
		/// <summary>範囲の先頭です。</summary>
		private int start;
		/// <summary>範囲の終わりです。</summary>
		private int end;
		private string[] uids;
		private int[] sizes;
		private List<string>[] flags;

		/// <summary>UID のリストを取得します。</summary>
		public string[] Uids { get { return uids; } private set { uids = value; } }

		/// <summary>サイズのリストを取得します。</summary>
		public int[] Sizes { get { return sizes; } private set { sizes = value; } }

		/// <summary>フラグのリストを取得します。</summary>
		public List<string>[] Flags { get { return flags; } private set { flags = value; } }

		public FetchSizeFlagsCommand(int start, int end) : base(false, true)
		{
			this.start = start;
			this.end = end;
		}

		protected override void Execute()
		{
			// An empty range (end < start) sends nothing and leaves Uids, Sizes and Flags null.
			if (end < start) return;
			string response = SendCommand(string.Format("FETCH {0}:{1} (UID RFC822.SIZE FLAGS)", start, end));
			// A null response marks the command aborted, and the arrays then stay null.
			aborted = aborted || response == null;
			if (aborted) return;

			FetchResponseParser.FetchItem[] items = FetchResponseParser.ParseFetchResponses(response);
			Uids = new string[items.Length];
			Sizes = new int[items.Length];
			Flags = new List<string>[items.Length];
			// Index i is the i-th parsed item in the response, not sequence number start + i.
			for (int i = 0; i < items.Length; i++) {
				FetchResponseParser.FetchItem item = items[i];
				Uids[i] = item.Uid;
				Sizes[i] = item.Size;
				Flags[i] = new List<string>();
				Flags[i].AddRange(item.Flags);
			}
		}
	}
}
