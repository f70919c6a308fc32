using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BrivaTia.Communication.Concretes;
using BrivaTia.Communication.MessageHandler;
using BrivaTia.Communication.Protocol;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrivaTia.Communication
{
    /// <summary>
    /// The JSON session over one IJsonSocket. Every request gets an id; the reply that carries the
    /// same id completes that Send, everything else goes to OnNewBroadcastMessage.
    /// </summary>
    public class GalriNorCommunication : IGalriNorCommunication
    {
        /// <summary>
        /// Date strings stay strings until a typed member asks for a DateTime, so a string
        /// timestamp reads back exactly as the instrument sent it.
        /// </summary>
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None
        };

        private readonly ConcurrentDictionary<long, TaskCompletionSource<string>> pendingReplies = new ConcurrentDictionary<long, TaskCompletionSource<string>>();
        private readonly int timeOutMilliseconds;
        private long lastMessageId;

        public event Action<JsonMessageHeader, string> OnNewBroadcastMessage;

        public GalriNorCommunication(IJsonSocket connection, int timeOutMilliseconds)
        {
            Connection = connection;
            this.timeOutMilliseconds = timeOutMilliseconds;
            Connection.OnNewMessage += MessageHandler;
            Connection.OnDisconnect += Disconnected;
        }

        protected IJsonSocket Connection { get; }

        /// <summary>
        /// Reads the discovery answer; with remoteMode the instrument is then taken into remote
        /// control. Null when the other end does not answer as an instrument.
        /// </summary>
        public async Task<AutoDiscoverResponse> Connect(bool remoteMode, bool enableJsonExceptions)
        {
            var instrument = await DetectInstrument(enableJsonExceptions).ConfigureAwait(false);
            if (instrument != null && remoteMode)
                await SetRemoteControl(true, 0, enableJsonExceptions).ConfigureAwait(false);
            return instrument;
        }

        protected virtual async Task<AutoDiscoverResponse> DetectInstrument(bool enableJsonExceptions = false)
        {
            try
            {
                var getQuery = new JsonMessageHeader("read", EnvelopeKeys.AutoDiscoveryGroup, null);
                return await DeSerializeObject<AutoDiscoverResponse>(await Send(getQuery, 0, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                if (enableJsonExceptions && e is JsonReaderException)
                    throw;
                return null;
            }
        }

        public async Task<string> SetRemoteControl(bool enableRemoteMode, int timeout = 0, bool enableJsonExceptions = false)
        {
            var message = new JsonMessage<object>(
                hmcGroupCommands: "set",
                group: EnvelopeKeys.CommandGroup,
                options: new
                {
                    command = EnvelopeKeys.RemoteModeCommand,
                    value = enableRemoteMode
                });
            return await Send(message, timeout, enableJsonExceptions).ConfigureAwait(false);
        }

        /// <summary>
        /// Logs out and gives the instrument back to local control as asked, before the socket is
        /// closed. Failures here do not stop the close unless enableJsonExceptions is set.
        /// </summary>
        protected async Task RestoreInstrument(bool enableLocalMode, bool logout, bool enableJsonExceptions)
        {
            try
            {
                if (logout)
                    await Send(new JsonMessageHeader("delete", EnvelopeKeys.AuthenticationGroup, null), 0, enableJsonExceptions).ConfigureAwait(false);
                if (enableLocalMode)
                    await SetRemoteControl(false, 0, enableJsonExceptions).ConfigureAwait(false);
            }
            catch (Exception)
            {
                if (enableJsonExceptions)
                    throw;
            }
        }

        public virtual async Task Close(bool enableLocalMode = true, bool logout = false, bool enableJsonExceptions = false)
        {
            await RestoreInstrument(enableLocalMode, logout, enableJsonExceptions).ConfigureAwait(false);

            Connection.OnNewMessage -= MessageHandler;
            Connection.OnDisconnect -= Disconnected;
            Connection?.Dispose();
            Disconnected(this, "closed");
        }

        /// <summary>
        /// A timeout of 0 uses the session's timeout. Returns the reply text, or null when no reply
        /// came in time or the transport refused the message.
        /// </summary>
        public async Task<string> Send(JsonMessageHeader message, int timeout = 0, bool enableJsonExceptions = false)
        {
            if (timeout <= 0)
                timeout = timeOutMilliseconds;

            var id = Interlocked.Increment(ref lastMessageId);
            message.id = id;
            var reply = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            pendingReplies[id] = reply;
            try
            {
                Connection.Send(JsonConvert.SerializeObject(message, SerializerSettings), timeout);
                var finished = await Task.WhenAny(reply.Task, Task.Delay(timeout)).ConfigureAwait(false);
                return finished == reply.Task ? reply.Task.Result : null;
            }
            catch (Exception)
            {
                if (enableJsonExceptions)
                    throw;
                return null;
            }
            finally
            {
                pendingReplies.TryRemove(id, out _);
            }
        }

        /// <summary>
        /// Subscribed to the socket: a message whose id waits for a reply completes that Send,
        /// every other message is a broadcast. Text that is not JSON is dropped.
        /// </summary>
        protected void MessageHandler(string message)
        {
            JObject json;
            try
            {
                json = Parse(message);
            }
            catch (JsonException)
            {
                return;
            }

            var id = json[EnvelopeKeys.Id];
            if (id != null && id.Type == JTokenType.Integer && pendingReplies.TryRemove(id.Value<long>(), out var reply))
            {
                reply.TrySetResult(message);
                return;
            }

            OnNewBroadcastMessage?.Invoke(json.ToObject<JsonMessageHeader>(), message);
        }

        /// <summary>
        /// The link is gone: every Send still waiting returns null at once.
        /// </summary>
        protected void Disconnected(object sender, string message)
        {
            foreach (var id in pendingReplies.Keys)
            {
                if (pendingReplies.TryRemove(id, out var reply))
                    reply.TrySetResult(null);
            }
        }

        /// <summary>
        /// The data of a reply or broadcast as T; default(T) when it has no data. Throws
        /// JsonReaderException on text that is not JSON and ArgumentNullException when there was
        /// no reply.
        /// </summary>
        public static async Task<T> DeSerializeObject<T>(string message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message), "No reply from the instrument.");

            var data = Parse(message)[EnvelopeKeys.Data];
            if (data == null || data.Type == JTokenType.Null)
                return default(T);
            return data.ToObject<T>(JsonSerializer.Create(SerializerSettings));
        }

        /// <summary>
        /// The whole reply as a JsonMessage; null when there was no reply.
        /// </summary>
        public static async Task<JsonMessage<T>> DeSerializeMessage<T>(string message)
        {
            if (message == null)
                return null;
            return JsonConvert.DeserializeObject<JsonMessage<T>>(message, SerializerSettings);
        }

        private static JObject Parse(string message)
        {
            using (var reader = new JsonTextReader(new StringReader(message)) { DateParseHandling = DateParseHandling.None })
                return JObject.Load(reader);
        }
    }
}
