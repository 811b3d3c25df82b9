/*
 * Event data holding three short values and an update flag that the constructor sets.
 */
using System;

namespace AlreTia.Devices {
    public class ChannelEventArgs: EventArgs {

        /// <summary>
        /// These fields stay zero until a caller assigns them.
        /// </summary>
        public short param1;
        public short param2;
        public short param3;

        public ChannelEventArgs(bool Update) {
            UpdateNow = Update;
        }
        public bool UpdateNow { get; set; }
    }


}
