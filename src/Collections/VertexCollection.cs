/*
 * Stores a vertex sequence as indexed geometry: each distinct vertex is kept once in
 * _VertexCollection, and the sequence itself is a list of positions in _IndexCollection. Add goes
 * through _GetIndex, which consults _VertexMap to reuse a position or append a new vertex, and
 * then records that position. Enumeration resolves each index back to its vertex, so repeated
 * vertices come out as often as they were added.
 */
using RensazaCommon.Collections;
using RensazaCommon.Collections.Interfaces;
using RensazaCommon.Factories;
using RensazaCommon.Utilities;
using RensazaCommon.Utilities.Enums;
using RensazaCommon.Extensions.System.Collections.Generic;
using RensazaCommon.Extensions.System;
using AldeVo.Collections.Interfaces;
using AldeVo.Interfaces;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using static RensazaCommon.Utilities.ThrowHelper;

namespace AldeVo.Collections
{
	internal sealed class VertexCollection<TCoordinate> : IVertexCollection<TCoordinate> where TCoordinate : IReadOnlyCoordinate
	{
		#region Fields

		private readonly IContiguousCollection<uint>									_IndexCollection;
		private readonly IContiguousCollection<IReadOnlyVertex<TCoordinate>>	_VertexCollection;

		/// <summary>
		/// Maps a vertex to its position in _VertexCollection, using the vertex's own Equals and
		/// GetHashCode.
		/// </summary>
		private readonly Dictionary<IReadOnlyVertex<TCoordinate>, uint>			_VertexMap;

		private readonly object														_GeometryLock = new object();

		#endregion
		#region [De]Constructors

		/// <summary>
		/// Sizes both backing arrays to exactly the given counts, so the public constructors can
		/// fill them directly.
		/// </summary>
		private VertexCollection(uint VerticesCapacity, uint IndicesCapacity, bool IsReadOnly = false)
		{
			_VertexCollection	= CollectionsFactory.WrapArray(new IReadOnlyVertex<TCoordinate>[VerticesCapacity], true);
			_IndexCollection	= CollectionsFactory.WrapArray(new uint[IndicesCapacity], false);

			_VertexMap			= new Dictionary<IReadOnlyVertex<TCoordinate>, uint>();

			this.IsReadOnly		= IsReadOnly;
		}

		#region ContiguousCollection based

		public VertexCollection()
		{
			_VertexCollection	= new ContiguousCollection<IReadOnlyVertex<TCoordinate>>();
			_IndexCollection	= new ContiguousCollection<uint>();

			_VertexMap			= new Dictionary<IReadOnlyVertex<TCoordinate>, uint>();
		}

		public VertexCollection(IEnumerable<IReadOnlyVertex<TCoordinate>> Vertices, bool IsReadOnly = false) : this()
		{
			// Each vertex goes through Add, and IsReadOnly is still false here, so a false result
			// can only mean a null vertex, which throws.
			foreach (bool Added in AssertArgumentNotNull(Vertices).ForEach<IReadOnlyVertex<TCoordinate>, bool>(Add))
			{
				if (!Added)
				{
					Throw(ExceptionTypeTarget.ArgumentIsNull, GetMessage(ExceptionMessageTemplate.ParamIsNull, "Invalid Vertex Value"));
				}
			}

			// Set only after filling, since Add rejects everything once the collection is
			// read-only.
			this.IsReadOnly		= IsReadOnly;
		}

		#endregion

		/// <summary>
		/// Both lengths are checked to fit in uint before the cast and become the exact capacities
		/// of the backing arrays.
		/// </summary>
		public VertexCollection(IReadOnlyVertex<TCoordinate>[] DistinctVertices, uint[] Indices, bool IsReadOnly = false)
			: this((uint)((long)AssertArgumentNotNull(DistinctVertices).Length).CheckRangeThrow<long>(0L, uint.MaxValue), (uint)((long)AssertArgumentNotNull(Indices).Length).CheckRangeThrow<long>(0L, uint.MaxValue), IsReadOnly)
		{
			DistinctVertices.CopyTo(_VertexCollection.GetArray(), 0);
			Indices.CopyTo(_IndexCollection.GetArray(), 0);

			// The map is built only for writable instances, because Add refuses read-only ones and
			// so never consults it.
			if (!IsReadOnly)
			{
				_PopulateVertexMap();
			}
		}

