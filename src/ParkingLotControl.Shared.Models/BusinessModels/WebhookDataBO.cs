/*
 * Webhook settings: Url, Token, QueryAttribute, and a header field with its value, plus the base
 * ids.
 */
namespace ParkingLotControl.Shared.Models
{
    public class WebhookDataBO:BaseDataVO
    {
        public string Url { get; set; }

        public string Token { get; set; }

        public string QueryAttribute { get; set; }

        public string HeaderValue { get; set; }
        
        public string HeaderField { get; set; }
    }
}
