using System.Runtime.InteropServices;

namespace SolleLio.Alberix
{
    ///<summary>One measurement: when it was taken, its sequence number and the pose of each active target.</summary>
    public class TrackerData
    {
        ///<summary>Seconds since the tracker was opened.</summary>
        public double timestamp;

        ///<summary>Counts the tracker's measurements.</summary>
        public uint seqNumber;

        ///<summary>The pose of each active target.</summary>
        public TargetPose[] targetList;

        ///<summary>Copies a measurement out of the SDK's memory.</summary>
        internal TrackerData(in CTrackerData cTrackerData)
        {
            timestamp = cTrackerData.timestamp;
            seqNumber = cTrackerData.seqNumber;
            targetList = new TargetPose[(int)cTrackerData.numberOfTargets];
            for (int i = 0; i < targetList.Length; i++)
            {
                targetList[i] = Marshal.PtrToStructure<TargetPose>(cTrackerData.targetList + i * Marshal.SizeOf<TargetPose>());
            }
        }
    }

    ///<summary>Receives the measurements and mode changes of a started tracker, on the SDK's own thread.</summary>
    public interface ITrackerListener
    {
        ///<summary>Called with each measurement.</summary>
        void OnTrackerData(TrackerData trackerData, ErrorStatus status);

        ///<summary>Called when the tracker starts or pauses.</summary>
        void OnTrackerMode(TrackerMode mode, ErrorStatus status);
    }
}
