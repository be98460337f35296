/*
 * Sends DELE with the message number. The command is marked aborted when the reply does not start
 * with +OK, and an earlier abort is kept.
 */
using System;
using System.Net.Sockets;
using DRADETEC.Net;
using DRADETEC.Writer;

namespace DRADETEC.Pop.Command
{
	/// <summary>
	/// DELE コマンドを表します。
	/// </summary>
	internal class DeleteCommand : PopCommandBase
	{
		private readonly int m_Number;

		public DeleteCommand(int number, bool asyncReceive) :
			base(asyncReceive, false)
		{
			m_Number = number;
		}

		protected override void Execute()
		{
			string Message = SendAndReceive("DELE " + m_Number.ToString(), "\r\n");
			aborted = (aborted) || (Message.StartsWith("+OK") != true);
		}
	}
}
