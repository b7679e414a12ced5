/*
 * Event arguments naming the Guid of a webhook to delete, fixed at construction.
 */
using System;

namespace ParkingLotControl.Shared.Models
{
    public class WebhookDeleteEventArgs : EventArgs
    {
        readonly Guid id;


        public WebhookDeleteEventArgs(Guid idToDelete)
        {
            id = idToDelete;
        }

        public Guid Id => id;
    }
}
