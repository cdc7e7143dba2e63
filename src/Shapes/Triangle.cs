/*
 * Groups three vertices into an immutable triangle that can be indexed, enumerated in A, B, C
 * order and compared for equality. Degeneracy is decided once at construction, from whether any
 * two vertices are equal, so three distinct collinear points are not flagged. Equality and hashing
 * are order-sensitive: the same vertices in rotated order make a different triangle.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AldeVo.Interfaces;
using RensazaCommon.Utilities;
using RensazaCommon.Utilities.Enums;

namespace AldeVo.Shapes;

internal readonly struct Triangle<TCoordinate>
(
    in IReadOnlyVertex<TCoordinate> VertexA,
    in IReadOnlyVertex<TCoordinate> VertexB,
    in IReadOnlyVertex<TCoordinate> VertexC
) :
    ITriangle<TCoordinate>,
    System.IEquatable<ITriangle<TCoordinate>>,
    System.IEquatable<Triangle<TCoordinate>>
    where TCoordinate : IReadOnlyCoordinate
{
    public static bool IsDegenerateSet(in (float X, float Y, float Z) VertexA, in (float X, float Y, float Z) VertexB, in (float X, float Y, float Z) VertexC)
    {
        // Tuple == compares each float with ==, so a vertex with a NaN axis never matches another
        // vertex, while 0 matches -0.
        return VertexA == VertexB || VertexA == VertexC || VertexB == VertexC;
    }

    public static bool IsDegenerateSet(in IReadOnlyVertex<TCoordinate> VertexA, in IReadOnlyVertex<TCoordinate> VertexB, in IReadOnlyVertex<TCoordinate> VertexC)
    {
        // object.Equals returns true for two nulls or for the same reference before it falls back
        // to the first vertex's Equals.
        return object.Equals(VertexA, VertexB) || object.Equals(VertexA, VertexC) || object.Equals(VertexB, VertexC);
    }

    public static bool operator ==(Triangle<TCoordinate> left, Triangle<TCoordinate> right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Triangle<TCoordinate> left, Triangle<TCoordinate> right)
    {
        return !(left == right);
    }

    private const int
        _VertexCount = 3;

    public static bool Equals([System.Diagnostics.CodeAnalysis.AllowNull] ITriangle<TCoordinate> First, [System.Diagnostics.CodeAnalysis.AllowNull] ITriangle<TCoordinate> Second)
    {
        // Covers the case where both arguments are null as well as the case where both are the
        // same instance.
        if (ReferenceEquals(First, Second))
        {
            return true;
        }

        // When Second is null, each vertex is compared against null.
        return First != null && First.VertexA.Equals(Second?.VertexA) && First.VertexB.Equals(Second?.VertexB) && First.VertexC.Equals(Second?.VertexC);
    }

    public IReadOnlyVertex<TCoordinate> this[ulong Index] => Index switch
    {
        0 => VertexA,
        1 => VertexB,
        2 => VertexC,
        _ => ThrowHelper.Throw(ExceptionTypeTarget.ArgumentOutOfRange, "Expected Value Between 0 and 2 (inclusive).")
    };

    public IReadOnlyVertex<TCoordinate> VertexA { get; } = VertexA;

    public IReadOnlyVertex<TCoordinate> VertexB { get; } = VertexB;

    public IReadOnlyVertex<TCoordinate> VertexC { get; } = VertexC;

    /// <summary>
    /// Evaluated once, when the struct is built, because the vertices can't change afterwards.
    /// </summary>
    public bool IsDegenerate { get; } =
        IsDegenerateSet(VertexA, VertexB, VertexC);

    public int Count => _VertexCount;

    public IEnumerator<IReadOnlyVertex<TCoordinate>> GetEnumerator()
    {
        yield return VertexA;
        yield return VertexB;
        yield return VertexC;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public bool Equals([System.Diagnostics.CodeAnalysis.AllowNull] ITriangle<TCoordinate> other)
    {
        return other is not null && VertexA.Equals(other.VertexA) && VertexB.Equals(other.VertexB) && VertexC.Equals(other.VertexC);
    }

    public bool Equals([System.Diagnostics.CodeAnalysis.AllowNull] Triangle<TCoordinate> other)
    {
        return Equals((ITriangle<TCoordinate>)other);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as ITriangle<TCoordinate>);
    }

    public override int GetHashCode()
    {
        // HashCode.Combine mixes the vertices in order, which matches the order-sensitive Equals.
        return System.HashCode.Combine(VertexA, VertexB, VertexC);
    }
}
