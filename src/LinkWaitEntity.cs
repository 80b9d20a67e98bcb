using Garretor.Dispenser.Enums;
using System;

namespace Garretor.Dispenser.Entities.LinkWaits
{
    /// <summary>
    /// One row of the LinkWaitEntity table: a wait of the machine on the one up- or downstream.
    /// </summary>
    public class LinkWaitEntity
    {
        public DateTime CreationTime { get; set; }

        public DateTime CurrentTime { get; set; }

        public DateTime WaitStartTime { get; set; }

        public DateTime? WaitEndTime { get; set; }

        public LinkType LinkType { get; set; }
    }
}
