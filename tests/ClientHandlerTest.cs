/*
 * Tests ClientHandler over loopback: the server expects "look\r\n" from TestMessage.Send within
 * five seconds, then sends "> " and expects it at Receive; the exit code is the failure count.
 */
#:project ../src
using System.Net;
using System.Net.Sockets;
using ClientTelentCommucication;
using TelnetCommunication.Interface;

// Port 0 lets the system choose a free port.
var listener = new TcpListener(IPAddress.Loopback, 0);
listener.Start();
var message = new TestMessage();
new ClientHandler("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, message);
var server = listener.AcceptTcpClient().GetStream();
var line = new byte[6];
var sent = server.ReadExactlyAsync(line).AsTask().Wait(5000) && "look\r\n"u8.SequenceEqual(line);
server.Write("> "u8);
var received = message.Received.Task.Wait(5000) && message.Received.Task.Result == "> ";
var failed = (sent ? 0 : 1) + (received ? 0 : 1);
Console.WriteLine($"{2 - failed} passed, {failed} failed");
return failed;

class TestMessage : IMudMessage
{
    public TaskCompletionSource<string> Received = new();
    private int _sent;
    /// <summary>
    /// Yields "look" once, then null, which stops the send loop.
    /// </summary>
    public string? Send() => this._sent++ == 0 ? "look" : null;
    public void Receive(string guid, string message) => this.Received.TrySetResult(message);
}
