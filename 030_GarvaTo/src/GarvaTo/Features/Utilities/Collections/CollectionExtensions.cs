/*
 * Merges source into subject by key: a source item replaces the first subject item with an equal
 * key, in place, or else is appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarvaTo.Features.Utilities.Collections
{
    public static class CollectionExtensions
    {
        public static void AddAndReplace<T, TF>(this IList<T> subject, IList<T> source, Func<T, TF> field) where T : class
        {
            foreach (var item in source)
            {
                // Keys come from field and are compared with Equals, so field must not return null
                // for a subject item.
                var itemToReplace = subject.FirstOrDefault(i => field(i).Equals(field(item)));
                if (itemToReplace != null)
                {
                    subject[subject.IndexOf(itemToReplace)] = item;
                }
                else
                {
                    subject.Add(item);
                }
            }
        }
    }
}
