/*
 * An InvalidOperationException with a fixed message saying that no URL was given.
 */
using System;

namespace ParkingLog.Domain.Services
{
    public class MissingUrlException : InvalidOperationException
    {
        private const string MESSAGE = "Url não informada";

        public MissingUrlException() : base(MESSAGE)
        {
        }
    }
}
