// Stand-in for a DCON serial gateway: serves DconModuleState modules on 127.0.0.1 over TCP, one
// command per line ended by a carriage return, as the DCON TCP connection of this tree sends them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DconModule
{
    public class DconModuleServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly List<DconModuleState> modules;
        private readonly Thread acceptThread;
        private volatile bool running = true;

        public DconModuleServer(params DconModuleState[] modules)
        {
            this.modules = modules.ToList();
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            acceptThread = new Thread(Accept) { IsBackground = true };
            acceptThread.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        private void Accept()
        {
            while (running)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }

                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var line = new StringBuilder();
                int value;
                try
                {
                    while (running && (value = stream.ReadByte()) >= 0)
                    {
                        if (value != '\r')
                        {
                            line.Append((char)value);
                            continue;
                        }

                        string reply = Answer(line.ToString());
                        line.Clear();
                        if (reply != null)
                        {
                            byte[] bytes = Encoding.ASCII.GetBytes(reply + "\r");
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Routes a command to the module at its address; an unknown address stays silent. A module
        /// with checksums on takes and gives two checksum digits at the end.
        /// </summary>
        private string Answer(string command)
        {
            if (command == "~**")
            {
                foreach (var each in modules)
                    each.Answer(command);
                return null;
            }

            if (command.Length < 3)
                return null;

            int address;
            if (!int.TryParse(command.Substring(1, 2), System.Globalization.NumberStyles.HexNumber, null, out address))
                return null;

            DconModuleState module = modules.FirstOrDefault(m => m.Address == address);
            if (module == null)
                return null;

            if (module.ChecksumEnabled)
            {
                string text = command.Substring(0, command.Length - 2);
                if (Checksum(text) != command.Substring(command.Length - 2))
                    return null;
                string reply = module.Answer(text);
                return reply == null ? null : reply + Checksum(reply);
            }

            return module.Answer(command);
        }

        private static string Checksum(string text)
        {
            return (text.Sum(c => c) & 0xFF).ToString("X2");
        }

        public void Dispose()
        {
            running = false;
            listener.Stop();
        }
    }
}
