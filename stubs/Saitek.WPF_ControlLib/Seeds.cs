// Stand-in for the host's seed store: the device seeds that plug-ins install, and the current one.
using System;
using System.Collections.Generic;

namespace Saitek.DeviceSeeds
{
    public class Seeds
    {
        public static readonly Seeds Instance = new Seeds();

        private readonly List<string> m_seeds = new List<string>();

        /// <summary>
        /// Raised when SetSeed makes another balias current.
        /// </summary>
        public event EventHandler SeedChanged;

        public Guid CurBalias { get; private set; }

        public void AddSeed(string seed)
        {
            m_seeds.Add(seed);
        }

        public void SetSeed(Guid balias)
        {
            if (balias == CurBalias)
                return;
            CurBalias = balias;
            SeedChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
