// Part of the replacement for the maker's common library RensazaCommon, written from its callers
// in src/: only the members they call.
using System;
using System.Collections.Generic;

namespace RensazaCommon.Extensions.System
{
	public static class IComparableExtensions
	{
		/// <summary>
		/// Returns Value when it lies between Minimum and Maximum, both included.
		/// </summary>
		public static T CheckRangeThrow<T>(this T Value, T Minimum, T Maximum) where T : IComparable<T>
		{
			if (Value.CompareTo(Minimum) < 0 || Value.CompareTo(Maximum) > 0)
			{
				throw new ArgumentOutOfRangeException(nameof(Value), Value, $"Expected a value between {Minimum} and {Maximum}.");
			}

			return Value;
		}
	}
}

namespace RensazaCommon.Extensions.System.Collections.Generic
{
	public static class IEnumerableExtensions
	{
		/// <summary>
		/// Yields Function's result for each element, in order, as the sequence is read.
		/// </summary>
		public static IEnumerable<TResult> ForEach<TSource, TResult>(this IEnumerable<TSource> Source, Func<TSource, TResult> Function)
		{
			foreach (TSource item in Source)
			{
				yield return Function(item);
			}
		}
	}
}

namespace RensazaCommon.ObjectModel.Interfaces
{
	public interface IDeepCloneable<out T>
	{
		T DeepClone();
	}
}
