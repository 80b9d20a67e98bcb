using Garretor.Dispenser.Entities.LinkWaits;
using System.Collections.Generic;

namespace Garretor.Dispenser.Comparator.LinkWait
{
    /// <summary>
    /// Two waits are the same when their type, start and end are equal.
    /// </summary>
    public class LinkWaitComparator : IEqualityComparer<LinkWaitModel>
    {
        public bool Equals(LinkWaitModel x, LinkWaitModel y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return x.LinkType == y.LinkType && x.WaitStartTime == y.WaitStartTime && x.WaitEndTime == y.WaitEndTime;
        }

        public int GetHashCode(LinkWaitModel obj)
        {
            return (obj.LinkType, obj.WaitStartTime, obj.WaitEndTime).GetHashCode();
        }
    }
}
