/*
 * Runs a real Tracker opened with default settings and checks camera discovery, calibration, frame
 * rate and exposure, and the pose filters. Each test opens its own tracker in a using block, so
 * Dispose destroys it when the test ends. The tests expect two connected cameras that start
 * uncalibrated and a calibration in the test's base directory.
 */
using System;
using System.Linq;
using SolleLio.Alberix;
using Xunit;

namespace SolleLio.Alberix.Tests
{
    public class CameraTests
    {
        [Fact]
        public void LoadingCalibrationCalibratesTheCameras()
        {
            using (var tracker = new Tracker())
            {
                string[] urls = tracker.GetConnectedCameraUrls(true);
                Assert.Equal(2, urls.Length);
                // Every connected camera starts uncalibrated, so both url lists match, whether the
                // call is silent or not.
                Assert.Equal(urls, tracker.GetUncalibratedCameraUrls(false));
                Assert.Equal(StatusMessage.NotCalibrated, tracker.Systemcheck());
                CameraInfo[] cameras = tracker.GetConnectedCameraInfo(true);
                Assert.Equal(urls, cameras.Select(camera => camera.url));
                Assert.All(cameras, camera => Assert.True(camera.width > 0 && camera.height > 0));

                // A missing path fails with NotFound, and the tracker stays uncalibrated until the
                // base directory's calibration is loaded.
                Assert.Throws<NotFoundException>(() => tracker.LoadCalibrationFromLocalPath("/no/such/calibration"));
                tracker.LoadCalibrationFromLocalPath(AppContext.BaseDirectory);
                Assert.Empty(tracker.GetUncalibratedCameraUrls(true));
                Assert.Equal(StatusMessage.Ok, tracker.Systemcheck());
            }
        }

        [Fact]
        public void FramerateSetsTheExposureRange()
        {
            using (var tracker = new Tracker())
            {
                double[] framerates = tracker.GetSupportedFramerates();
                // The test takes the first supported rate as the slowest and the last as the
                // fastest.
                tracker.SetFramerate(framerates[0]);
                Assert.Equal(framerates[0], tracker.GetFramerate());
                tracker.GetExposureRange(out double min, out double slowMax);
                tracker.SetExposure(slowMax);
                Assert.Equal(slowMax, tracker.GetExposure());

                tracker.SetFramerate(framerates[^1]);
                tracker.GetExposureRange(out _, out double fastMax);
                // A faster rate shrinks the range, so fastMax is below slowMax and the exposure
                // set to slowMax is clamped down to fastMax.
                Assert.True(min < fastMax && fastMax < slowMax);
                Assert.Equal(fastMax, tracker.GetExposure());
                // One above a supported rate is expected not to be supported itself, so it fails
                // with NotSupported, not OutOfRange.
                Assert.Throws<NotSupportedException>(() => tracker.SetFramerate(framerates[0] + 1));
            }
        }

        [Fact]
        public void FiltersAreSet()
        {
            using (var tracker = new Tracker())
            {
                // This only checks that none of these calls throws; 0.2 and 1 both lie within the
                // filters' range of 0 to 1.
                tracker.EnableFiltering();
                tracker.SetPositionFilter(0.2);
                tracker.SetOrientationFilter(1);
                tracker.EnableTremorFilter();
                tracker.DisableTremorFilter();
                tracker.DisableFiltering();
            }
        }

        [Fact]
        public void ValuesOutsideTheirRangeThrowOutOfRange()
        {
            using (var tracker = new Tracker())
            {
                tracker.GetExposureRange(out double min, out double max);
                Assert.Throws<OutOfRangeException>(() => tracker.SetExposure(max * 2));
                // Halving leaves the range only when min is above zero, which the test takes for
                // granted.
                Assert.Throws<OutOfRangeException>(() => tracker.SetExposure(min / 2));
                Assert.Throws<OutOfRangeException>(() => tracker.SetPositionFilter(1.5));
                Assert.Throws<OutOfRangeException>(() => tracker.SetOrientationFilter(-0.1));
            }
        }
    }
}
