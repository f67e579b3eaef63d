/*
 * Declares the SDK calls that read through the tracker handle, which is passed as in, together
 * with the Destroy calls for the structs the SDK hands out. Tracker routes each ErrorStatus
 * through Check and copies a returned struct into managed objects before destroying it. Bare
 * pointers, such as strings and arrays, are released with Free.
 */
using System;

namespace SolleLio.Alberix
{
    ///<summary>The entry points of the Alberix SDK that CApi implements explicitly.</summary>
    internal interface ICApi
    {
        void DestroyTracker(in CTracker cTracker);

        ErrorStatus LoadCalibrationFromLocalPath(in CTracker cTracker, string path);

        ErrorStatus GetConnectedCameraUrls(in CTracker cTracker, bool silent, out CCameraURLs urls);

        ErrorStatus GetUncalibratedCameraUrls(in CTracker cTracker, bool silent, out CCameraURLs urls);

        void DestroyCameraUrls(in CCameraURLs urls);

        ErrorStatus GetVersionInfo(in CTracker cTracker, out IntPtr version);

        ErrorStatus GetConfigPath(in CTracker cTracker, out IntPtr configPath);

        ErrorStatus GetSingleMeasurement(in CTracker cTracker, out CTrackerData cTrackerData);

        void DestroyTrackerData(in CTrackerData cTrackerData);

        /// <summary>
        /// Returns a StatusMessage, not an ErrorStatus, so Tracker passes it on without Check.
        /// </summary>
        StatusMessage Systemcheck(in CTracker cTracker);

        ErrorStatus GetFramerate(in CTracker cTracker, out double fps);

        ErrorStatus GetSupportedFramerates(in CTracker cTracker, out IntPtr framerates, out UIntPtr numberOfFramerates);

        ErrorStatus GetExposure(in CTracker cTracker, out double exposure);

        /// <summary>
        /// Tracker sets min and max to 0 before the call.
        /// </summary>
        ErrorStatus GetExposureRange(in CTracker cTracker, ref double min, ref double max);

        ErrorStatus GetImage(in CTracker cTracker, out CImage image);

        void DestroyImage(in CImage image);

        ErrorStatus GetTargetList(in CTracker cTracker, out IntPtr statuses, out UIntPtr numberOfStatuses);

        ErrorStatus GetTargetInfo(in CTracker cTracker, string name, out Target target);

        ErrorStatus GetTargetStatus(in CTracker cTracker, string name, out bool status);

        /// <summary>
        /// Tracker fills markers with InitTargetMarkers first and destroys them after copying three
        /// floats per marker.
        /// </summary>
        ErrorStatus GetTargetMarkers(in CTracker cTracker, string name, ref CTargetMarkers markers);

        void DestroyTargetMarkers(in CTargetMarkers markers);

        /// <summary>
        /// The caller allocates creference as 16 floats.
        /// </summary>
        ErrorStatus GetReference(in CTracker cTracker, float[] creference);

        /// <summary>
        /// The list holds numberOfCameras CameraInfo structs, which Tracker reads at a stride of
        /// Marshal.SizeOf.
        /// </summary>
        ErrorStatus GetConnectedCameraInfo(in CTracker cTracker, bool silent, out IntPtr cameraInfoList, out UIntPtr numberOfCameras);

        ErrorStatus ImportJSONModel(in CTracker cTracker, string jsonModel);

        ErrorStatus ExportJSONModel(in CTracker cTracker, string modelName, out IntPtr modelString);

        ErrorStatus GetMarkerDetectionRegion(in CTracker cTracker, out TrackingRegion detectionRegion);

        ErrorStatus SupportsDetectionRegionPruning(in CTracker cTracker, out bool isSupported);
    }
}
