// Stand-in for DevExpress WinForms: the ForEach extension DevExpress.Utils.Extensions gives every sequence.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Utils.Extensions
{
    public static class CollectionExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null || action == null)
            {
                return;
            }
            foreach (T item in source.ToList())
            {
                action(item);
            }
        }
    }
}
