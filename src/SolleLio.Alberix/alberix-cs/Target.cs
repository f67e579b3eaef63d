using System.Runtime.InteropServices;

namespace SolleLio.Alberix
{
    ///<summary>A target the tracker knows: its name and id.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct Target
    {
        ///<summary>The name of the target's model.</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string name;

        ///<summary>The target's id.</summary>
        public int id;
    }

    ///<summary>A target and whether it is tracked.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TargetStatus
    {
        ///<summary>The target.</summary>
        public Target target;

        ///<summary>True when the target is active.</summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool status;
    }

    ///<summary>The measured pose of a target.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TargetPose
    {
        ///<summary>The target.</summary>
        public Target target;

        ///<summary>Its pose: a 4x4 matrix, row by row.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public float[] pose;
    }

    ///<summary>A connected camera: its url and image size.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct CameraInfo
    {
        ///<summary>The camera's url.</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string url;

        ///<summary>The image width in pixels.</summary>
        public int width;

        ///<summary>The image height in pixels.</summary>
        public int height;
    }

    ///<summary>An axis-aligned box in which the tracker detects markers.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TrackingRegion
    {
        ///<summary>The box's lowest x, y and z.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] min;

        ///<summary>The box's highest x, y and z.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] max;
    }
}
