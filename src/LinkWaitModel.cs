using Garretor.Dispenser.Enums;
using System;

namespace Garretor.Dispenser.Entities.LinkWaits
{
    /// <summary>
    /// The type, start and end of a wait, as the charts read them.
    /// </summary>
    public class LinkWaitModel
    {
        public LinkType LinkType { get; set; }

        public DateTime WaitStartTime { get; set; }

        public DateTime? WaitEndTime { get; set; }
    }
}
