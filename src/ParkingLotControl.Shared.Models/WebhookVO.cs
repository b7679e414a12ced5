/*
 * Webhook payload with camelCase member names. It holds the same five settings as WebhookDto: url,
 * token, query attribute, header value and header field.
 */
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public class WebhookVO
    {
        [DataMember(Name="url")]
        public string Url { get; set; }

        [DataMember(Name="token")]
        public string Token { get; set; }

        [DataMember(Name="queryAttribute")]
        public string QueryAttribute { get; set; }

        [DataMember(Name="headerValue")]
        public string HeaderValue { get; set; }

        [DataMember(Name="headerField")]
        public string HeaderField { get; set; }
    }
}
