/*
 * Copies a sequence into a list whose capacity is set in advance, so a known count avoids
 * regrowing while adding.
 */
using System.Collections.Generic;

namespace GarmeRia.Extenstions
{
  public static class EnumerableExtensions
  {
    public static List<T> ToListEx<T>(this IEnumerable<T> source, int capacity)
    {
      var results = new List<T>(capacity);

      results.AddRange(source);

      return results;
    }
  }
}
