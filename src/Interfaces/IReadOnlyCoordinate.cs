/*
 * Coordinate contracts for one, two and three float axes, each extending the previous one and
 * requiring structural comparison, structural equality, ordering and formatting.
 */
using System;
using System.Collections;

namespace AldeVo.Interfaces
{
	public interface IReadOnlyCoordinate : IStructuralComparable, IStructuralEquatable, IComparable, IFormattable
	{
		float X { get; }
	}

	public interface IReadOnlyCoordinate2D : IReadOnlyCoordinate, IStructuralComparable, IStructuralEquatable, IComparable, IFormattable
	{
		float Y { get; }
	}

	public interface IReadOnlyCoordinate3D : IReadOnlyCoordinate2D, IReadOnlyCoordinate, IStructuralComparable, IStructuralEquatable, IComparable, IFormattable
	{
		float Z { get; }
	}
}
