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
            }
        }
    }
}
