/*
 * Contract for a source of outgoing lines and a sink for received text.
 */
namespace TelnetCommunication.Interface
{
    public interface IMudMessage
    {
        string Send();

        void Receive(string guid, string message);
    }
}
