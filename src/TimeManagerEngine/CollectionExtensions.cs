using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public static class CollectionExtensions
	{
		public static void Do<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (T item in source)
				action(item);
		}

		// Sorted copy; isBefore(a, b) tells whether a goes before b.
		public static List<T> SortBy<T>(this IEnumerable<T> source, Func<T, T, bool> isBefore)
		{
			List<T> list = new List<T>(source);
			list.Sort((a, b) => isBefore(a, b) ? -1 : (isBefore(b, a) ? 1 : 0));
			return list;
		}
	}
}
