/*
 * Sends CLOSE and marks the command aborted when no reply arrives (null).
 */
namespace Imap
{
	/// <summary>
	/// CLOSE コマンドを表します。
	/// </summary>
	internal class CloseCommand : ImapCommand
	{
		public CloseCommand() : base(false, false)
		{
		}

		protected override void Execute()
		{
			string Message = SendCommand("CLOSE ");
			aborted = (aborted || Message == null);
		}
	}
}
