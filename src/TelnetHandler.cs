/*
 * Pumps text between a TCP connection and an IMudMessage: one loop hands each chunk read from the
 * socket to Receive with _guid, and the other writes each line from Send, ending in CRLF, until
 * Send returns null.
 */
namespace TelnetCommunication
{
    using System.IO;
    using System.Net.Sockets;
    using TelnetCommunication.Interface;

    public abstract class TelnetHandler(IMudMessage message)
    {
        protected string _guid;
        protected TcpClient _clientSocket;

        protected void GetMessageLoop()
        {
            var size = this._clientSocket.ReceiveBufferSize;
            var reader = new StreamReader(this._clientSocket.GetStream(), bufferSize: size);
            var buffer = new char[size];
            int count;
            // Read returns 0 only at end of stream; chunks follow arrival, not line breaks.
            while ((count = reader.Read(buffer)) > 0)
            {
                message.Receive(this._guid, new string(buffer, 0, count));
            }
        }

        protected void SendMessageLoop()
        {
            var writer = new StreamWriter(this._clientSocket.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
            string line;
            while ((line = message.Send()) != null)
            {
                writer.WriteLine(line);
            }
        }
    }
}
