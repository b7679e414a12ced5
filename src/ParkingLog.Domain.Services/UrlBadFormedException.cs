/*
 * An InvalidOperationException with a fixed message saying that the URL format is invalid.
 */
using System;

namespace ParkingLog.Domain.Services
{
    public class UrlBadFormedException : InvalidOperationException
    {
        private const string MESSAGE = "Formato da url inválido";

        public UrlBadFormedException() : base(MESSAGE)
        {
        }
    }
}
