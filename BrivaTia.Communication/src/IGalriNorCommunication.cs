using System;
using System.Threading.Tasks;
using BrivaTia.Communication.MessageHandler;

namespace BrivaTia.Communication
{
    /// <summary>
    /// The JSON session with one instrument. Send returns the text of the reply to that request, or
    /// null when no reply came within the timeout. Messages that answer no request are broadcasts.
    /// </summary>
    public interface IGalriNorCommunication
    {
        /// <summary>
        /// Unsolicited messages: the parsed header and the whole message text.
        /// </summary>
        event Action<JsonMessageHeader, string> OnNewBroadcastMessage;

        Task<string> Send(JsonMessageHeader message, int timeout = 0, bool enableJsonExceptions = false);

        Task<string> SetRemoteControl(bool enableRemoteMode, int timeout = 0, bool enableJsonExceptions = false);

        Task Close(bool enableLocalMode = true, bool logout = false, bool enableJsonExceptions = false);
    }
}
