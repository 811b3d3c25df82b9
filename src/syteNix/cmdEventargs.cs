/*
 * Bundles an address, a command string and an event handler as event arguments; all three are set
 * by the constructor and stay settable.
 */
using System;

namespace syteNix {
    public class cmdEventargs : EventArgs {
        public cmdEventargs(string Addr, string Cmd, EventHandler<EventArgs> Fctn) {
            this.Address = Addr;
            this.Command = Cmd;
            this.Function = Fctn;
        }

        public string Address { get; set; }

        public string Command { get; set; }

        public EventHandler<EventArgs> Function { get; set; }
    }
}
