/*
 * Gives triangle-specific names to the shape-collection interfaces; the editable one can also be
 * used wherever the read-only one is expected.
 */
using AldeVo.Interfaces;

namespace AldeVo.Collections.Interfaces
{
	public interface IReadOnlyTriangleCollection<TCoordinate> : IReadOnlyShapeCollection<ITriangle<TCoordinate>, TCoordinate> where TCoordinate : IReadOnlyCoordinate
	{
	}

	public interface ITriangleCollection<TCoordinate> : IShapeCollection<ITriangle<TCoordinate>, TCoordinate>, IReadOnlyTriangleCollection<TCoordinate> where TCoordinate : IReadOnlyCoordinate
	{
	}
}
