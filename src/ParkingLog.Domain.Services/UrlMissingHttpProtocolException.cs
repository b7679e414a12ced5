/*
 * An InvalidOperationException with a fixed message asking for the protocol in the URL.
 */
using System;

namespace ParkingLog.Domain.Services
{
    public class UrlMissingHttpProtocolException : InvalidOperationException
    {
        private const string MESSAGE = "Informe o protocolo na url";

        public UrlMissingHttpProtocolException() : base(MESSAGE)
        {
        }
    }
}
