using System;
using System.Runtime.InteropServices;

namespace SolleLio.Alberix
{
    ///<summary>An Alberix optical tracker: its cameras, settings and targets, and the poses it measures.</summary>
    public class Tracker : IDisposable
    {
        private static readonly CApi _cApi = CApi.GetInstance();

        private CTracker _cTracker;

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
    }
}
