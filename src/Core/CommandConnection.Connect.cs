using System.Net.Security;
using System.Net.Sockets;
using System.Threading;

namespace Core
{
	internal partial class CommandConnection<TCommand> where TCommand : ConnectionBase
	{
		/// <summary>
		/// ホストに接続し (ssl なら SSL で)、送信・応答スレッドを開始して接続時の応答を読みます。
		/// </summary>
		/// <returns>ホストからの応答。読めなかった場合は null 。</returns>
		private string Connect(bool ssl, RemoteCertificateValidationCallback callback)
		{
			m_TcpClient = new TcpClient();
			m_TcpClient.Connect(m_HostName, m_Port);
			TimeoutSeconds = m_TimeOutInterval;
			if (ssl)
			{
				SslStream sslStream = new SslStream(m_TcpClient.GetStream(), false, callback, null);
				try
				{
					sslStream.AuthenticateAsClient(m_HostName);
				}
				catch
				{
					// The TCP connection is closed before the handshake error is passed on, so a
					// failed SSL connect leaves no open socket.
					Disconnect();
					throw;
				}
				m_Stream = sslStream;
			}
			else
			{
				m_Stream = m_TcpClient.GetStream();
			}

			m_ThreadSend = new Thread(ThreadProcessSend);
			m_ThreadSend.IsBackground = true;
			m_ThreadSend.Name = m_ThreadName;
			m_ThreadSend.Start();
			m_ThreadReceive = new Thread(ThreadProcessResponse);
			m_ThreadReceive.IsBackground = true;
			m_ThreadReceive.Name = m_ThreadName;
			m_ThreadReceive.Start();

			// The greeting is read by queuing m_Protocol like any other command, so both threads
			// must already be running here.
			SendCommand(m_Protocol);
			return m_Protocol.IsAborted ? null : ((IGreetingCommand)m_Protocol).Greeting;
		}
	}
}
