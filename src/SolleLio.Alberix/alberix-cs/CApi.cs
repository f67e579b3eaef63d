/*
 * Exposes the native tracking library to managed code through one shared CApi object that
 * implements ICApi. Each operation is a private static extern bound by name to one C entry point
 * with the Cdecl convention, plus a public instance method that calls it and returns its result
 * unchanged. For many operations an explicit ICApi member also forwards to that public method.
 * Native objects such as CTracker, CTrackerData, CImage, CCameraURLs and CTargetMarkers travel as
 * structs passed by pointer through in, ref or out. The CTracker filled by an InitTracker overload
 * is the first argument of every later pst_tracker_* call, up to DestroyTracker. Text and lists
 * come back as raw IntPtr values that this class never reads or releases itself.
 */
using System;

namespace SolleLio.Alberix
{
    /// <summary>
    /// Holds no per-object state: every public member calls a static extern, so the single object
    /// from GetInstance mainly serves as the ICApi implementation that callers can hold and pass
    /// around.
    /// </summary>
    internal class CApi : ICApi
    {
        /// <summary>
        /// Library file name shared by every DllImport in the class. The runtime loads the library
        /// on the first native call, not when the class is constructed, so a missing file shows up
        /// as DllNotFoundException at that first call.
        /// </summary>
        private const string C_PST_SDK = "alberix_c.dll";

        /// <summary>
        /// Stays null until GetInstance runs for the first time; afterwards it always refers to the
        /// same object.
        /// </summary>
        private static CApi _instance;

        /// <summary>
        /// Private, so code outside the class cannot use new and must obtain the object through
        /// GetInstance.
        /// </summary>
        private CApi()
        {

        }

        /// <summary>
        /// Creates the object lazily on the first call and hands back that same reference on every
        /// later call, so all callers share one wrapper.
        /// </summary>
        internal static CApi GetInstance()
        {
            if (_instance == null)
            {
                _instance = new CApi();
            }

            return _instance;
        }

        /// <summary>
        /// Asks the library for text describing its most recent failure. The text arrives as a raw
        /// pointer rather than a string, and turning it into a string, for example with
        /// Marshal.PtrToStringAnsi, is left to the caller.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_alloc_and_get_last_error_message",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetLastErrorMessage(out IntPtr errorMessage);

        /// <summary>
        /// Passes the native ErrorStatus through untouched and does not inspect errorMessage, so
        /// the caller has to check both the status and the pointer before reading the message.
        /// </summary>
        public ErrorStatus GetLastErrorMessage(out IntPtr errorMessage)
        {
            return CGetLastErrorMessage(out errorMessage);
        }
     
        
        /// <summary>
        /// SetLastError makes the runtime capture the operating system's error code right after the
        /// call, where Marshal.GetLastWin32Error can read it. That code is separate from the
        /// library's own message returned by GetLastErrorMessage.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_init",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CInitTracker(out CTracker cTracker);

        /// <summary>
        /// The simplest constructor form: it takes no strings, and the library writes the new
        /// handle into the caller's uninitialized CTracker variable through the out pointer.
        /// </summary>
        public ErrorStatus InitTracker(out CTracker cTracker)
        {
            return CInitTracker(out cTracker);
        }


        /// <summary>
        /// Shares the managed name CInitTracker with the other overloads but binds to a different
        /// entry point. C# picks the overload by argument count, so each extra string leads to its
        /// own numbered pst_tracker_init function.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_init1",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CInitTracker(out CTracker cTracker, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string path);
        
        /// <summary>
        /// Forwards the path unchanged, so a null path reaches the native side as a null pointer
        /// for the C code to handle.
        /// </summary>
        public ErrorStatus InitTracker(out CTracker cTracker, string path)
        {
            return CInitTracker(out cTracker, path);
        }
        

        /// <summary>
        /// Adds the config file as a second string. The LPStr attribute sends each string as a
        /// null-terminated narrow-character copy that exists only for the duration of the call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_init2",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CInitTracker(out CTracker cTracker, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string path, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string configFile);

        /// <summary>
        /// Reaches pst_tracker_init2. Both strings keep their positions, because marshaling matches
        /// arguments to the C signature by order, not by name.
        /// </summary>
        public ErrorStatus InitTracker(out CTracker cTracker,
                                       string path,
                                       string configFile)        
        {
            return CInitTracker(out cTracker, path, configFile);
        }


        /// <summary>
        /// Adds the database file as a third string and binds to pst_tracker_init3.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_init3",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CInitTracker(out CTracker cTracker, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string path, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string configFile, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string dbFile);

        /// <summary>
        /// Forwards all three strings in declared order to pst_tracker_init3.
        /// </summary>
        public ErrorStatus InitTracker(out CTracker cTracker,
                                                 string path,
                                                 string configFile,
                                                 string dbFile)        
        {
            return CInitTracker(out cTracker, path, configFile, dbFile);
        }


        /// <summary>
        /// Adds the grabber name as a fourth string and binds to pst_tracker_init4, the widest of
        /// the five constructor entry points.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_init4",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CInitTracker(out CTracker cTracker, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string path, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string configFile,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string dbFile,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string grabberName );

