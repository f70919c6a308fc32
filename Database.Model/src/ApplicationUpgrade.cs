/*
 * Records one application upgrade: the version moved to and when it first ran.
 */
using System;

namespace Database.Model
{
    public class ApplicationUpgrade
    {
        public int ApplicationUpgradeId { get; set; }
        public string NewVersion { get; set; }
        public DateTime FirstRunOn { get; set; }
    }
}
