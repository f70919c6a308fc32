using System;
using System.Threading.Tasks;

namespace BrivaTia.Communication
{
    /// <summary>
    /// Raised once a transport is open; info names the endpoint (port name, device path or web-socket event text).
    /// </summary>
    public delegate void ConnectEvent(string info);

    /// <summary>
    /// Raised when a transport closes or is lost.
    /// </summary>
    public delegate void DisconnectEvent(object sender, string message);

    /// <summary>
    /// One complete JSON text per call, already unframed by the transport.
    /// </summary>
    public delegate void NewMessageEvent(string message);

    /// <summary>
    /// A text-message channel to an instrument: web socket, USB bulk endpoint or serial port.
    /// </summary>
    public interface IJsonSocket : IDisposable
    {
        event DisconnectEvent OnDisconnect;
        event NewMessageEvent OnNewMessage;

        Task<bool> Connect();

        void Send(string message, int timeOutMilliseconds);
    }
}
