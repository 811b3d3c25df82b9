/*
 * A one-shot countdown on a Windows Forms timer, so Tick runs on the UI thread. Start arms it; the
 * first tick stops it, queues TimedJob when a queue was given, marks it ended and raises
 * TimeforJob. TimerJob's visJob is wired to Start, so running TimerJob's visual callback starts
 * the countdown. Running and Ended report the state between Start and the tick.
 */
using System;
using System.Collections.Concurrent;
using syteNix;

namespace AlreTia
{
    public class classTimedJobs : IDisposable
    {
        public Jobclass TimerJob = new Jobclass(null, new JobEventArgs(true));
        System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        private ConcurrentQueue<Jobclass> JobQueue { get; set; }
        private bool disposed;

        /// <summary>
        /// countdown becomes the Interval in milliseconds, at most 32767 for a short. The Timer's
        /// Interval setter rejects values below 1. Without a queue, TimedJob is only stored and
        /// TimeforJob subscribers must act on it.
        /// </summary>
        public classTimedJobs(short countdown, Jobclass Job)
        {
            TimedJob = Job;
            _timer.Interval = countdown;
            _timer.Tick += _timer_Tick;
            TimerJob.visJob += Start;
            Running = false;
            Ended = false;
        }

        public classTimedJobs(short countdown, Jobclass Job, ConcurrentQueue<Jobclass> Jobqueue)
        {
            TimedJob = Job;
            _timer.Interval = countdown;
            _timer.Tick += _timer_Tick;
            TimerJob.visJob += Start;
            JobQueue = Jobqueue;
            Running = false;
            Ended = false;
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps the timer to a single tick per Start.
            _timer.Stop();
            if (JobQueue != null)
                JobQueue.Enqueue(TimedJob);
            // Set before the handlers run, so a handler that starts the countdown again is seen
            // as running.
            Running = false;
            Ended = true;
            OnTimeforJob(this, null);
        }

        // Receive this if ready for Job
        public event EventHandler<EventArgs> TimeforJob;
        /// <summary>
        /// Always passes this as the sender, whatever Sender is given.
        /// </summary>
        protected virtual void _Time4Job(object Sender, EventArgs e)
        { TimeforJob?.Invoke(this, e); }
        private void OnTimeforJob(object Sender, EventArgs e)
        {
            _Time4Job(Sender, e);
        }


        public Jobclass TimedJob { get; private set; }
        public bool Ended { get; private set; }
        public bool Running { get; private set; }

        public void Start()
        {
            Ended = false;
            Running = true;
            _timer.Start();
        }

        /// <summary>
        /// Matches the EventHandler signature so it can be attached to visJob; both arguments are
        /// ignored.
        /// </summary>
        public void Start(object sender, EventArgs e)
        {
            Ended = false;
            Running = true;
            _timer.Start();
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing.
            if (this.disposed) { return; }

            // NOTE: cleanup managed resources if(disposing)
            if (disposing)
                _timer.Dispose();

            // set the flag indicating that this method has been called
            this.disposed = true;
        }

        #endregion
    }
}
