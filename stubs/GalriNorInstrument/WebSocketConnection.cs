// Stand-in instrument (not the device): the server side of one WebSocket (RFC 6455) over a
// TcpClient: the HTTP upgrade handshake, then text frames in and out.
using System;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace GalriNorInstrumentStandIn
{
    public class WebSocketConnection : IDisposable
    {
        private const string AcceptGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly object sendLock = new object();

        public WebSocketConnection(TcpClient client)
        {
            this.client = client;
            stream = client.GetStream();
        }

        /// <summary>
        /// Reads the upgrade request and answers it; false when it is not a WebSocket request.
        /// </summary>
        public async Task<bool> Handshake()
        {
            var request = new StringBuilder();
            var buffer = new byte[1];
            while (!request.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal))
            {
                if (await stream.ReadAsync(buffer, 0, 1).ConfigureAwait(false) <= 0 || request.Length > 16384)
                    return false;
                request.Append((char)buffer[0]);
            }

            string key = null;
            foreach (var line in request.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                var colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim().Equals("Sec-WebSocket-Key", StringComparison.OrdinalIgnoreCase))
                    key = line.Substring(colon + 1).Trim();
            }
            if (key == null)
                return false;

            string accept;
            using (var sha1 = SHA1.Create())
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + AcceptGuid)));
            var response = Encoding.ASCII.GetBytes(
                "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            await stream.WriteAsync(response, 0, response.Length).ConfigureAwait(false);
            return true;
        }

        /// <summary>
        /// The next text message; null when the peer closed or the link broke.
        /// </summary>
        public async Task<string> Receive()
        {
            var message = new MemoryStream();
            while (true)
            {
                var head = await ReadExactly(2).ConfigureAwait(false);
                if (head == null)
                    return null;
                var fin = (head[0] & 0x80) != 0;
                var opcode = head[0] & 0x0F;
                var masked = (head[1] & 0x80) != 0;
                long length = head[1] & 0x7F;
                if (length == 126)
                {
                    var ext = await ReadExactly(2).ConfigureAwait(false);
                    if (ext == null) return null;
                    length = (ext[0] << 8) | ext[1];
                }
                else if (length == 127)
                {
                    var ext = await ReadExactly(8).ConfigureAwait(false);
                    if (ext == null) return null;
                    length = 0;
                    for (var i = 0; i < 8; i++)
                        length = (length << 8) | ext[i];
                }
                var mask = masked ? await ReadExactly(4).ConfigureAwait(false) : null;
                var payload = await ReadExactly((int)length).ConfigureAwait(false);
                if (payload == null || (masked && mask == null))
                    return null;
                if (masked)
                    for (var i = 0; i < payload.Length; i++)
                        payload[i] ^= mask[i % 4];

                switch (opcode)
                {
                    case 0x8: // close
                        SendFrame(0x8, new byte[0]);
                        return null;
                    case 0x9: // ping
                        SendFrame(0xA, payload);
                        continue;
                    case 0xA: // pong
                        continue;
                }

                message.Write(payload, 0, payload.Length);
                if (fin)
                    return Encoding.UTF8.GetString(message.ToArray());
            }
        }

        public void Send(string text)
        {
            SendFrame(0x1, Encoding.UTF8.GetBytes(text));
        }

        private void SendFrame(int opcode, byte[] payload)
        {
            var frame = new MemoryStream();
            frame.WriteByte((byte)(0x80 | opcode));
            if (payload.Length < 126)
                frame.WriteByte((byte)payload.Length);
            else if (payload.Length <= ushort.MaxValue)
            {
                frame.WriteByte(126);
                frame.WriteByte((byte)(payload.Length >> 8));
                frame.WriteByte((byte)payload.Length);
            }
            else
            {
                frame.WriteByte(127);
                for (var i = 7; i >= 0; i--)
                    frame.WriteByte((byte)((long)payload.Length >> (8 * i)));
            }
            frame.Write(payload, 0, payload.Length);
            lock (sendLock)
            {
                try
                {
                    stream.Write(frame.ToArray(), 0, (int)frame.Length);
                }
                catch (Exception)
                {
                    // the peer is gone; Receive ends the session
                }
            }
        }

        private async Task<byte[]> ReadExactly(int count)
        {
            var data = new byte[count];
            var read = 0;
            while (read < count)
            {
                int n;
                try
                {
                    n = await stream.ReadAsync(data, read, count - read).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return null;
                }
                if (n <= 0)
                    return null;
                read += n;
            }
            return data;
        }

        public void Dispose()
        {
            client.Close();
        }
    }
}