		public VertexCollection(IReadOnlyContiguousCollection<IReadOnlyVertex<TCoordinate>> DistinctVertices, IReadOnlyContiguousCollection<uint> Indices, bool IsReadOnly = false)
			: this(AssertArgumentNotNull(DistinctVertices).Count.CheckRangeThrow<uint>(uint.MinValue, uint.MaxValue), AssertArgumentNotNull(Indices).Count.CheckRangeThrow<uint>(uint.MinValue, uint.MaxValue), IsReadOnly)
		{
			_Copy(DistinctVertices, _VertexCollection.GetArray());
			_Copy(Indices, _IndexCollection.GetArray());

			if (!IsReadOnly)
			{
				_PopulateVertexMap();
			}
		}

		/// <summary>
		/// Copies element by element up to Source.Count, so Dest must be at least that long, which
		/// the private constructor guarantees.
		/// </summary>
		private static void _Copy<T>(IReadOnlyContiguousCollection<T> Source, T[] Dest)
		{
			for (uint i = 0; i < Source.Count; ++i)
			{
				Dest[i] = Source[i];
			}
		}

		#endregion

		#region Methods

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		internal static IEnumerator<IReadOnlyVertex<TCoordinate>> _GetEnumerator(IReadOnlyVertexCollection<TCoordinate> Collection)
		{
			// Walks the index list in order; for example, distinct vertices [A, B] with indices
			// [0, 1, 0] yield A, B, A.
			for (uint i = 0; i < Collection.Indices.Count; ++i)
			{
				yield return Collection.DistinctVertices[Collection.Indices[i]];
			}
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private void _PopulateVertexMap()
		{
			// When a vertex is referenced more than once, later indices overwrite earlier ones,
			// and vertices that no index refers to are left out of the map.
			for (uint i = 0; i < _IndexCollection.Count; ++i)
			{
				_VertexMap[_VertexCollection[_IndexCollection[i]]] = _IndexCollection[i];
			}
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private uint _GetIndex(IReadOnlyVertex<TCoordinate> Vertex)
		{
			if (_VertexMap.TryGetValue(Vertex, out uint Index))
			{
				return Index;
			}

			// A new vertex takes the next slot: with [A, B] stored, adding C returns 2 and leaves
			// [A, B, C].
			Index = _VertexCollection.Count;

			_VertexMap.Add(Vertex, Index);
			_VertexCollection.Add(Vertex);

			return Index;
		}

		#endregion

		#region IVertexCollection Implementation

		public IReadOnlyContiguousCollection<uint>								Indices			=> _IndexCollection;
		public IReadOnlyContiguousCollection<IReadOnlyVertex<TCoordinate>>	DistinctVertices	=> _VertexCollection;

		/// <summary>
		/// Counts index entries, not distinct vertices, so it matches the number of items
		/// enumeration yields.
		/// </summary>
		public int																Count			=> ((IReadOnlyCollection<uint>)Indices).Count;

		public bool																IsReadOnly		{ get; }

		public bool Add(IReadOnlyVertex<TCoordinate> Vertex)
		{
			if (!IsReadOnly && Vertex != null)
			{
				// The lock keeps the map, the vertex list and the index list changing together.
				lock (_GeometryLock)
				{
 					_IndexCollection.Add(_GetIndex(Vertex));
				}

				return true;
			}
			else
			{
				return false;
			}
		}

		public IEnumerator<IReadOnlyVertex<TCoordinate>> GetEnumerator()
		{
			return _GetEnumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	
		#endregion
	}
}
