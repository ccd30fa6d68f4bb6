// Stand-in for Xamarin.Forms.Internals.EnumerableExtensions (ForEach over a sequence).
using System;
using System.Collections.Generic;

namespace Xamarin.Forms.Internals
{
	public static class EnumerableExtensions
	{
		public static void ForEach<T>(this IEnumerable<T> enumeration, Action<T> action)
		{
			foreach (T item in enumeration)
				action(item);
		}
	}
}
