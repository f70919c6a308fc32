/*
 * Supplies the limit table for the 2022 EU GMP variant and decides, per channel size and grade,
 * which channels may be toggled, edited or left on after a reset. Toggling and editing follow one
 * rule. The default-on rule turns off only the 5.0 channel when the room is in operation and the
 * lookup gives D, and CertBase.ResetParameters applies that rule.
 */
using System.Collections.Generic;
using BrivaTia.v200.Concretes;

namespace QuaveTix.CleanRoomStandards
{
    public class EuGmp2022 : EuGmp
    {
        public EuGmp2022(RoomParam roomParam, ChannelParam channelParam, SampleParam sampleParam, IEnumerable<int> locations, Calibration calibration, string model)
            : base(roomParam, channelParam, sampleParam, locations, calibration, model)
        {
            // B and C have separate -IO and -AR rows, while A and D have one each. Every row lists
            // only the 0.5 and 5.0 labels, so every other channel has no limit and
            // CertBase.ResetParameters disables it.
            AlarmLimits = new Dictionary<string, Dictionary<string, double>>()
            {
                { "A", new Dictionary<string, double>() { { "0.5", 3520 }, { "5.0", 29 } } },
                { "B-IO", new Dictionary<string, double>() { { "0.5", 352000 }, { "5.0", 2930 } } },
                { "B-AR", new Dictionary<string, double>() { { "0.5", 3520 }, { "5.0", 29 } } },
                { "C-IO", new Dictionary<string, double>() { { "0.5", 3520000 }, { "5.0", 29300 } } },
                { "C-AR", new Dictionary<string, double>() { { "0.5", 352000 }, { "5.0", 2930 } } },
                { "D", new Dictionary<string, double>() { { "0.5", 3520000 }, { "5.0", 29300 } } }
            };
        }

        public override bool IsAlarmLimitEditable(string channelSize)
        {
            if (channelSize == "5.0")
            {
                switch (GetGradeLookupWithRoomStatus())
                {
                    case "A":
                    case "B-AR":
                        return true;
                }
            }
            // A room in operation with lookup D makes both sizes editable; every other combination
            // is fixed.
            if (channelSize == "0.5" || channelSize == "5.0")
            {
                if (this.roomParam.roomStatus == "in-operation" && GetGradeLookupWithRoomStatus() == "D")
                {
                    return true;
                }
            }
            return false;
        }

        public override bool IsChannelToggleEnabled(string channelSize)
        {
            return IsAlarmLimitEditable(channelSize);
        }

        /// <summary>
        /// False only when all three hold: size 5.0, room in operation and lookup D.
        /// </summary>
        public override bool IsChannelEnabledByDefault(string channelSize)
        {
            return channelSize != "5.0" || this.roomParam.roomStatus != "in-operation" || GetGradeLookupWithRoomStatus() != "D";
        }

        #region Constants

        public const string CertificationType = "EU GMP: 2022";

        public override string RoomType => EuGmp2022.CertificationType;

        #endregion

        #region Properties

        public override Dictionary<string, Dictionary<string, double>> AlarmLimits { get; } 

        /// <summary>
        /// Unlike the 2008 grades, grade D is offered in operation too, where its limits are editable.
        /// </summary>
        public override IEnumerable<string> RoomStatusOptions => new[] { "at-rest", "in-operation" };

        #endregion
    }
}
