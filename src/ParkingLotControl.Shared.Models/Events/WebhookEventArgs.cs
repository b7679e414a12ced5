/*
 * Event arguments pairing a Guid with webhook data. Both are set once in the constructor and
 * exposed as read-only properties.
 */
using System;

namespace ParkingLotControl.Shared.Models
{
    public class WebhookEventArgs : EventArgs
    {
        readonly WebhookDataBO data;
        readonly Guid id;


        public WebhookEventArgs(Guid idFrom,WebhookDataBO dataBO)
        {
            data = dataBO;
            id = idFrom;
        }

        public WebhookDataBO WebhookDataBO => data;

        public Guid Id => id;
    }
}
