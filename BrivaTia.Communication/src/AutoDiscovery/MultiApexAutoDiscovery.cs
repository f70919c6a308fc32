using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BrivaTia.Communication.Concretes;
using Newtonsoft.Json;

namespace BrivaTia.Communication.AutoDiscovery
{
    /// <summary>
    /// Network discovery on one interface: the keyword goes as one UDP datagram to the multicast
    /// address and port; each instrument answers the sender with its AutoDiscoverResponse as JSON
    /// (short keys). An answer without an address gets the address it came from.
    /// </summary>
    public class MultiApexAutoDiscovery : ApexAutoDiscovery
    {
        private readonly IPAddress localAddress;
        private readonly IPEndPoint multicastEndPoint;
        private UdpClient client;

        /// <param name="networkInterface">The IPv4 address of the interface to ask on (see GetNetworkInterfaces).</param>
        public MultiApexAutoDiscovery(string networkInterface, string multicastAddress, int port, string keyword, int interval)
            : base(interval, keyword, 10)
        {
            localAddress = IPAddress.Parse(networkInterface);
            multicastEndPoint = new IPEndPoint(IPAddress.Parse(multicastAddress), port);
        }

        /// <summary>
        /// The IPv4 addresses of the interfaces that are up and can multicast.
        /// </summary>
        public static IEnumerable<string> GetNetworkInterfaces()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.OperationalStatus == OperationalStatus.Up && nic.SupportsMulticast)
                .SelectMany(nic => nic.GetIPProperties().UnicastAddresses)
                .Where(address => address.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(address => address.Address.ToString())
                .Distinct()
                .ToList();
        }

        public override async Task<bool> Start()
        {
            client = new UdpClient(new IPEndPoint(localAddress, 0));
            client.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, localAddress.GetAddressBytes());
            client.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, TimeToLive);
            _ = ReceiveAnswers(client);
            return await base.Start().ConfigureAwait(false);
        }

        public override async Task<bool> Stop()
        {
            await base.Stop().ConfigureAwait(false);
            client?.Close();
            client = null;
            return true;
        }

        public override async Task<bool> BroadcastMessage()
        {
            var udp = client;
            if (udp == null)
                return false;
            try
            {
                var request = Encoding.UTF8.GetBytes(Keyword);
                await udp.SendAsync(request, request.Length, multicastEndPoint).ConfigureAwait(false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private async Task ReceiveAnswers(UdpClient udp)
        {
            while (true)
            {
                UdpReceiveResult received;
                try
                {
                    received = await udp.ReceiveAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return; // closed by Stop
                }

                AutoDiscoverResponse answer;
                try
                {
                    answer = JsonConvert.DeserializeObject<AutoDiscoverResponse>(Encoding.UTF8.GetString(received.Buffer));
                }
                catch (JsonException)
                {
                    continue;
                }

                if (answer?.SerialNumber == null)
                    continue;
                if (string.IsNullOrWhiteSpace(answer.DeviceIp))
                    answer.DeviceIp = received.RemoteEndPoint.Address.ToString();
                answer.LastContact = DateTime.Now;
                NewDeviceDiscovered(answer);
            }
        }
    }
}
