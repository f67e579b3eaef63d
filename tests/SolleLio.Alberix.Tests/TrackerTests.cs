/*
 * Checks that a Tracker opened on a fresh folder with an empty config file reports that config
 * path and that its version info contains the SDK version, or the extra name when one is passed as
 * the fourth argument. It also checks that a missing folder or models file raises
 * NotFoundException whose message names that path.
 */
using System;
using System.IO;
using SolleLio.Alberix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolleLio.Alberix.Tests
{
    public class TrackerTests
    {
        [Fact]
        public void OpensTrackerAndReadsVersionAndConfigPath()
        {
            string path = Directory.CreateTempSubdirectory().FullName;
            string configFile = Path.Combine(path, "tracker.cfg");
            File.WriteAllText(configFile, "");

            using (var tracker = new Tracker(path, configFile))
            {
                Assert.Equal(configFile, tracker.GetConfigPath());
                Assert.Contains(Tracker.GetSDKVersion(), tracker.GetVersionInfo());
            }
            using (var tracker = new Tracker(path, configFile, null, "SimGrabber"))
            {
                Assert.Contains("SimGrabber", tracker.GetVersionInfo());
            }
            Directory.Delete(path, true);
        }

        [Fact]
        public void MissingPathThrowsNotFoundNamingIt()
        {
            var exception = Assert.Throws<NotFoundException>(() => new Tracker("/no/such/alberix/folder"));
            Assert.Contains("/no/such/alberix/folder", exception.Message);
            // The base directory exists, so only the missing models file given as the third
            // argument can cause this exception.
            exception = Assert.Throws<NotFoundException>(() => new Tracker(AppContext.BaseDirectory, null, "/no/such/models.db"));
            Assert.Contains("/no/such/models.db", exception.Message);
        }
    }
}
