/*
 * Exception type that only carries a message, so callers can catch this case separately.
 */
using System;

namespace Brarovo.Front.Api.DeliveryCourierCode.Exceptions
{
    internal sealed class UnauthorizedExceptionResult : Exception
    {
        public UnauthorizedExceptionResult(string message)
            : base(message)
        {
        }
    }
}
