/*
 * A triangle shape that exposes its three vertices by name and can be compared for equality with
 * other triangles.
 */
using System;

namespace AldeVo.Interfaces
{
	public interface ITriangle<TCoordinate> : IReadOnlyShape<TCoordinate>, IEquatable<ITriangle<TCoordinate>> where TCoordinate : IReadOnlyCoordinate
	{
		IReadOnlyVertex<TCoordinate> VertexA { get; }
		IReadOnlyVertex<TCoordinate> VertexB { get; }
		IReadOnlyVertex<TCoordinate> VertexC { get; }
	}
}
