using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SolleLio.Alberix
{
    ///<summary>An Alberix optical tracker: its cameras, settings and targets, and the poses it measures.</summary>
    public class Tracker : IDisposable
    {
        private static readonly CApi _cApi = CApi.GetInstance();

        private CTracker _cTracker;

        ///<summary>The C delegates of each registered listener, kept alive while the SDK may call them.</summary>
        private readonly Dictionary<ITrackerListener, (COnTrackerDataCallback, COnTrackerModeCallback)> _listeners = new Dictionary<ITrackerListener, (COnTrackerDataCallback, COnTrackerModeCallback)>();

        ///<summary>Opens the tracker with the SDK's default path and files.</summary>
        public Tracker()
        {
            Check(_cApi.InitTracker(out _cTracker));
        }

        ///<summary>Opens the tracker, reading its files from path.</summary>
        public Tracker(string path)
        {
            Check(_cApi.InitTracker(out _cTracker, path));
        }

        ///<summary>Opens the tracker, reading its files from path and its configuration from configFile.</summary>
        public Tracker(string path, string configFile)
        {
            Check(_cApi.InitTracker(out _cTracker, path, configFile));
        }

        ///<summary>Opens the tracker with the given path, configuration file and model database file.</summary>
        public Tracker(string path, string configFile, string dbFile)
        {
            Check(_cApi.InitTracker(out _cTracker, path, configFile, dbFile));
        }

        ///<summary>Opens the tracker with the given path, files and camera grabber.</summary>
        public Tracker(string path, string configFile, string dbFile, string grabberName)
        {
            Check(_cApi.InitTracker(out _cTracker, path, configFile, dbFile, grabberName));
        }

        ///<summary>Closes the tracker.</summary>
        public void Dispose()
        {
            _cApi.DestroyTracker(in _cTracker);
        }

        ///<summary>Throws the exception of the same meaning as a failing status, with the SDK's last error message.</summary>
        private static void Check(ErrorStatus status)
        {
            if (status == ErrorStatus.Success)
            {
                return;
            }

            _cApi.GetLastErrorMessage(out IntPtr errorMessage);
            string message = Marshal.PtrToStringAnsi(errorMessage);
            _cApi.Free(errorMessage);
            throw status switch
            {
                ErrorStatus.NotInitialized => new NotInitializedException(message),
                ErrorStatus.NotSupported => new NotSupportedException(message),
                ErrorStatus.OutOfRange => new OutOfRangeException(message),
                ErrorStatus.NotFound => new NotFoundException(message),
                ErrorStatus.HttpError => new HttpException(message),
                ErrorStatus.OutOfMemory => new OutOfMemoryException(message),
                ErrorStatus.NullReference => new NullReferenceException(message),
                ErrorStatus.ImageRetrievalFailure => new ImageRetrievalException(message),
                ErrorStatus.InvalidData => new InvalidDataException(message),
                ErrorStatus.AlreadyExists => new AlreadyExistsException(message),
                ErrorStatus.JSONError => new JSONException(message),
                _ => new TrackerException(message)
            };
        }

        ///<summary>The SDK's version.</summary>
        public static string GetSDKVersion()
        {
            return Marshal.PtrToStringAnsi(_cApi.GetSDKVersion());
        }

        ///<summary>The version of the tracker and its parts.</summary>
        public string GetVersionInfo()
        {
            Check(_cApi.GetVersionInfo(in _cTracker, out IntPtr version));
            string versionInfo = Marshal.PtrToStringAnsi(version);
            _cApi.Free(version);
            return versionInfo;
        }

        ///<summary>The path of the configuration file the tracker uses.</summary>
        public string GetConfigPath()
        {
            Check(_cApi.GetConfigPath(in _cTracker, out IntPtr configPath));
            string path = Marshal.PtrToStringAnsi(configPath);
            _cApi.Free(configPath);
            return path;
        }

        ///<summary>The urls of the cameras connected to the tracker.</summary>
        public string[] GetConnectedCameraUrls(bool silent)
        {
            _cApi.InitCameraUrls(out CCameraURLs urls);
            Check(_cApi.GetConnectedCameraUrls(in _cTracker, silent, out urls));
            return CopyCameraUrls(in urls);
        }

        ///<summary>The urls of the connected cameras that have no calibration.</summary>
        public string[] GetUncalibratedCameraUrls(bool silent)
        {
            _cApi.InitCameraUrls(out CCameraURLs urls);
            Check(_cApi.GetUncalibratedCameraUrls(in _cTracker, silent, out urls));
            return CopyCameraUrls(in urls);
        }

        ///<summary>Copies the urls the SDK handed out, then destroys its struct.</summary>
        private static string[] CopyCameraUrls(in CCameraURLs urls)
        {
            string[] cameraUrls = new string[(int)urls.numberOfUrls];
            for (int i = 0; i < cameraUrls.Length; i++)
            {
                cameraUrls[i] = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(urls.urls, i * IntPtr.Size));
            }
            _cApi.DestroyCameraUrls(in urls);
            return cameraUrls;
        }

        ///<summary>The url, width and height of each connected camera.</summary>
        public CameraInfo[] GetConnectedCameraInfo(bool silent)
        {
            Check(_cApi.GetConnectedCameraInfo(in _cTracker, silent, out IntPtr cameraInfoList, out UIntPtr numberOfCameras));
            CameraInfo[] cameraInfo = new CameraInfo[(int)numberOfCameras];
            for (int i = 0; i < cameraInfo.Length; i++)
            {
                cameraInfo[i] = Marshal.PtrToStructure<CameraInfo>(cameraInfoList + i * Marshal.SizeOf<CameraInfo>());
            }
            _cApi.Free(cameraInfoList);
            return cameraInfo;
        }

        ///<summary>Loads the cameras' calibration from a local path.</summary>
        public void LoadCalibrationFromLocalPath(string path)
        {
            Check(_cApi.LoadCalibrationFromLocalPath(in _cTracker, path));
        }

        ///<summary>Checks the tracker's cameras and their calibration.</summary>
        public StatusMessage Systemcheck()
        {
            return _cApi.Systemcheck(in _cTracker);
        }

        ///<summary>Sets the frame rate, one of the supported frame rates.</summary>
        public void SetFramerate(double fps)
        {
            Check(_cApi.SetFramerate(ref _cTracker, fps));
        }

        ///<summary>The frame rate in frames per second.</summary>
        public double GetFramerate()
        {
            Check(_cApi.GetFramerate(in _cTracker, out double fps));
            return fps;
        }

        ///<summary>The frame rates the tracker supports.</summary>
        public double[] GetSupportedFramerates()
        {
            Check(_cApi.GetSupportedFramerates(in _cTracker, out IntPtr framerates, out UIntPtr numberOfFramerates));
            double[] supportedFramerates = new double[(int)numberOfFramerates];
            Marshal.Copy(framerates, supportedFramerates, 0, supportedFramerates.Length);
            _cApi.Free(framerates);
            return supportedFramerates;
        }

        ///<summary>Sets the cameras' exposure time in seconds, within the exposure range.</summary>
        public void SetExposure(double exposure)
        {
            Check(_cApi.SetExposure(ref _cTracker, exposure));
        }

        ///<summary>The cameras' exposure time in seconds.</summary>
        public double GetExposure()
        {
            Check(_cApi.GetExposure(in _cTracker, out double exposure));
            return exposure;
        }

        ///<summary>The exposure times the current frame rate allows.</summary>
        public void GetExposureRange(out double min, out double max)
        {
            min = 0;
            max = 0;
            Check(_cApi.GetExposureRange(in _cTracker, ref min, ref max));
        }

        ///<summary>Turns filtering of the measured poses on.</summary>
        public void EnableFiltering()
        {
            Check(_cApi.EnableFiltering(ref _cTracker));
        }

        ///<summary>Turns filtering of the measured poses off.</summary>
        public void DisableFiltering()
        {
            Check(_cApi.DisableFiltering(ref _cTracker));
        }

        ///<summary>Sets the strength of the position filter, from 0 to 1.</summary>
        public void SetPositionFilter(double value)
        {
            Check(_cApi.SetPositionFilter(ref _cTracker, value));
        }

        ///<summary>Sets the strength of the orientation filter, from 0 to 1.</summary>
        public void SetOrientationFilter(double value)
        {
            Check(_cApi.SetOrientationFilter(ref _cTracker, value));
        }

        ///<summary>Turns the tremor filter on.</summary>
        public void EnableTremorFilter()
        {
            Check(_cApi.EnableTremorFilter(ref _cTracker));
        }

        ///<summary>Turns the tremor filter off.</summary>
        public void DisableTremorFilter()
        {
            Check(_cApi.DisableTremorFilter(ref _cTracker));
        }

        ///<summary>Imports a target model: {"name": "...", "id": 3, "markers": [[x, y, z], ...]}.</summary>
        public void ImportJSONModel(string jsonModel)
        {
            Check(_cApi.ImportJSONModel(in _cTracker, jsonModel));
        }

        ///<summary>The target model of that name, as JSON.</summary>
        public string ExportJSONModel(string modelName)
        {
            Check(_cApi.ExportJSONModel(in _cTracker, modelName, out IntPtr modelString));
            string model = Marshal.PtrToStringAnsi(modelString);
            _cApi.Free(modelString);
            return model;
        }

        ///<summary>Removes the target model of that name.</summary>
        public void RemoveTargetModel(string modelName)
        {
            Check(_cApi.RemoveTargetModel(ref _cTracker, modelName));
        }

        ///<summary>Every target the tracker knows and whether it is active.</summary>
        public TargetStatus[] GetTargetList()
        {
            Check(_cApi.GetTargetList(in _cTracker, out IntPtr statuses, out UIntPtr numberOfStatuses));
            TargetStatus[] targetList = new TargetStatus[(int)numberOfStatuses];
            for (int i = 0; i < targetList.Length; i++)
            {
                targetList[i] = Marshal.PtrToStructure<TargetStatus>(statuses + i * Marshal.SizeOf<TargetStatus>());
            }
            _cApi.Free(statuses);
            return targetList;
        }

        ///<summary>The name and id of the target of that name.</summary>
        public Target GetTargetInfo(string name)
        {
            Check(_cApi.GetTargetInfo(in _cTracker, name, out Target target));
            return target;
        }

        ///<summary>Makes the target of that name active, so that it is tracked, or inactive.</summary>
        public void SetTargetStatus(string name, bool setActive)
        {
            Check(_cApi.SetTargetStatus(ref _cTracker, name, setActive));
        }

        ///<summary>True when the target of that name is active.</summary>
        public bool GetTargetStatus(string name)
        {
            Check(_cApi.GetTargetStatus(in _cTracker, name, out bool status));
            return status;
        }

        ///<summary>The x, y and z of each marker of the target of that name.</summary>
        public float[][] GetTargetMarkers(string name)
        {
            _cApi.InitTargetMarkers(out CTargetMarkers markers);
            Check(_cApi.GetTargetMarkers(in _cTracker, name, ref markers));
            float[][] targetMarkers = new float[(int)markers.numberOfMarkers][];
            for (int i = 0; i < targetMarkers.Length; i++)
            {
                targetMarkers[i] = new float[3];
                Marshal.Copy(markers.markers + i * 3 * sizeof(float), targetMarkers[i], 0, 3);
            }
            _cApi.DestroyTargetMarkers(in markers);
            return targetMarkers;
        }

        ///<summary>Sets the id of the target of that name.</summary>
        public void SetTargetId(string name, int id)
        {
            Check(_cApi.SetTargetId(ref _cTracker, name, id));
        }

        ///<summary>Sets the reference frame, a 4x4 matrix row by row; relative multiplies it onto the current one.</summary>
        public void SetReference(float[] reference, bool relative)
        {
            Check(_cApi.SetReference(ref _cTracker, reference, relative));
        }

        ///<summary>Sets the reference frame back to the tracker's own.</summary>
        public void SetDefaultReference()
        {
            Check(_cApi.SetDefaultReference(ref _cTracker));
        }

        ///<summary>The reference frame, a 4x4 matrix row by row.</summary>
        public float[] GetReference()
        {
            float[] reference = new float[16];
            Check(_cApi.GetReference(in _cTracker, reference));
            return reference;
        }

        ///<summary>Sets the box in which the tracker detects markers.</summary>
        public void SetMarkerDetectionRegion(TrackingRegion detectionRegion)
        {
            Check(_cApi.SetMarkerDetectionRegion(ref _cTracker, detectionRegion));
        }

        ///<summary>The box in which the tracker detects markers.</summary>
        public TrackingRegion GetMarkerDetectionRegion()
        {
            Check(_cApi.GetMarkerDetectionRegion(in _cTracker, out TrackingRegion detectionRegion));
            return detectionRegion;
        }

        ///<summary>True when the tracker leaves out markers outside the detection region.</summary>
        public bool SupportsDetectionRegionPruning()
        {
            Check(_cApi.SupportsDetectionRegionPruning(in _cTracker, out bool isSupported));
            return isSupported;
        }

        ///<summary>Measures the poses of the active targets once.</summary>
        public TrackerData GetSingleMeasurement()
        {
            _cApi.InitTrackerData(out CTrackerData cTrackerData);
            Check(_cApi.GetSingleMeasurement(in _cTracker, out cTrackerData));
            TrackerData trackerData = new TrackerData(in cTrackerData);
            _cApi.DestroyTrackerData(in cTrackerData);
            return trackerData;
        }

        ///<summary>Registers a listener for the measurements and modes of the started tracker.</summary>
        public void AddTrackerListener(ITrackerListener listener)
        {
            COnTrackerDataCallback onTrackerData = (ref CTrackerData cTrackerData, ErrorStatus status) => listener.OnTrackerData(new TrackerData(in cTrackerData), status);
            COnTrackerModeCallback onTrackerMode = listener.OnTrackerMode;
            Check(_cApi.AddTrackerListener(ref _cTracker, onTrackerData, onTrackerMode));
            _listeners[listener] = (onTrackerData, onTrackerMode);
        }

        ///<summary>Unregisters a listener.</summary>
        public void RemoveTrackerListener(ITrackerListener listener)
        {
            _listeners.TryGetValue(listener, out var callbacks);
            Check(_cApi.RemoveTrackerListener(ref _cTracker, callbacks.Item1, callbacks.Item2));
            _listeners.Remove(listener);
        }

        ///<summary>Starts tracking: the listeners get each measurement at the frame rate.</summary>
        public void StartTracker()
        {
            Check(_cApi.StartTracker(ref _cTracker));
        }

        ///<summary>Pauses tracking.</summary>
        public void PauseTracker()
        {
            Check(_cApi.PauseTracker(ref _cTracker));
        }

        ///<summary>Lets the tracker hand out camera images.</summary>
        public void EnableImageTransfer()
        {
            Check(_cApi.EnableImageTransfer(ref _cTracker));
        }

        ///<summary>Stops the tracker handing out camera images.</summary>
        public void DisableImageTransfer()
        {
            Check(_cApi.DisableImageTransfer(ref _cTracker));
        }

        ///<summary>The latest image of each camera; needs image transfer.</summary>
        public Image GetImage()
        {
            _cApi.InitImage(out CImage cImage);
            Check(_cApi.GetImage(in _cTracker, out cImage));
            Image image = new Image(in cImage);
            _cApi.DestroyImage(in cImage);
            return image;
        }

        ///<summary>Makes the SDK share its measurements through shared memory.</summary>
        public static void EnableSharedMemory()
        {
            Check(_cApi.EnableSharedMemory());
        }

        ///<summary>Stops the SDK sharing its measurements through shared memory.</summary>
        public static void DisableSharedMemory()
        {
            _cApi.DisableSharedMemory();
        }

        ///<summary>Makes the SDK serve its REST interface at serverAddress and serverPort.</summary>
        public static void EnableRestServer(string serverAddress, string serverPort, int eventStreamRetryTimeout)
        {
            Check(_cApi.EnableRestServer(serverAddress, serverPort, eventStreamRetryTimeout));
        }

        ///<summary>Stops the SDK's REST server.</summary>
        public static void DisableRestServer()
        {
            _cApi.DisableRestServer();
        }

        ///<summary>Makes the SDK write a log.</summary>
        public static void EnableLogging()
        {
            _cApi.EnableLogging();
        }

        ///<summary>Shuts the SDK down; trackers opened before can no longer be used.</summary>
        public static void Shutdown()
        {
            _cApi.Shutdown();
        }
    }
}
