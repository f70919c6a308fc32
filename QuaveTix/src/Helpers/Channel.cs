namespace QuaveTix.Helpers
{
    public class Channel
    {
        /// <summary>
        /// Size of the particle measured
        /// </summary>
        public double? ParticleSize { get; set; }
        /// <summary>
        /// The label of the channel
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// True only when a particle size is set; a size of zero still counts as a particle
        /// channel.
        /// </summary>
        public bool IsParticleChannel
        {
            get
            {
                // Particle channel has size assigned
                return ParticleSize != null;
            }
        }
    }
}
