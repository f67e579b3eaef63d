using System;
using SolleLio.Alberix;

namespace TrackerExample
{
    ///<summary>Opens a tracker and prints what it reads.</summary>
    public static class Program
    {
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
                tracker.SetTargetStatus("Pointer", true);
                foreach (TargetStatus status in tracker.GetTargetList())
                {
                    Console.WriteLine("Target: " + status.target.name + ", id " + status.target.id + (status.status ? ", active" : ", inactive"));
                }
            }
        }
    }
}
