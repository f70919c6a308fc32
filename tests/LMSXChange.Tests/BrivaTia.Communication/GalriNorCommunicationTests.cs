using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.Communication.MessageHandler;
using BrivaTia.Instrument.JsonInterfaces;
using BrivaTia.v200.Concretes;
using GalriNorInstrumentStandIn;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LMSXChange.Tests.BrivaTiaCommunication
{
    /// <summary>
    /// The instrument session as ConnectionHelper (WebSocketJson.DetectInstrument) and
    /// DataImportManager (connect, read, remote mode, close) use it, against the stand-in
    /// instrument on 127.0.0.1.
    /// </summary>
    public class GalriNorCommunicationTests : IDisposable
    {
        private readonly InstrumentServer server;

        public GalriNorCommunicationTests()
        {
            server = new InstrumentServer(0, InstrumentServer.NewState("Cleanroom 1", "GalriNor 3016", "20461", "2.0.4"));
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private Task<BrivaTia.v200.GalriNorInstrument> Detect()
        {
            return new WebSocketJson("127.0.0.1", server.Port.ToString()).DetectInstrument();
        }

        [Fact]
        public async Task ConnectReadsTheInstrumentInfo()
        {
            var instrument = await Detect();
            var info = await instrument.GetInstrumentInfo(0, false);

            Assert.Equal("20461", info.SerialNumber);
            Assert.Equal("GalriNor 3016", info.ModelName);
            Assert.Equal("Cleanroom 1", info.Name);
            Assert.Equal("IDLE", info.CurrentStatus.RunningStatus);
            Assert.Equal(new Version(2, 0, 4), BrivaTia.Communication.Extensions.AutoDiscoveryFirmwareExtensions.GetVersion(info.Firmware));
            await instrument.Close(false, false, false);
        }

        [Fact]
        public async Task BroadcastReachesOnNewBroadcastMessage()
        {
            var communication = await new WebSocketJson("127.0.0.1", server.Port.ToString()).GetCommunication();
            var received = new TaskCompletionSource<(JsonMessageHeader, string)>();
            communication.OnNewBroadcastMessage += (header, message) => received.TrySetResult((header, message));

            server.AddDataRecord(new JObject { ["timestamp"] = "2024-03-01T09:00:00Z", ["channelData"] = new JArray(7, 1) });
            var finished = await Task.WhenAny(received.Task, Task.Delay(10000));

            Assert.Same(received.Task, finished);
            var (header, whole) = await received.Task;
            Assert.Equal("dataRecord", header.group);
            Assert.Equal(7, (await GalriNorCommunication.DeSerializeObject<SimplifiedSample>(whole)).channelData[0]);
            await communication.Close(false, false, false);
        }

        private static AutoDiscoverResponse Discovered(InstrumentServer instrument)
        {
            return new AutoDiscoverResponse { DeviceIp = "127.0.0.1", Port = instrument.Port.ToString() };
        }

        [Fact]
        public async Task DownloadSessionTakesRemoteControlAndCloseRestoresLocalMode()
        {
            var instrument = await ApexFactory.Connect(Discovered(server), false, 20000);
            var remoteBefore = await instrument.GetRemoteMode();
            await instrument.SetRemoteControl(true);
            var remoteWhileConnected = server.RemoteMode;

            await instrument.Close(true, true);

            Assert.False(remoteBefore);
            Assert.True(remoteWhileConnected);
            Assert.False(server.RemoteMode);
        }

        // Firmware 2.0 to 2.6: InstrumentVersionTests.
        [Theory]
        [InlineData("1.9.2", typeof(BrivaTia.v101.GalriNorInstrument))]
        [InlineData("2.7.0", null)]
        public async Task TheFirmwareChoosesTheDriver(string firmware, Type driver)
        {
            using (var instrument = new InstrumentServer(0, InstrumentServer.NewState("Cleanroom 2", "GalriNor 3016", "20462", firmware)))
            {
                instrument.Start();

                var connection = await ApexFactory.Connect(Discovered(instrument), false, 20000);

                Assert.Equal(driver, connection?.GetType());
                if (connection != null)
                    await connection.Close(false, false);
            }
        }

        [Fact]
        public async Task V101LastRecordTimestampIsTheNewest()
        {
            var state = InstrumentServer.NewState("Cleanroom 3", "GalriNor 3016", "20463", "1.9.2");
            state["dataRecord"] = new JArray(
                new JObject { ["timestamp"] = "2024-03-01T08:02:00Z" },
                new JObject { ["timestamp"] = "2024-03-01T08:09:00Z" },
                new JObject { ["timestamp"] = "2024-03-01T08:05:00Z" });
            using (var instrument = new InstrumentServer(0, state))
            {
                instrument.Start();
                var connection = (BrivaTia.v101.GalriNorInstrument)await ApexFactory.Connect(Discovered(instrument), false, 20000);

                var last = await connection.GetLastDataRecordTimestamp();

                Assert.Equal(new DateTime(2024, 3, 1, 8, 9, 0, DateTimeKind.Utc), last?.ToUniversalTime());
                await connection.Close(false, false);
            }
        }

        /// <summary>
        /// A socket whose peer answers as the test says: each sent message goes to Answer.
        /// </summary>
        private class ScriptedSocket : IJsonSocket
        {
            public Action<JObject, Action<string>> Answer = (request, reply) => { };

            public event ConnectEvent OnConnect;
            public event DisconnectEvent OnDisconnect;
            public event NewMessageEvent OnNewMessage;

            public Task<bool> Connect() => Task.FromResult(true);

            public void Send(string message, int timeOutMilliseconds)
            {
                Answer(JObject.Parse(message), text => Task.Run(() => OnNewMessage?.Invoke(text)));
            }

            public void Dispose()
            {
                OnDisconnect?.Invoke(this, "closed");
            }
        }

        [Fact]
        public async Task APeerThatDoesNotAnswerIsNoInstrument()
        {
            var communication = new GalriNorCommunication(new ScriptedSocket(), 300);

            Assert.Null(await communication.Connect(false, false));
        }

        [Fact]
        public async Task AV101ClockUpdateThatCannotBeSentFailsInItsTask()
        {
            var socket = new ScriptedSocket { Answer = (request, reply) => throw new IOException("The link is down.") };
            var instrument = new BrivaTia.v101.GalriNorInstrument(new GalriNorCommunication(socket, 300), new AutoDiscoverResponse());

            await Assert.ThrowsAsync<IOException>(() => instrument.UpdateClock(new DateTime(2024, 3, 1, 8, 0, 0, DateTimeKind.Utc), true));
        }

        [Fact]
        public async Task AReplyIsMatchedByItsIdAndOtherMessagesAreBroadcasts()
        {
            var socket = new ScriptedSocket();
            socket.Answer = (request, reply) =>
            {
                reply("{\"command\":\"broadcast\",\"group\":\"status\",\"data\":{\"runningState\":\"SAMPLING\"}}");
                reply("{\"id\":" + ((long)request["id"] + 1000) + ",\"command\":\"read\",\"group\":\"status\",\"data\":{\"runningState\":\"STALE\"}}");
                reply("{\"id\":" + request["id"] + ",\"command\":\"read\",\"group\":\"status\",\"data\":{\"runningState\":\"IDLE\"}}");
            };
            var communication = new GalriNorCommunication(socket, 5000);
            var broadcasts = new List<string>();
            communication.OnNewBroadcastMessage += (header, message) => { lock (broadcasts) broadcasts.Add(header.group); };

            var reply = await communication.Send(new JsonMessageHeader("read", "status", null));

            Assert.Equal("IDLE", (await GalriNorCommunication.DeSerializeObject<Status>(reply)).runningState);
            await Task.Delay(200);
            lock (broadcasts)
                Assert.Equal(2, broadcasts.Count);
        }
    }
}
