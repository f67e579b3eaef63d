using System;
using System.Runtime.InteropServices;

namespace SolleLio.Alberix
{
    ///<summary>The SDK's handle of one tracker.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTracker
    {
        public IntPtr tracker;
    }

    ///<summary>One measurement in the SDK's memory: targetList holds numberOfTargets TargetPose.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTrackerData
    {
        public double timestamp;
        public uint seqNumber;
        public IntPtr targetList;
        public UIntPtr numberOfTargets;
    }

    ///<summary>Camera urls in the SDK's memory: urls holds numberOfUrls strings.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CCameraURLs
    {
        public IntPtr urls;
        public UIntPtr numberOfUrls;
    }

    ///<summary>Camera images in the SDK's memory: images holds numberOfImages buffers of width by height bytes.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CImage
    {
        public IntPtr images;
        public UIntPtr numberOfImages;
        public uint width;
        public uint height;
    }

    ///<summary>A target's markers in the SDK's memory: markers holds numberOfMarkers times x, y and z.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTargetMarkers
    {
        public IntPtr markers;
        public UIntPtr numberOfMarkers;
    }

    ///<summary>Called by the SDK with each measurement of a started tracker.</summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void COnTrackerDataCallback(ref CTrackerData cTrackerData, ErrorStatus status);

    ///<summary>Called by the SDK when a tracker changes its mode.</summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void COnTrackerModeCallback(TrackerMode mode, ErrorStatus status);
}
