/*
 * Opens a tracker and prints its versions, configuration path, cameras and system check. It then
 * imports and activates a three-marker target, sets a reference frame and prints one measurement.
 * Next it registers a PrintingListener, lets the tracker run for 100 ms and pauses it, so the
 * listener prints whatever measurements arrive in that time. The using block closes the tracker
 * even if a call throws.
 */
using System;
using System.Threading;
using SolleLio.Alberix;

namespace TrackerExample
{
    ///<summary>Prints each measurement of a started tracker.</summary>
    public class PrintingListener : ITrackerListener
    {
        public void OnTrackerData(TrackerData trackerData, ErrorStatus status)
        {
            Program.Print(trackerData);
        }

        public void OnTrackerMode(TrackerMode mode, ErrorStatus status)
        {
            Console.WriteLine("Mode: " + mode);
        }
    }

    ///<summary>Opens a tracker and prints what it reads.</summary>
    public static class Program
    {
        public static void Print(TrackerData trackerData)
        {
            foreach (TargetPose targetPose in trackerData.targetList)
            {
                float[] pose = targetPose.pose;
                // Indices 3, 7 and 11 are where the matrix passed to SetReference holds its
                // translation 0.1, 0.2 and 0.5.
                Console.WriteLine("Measurement " + trackerData.seqNumber + " at " + trackerData.timestamp.ToString("F3") + " s: "
                                  + targetPose.target.name + " at (" + pose[3] + ", " + pose[7] + ", " + pose[11] + ")");
            }
        }

        public static void Main()
        {
            Console.WriteLine("SDK version: " + Tracker.GetSDKVersion());
            using (var tracker = new Tracker())
            {
                Console.WriteLine("Tracker: " + tracker.GetVersionInfo());
                Console.WriteLine("Config: " + tracker.GetConfigPath());
                tracker.LoadCalibrationFromLocalPath(AppContext.BaseDirectory);
                foreach (CameraInfo camera in tracker.GetConnectedCameraInfo(false))
                {
                    Console.WriteLine("Camera: " + camera.url + ", " + camera.width + "x" + camera.height);
                }
                Console.WriteLine("System check: " + tracker.Systemcheck());

                tracker.ImportJSONModel("{\"name\": \"Pointer\", \"id\": 3, \"markers\": [[0, 0, 0], [0.05, 0, 0], [0, 0.08, 0]]}");
                // SetTargetStatus finds the target by the name imported just before, so the import
                // must come first.
                tracker.SetTargetStatus("Pointer", true);
                foreach (TargetStatus status in tracker.GetTargetList())
                {
                    Console.WriteLine("Target: " + status.target.name + ", id " + status.target.id + (status.status ? ", active" : ", inactive"));
                }

                // This matrix has an identity rotation and a translation of (0.1, 0.2, 0.5); false
                // makes it replace the reference rather than multiply onto it.
                tracker.SetReference(new float[] { 1, 0, 0, 0.1f, 0, 1, 0, 0.2f, 0, 0, 1, 0.5f, 0, 0, 0, 1 }, false);
                Print(tracker.GetSingleMeasurement());
                var listener = new PrintingListener();
                // The listener is added before starting so that it sees the first measurements. It
                // is removed with the same instance, since Tracker keys its kept delegates by it.
                tracker.AddTrackerListener(listener);
                tracker.StartTracker();
                Thread.Sleep(100);
                tracker.PauseTracker();
                tracker.RemoveTrackerListener(listener);
            }
        }
    }
}
