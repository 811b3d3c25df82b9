using System;

namespace AlreTia
{
    /// <summary>
    /// Immutable version of the DateTimePrecise class. As all members are read-only, this 
    /// class is thread safe by design.
    /// </summary>
    internal sealed class DateTimePreciseSafeImmutable
    {
        internal readonly DateTime _t_observed;
        internal readonly DateTime _t_base;
        internal readonly long _s_observed;
        internal readonly long _stopWatchFrequency;
        /// <summary>
        /// All four fields are readonly and set only here, so one instance can be shared between
        /// threads without locking.
        /// </summary>
        internal DateTimePreciseSafeImmutable(DateTime t_observed, DateTime t_base, long s_observed, long stopWatchFrequency)
        {
            _t_observed = t_observed;
            _t_base = t_base;
            _s_observed = s_observed;
            _stopWatchFrequency = stopWatchFrequency;
        }
    }

}
