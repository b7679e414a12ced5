/*
 * API event kinds, each tagged with a Portuguese Description text.
 */
using System.ComponentModel;

namespace ParkingLotControl.Shared.Models.Api.Event
{
    public enum EventApiType
    {
        [Description("Tempo de uso de vaga expirado.")]
        Expired = 1,
        
        [Description("Não há mais vagas disponívels")]
        FullParking = 2 
    }
}
