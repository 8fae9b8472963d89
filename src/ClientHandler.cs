/*
 * Opens a TCP connection to the given address and port, then starts background threads that run
 * the base handler's receive and send loops. The loops start only if Connect does not throw.
 */
namespace ClientTelentCommucication
{
    using System.Diagnostics.CodeAnalysis;
    using System.Net.Sockets;
    using System.Threading;
    using TelnetCommunication;
    using TelnetCommunication.Interface;

    [ExcludeFromCodeCoverage]
    public class ClientHandler : TelnetHandler
    {
        public ClientHandler(string ipAddress, int port, IMudMessage message)
            : base(message)
        {
            base._guid = System.Guid.NewGuid().ToString();
            this._clientSocket = new TcpClient();
            // Math.Pow(2, 20) gives 1,048,576 bytes (1 MiB), and the send buffer copies this size.
            this._clientSocket.ReceiveBufferSize = (int)System.Math.Pow(2, 20);
            this._clientSocket.SendBufferSize = this._clientSocket.ReceiveBufferSize;

            // 接続
            this._clientSocket.Connect(ipAddress, port);

            // メッセージのやり取りを開始
            new Thread(base.GetMessageLoop) { IsBackground = true, Name = "GetMessageLoop" }.Start();
            // Background threads do not keep the process alive once foreground threads end.
            new Thread(base.SendMessageLoop) { IsBackground = true, Name = "SendMessageLoop" }.Start();
        }
    }
}
