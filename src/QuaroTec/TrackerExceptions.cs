namespace SolleLio
{
    ///<summary>Indicates a failure at the ALBERIX level, e.g. unknown SDK failure. </summary>
    public class TrackerException : System.Exception
    {
        ///<summary>Default constructor.</summary>
        internal TrackerException() : base("Unknown error")
        {
        }

        ///<summary>Convenience constructor, displays a message.</summary>
        internal TrackerException(string message) : base(message)
        {
        }

        ///<summary>Convenience constructor, displays a message and an inner exception.</summary>
        internal TrackerException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    ///<summary>Indicates the object or function in use has not been initialized.</summary>
    public class NotInitializedException : TrackerException
    {
        ///<summary>Default constructor.</summary>
        internal NotInitializedException() : base("Unknown error")
        {
        }

        ///<summary>Convenience constructor, displays a message.</summary>
        internal NotInitializedException(string message) : base(message)
        {
        }

        ///<summary>Convenience constructor, displays a message and an inner exception.</summary>
        internal NotInitializedException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    ///<summary>Indicates the requested feature is not supported at the moment.</summary>
    public class NotSupportedException : TrackerException
    {
        ///<summary>Default constructor.</summary>
        internal NotSupportedException() : base("Unknown error")
        {
        }

        ///<summary>Convenience constructor, displays a message.</summary>
        internal NotSupportedException(string message) : base(message)
        {
        }

        ///<summary>Convenience constructor, displays a message and an inner exception.</summary>
        internal NotSupportedException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    ///<summary>Indicates the index is out of range.</summary>
    public class OutOfRangeException : TrackerException
    {
        ///<summary>Default constructor.</summary>
        internal OutOfRangeException() : base("Unknown error")
        {
        }

        ///<summary>Convenience constructor, displays a message.</summary>
        internal OutOfRangeException(string message) : base(message)
        {
        }

        ///<summary>Convenience constructor, displays a message and an inner exception.</summary>
        internal OutOfRangeException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    ///<summary>Indicates the requested file, image or item is not found.</summary>
    public class NotFoundException : TrackerException
    {
        ///<summary>Default constructor.</summary>
        internal NotFoundException() : base("Unknown error")
        {
        }

        ///<summary>Convenience constructor, displays a message.</summary>
        internal NotFoundException(string message) : base(message)
        {
        }

        ///<summary>Convenience constructor, displays a message and an inner exception.</summary>
        internal NotFoundException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    ///<summary>Indicates there is an unknown http failure.</summary>
    public class HttpException : TrackerException
    {
        ///<summary>Default constructor.</summary>
        internal HttpException() : base("Unknown error")
        {
        }

        ///<summary>Convenience constructor, displays a message.</summary>
        internal HttpException(string message) : base(message)
        {
        }

        ///<summary>Convenience constructor, displays a message and an inner exception.</summary>
        internal HttpException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    ///<summary>Indicates there is an out of memory failure.</summary>
    public class OutOfMemoryException : TrackerException
    {
        ///<summary>Default constructor.</summary>
        internal OutOfMemoryException() : base("Unknown error")
        {
        }

        ///<summary>Convenience constructor, displays a message.</summary>
        internal OutOfMemoryException(string message) : base(message)
        {
        }

        ///<summary>Convenience constructor, displays a message and an inner exception.</summary>
        internal OutOfMemoryException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    ///<summary>Indicates there is a null reference exception failure.</summary>
    public class NullReferenceException : TrackerException
    {
        ///<summary>Default constructor.</summary>
        internal NullReferenceException() : base("Unknown error")
        {
        }

        ///<summary>Convenience constructor, displays a message.</summary>
        internal NullReferenceException(string message) : base(message)
        {
        }

        ///<summary>Convenience constructor, displays a message and an inner exception.</summary>
        internal NullReferenceException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    ///<summary>Indicates the image heap returned an unsupported image type.</summary>
    public class ImageRetrievalException : TrackerException
    {
        ///<summary>Default constructor.</summary>
        internal ImageRetrievalException() : base("Unknown error")
        {
        }

        ///<summary>Convenience constructor, displays a message.</summary>
        internal ImageRetrievalException(string message) : base(message)
        {
        }

        ///<summary>Convenience constructor, displays a message and an inner exception.</summary>
        internal ImageRetrievalException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    ///<summary>Indicates an invalid response is received from backend, which could be a JSON, an audit failure, a security validation failure. </summary>
    public class InvalidDataException : TrackerException
    {
        ///<summary>Default constructor.</summary>
        internal InvalidDataException() : base("Unknown error")
        {
        }

        ///<summary>Convenience constructor, displays a message.</summary>
        internal InvalidDataException(string message) : base(message)
        {
        }

        ///<summary>Convenience constructor, displays a message and an inner exception.</summary>
        internal InvalidDataException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    ///<summary>Indicates a create operation failed due an object already existing in database. </summary>
    public class AlreadyExistsException : TrackerException
    {
        ///<summary>Default constructor.</summary>
        internal AlreadyExistsException() : base("Unknown error")
        {
        }

        ///<summary>Convenience constructor, displays a message.</summary>
        internal AlreadyExistsException(string message) : base(message)
        {
        }

        ///<summary>Convenience constructor, displays a message and an inner exception.</summary>
        internal AlreadyExistsException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    ///<summary>Indicates there is an unknown JSON serialization/deserialization failure.</summary>
    public class JSONException : TrackerException
    {
        ///<summary>Default constructor.</summary>
        internal JSONException() : base("Unknown error")
        {
        }

        ///<summary>Convenience constructor, displays a message.</summary>
        internal JSONException(string message) : base(message)
        {
        }

        ///<summary>Convenience constructor, displays a message and an inner exception.</summary>
        internal JSONException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

}
