using System;
using System.Diagnostics;

namespace AlreTia
{
    /// <summary>
    /// Liefert die aktuelle Zeit mit der Genauigkeit der Stopwatch. Die Zeit wird aus einem
    /// unveränderlichen Zustand (DateTimePreciseSafeImmutable) berechnet und nach Ablauf von
    /// synchronizePeriodSeconds mit der Systemuhr abgeglichen, indem ein neuer Zustand eingesetzt wird.
    /// </summary>
    public class DateTimePrecise
    {
        private readonly Stopwatch _stopwatch;
        private readonly long _synchronizePeriodStopwatchTicks;
        private DateTimePreciseSafeImmutable _immutable;

        public DateTimePrecise(long synchronizePeriodSeconds)
        {
            _stopwatch = Stopwatch.StartNew();
            _synchronizePeriodStopwatchTicks = synchronizePeriodSeconds * Stopwatch.Frequency;
            DateTime t = DateTime.UtcNow;
            _immutable = new DateTimePreciseSafeImmutable(t, t, _stopwatch.ElapsedTicks, Stopwatch.Frequency);
        }

        public DateTime UtcNow
        {
            get
            {
                long s = _stopwatch.ElapsedTicks;
                DateTimePreciseSafeImmutable immutable = _immutable;
                DateTime t_base_new = immutable._t_base.AddTicks((s - immutable._s_observed) * TimeSpan.TicksPerSecond / immutable._stopWatchFrequency);
                if (s < immutable._s_observed + _synchronizePeriodStopwatchTicks)
                    return t_base_new;

                // Abgleich mit der Systemuhr: die neue Basis ist die bisher berechnete Zeit (kein
                // Sprung); die Frequenz wird so gewählt, dass die berechnete Zeit bis zum nächsten
                // Abgleich die Systemuhr einholt.
                DateTime t = DateTime.UtcNow;
                if (Math.Abs((t - t_base_new).Ticks) > TimeSpan.TicksPerSecond / 10)
                    t_base_new = t;
                long periodTicks = _synchronizePeriodStopwatchTicks * TimeSpan.TicksPerSecond / Stopwatch.Frequency;
                long toGo = (t - t_base_new).Ticks + periodTicks;
                long frequency = toGo > periodTicks / 2 ? _synchronizePeriodStopwatchTicks * TimeSpan.TicksPerSecond / toGo : Stopwatch.Frequency;
                _immutable = new DateTimePreciseSafeImmutable(t, t_base_new, s, frequency);
                return t_base_new;
            }
        }

        public DateTime Now
        {
            get { return UtcNow.ToLocalTime(); }
        }
    }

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
