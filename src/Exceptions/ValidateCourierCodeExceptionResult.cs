/*
 * Exception type that only carries a message, letting callers catch this case apart from other
 * errors.
 */
using System;

namespace Brarovo.Front.Api.DeliveryCourierCode.Exceptions
{
    internal sealed class ValidateCourierCodeExceptionResult : Exception
    {
        public ValidateCourierCodeExceptionResult(string message)
            : base(message)
        {
        }
    }
}
