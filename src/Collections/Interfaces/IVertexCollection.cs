/*
 * Vertex collections in indexed form: DistinctVertices holds each vertex once and Indices lists
 * positions in it, so VertexCollection enumerates DistinctVertices[Indices[i]] for each i; the
 * writable form adds Add and IsReadOnly.
 */
using System.Collections.Generic;

using RensazaCommon.Collections.Interfaces;
using AldeVo.Interfaces;

namespace AldeVo.Collections.Interfaces
{
	public interface IReadOnlyVertexCollection<out TCoordinate> : IReadOnlyCollection<IReadOnlyVertex<TCoordinate>> where TCoordinate : IReadOnlyCoordinate
	{
		IReadOnlyContiguousCollection<uint>								Indices { get; }
		IReadOnlyContiguousCollection<IReadOnlyVertex<TCoordinate>>	DistinctVertices { get; }
	}

	public interface IVertexCollection<TCoordinate> : IReadOnlyVertexCollection<TCoordinate> where TCoordinate : IReadOnlyCoordinate
	{
		bool Add(IReadOnlyVertex<TCoordinate> Vertex);

		bool IsReadOnly { get; }
	}
}
