// Stand-in for the company library's ForEach extension in the Garretor namespace.
using System;
using System.Collections.Generic;

namespace Garretor
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }
}
