/*
 * Exception for changing a lot's total number of spaces to fewer than the spaces in use. The
 * parameterless constructor uses a fixed Portuguese message asking that spaces be freed first.
 */
namespace ParkingLog.Domain.Services.Exceptions
{
    public sealed class ToTalParkingLotLessThanUsedException : InvalidOperationException
    {
        private const string DEFAULT_MESSAGE = "A alteração da quantidade total de vagas não pode ser realizada pois o valor é menor que a quantidade usada. Por favor libere as vagas.";

        public ToTalParkingLotLessThanUsedException() : base(DEFAULT_MESSAGE)
        { }

        public ToTalParkingLotLessThanUsedException(string message) : base(message)
        { }
    }
}
