/*
 * Exercises tracking on trackers opened with defaults. Single measurements are compared with each
 * other, listener callbacks are collected during a start and pause cycle, image transfer is
 * switched on and off, and the process-wide logging, shared memory, REST and shutdown calls are
 * tried. Most tests open their tracker through OpenWithActiveTargets. That helper gives every
 * listed target one marker and sets the Shift reference, so each reported pose can be checked
 * against Shift.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using SolleLio.Alberix;
using Xunit;

namespace SolleLio.Alberix.Tests
{
    public class TrackingTests
    {
        /// <summary>
        /// Sixteen floats forming an identity matrix with 0.1, 0.2 and 0.3 in the fourth column;
        /// every pose from an active target is expected to equal this array.
        /// </summary>
        private static readonly float[] Shift = { 1, 0, 0, 0.1f, 0, 1, 0, 0.2f, 0, 0, 1, 0.3f, 0, 0, 0, 1 };

        /// <summary>
        /// The concurrent queues let the test thread read counts while callbacks enqueue; the
        /// status argument is ignored.
        /// </summary>
        private class Listener : ITrackerListener
        {
            public readonly ConcurrentQueue<TrackerData> Data = new ConcurrentQueue<TrackerData>();
            public readonly ConcurrentQueue<TrackerMode> Modes = new ConcurrentQueue<TrackerMode>();

            public void OnTrackerData(TrackerData trackerData, ErrorStatus status)
            {
                Data.Enqueue(trackerData);
            }

            public void OnTrackerMode(TrackerMode mode, ErrorStatus status)
            {
                Modes.Enqueue(mode);
            }
        }

        /// <summary>
        /// All models share id 1 and contain a single marker at the origin; each one is activated
        /// right after import.
        /// </summary>
        private static Tracker OpenWithActiveTargets(params string[] names)
        {
            var tracker = new Tracker();
            foreach (string name in names)
            {
                tracker.ImportJSONModel("{\"name\": \"" + name + "\", \"id\": 1, \"markers\": [[0, 0, 0]]}");
                tracker.SetTargetStatus(name, true);
            }
            tracker.SetReference(Shift, false);
            return tracker;
        }

        [Fact]
        public void MeasurementHoldsThePoseOfEachActiveTarget()
        {
            using (Tracker tracker = OpenWithActiveTargets("Pointer", "Probe"))
            {
                // Idle is imported but never activated, so it must not appear in the target list.
                tracker.ImportJSONModel("{\"name\": \"Idle\", \"id\": 2, \"markers\": []}");
                TrackerData first = tracker.GetSingleMeasurement();
                TrackerData second = tracker.GetSingleMeasurement();

                // Consecutive single measurements must differ by exactly one in sequence number.
                Assert.Equal(first.seqNumber + 1, second.seqNumber);
                Assert.True(second.timestamp >= first.timestamp);
                Assert.Equal(new[] { "Pointer", "Probe" }, second.targetList.Select(pose => pose.target.name));
                Assert.All(second.targetList, pose => Assert.Equal(Shift, pose.pose));
            }
        }

        [Fact]
        public void StartedTrackerCallsItsListenersUntilPausedOrRemoved()
        {
            using (Tracker tracker = OpenWithActiveTargets("Pointer"))
            {
                var listener = new Listener();
                tracker.AddTrackerListener(listener);
                GC.Collect();
                tracker.StartTracker();
                var clock = Stopwatch.StartNew();
                // Waits until three frames have arrived, giving up after five seconds.
                while (listener.Data.Count < 3 && clock.ElapsedMilliseconds < 5000)
                {
                    Thread.Sleep(10);
                }
                tracker.PauseTracker();

                // The mode callbacks must be exactly Tracking and then Paused, with nothing in
                // between.
                Assert.Equal(new[] { TrackerMode.Tracking, TrackerMode.Paused }, listener.Modes);
                Assert.True(listener.Data.Count >= 3);
                Assert.All(listener.Data, data => Assert.Equal(Shift, Assert.Single(data.targetList).pose));
                int received = listener.Data.Count;
                // Once paused, no further data may arrive during the next 100 milliseconds.
                Thread.Sleep(100);
                Assert.Equal(received, listener.Data.Count);

                // After removal, a restart must deliver no data to this listener, and removing it
                // a second time throws NotFoundException.
                tracker.RemoveTrackerListener(listener);
                tracker.StartTracker();
                Thread.Sleep(100);
                tracker.PauseTracker();
                Assert.Equal(received, listener.Data.Count);
                Assert.Throws<NotFoundException>(() => tracker.RemoveTrackerListener(listener));
            }
        }

        [Fact]
        public void ImagesNeedImageTransfer()
        {
            using (var tracker = new Tracker())
            {
                // GetImage throws NotInitializedException whenever image transfer is off, both
                // before enabling and after disabling.
                Assert.Throws<NotInitializedException>(() => tracker.GetImage());
                tracker.EnableImageTransfer();
                Image image = tracker.GetImage();
                Assert.Equal(2, image.images.Length);
                // Each of the two buffers holds width times height elements, and their contents
                // must differ.
                Assert.All(image.images, buffer => Assert.Equal(image.width * image.height, (uint)buffer.Length));
                Assert.NotEqual(image.images[0], image.images[1]);
                tracker.DisableImageTransfer();
                Assert.Throws<NotInitializedException>(() => tracker.GetImage());
            }
        }

        [Fact]
        public void ServicesAndShutdown()
        {
            Tracker.EnableLogging();
            Tracker.EnableSharedMemory();
            Tracker.DisableSharedMemory();
            Tracker.EnableRestServer("localhost", "7278", 1000);
            Tracker.DisableRestServer();
            // A port above 65535, a non-numeric port and an empty host each raise HttpException.
            Assert.Throws<HttpException>(() => Tracker.EnableRestServer("localhost", "70000", 1000));
            Assert.Throws<HttpException>(() => Tracker.EnableRestServer("localhost", "http", 1000));
            Assert.Throws<HttpException>(() => Tracker.EnableRestServer("", "7278", 1000));

            using (var before = new Tracker())
            {
                // Shutdown makes the tracker opened before it unusable, yet a tracker opened
                // afterwards reports a positive frame rate.
                Tracker.Shutdown();
                Assert.Throws<NotInitializedException>(() => before.GetFramerate());
                using (var after = new Tracker())
                {
                    Assert.True(after.GetFramerate() > 0);
                }
            }
        }
    }
}
