/*
 * Adapts a WebSocket4Net client to the JSON socket interface, turning socket open, close and
 * message callbacks into this class's events. Connect creates the socket and waits until it either
 * opens or reports an error. GetCommunication connects and builds a communication object over this
 * socket, and DetectInstrument goes on to run the device handshake and wraps the reply in an
 * instrument. Connect must run before Send, because the socket field is only assigned there.
 */
using System;
using System.Security.Authentication;
using System.Threading.Tasks;
using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.v200;
using WebSocket4Net;

namespace BrivaTia.Instrument.JsonInterfaces
{
    public class WebSocketJson : IJsonSocket, IDisposable
    {
        private WebSocket socket;
        private Uri uri;
        
        public event ConnectEvent OnConnect;
        public event DisconnectEvent OnDisconnect;
        public event NewMessageEvent OnNewMessage;

        public WebSocketJson(Uri uri)
        {
            this.uri = uri;
        }
        
        public WebSocketJson(string ip, string port)
        {
            uri = new Uri($"ws://{ip}:{port}");
        }

        public async Task<GalriNorCommunication> GetCommunication()
        {
            if (await Connect().ConfigureAwait(false))
            {
                return new GalriNorCommunication(this, 20000);
            }
            
            // Reached when the socket's Error event fires before Opened.
            throw new Exception("Error can not open web-socket!");
        }
        
        public async Task<GalriNorInstrument> DetectInstrument()
        {
            var communication = await GetCommunication().ConfigureAwait(false);
            var autoDiscoverResponse =  await communication.Connect(false, false).ConfigureAwait(false);

            // A null auto-discover response means no recognised device answered, so no instrument
            // is built.
            if (autoDiscoverResponse != null)
            {
                return new GalriNorInstrument(communication, autoDiscoverResponse);
            }
            
            throw new Exception("Opened Web-socket but it doesn't look like an apex!");
        }

        public void Dispose()
        {
            // Socket stays null if Connect was never called, so there is nothing to close.
            if (socket != null)
            {
                socket.MessageReceived -= MessageReceived;
                socket.Close();
            }
        }

        public async Task<bool> Connect()
        {
            // Whichever of Opened or Error fires first settles this; TrySetResult ignores the
            // later call, so an error after opening does not change the result.
            var t = new TaskCompletionSource<bool>();
            
            // Each call replaces any earlier socket, and all handlers are attached before Open so
            // no early event is missed.
            socket = new WebSocket(uri.AbsoluteUri);
            socket.Closed += delegate(object sender, EventArgs args)
            {
                OnDisconnect?.Invoke(this, args.ToString());
            };
            
            socket.MessageReceived += MessageReceived;
            socket.Opened += delegate(object sender, EventArgs args)
            {
                t.TrySetResult(true);
                OnConnect?.Invoke(args.ToString());
            };
            socket.Error += delegate(object sender, SuperSocket.ClientEngine.ErrorEventArgs args)
            {
                HandleError(t, args);
            };
            socket.Open();

            return await t.Task;
        }

        public void Send(string message, int timeOutMilliseconds)
        {
            socket.Send(message);
        }
        private void HandleError(TaskCompletionSource<bool> taskCompletionSource, object error)
        {
            // The caller only sees false; the error details are dropped.
            taskCompletionSource.TrySetResult(false);
        }
        
        private void MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            OnNewMessage?.Invoke(e.Message);
        }
    }
}
