/*
 * Runs an IImapLogon conversation. Starting from the greeting, each server reply is handed to the
 * logon object and the command it returns is sent, until it returns false. Its Logon flag then
 * decides between success and abort; a null reply or a ProtocolException aborts at once.
 */
using System;
using DRADETEC.Net;

namespace Imap
{
	/// <summary>IMAP サーバへのログオン処理を行います。</summary>
	internal class LogonExchangeCommand : ImapCommand
	{
		/// <summary>最初に受け取った応答です。</summary>
		private readonly string greeting;
		/// <summary>ログオン方式です。</summary>
		private readonly IImapLogon logon;

		public LogonExchangeCommand(IImapLogon logon, string greeting) : base(false, true)
		{
			this.logon = logon;
			this.greeting = greeting;
			// Lines starting with "+ " are treated as server continuation requests during this
			// exchange.
			this.lineFilter = IsContinuation;
		}

		protected override void Execute()
		{
			string received = greeting;
			while (true) {
				if (received == null) {
					aborted = true;
					return;
				}
				string send, log;
				if (logon.Connection(received, out send, out log)) {
					try {
						received = SendCommand(send, log);
					}
					catch (ProtocolException) {
						aborted = true;
						return;
					}
					if (aborted) return;
					multiline = true;
				}
				else {
					if (logon.Logon) break;
					aborted = true;
					return;
				}
			}
		}

		/// <summary>継続要求の行かどうかを判定します。</summary>
		private static bool IsContinuation(string line)
		{
			return line.StartsWith("+ ");
		}
	}
}
