/*
 * A read-only shape is an enumerable set of vertices, with indexed access by ulong and a
 * degeneracy flag.
 */
using System.Collections.Generic;
using RensazaCommon.ObjectModel.Interfaces;

namespace AldeVo.Interfaces
{
	public interface IReadOnlyShape<out TCoordinate> : IReadOnlyCollection<IReadOnlyVertex<TCoordinate>> where TCoordinate : IReadOnlyCoordinate
	{
		IReadOnlyVertex<TCoordinate> this[ulong Index] { get; }

		bool IsDegenerate { get; }
	}
}
