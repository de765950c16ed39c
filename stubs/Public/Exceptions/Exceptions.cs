// Replacement of the EvvaVex library under test: the library's exceptions. Each derives from Exception only.
using System;

namespace Zentevik.EvvaVex.Public.Exceptions
{
    public class FailException : Exception
    {
        public FailException() { }
        public FailException(string message) : base(message) { }
        public FailException(string message, Exception inner) : base(message, inner) { }
    }

    public class NotPresentException : Exception
    {
        public NotPresentException() { }
        public NotPresentException(string message) : base(message) { }
        public NotPresentException(string message, Exception inner) : base(message, inner) { }
    }

    public class InitializationException : Exception
    {
        public InitializationException() { }
        public InitializationException(string message) : base(message) { }
        public InitializationException(string message, Exception inner) : base(message, inner) { }
    }

    public class BrokerObjectCreationException : Exception
    {
        public BrokerObjectCreationException() { }
        public BrokerObjectCreationException(string message) : base(message) { }
        public BrokerObjectCreationException(string message, Exception inner) : base(message, inner) { }
    }
}
