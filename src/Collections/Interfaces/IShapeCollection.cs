/*
 * Shape collection contracts layered on the vertex-collection contracts: the read-only form
 * exposes the shapes, and the writable form adds Add and IsReadOnly.
 */
using System.Collections.Generic;

using AldeVo.Interfaces;

namespace AldeVo.Collections.Interfaces
{
	public interface IReadOnlyShapeCollection<out TShape, out TCoordinate> : IReadOnlyVertexCollection<TCoordinate> where TShape : IReadOnlyShape<TCoordinate> where TCoordinate : IReadOnlyCoordinate
	{
		IEnumerable<TShape> Shapes { get; }

		/// <summary>
		/// Hides the int Count inherited from IReadOnlyCollection with an unsigned one.
		/// </summary>
		new uint Count { get; }
	}

	public interface IShapeCollection<TShape, TCoordinate> : IReadOnlyShapeCollection<TShape, TCoordinate> where TShape : IReadOnlyShape<TCoordinate> where TCoordinate : IReadOnlyCoordinate
	{
		bool Add(TShape Shape);

		bool IsReadOnly { get; }
	}
}
