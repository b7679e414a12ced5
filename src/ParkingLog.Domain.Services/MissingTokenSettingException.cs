/*
 * An InvalidOperationException with a fixed message saying that a token setting needs at least a
 * query attribute or a header.
 */
using System;

namespace ParkingLog.Domain.Services
{
    public class MissingTokenSettingException : InvalidOperationException
    {
        private const string MESSAGE = "Ao configurar um token, deve-se ao menos configurar um atributo de quey ou um cabeçalho";

        public MissingTokenSettingException() : base(MESSAGE)
        {
        }
    }
}
