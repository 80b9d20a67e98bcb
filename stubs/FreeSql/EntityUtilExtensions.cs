// Part of the FreeSql stand-in: the Between extension the forms call on a DateTime.
using System;

namespace FreeSql.Extensions.EntityUtil
{
    public static class EntityUtilExtensions
    {
        /// <summary>
        /// Whether the time lies from start to end, both ends included.
        /// </summary>
        public static bool Between(this DateTime that, DateTime start, DateTime end)
        {
            return that >= start && that <= end;
        }
    }
}