        /// <summary>
        /// For example, InitTracker(out t, path, cfg, db, grabber) calls pst_tracker_init4 with
        /// those four strings in that order. The handle written into t is what every later tracker
        /// call expects.
        /// </summary>
        public ErrorStatus InitTracker(out CTracker cTracker,
                                                 string path,
                                                 string configFile,
                                                 string dbFile,
                                                 string grabberName)        
        {
            return CInitTracker(out cTracker, path, configFile, dbFile, grabberName);
        }


        /// <summary>
        /// pst_tracker_destroy returns void, so a failure to destroy cannot be seen through any
        /// status from this call. The struct is passed by pointer through in.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_destroy",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CDestroyTracker(in CTracker cTracker);

        /// <summary>
        /// Closes the life of a tracker that one of the InitTracker overloads opened. Pass the same
        /// CTracker variable that InitTracker filled.
        /// </summary>
        public void DestroyTracker(in CTracker cTracker)
        {
            CDestroyTracker(in cTracker);
        }

        /// <summary>
        /// Calls made through an ICApi reference land here and forward to the public method, so
        /// both routes end at the same native entry point. The other explicit ICApi members below
        /// follow the same pattern.
        /// </summary>
        void ICApi.DestroyTracker(in CTracker cTracker)
        {
            DestroyTracker(in cTracker);
        }
        


        /// <summary>
        /// This declaration has no CharSet setting. The explicit LPStr attribute on path decides on
        /// its own how the string is marshaled.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_load_calibration_from_local_path",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CLoadCalibrationFromLocalPath(in CTracker cTracker, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string path);

        /// <summary>
        /// Passes the tracker by read-only reference and returns the native status unchanged.
        /// Loading does not take the tracker by ref, unlike most calls that change tracker
        /// settings.
        /// </summary>
        public ErrorStatus LoadCalibrationFromLocalPath(in CTracker cTracker, string path)
        {
            return CLoadCalibrationFromLocalPath(in cTracker, path);
        }

        ErrorStatus ICApi.LoadCalibrationFromLocalPath(in CTracker cTracker, string path)
        {
            return LoadCalibrationFromLocalPath(in cTracker, path);
        }


        /// <summary>
        /// Returns void, so initializing the container reports no status. The library fills the
        /// caller's CCameraURLs through the out pointer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_camera_urls_init",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CInitCameraUrls(out CCameraURLs urls);

        /// <summary>
        /// Produces a CCameraURLs value of the same type that DestroyCameraUrls later takes by
        /// reference.
        /// </summary>
        public void InitCameraUrls(out CCameraURLs urls)
        {
            CInitCameraUrls(out urls);
        }


        /// <summary>
        /// silent is marshaled as UnmanagedType.U1, a single byte, instead of the four-byte Win32
        /// BOOL that bool uses by default. The C side must therefore read it as a one-byte boolean.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_get_connected_camera_urls",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetConnectedCameraUrls(in CTracker cTracker, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool silent, out CCameraURLs urls);

        /// <summary>
        /// Writes the list of connected cameras into urls through out and passes the ErrorStatus
        /// through unchanged, so the caller decides from that status whether to use urls.
        /// </summary>
        public ErrorStatus GetConnectedCameraUrls(in CTracker cTracker, bool silent, out CCameraURLs urls)
        {
            return CGetConnectedCameraUrls(in cTracker, silent, out urls);
        }

        ErrorStatus ICApi.GetConnectedCameraUrls(in CTracker cTracker, bool silent, out CCameraURLs urls)
        {
            return GetConnectedCameraUrls(in cTracker, silent, out urls);
        }


        /// <summary>
        /// Same shape as the connected-camera query, with the same one-byte silent flag and out
        /// CCameraURLs, but bound to pst_tracker_get_uncalibrated_camera_urls.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_get_uncalibrated_camera_urls",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetUncalibratedCameraUrls(in CTracker cTracker, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool silent, out CCameraURLs urls);

        public ErrorStatus GetUncalibratedCameraUrls(in CTracker cTracker, bool silent, out CCameraURLs urls)
        {
            return CGetUncalibratedCameraUrls(in cTracker, silent, out urls);
        }

        ErrorStatus ICApi.GetUncalibratedCameraUrls(in CTracker cTracker, bool silent, out CCameraURLs urls)
        {
            return GetUncalibratedCameraUrls(in cTracker, silent, out urls);
        }

        
        /// <summary>
        /// Returns void, so releasing the URL container gives no error status back.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_camera_urls_destroy",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CDestroyCameraUrls(in CCameraURLs urls);

        public void DestroyCameraUrls(in CCameraURLs urls)
        {
            CDestroyCameraUrls(in urls);
        }
        
        void ICApi.DestroyCameraUrls(in CCameraURLs urls)
        {
            DestroyCameraUrls(in urls);
        }

        
        /// <summary>
        /// The version text comes back as a raw IntPtr, not a marshaled string. Reading it, for
        /// example with Marshal.PtrToStringAnsi, is left to the caller.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_alloc_and_get_version_info",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetVersionInfo(in CTracker cTracker, out IntPtr version);

