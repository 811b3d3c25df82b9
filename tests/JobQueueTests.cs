/*
 * Exercises the job and clock types on their own, without the running program. A Jobclass raises
 * both its Job and visJob events with the sender and args it was built with. Jobs compare equal by
 * Name, so List.Remove finds a queued job through a fresh instance that has the same name.
 * DateTimePrecise stays within 100 ms of the system clock in both UTC and local time.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using AlreTia;
using syteNix;
using Xunit;

namespace AlreTia.Tests
{
    public class JobQueueTests
    {
        [Fact]
        public void JobAndVisJobRunWithTheJobsSenderAndArgs()
        {
            var sender = new object();
            var args = new JobEventArgs(true);
            var job = new Jobclass(sender, args);
            var seen = new List<Tuple<object, EventArgs>>();
            job.Job += (s, e) => seen.Add(Tuple.Create(s, e));
            job.visJob += (s, e) => seen.Add(Tuple.Create(s, e));

            job.DoJob();
            job.DoVisJob();

            Assert.Equal(2, seen.Count);
            Assert.All(seen, t => { Assert.Same(sender, t.Item1); Assert.Same(args, t.Item2); });
        }

        [Fact]
        public void JobsNamedAlikeAreEqualSoAListRemovesTheQueuedOne()
        {
            var averaged = new Jobclass(this, new JobEventArgs(true)) { Name = "averagedModuleTemps" };
            var pollJobs = new List<Jobclass> { averaged };

            Assert.True(pollJobs.Remove(new Jobclass { Name = "averagedModuleTemps" }));
            Assert.Empty(pollJobs);
            // Two unnamed jobs are not equal, so equality by name does not match every job that
            // lacks a name.
            Assert.NotEqual(new Jobclass(), new Jobclass());
        }

        [Fact]
        public void PreciseClockStaysWithTheSystemClockAcrossAResynchronisation()
        {
            var clock = new DateTimePrecise(1);
            for (int i = 0; i < 3; i++)
            {
                Assert.InRange((clock.UtcNow - DateTime.UtcNow).TotalMilliseconds, -100, 100);
                Assert.InRange((clock.Now - DateTime.Now).TotalMilliseconds, -100, 100);
                Thread.Sleep(700);
            }
        }
    }
}
