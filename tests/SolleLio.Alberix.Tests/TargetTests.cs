/*
 * Imports target models as JSON and checks how they become targets: their order, status, id and
 * markers, export and re-import, and which errors bad input raises. It also covers setting the
 * reference frame, absolute and relative, and the marker detection region. Each test opens its own
 * tracker, so the models imported in one test are gone in the next.
 */
using System.Linq;
using SolleLio.Alberix;
using Xunit;

namespace SolleLio.Alberix.Tests
{
    public class TargetTests
    {
        /// <summary>
        /// Pointer has three markers; the third, [0, 0.1, -0.02], is read back after import.
        /// </summary>
        private const string PointerModel = "{\"name\": \"Pointer\", \"id\": 3, \"markers\": [[0, 0, 0], [0.05, 0, 0], [0, 0.1, -0.02]]}";
        private const string ProbeModel = "{\"name\": \"Probe\", \"id\": 4, \"markers\": [[1, 2, 3]]}";

        [Fact]
        public void ImportedModelsBecomeTargets()
        {
            using (var tracker = new Tracker())
            {
                tracker.ImportJSONModel(PointerModel);
                tracker.ImportJSONModel(ProbeModel);
                // Targets come back in import order, and every imported model starts inactive.
                Assert.Equal(new[] { "Pointer", "Probe" }, tracker.GetTargetList().Select(status => status.target.name));
                Assert.All(tracker.GetTargetList(), status => Assert.False(status.status));

                tracker.SetTargetStatus("Probe", true);
                Assert.True(tracker.GetTargetStatus("Probe"));
                Assert.False(tracker.GetTargetStatus("Pointer"));
                Assert.Equal(3, tracker.GetTargetInfo("Pointer").id);
                Assert.Equal(new[] { 0, 0.1f, -0.02f }, tracker.GetTargetMarkers("Pointer")[2]);

                // The new id is carried by the export, so after Pointer is removed, re-importing
                // the exported JSON brings back id 9 and all three markers.
                tracker.SetTargetId("Pointer", 9);
                string exported = tracker.ExportJSONModel("Pointer");
                tracker.RemoveTargetModel("Pointer");
                Assert.Equal("Probe", Assert.Single(tracker.GetTargetList()).target.name);
                tracker.ImportJSONModel(exported);
                Assert.Equal(9, tracker.GetTargetInfo("Pointer").id);
                Assert.Equal(3, tracker.GetTargetMarkers("Pointer").Length);
            }
        }

        [Fact]
        public void BadModelsAndUnknownNamesThrow()
        {
            using (var tracker = new Tracker())
            {
                tracker.ImportJSONModel(ProbeModel);
                // The first model has no name and the second has a marker with only two
                // coordinates; both fail as JSON errors.
                Assert.Throws<JSONException>(() => tracker.ImportJSONModel("{\"id\": 5, \"markers\": []}"));
                Assert.Throws<JSONException>(() => tracker.ImportJSONModel("{\"name\": \"Bad\", \"markers\": [[1, 2]]}"));
                // Probe is already imported, so a second import fails.
                Assert.Throws<AlreadyExistsException>(() => tracker.ImportJSONModel(ProbeModel));
                var exception = Assert.Throws<NotFoundException>(() => tracker.SetTargetStatus("Unknown", true));
                // Check reads the message from the SDK's last error, and it names the unknown
                // target.
                Assert.Contains("Unknown", exception.Message);
                Assert.Throws<NotFoundException>(() => tracker.RemoveTargetModel("Unknown"));
            }
        }

        [Fact]
        public void RelativeReferenceComposesWithTheCurrentOne()
        {
            using (var tracker = new Tracker())
            {
                // Matrices are 4x4, row by row; shift moves by (1, 2, 3) through its last column.
                float[] identity = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
                float[] shift = { 1, 0, 0, 1, 0, 1, 0, 2, 0, 0, 1, 3, 0, 0, 0, 1 };
                Assert.Equal(identity, tracker.GetReference());
                tracker.SetReference(shift, false);
                // A relative reference is multiplied onto the current one, so shift after shift
                // moves by (2, 4, 6).
                tracker.SetReference(shift, true);
                Assert.Equal(new float[] { 1, 0, 0, 2, 0, 1, 0, 4, 0, 0, 1, 6, 0, 0, 0, 1 }, tracker.GetReference());
                tracker.SetDefaultReference();
                Assert.Equal(identity, tracker.GetReference());
            }
        }

        [Fact]
        public void DetectionRegionIsKeptUnlessInverted()
        {
            using (var tracker = new Tracker())
            {
                var region = new TrackingRegion { min = new[] { -1f, -2f, 0.5f }, max = new[] { 1f, 2f, 3f } };
                tracker.SetMarkerDetectionRegion(region);
                Assert.Equal(region.min, tracker.GetMarkerDetectionRegion().min);
                Assert.Equal(region.max, tracker.GetMarkerDetectionRegion().max);
                Assert.True(tracker.SupportsDetectionRegionPruning());

                // Here min's z of 4 lies above max's z of 3; the rejected region leaves the
                // earlier one in place.
                var inverted = new TrackingRegion { min = new[] { 0f, 0f, 4f }, max = new[] { 1f, 1f, 3f } };
                Assert.Throws<InvalidDataException>(() => tracker.SetMarkerDetectionRegion(inverted));
                Assert.Equal(region.min, tracker.GetMarkerDetectionRegion().min);
            }
        }
    }
}
