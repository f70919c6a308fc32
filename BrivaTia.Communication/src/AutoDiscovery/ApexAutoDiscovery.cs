using System;
using System.Threading.Tasks;
using System.Timers;
using BrivaTia.Communication.Concretes;

namespace BrivaTia.Communication.AutoDiscovery
{
    /// <summary>
    /// A discovery that asks for instruments every interval seconds and raises
    /// AutoDiscoverResponseReceived for each answer.
    /// </summary>
    public abstract class ApexAutoDiscovery
    {
        /// <param name="interval">Seconds between two requests.</param>
        /// <param name="keyword">The request text instruments answer to.</param>
        /// <param name="timeToLive">How many network hops a request may cross.</param>
        protected ApexAutoDiscovery(int interval, string keyword, int timeToLive)
        {
            Keyword = keyword;
            TimeToLive = timeToLive;
            BroadcastTimer = new Timer(Math.Max(interval, 1) * 1000d) { AutoReset = true };
            BroadcastTimer.Elapsed += (sender, args) => BroadcastMessage();
        }

        public event Action<AutoDiscoverResponse> AutoDiscoverResponseReceived;

        protected string Keyword { get; }

        protected int TimeToLive { get; }

        protected Timer BroadcastTimer { get; }

        public virtual async Task<bool> Start()
        {
            StartBroadcastTimer();
            return await BroadcastMessage().ConfigureAwait(false);
        }

        public virtual Task<bool> Stop()
        {
            BroadcastTimer.Stop();
            return Task.FromResult(true);
        }

        /// <summary>
        /// Asks once; answers arrive through NewDeviceDiscovered.
        /// </summary>
        public abstract Task<bool> BroadcastMessage();

        protected void StartBroadcastTimer()
        {
            BroadcastTimer.Start();
        }

        protected void NewDeviceDiscovered(AutoDiscoverResponse autoDiscoverResponse)
        {
            AutoDiscoverResponseReceived?.Invoke(autoDiscoverResponse);
        }
    }
}
