namespace SolleLio.Alberix
{
    ///<summary>The status every SDK call hands back; each failure has the exception class of the same meaning.</summary>
    public enum ErrorStatus
    {
        ///<summary>The call succeeded.</summary>
        Success,
        ///<summary>Unknown SDK failure, thrown as TrackerException.</summary>
        Failure,
        ///<summary>Thrown as NotInitializedException.</summary>
        NotInitialized,
        ///<summary>Thrown as NotSupportedException.</summary>
        NotSupported,
        ///<summary>Thrown as OutOfRangeException.</summary>
        OutOfRange,
        ///<summary>Thrown as NotFoundException.</summary>
        NotFound,
        ///<summary>Thrown as HttpException.</summary>
        HttpError,
        ///<summary>Thrown as OutOfMemoryException.</summary>
        OutOfMemory,
        ///<summary>Thrown as NullReferenceException.</summary>
        NullReference,
        ///<summary>Thrown as ImageRetrievalException.</summary>
        ImageRetrievalFailure,
        ///<summary>Thrown as InvalidDataException.</summary>
        InvalidData,
        ///<summary>Thrown as AlreadyExistsException.</summary>
        AlreadyExists,
        ///<summary>Thrown as JSONException.</summary>
        JSONError
    }

    ///<summary>The outcome of a system check.</summary>
    public enum StatusMessage
    {
        ///<summary>All cameras are connected and calibrated.</summary>
        Ok,
        ///<summary>Not every connected camera is calibrated.</summary>
        NotCalibrated
    }

    ///<summary>The mode a tracker reports to its listeners.</summary>
    public enum TrackerMode
    {
        ///<summary>The tracker is paused.</summary>
        Paused,
        ///<summary>The tracker is tracking.</summary>
        Tracking
    }
}
