/*
 * A read-only vertex pairs a position and a normal of the same coordinate type and can be
 * deep-cloned.
 */
using System;
using System.Collections;

using RensazaCommon.ObjectModel.Interfaces;

namespace AldeVo.Interfaces
{
	public interface IReadOnlyVertex<out TCoordinate> : IStructuralEquatable, IComparable, IFormattable, IDeepCloneable<IReadOnlyVertex<TCoordinate>> where TCoordinate : IReadOnlyCoordinate
	{
		TCoordinate Position	{ get; }

		TCoordinate Normal		{ get; }
	}
}