        /// <summary>
        /// Does not read or release version. Free is this class's route to the library's pst_free.
        /// </summary>
        public ErrorStatus GetVersionInfo(in CTracker cTracker, out IntPtr version)
        {
            return CGetVersionInfo(in cTracker, out version);
        }

        ErrorStatus ICApi.GetVersionInfo(in CTracker cTracker, out IntPtr version)
        {
            return GetVersionInfo(in cTracker, out version);
        }


        /// <summary>
        /// Returns the configuration path the same way as the version info: status as the return
        /// value, text as an unread IntPtr.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_alloc_and_get_config_path",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetConfigPath(in CTracker cTracker, out IntPtr configPath);

        public ErrorStatus GetConfigPath(in CTracker cTracker, out IntPtr configPath)
        {
            return CGetConfigPath(in cTracker, out configPath);
        }
        
        ErrorStatus ICApi.GetConfigPath(in CTracker cTracker, out IntPtr configPath)
        {
            return GetConfigPath(in cTracker, out configPath);
        }

       
        /// <summary>
        /// Initializes a CTrackerData through out and returns void. It is the managed counterpart
        /// of pst_trackerdata_init.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_trackerdata_init",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CInitTrackerData(out CTrackerData cTrackerData);
        
        /// <summary>
        /// Produces the same struct type that GetSingleMeasurement fills and DestroyTrackerData
        /// takes by reference.
        /// </summary>
        public void InitTrackerData(out CTrackerData cTrackerData)
        {
            CInitTrackerData(out cTrackerData);
        }

        
        /// <summary>
        /// Reads one measurement on request into the caller's CTrackerData through out. The
        /// registered callbacks from AddTrackerListener are the other shown route to tracker data.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_get_single_measurement",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetSingleMeasurement(in CTracker cTracker, out CTrackerData cTrackerData);

        /// <summary>
        /// Returns the native status unchanged, so a failing status leaves it to the caller to
        /// decide whether cTrackerData is usable.
        /// </summary>
        public ErrorStatus GetSingleMeasurement(in CTracker cTracker, out CTrackerData cTrackerData)
        {
            return CGetSingleMeasurement(in cTracker, out cTrackerData);
        }

        ErrorStatus ICApi.GetSingleMeasurement(in CTracker cTracker, out CTrackerData cTrackerData)
        {
            return GetSingleMeasurement(in cTracker, out cTrackerData);
        }

        
        /// <summary>
        /// Returns void, so releasing tracker data gives no status. The struct goes by pointer
        /// through in.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_trackerdata_destroy",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CDestroyTrackerData(in CTrackerData cTrackerData);

        public void DestroyTrackerData(in CTrackerData cTrackerData)
        {
            CDestroyTrackerData(in cTrackerData);
        }
        
