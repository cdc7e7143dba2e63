// Part of the replacement for the maker's common library RensazaCommon, written from its callers
// in src/: only the members they call.
using System;
using System.Collections;
using System.Collections.Generic;

using RensazaCommon.Collections.Interfaces;

namespace RensazaCommon.Collections.Interfaces
{
	/// <summary>
	/// A collection stored in one array, indexed and counted with uint.
	/// </summary>
	public interface IReadOnlyContiguousCollection<out T> : IReadOnlyCollection<T>
	{
		new uint Count { get; }

		T this[uint Index] { get; }
	}

	public interface IContiguousCollection<T> : IReadOnlyContiguousCollection<T>
	{
		void Add(T Item);

		void AddRange(IEnumerable<T> Items);

		/// <summary>
		/// The backing array itself, which may be longer than Count.
		/// </summary>
		T[] GetArray();
	}
}

namespace RensazaCommon.Collections
{
	/// <summary>
	/// Grows its backing array by doubling when it is full.
	/// </summary>
	public sealed class ContiguousCollection<T> : IContiguousCollection<T>
	{
		private T[]		_Array;
		private uint	_Count;

		public ContiguousCollection() : this(Array.Empty<T>())
		{
		}

		/// <summary>
		/// Wraps the array as it is: every element counts from the start.
		/// </summary>
		internal ContiguousCollection(T[] Array)
		{
			_Array	= Array;
			_Count	= (uint)Array.Length;
		}

		public uint Count => _Count;

		int IReadOnlyCollection<T>.Count => (int)_Count;

		public T this[uint Index] => Index < _Count ? _Array[Index] : throw new ArgumentOutOfRangeException(nameof(Index));

		public void Add(T Item)
		{
			if (_Count == _Array.Length)
			{
				Array.Resize(ref _Array, Math.Max(4, _Array.Length * 2));
			}

			_Array[_Count++] = Item;
		}

		public void AddRange(IEnumerable<T> Items)
		{
			foreach (T item in Items)
			{
				Add(item);
			}
		}

		public T[] GetArray() => _Array;

		public IEnumerator<T> GetEnumerator()
		{
			for (uint i = 0; i < _Count; ++i)
			{
				yield return _Array[i];
			}
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

namespace RensazaCommon.Factories
{
	public static class CollectionsFactory
	{
		/// <summary>
		/// A collection that holds the whole array from the start and grows on Add. With Copy true
		/// it wraps a copy, so later changes to the given array don't reach it.
		/// </summary>
		public static IContiguousCollection<T> WrapArray<T>(T[] Array, bool Copy)
		{
			return new Collections.ContiguousCollection<T>(Copy ? (T[])Array.Clone() : Array);
		}
	}
}