        void ICApi.DestroyTrackerData(in CTrackerData cTrackerData)
        {
            DestroyTrackerData(in cTrackerData);
        }

        
        /// <summary>
        /// The two delegates are marshaled as native function pointers. Such a pointer stays valid
        /// only while its delegate object stays reachable, and the runtime does not keep it alive
        /// after this call returns. The caller must therefore hold references to both delegates for
        /// as long as the library may invoke them.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_add_tracker_callbacks",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CAddTrackerListener(ref CTracker cTracker,
                                                              [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)] COnTrackerDataCallback cOnTrackerDataCallback,
                                                              [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)] COnTrackerModeCallback cOnTrackerModeCallback);

        /// <summary>
        /// Registers the data callback and the mode callback together in one call. The tracker goes
        /// by ref, so native code can update the caller's struct in place.
        /// </summary>
        public ErrorStatus AddTrackerListener(ref CTracker cTracker,
                                              COnTrackerDataCallback cOnTrackerDataCallback,
                                              COnTrackerModeCallback cOnTrackerModeCallback)
        {
            return CAddTrackerListener(ref cTracker, cOnTrackerDataCallback, cOnTrackerModeCallback);
        }

        
        /// <summary>
        /// These delegate parameters carry no MarshalAs attribute. Delegates are marshaled as
        /// function pointers by default, so they cross the boundary in the same form as in
        /// CAddTrackerListener.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_remove_tracker_callbacks",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CRemoveTrackerListener(ref CTracker cTracker,
                                                                 COnTrackerDataCallback cOnTrackerDataCallback,
                                                                 COnTrackerModeCallback cOnTrackerModeCallback);
        
        /// <summary>
        /// Takes the same pair of callback types as AddTrackerListener and returns the native
        /// status unchanged.
        /// </summary>
        public ErrorStatus RemoveTrackerListener(ref CTracker cTracker,
                                                 COnTrackerDataCallback cOnTrackerDataCallback,
                                                 COnTrackerModeCallback cOnTrackerModeCallback)
        {
            return CRemoveTrackerListener(ref cTracker, cOnTrackerDataCallback, cOnTrackerModeCallback);
        }


        /// <summary>
        /// Start, Pause and the set, enable and disable calls take the tracker by ref, which lets
        /// native code write back into the caller's struct. Most queries take it by in instead.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_start",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CStartTracker(ref CTracker cTracker);
        
        /// <summary>
        /// Returns the native start status unchanged and does not check whether callbacks were
        /// registered first.
        /// </summary>
        public ErrorStatus StartTracker(ref CTracker cTracker)
        {
            return CStartTracker(ref cTracker);
        }


        /// <summary>
        /// Pause takes the tracker by ref, the same way Start does, and returns its status
        /// unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_pause",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CPauseTracker(ref CTracker cTracker);
        
        public ErrorStatus PauseTracker(ref CTracker cTracker)
        {
            return CPauseTracker(ref cTracker);
        }

        
        /// <summary>
        /// Unlike nearly every other call here, the native function returns a StatusMessage instead
        /// of an ErrorStatus, so the result of the check is the return value itself, with no out
        /// parameter.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_system_check",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern StatusMessage CSystemcheck(in CTracker cTracker);

        /// <summary>
        /// Passes the tracker by read-only reference and hands the StatusMessage back unchanged.
        /// </summary>
        public StatusMessage Systemcheck(in CTracker cTracker)
        {
            return CSystemcheck(in cTracker);
        }

        StatusMessage ICApi.Systemcheck(in CTracker cTracker)
        {
            return Systemcheck(in cTracker);
        }
        

        /// <summary>
        /// fps goes by value as a double. Whether the library accepts the value is reported only
        /// through the returned ErrorStatus.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                            EntryPoint = "pst_tracker_set_framerate", 
                                            SetLastError = true, 
                                            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CSetFramerate(ref CTracker cTracker, double fps);
        
        /// <summary>
        /// For example, SetFramerate(ref t, 30.0) sends 30.0 unchanged. This method does no range
        /// checking, so every rule about valid rates lives on the native side.
        /// </summary>
        public ErrorStatus SetFramerate(ref CTracker cTracker, double fps)
        {
            return CSetFramerate(ref cTracker, fps);
        }
        

        /// <summary>
        /// The current rate comes back through out double, which the library writes into the
        /// caller's variable.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                            EntryPoint = "pst_tracker_get_framerate", 
                                            SetLastError = true, 
                                            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetFramerate(in CTracker cTracker, out double fps);

        public ErrorStatus GetFramerate(in CTracker cTracker, out double fps)
        {
            return CGetFramerate(in cTracker, out fps);
        }

        ErrorStatus ICApi.GetFramerate(in CTracker cTracker, out double fps)
        {
            return GetFramerate(in cTracker, out fps);
        }


        /// <summary>
        /// Returns a list as a raw pointer plus a pointer-sized unsigned count instead of a managed
        /// array. The element layout behind the pointer is defined by the native library.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK,
                                                  EntryPoint = "pst_tracker_alloc_and_get_supported_framerates",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetSupportedFramerates(in CTracker cTracker, out IntPtr framerates, out UIntPtr numberOfFramerates);

        /// <summary>
        /// The count arrives as UIntPtr. For example, a count of 4 must be turned into an ordinary
        /// number with ToUInt64() or a cast before it can be used in a loop over the buffer.
        /// </summary>
        public ErrorStatus GetSupportedFramerates(in CTracker cTracker, out IntPtr framerates, out UIntPtr numberOfFramerates)
        {
            return CGetSupportedFramerates(in cTracker, out framerates, out numberOfFramerates);
        }

        ErrorStatus ICApi.GetSupportedFramerates(in CTracker cTracker, out IntPtr framerates, out UIntPtr numberOfFramerates)
        {
            return GetSupportedFramerates(in cTracker, out framerates, out numberOfFramerates);
        }
        
        
        /// <summary>
        /// The exposure goes by value as a double, and the library reports through ErrorStatus
        /// whether it accepted the value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_set_exposure", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CSetExposure(ref CTracker cTracker, double exposure);

        public ErrorStatus SetExposure(ref CTracker cTracker, double exposure)
        {
            return CSetExposure(ref cTracker, exposure);
        }


        /// <summary>
        /// The current exposure comes back through out double.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_get_exposure", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetExposure(in CTracker cTracker, out double exposure);

        public ErrorStatus GetExposure(in CTracker cTracker, out double exposure)
        {
            return CGetExposure(in cTracker, out exposure);
        }
        
        
        ErrorStatus ICApi.GetExposure(in CTracker cTracker, out double exposure)
        {
            return GetExposure(in cTracker, out exposure);
        }
        
        
        /// <summary>
        /// min and max are declared ref rather than out, so C# requires both variables to be
        /// assigned before the call, for example double min = 0, max = 0. The library writes the
        /// bounds back into those same variables.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_get_exposure_range",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetExposureRange(in CTracker cTracker, ref double min, ref double max);

        /// <summary>
        /// Returns the native status unchanged. When the status reports failure, min and max may
        /// still hold the values the caller put in beforehand.
        /// </summary>
        public ErrorStatus GetExposureRange(in CTracker cTracker, ref double min, ref double max)
        {
            return CGetExposureRange(in cTracker, ref min, ref max);
        }

        ErrorStatus ICApi.GetExposureRange(in CTracker cTracker, ref double min, ref double max)
        {
            return GetExposureRange(in cTracker, ref min, ref max);
        }


        /// <summary>
        /// Takes no settings beyond the tracker. Enable and disable are separate entry points
        /// rather than one call with a flag.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_enable_filtering", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CEnableFiltering(ref CTracker cTracker);

        public ErrorStatus EnableFiltering(ref CTracker cTracker)
        {
            return CEnableFiltering(ref cTracker);
        }


        /// <summary>
        /// Counterpart of EnableFiltering, with the same ref tracker argument and status return.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_disable_filtering", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CDisableFiltering(ref CTracker cTracker);

        public ErrorStatus DisableFiltering(ref CTracker cTracker)
        {
            return CDisableFiltering(ref cTracker);
        }


        /// <summary>
        /// value goes by value as a double. Its accepted range is decided by the native library,
        /// and this wrapper does not check it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_set_position_filter", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CSetPositionFilter(ref CTracker cTracker, double value);

        public ErrorStatus SetPositionFilter(ref CTracker cTracker, double value)
        {
            return CSetPositionFilter(ref cTracker, value);
        }
        

        /// <summary>
        /// Same shape as SetPositionFilter, but bound to pst_tracker_set_orientation_filter.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_set_orientation_filter", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CSetOrientationFilter(ref CTracker cTracker, double value);
        
        public ErrorStatus SetOrientationFilter(ref CTracker cTracker, double value)
        {
            return CSetOrientationFilter(ref cTracker, value);
        }

        
        /// <summary>
        /// A separate toggle from Enable and DisableFiltering, with its own pair of entry points.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_enable_tremor_filter", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CEnableTremorFilter(ref CTracker cTracker);
        
        public ErrorStatus EnableTremorFilter(ref CTracker cTracker)
        {
            return CEnableTremorFilter(ref cTracker);
        }
        
        
        /// <summary>
        /// Counterpart of EnableTremorFilter, with the same ref tracker argument and status return.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_disable_tremor_filter", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CDisableTremorFilter(ref CTracker cTracker);
        
        public ErrorStatus DisableTremorFilter(ref CTracker cTracker)
        {
            return CDisableTremorFilter(ref cTracker);
        }


        /// <summary>
        /// Turns on image transfer for this tracker. Like the other toggles, it takes only the
        /// tracker by ref and returns a status.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_enable_image_transfer", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CEnableImageTransfer(ref CTracker cTracker);

        public ErrorStatus EnableImageTransfer(ref CTracker cTracker)
        {
            return CEnableImageTransfer(ref cTracker);
        }
        

        /// <summary>
        /// Counterpart of EnableImageTransfer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_disable_image_transfer", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CDisableImageTransfer(ref CTracker cTracker);
        
        public ErrorStatus DisableImageTransfer(ref CTracker cTracker)
        {
            return CDisableImageTransfer(ref cTracker);
        }


        /// <summary>
        /// Returns void and fills the caller's CImage through out.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_image_init",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CInitImage(out CImage image);
        
        public void InitImage(out CImage image)
        {
            CInitImage(out image);
        }


        /// <summary>
        /// The managed name GetImage binds to the native entry point pst_tracker_get_pst_image, so
        /// searching the C headers for the managed name will not find it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_get_pst_image", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetImage(in CTracker cTracker, out CImage image);

        /// <summary>
        /// Writes one image into the caller's CImage through out and returns the native status
        /// unchanged. DestroyImage takes the same struct type by reference.
        /// </summary>
        public ErrorStatus GetImage(in CTracker cTracker, out CImage image)
        {
            return CGetImage(in cTracker, out image);
        }

        ErrorStatus ICApi.GetImage(in CTracker cTracker, out CImage image)
        {
            return GetImage(in cTracker, out image);
        }


        /// <summary>
        /// Returns void, so releasing an image gives no status.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_image_destroy",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CDestroyImage(in CImage image);

        public void DestroyImage(in CImage image)
        {
            CDestroyImage(in image);
        }
        
        void ICApi.DestroyImage(in CImage image)
        {
            DestroyImage(in image);
        }
       

        /// <summary>
        /// Returns the target list as a raw pointer plus a pointer-sized count, the same two-output
        /// pattern as GetSupportedFramerates and GetConnectedCameraInfo.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_alloc_and_get_target_list",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetTargetList(in CTracker cTracker, out IntPtr statuses, out UIntPtr numberOfStatuses);

        /// <summary>
        /// The count needs conversion from UIntPtr before use. This method does not read the buffer
        /// behind statuses, and its layout is defined natively.
        /// </summary>
        public ErrorStatus GetTargetList(in CTracker cTracker, out IntPtr statuses, out UIntPtr numberOfStatuses)
        {
            return CGetTargetList(in cTracker, out statuses, out numberOfStatuses);
        }

        ErrorStatus ICApi.GetTargetList(in CTracker cTracker, out IntPtr statuses, out UIntPtr numberOfStatuses)
        {
            return GetTargetList(in cTracker, out statuses, out numberOfStatuses);
        }


        /// <summary>
        /// The target is chosen by name, sent as a narrow null-terminated string, and its details
        /// return through out Target.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_get_target_info", 
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetTargetInfo(in CTracker cTracker, 
                                                         [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string name, 
                                                         out Target target);

        /// <summary>
        /// Target has no Destroy entry point in this class, unlike the CTargetMarkers returned by
        /// GetTargetMarkers.
        /// </summary>
        public ErrorStatus GetTargetInfo(in CTracker cTracker, string name, out Target target)
        {
            return CGetTargetInfo(in cTracker, name, out target);
        }

        ErrorStatus ICApi.GetTargetInfo(in CTracker cTracker, string name, out Target target)
        {
            return GetTargetInfo(in cTracker, name, out target);
        }


        /// <summary>
        /// setActive is a single byte because of UnmanagedType.U1, so true and false reach C as a
        /// one-byte boolean.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_set_target_status", 
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CSetTargetStatus(ref CTracker cTracker, 
                                                           [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string name, 
                                                           [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool setActive);

        /// <summary>
        /// Selects the target by name and sets whether it is active. The outcome, including an
        /// unknown name, is reported only through the ErrorStatus.
        /// </summary>
        public ErrorStatus SetTargetStatus(ref CTracker cTracker,
                                           string name,
                                           bool setActive)
        {
            return CSetTargetStatus(ref cTracker, name, setActive);
        }


        /// <summary>
        /// The U1 attribute on the out bool means the native code writes one byte. The marshaler
        /// turns any nonzero byte into true and zero into false.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_get_target_status",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetTargetStatus(in CTracker cTracker, 
                                                           [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string name,
                                                           [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] out bool status);

        /// <summary>
        /// Reads the active flag of the named target and returns it through status, passing the
        /// native ErrorStatus through unchanged.
        /// </summary>
        public ErrorStatus GetTargetStatus(in CTracker cTracker, string name, out bool status)
        {
            return CGetTargetStatus(in cTracker, name, out status);
        }

        ErrorStatus ICApi.GetTargetStatus(in CTracker cTracker, string name, out bool status)
        {
            return GetTargetStatus(in cTracker, name, out status);
        }


        /// <summary>
        /// Returns void and fills the caller's CTargetMarkers through out.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_target_markers_init",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CInitTargetMarkers(out CTargetMarkers markers);

        /// <summary>
        /// Produces a CTargetMarkers value that the caller can then pass by ref to
        /// GetTargetMarkers.
        /// </summary>
        public void InitTargetMarkers(out CTargetMarkers markers)
        {
            CInitTargetMarkers(out markers);
        }
        

        /// <summary>
        /// markers is ref, not out, so C# requires the variable to be assigned before the call, for
        /// example by InitTargetMarkers. The existing struct is sent in and native code can update
        /// it in place.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_get_target_markers",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetTargetMarkers(in CTracker cTracker,
                                                            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string name,
                                                            ref CTargetMarkers markers);

        /// <summary>
        /// Fills the marker set of the named target into the caller's CTargetMarkers and returns
        /// the native status unchanged.
        /// </summary>
        public ErrorStatus GetTargetMarkers(in CTracker cTracker, string name, ref CTargetMarkers markers)
        {
            return CGetTargetMarkers(in cTracker, name, ref markers);
        }
        

        ErrorStatus ICApi.GetTargetMarkers(in CTracker cTracker, string name, ref CTargetMarkers markers)
        {
            return GetTargetMarkers(in cTracker, name, ref markers);
        }


        /// <summary>
        /// Returns void, so releasing the marker set gives no status. The struct goes by pointer
        /// through in.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_target_markers_destroy",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CDestroyTargetMarkers(in CTargetMarkers markers);

        public void DestroyTargetMarkers(in CTargetMarkers markers)
        {
            CDestroyTargetMarkers(in markers);
        }
        
        void ICApi.DestroyTargetMarkers(in CTargetMarkers markers)
        {
            DestroyTargetMarkers(in markers);
        }
        
        /// <summary>
        /// The id goes by value as a 32-bit int, and the name selects which target receives it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_set_target_id",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CSetTargetId(ref CTracker cTracker,
                                                       [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string name,
                                                       int id);
        
        /// <summary>
        /// Returns the native status unchanged. This method does not check id for duplicates or its
        /// range, so any such rules are enforced on the native side.
        /// </summary>
        public ErrorStatus SetTargetId(ref CTracker cTracker,
                                                 string name,
                                                 int id)
        {
            return CSetTargetId(ref cTracker, name, id);
        }
   

        /// <summary>
        /// The reference goes as a pointer to the first element of the float array. SizeConst
        /// declares 16 elements, so the caller should pass an array of exactly 16 floats.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_set_reference",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CSetReference(ref CTracker cTracker,
                                                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, SizeConst=16)] float[] creference,
                                                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool relative);
        
        /// <summary>
        /// relative is a one-byte flag because of U1. For example, SetReference(ref t, new
        /// float[16] {...}, false) sends all 16 values and the flag false.
        /// </summary>
        public ErrorStatus SetReference(ref CTracker cTracker,
                                                  float[] creference,
                                                  bool relative)
        {
            return CSetReference(ref cTracker, creference, relative);
        }
        

        /// <summary>
        /// Takes no values: the library chooses the default, and the call only reports a status.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_set_default_reference",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CSetDefaultReference(ref CTracker cTracker);
        
        public ErrorStatus SetDefaultReference(ref CTracker cTracker)
        {
            return CSetDefaultReference(ref cTracker);
        }
        

        /// <summary>
        /// Declared with the same 16-element LPArray as CSetReference, but the array is filled by
        /// the native code here rather than read by it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_get_reference",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetReference(in CTracker cTracker, 
                                                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, SizeConst=16)] float[] creference);

        /// <summary>
        /// Returns its data by writing into creference rather than through out. float is blittable,
        /// so the runtime pins the caller's array and the native code writes straight into its
        /// elements. Allocate the array first, for example new float[16].
        /// </summary>
        public ErrorStatus GetReference(in CTracker cTracker, float[] creference)
        {
            return CGetReference(in cTracker, creference);
        }

        ErrorStatus ICApi.GetReference(in CTracker cTracker, float[] creference)
        {
            return GetReference(in cTracker, creference);
        }


        /// <summary>
        /// silent is a one-byte flag. The camera information comes back as a raw pointer together
        /// with a pointer-sized count of cameras.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_alloc_and_get_connected_camera_info",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetConnectedCameraInfo(in CTracker cTracker, 
                                                                  [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool silent,
                                                                  out IntPtr cameraInfoList,
                                                                  out UIntPtr numberOfCameras);

        /// <summary>
        /// Returns the native status unchanged and does not read cameraInfoList. For example, a
        /// numberOfCameras of 2 must be converted from UIntPtr before it can be used to index the
        /// list.
        /// </summary>
        public ErrorStatus GetConnectedCameraInfo(in CTracker cTracker,
                                                  bool silent,
                                                  out IntPtr cameraInfoList,
                                                  out UIntPtr numberOfCameras)
        {
            return CGetConnectedCameraInfo(in cTracker, silent, out cameraInfoList, out numberOfCameras);
        }

        ErrorStatus ICApi.GetConnectedCameraInfo(in CTracker cTracker, 
                                                                  bool silent,
                                                                  out IntPtr cameraInfoList,
                                                                  out UIntPtr numberOfCameras)
        {
            return GetConnectedCameraInfo(in cTracker, silent, out cameraInfoList, out numberOfCameras);
        }


        /// <summary>
        /// Takes no tracker, so it acts on the library as a whole rather than on one tracker, and
        /// it returns a status.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_sdk_enable_shared_memory", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CEnableSharedMemory();

        public ErrorStatus EnableSharedMemory()
        {
            return CEnableSharedMemory();
        }


        /// <summary>
        /// Unlike its enable counterpart, this returns void and reports no status.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_sdk_disable_shared_memory", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CDisableSharedMemory();

        public void DisableSharedMemory()
        {
            CDisableSharedMemory();
        }


        /// <summary>
        /// Address and port both go as narrow strings, so the port is text rather than a number.
        /// The eventStreamRetryTimeout goes by value as a 32-bit int, and its unit is defined by
        /// the native library.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_sdk_enable_rest_server", 
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CEnableRestServer([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string serverAddress, 
                                                            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string serverPort, 
                                                            int eventStreamRetryTimeout);

        /// <summary>
        /// Passes the three arguments in declared order to pst_sdk_enable_rest_server and returns
        /// the status unchanged. This method does not validate the address or port.
        /// </summary>
        public ErrorStatus EnableRestServer(string serverAddress,
                                            string serverPort,
                                            int eventStreamRetryTimeout)
        {
            return CEnableRestServer(serverAddress, serverPort, eventStreamRetryTimeout);
        }


        /// <summary>
        /// Returns void, so disabling the server gives no status.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_sdk_disable_rest_server", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CDisableRestServer();

        public void DisableRestServer()
        {
            CDisableRestServer();
        }
        


        /// <summary>
        /// A library-wide call with no arguments and no return value, so nothing here reports
        /// whether shutdown succeeded.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_sdk_shutdown", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CShutdown();

        public void Shutdown()
        {
            CShutdown();
        }


        /// <summary>
        /// Takes no arguments and returns void, so turning on logging reports no status.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_sdk_enable_logging", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CEnableLogging();

        public void EnableLogging()
        {
            CEnableLogging();
        }


        /// <summary>
        /// Returns the SDK version directly as a raw pointer, with no status and no tracker
        /// argument, unlike the tracker-level GetVersionInfo.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_sdk_get_version", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr CGetSDKVersion();

        public IntPtr GetSDKVersion()
        {
            return CGetSDKVersion();
        }


        /// <summary>
        /// Takes an untyped native pointer. Memory allocated by the native library has to go back
        /// through that library's own release function rather than Marshal.FreeHGlobal or
        /// FreeCoTaskMem, because the allocators can differ.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_free", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CFree(IntPtr void_pointer);

        /// <summary>
        /// This method is the route back to pst_free for raw pointers that this class's calls
        /// return.
        /// </summary>
        public void Free(IntPtr void_pointer)
        {
            CFree(void_pointer);
        }


        /// <summary>
        /// The JSON model is sent as a single narrow null-terminated string, and the tracker goes
        /// by read-only reference.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_import_json_model", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CImportJSONModel(in CTracker cTracker, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string jsonModel);

        /// <summary>
        /// Passes the JSON text through without parsing or checking it, so malformed input is
        /// reported only by the returned ErrorStatus.
        /// </summary>
        public ErrorStatus ImportJSONModel(in CTracker cTracker, string jsonModel)
        {
            return CImportJSONModel(in cTracker, jsonModel);
        }

        ErrorStatus ICApi.ImportJSONModel(in CTracker cTracker, string jsonModel)
        {
            return ImportJSONModel(in cTracker, jsonModel);
        }

        


        /// <summary>
        /// The model is chosen by name, and its JSON text comes back as a raw IntPtr rather than a
        /// string.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_export_json_model", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CExportJSONModel(in CTracker cTracker, 
                                                           [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string modelName, 
                                                           out IntPtr modelString);

        /// <summary>
        /// Returns the native status unchanged and does not read modelString. Converting the text,
        /// for example with Marshal.PtrToStringAnsi, is left to the caller.
        /// </summary>
        public ErrorStatus ExportJSONModel(in CTracker cTracker,
                                           string modelName,
                                           out IntPtr modelString)
        {
            return CExportJSONModel(in cTracker, modelName, out modelString);
        }

        ErrorStatus ICApi.ExportJSONModel(in CTracker cTracker, 
                                                 string modelName, 
                                                 out IntPtr modelString)
        {
            return ExportJSONModel(in cTracker, modelName, out modelString);
        }


        /// <summary>
        /// Removes a model selected by its narrow-string name. The tracker goes by ref, the same as
        /// the other calls here that change tracker state.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_remove_target_model",
                                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CRemoveTargetModel(ref CTracker cTracker, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string modelName);
        
        /// <summary>
        /// Returns the native status unchanged, so the caller learns whether the name matched any
        /// model only through that status.
        /// </summary>
        public ErrorStatus RemoveTargetModel(ref CTracker cTracker,
                                             string modelName)
        {
            return CRemoveTargetModel(ref cTracker, modelName);
        }


        /// <summary>
        /// The region is passed by value, as a copy, not by pointer, unlike the handle structs that
        /// go through in, ref or out.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_set_marker_detection_region", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CSetMarkerDetectionRegion(ref CTracker cTracker,
                                                                    TrackingRegion detectionRegion);

        /// <summary>
        /// Sends the caller's TrackingRegion as a copy and returns the native status unchanged.
        /// </summary>
        public ErrorStatus SetMarkerDetectionRegion(ref CTracker cTracker,
                                                    TrackingRegion detectionRegion)
        {
            return CSetMarkerDetectionRegion(ref cTracker, detectionRegion);
        }


        /// <summary>
        /// The current region is written back through out TrackingRegion.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_get_marker_detection_region", 
                                                  SetLastError = true, 
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CGetMarkerDetectionRegion(in CTracker cTracker,
                                                                    out TrackingRegion detectionRegion);

        /// <summary>
        /// Reads the current detection region into the caller's variable and returns the native
        /// status unchanged.
        /// </summary>
        public ErrorStatus GetMarkerDetectionRegion(in CTracker cTracker,
                                                    out TrackingRegion detectionRegion)
        {
            return CGetMarkerDetectionRegion(in cTracker, out detectionRegion);
        }

        ErrorStatus ICApi.GetMarkerDetectionRegion(in CTracker cTracker, 
                                            out TrackingRegion detectionRegion)
        {
            return GetMarkerDetectionRegion(in cTracker, out detectionRegion);
        }


        /// <summary>
        /// isSupported is an out bool marshaled as a single byte. Any nonzero byte written by the
        /// native code becomes true.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(C_PST_SDK, 
                                                  EntryPoint = "pst_tracker_supports_detection_region_pruning",
                                                  SetLastError = true,
                                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern ErrorStatus CSupportsDetectionRegionPruning(in CTracker cTracker,
                                                                     [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] out bool isSupported);

        /// <summary>
        /// Reports through isSupported whether this tracker can prune its detection region, and
        /// passes the native status through unchanged.
        /// </summary>
        public ErrorStatus SupportsDetectionRegionPruning(in CTracker cTracker,
                                                          out bool isSupported)
        {
            return CSupportsDetectionRegionPruning(in cTracker, out isSupported);
        }

        ErrorStatus ICApi.SupportsDetectionRegionPruning(in CTracker cTracker,
                                          out bool isSupported)
        {
           return SupportsDetectionRegionPruning(in cTracker, out isSupported); 
        }
    }
}
