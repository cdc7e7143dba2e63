/*
 * Pairs a position with an optional normal as an immutable vertex that offers equality, hashing, a
 * formatted text form and a deep copy. The position passes through
 * ThrowHelper.AssertArgumentNotNull at construction, while the normal defaults to
 * default(TCoordinate) and may be null. A deep copy rebuilds each coordinate as a Coordinate3D or
 * a Coordinate2D, so the copy's coordinates are of these types whatever the source's types were.
 */
using RensazaCommon.Utilities;

namespace AldeVo;

internal readonly struct Vertex<TCoordinate>
(
    TCoordinate Position,
    TCoordinate Normal = default
) :
    Interfaces.IReadOnlyVertex<TCoordinate>,
    RensazaCommon.ObjectModel.Interfaces.IDeepCloneable<Interfaces.IReadOnlyVertex<TCoordinate>>,
    System.IEquatable<Vertex<TCoordinate>>,
    System.IEquatable<Interfaces.IReadOnlyVertex<TCoordinate>>
    where TCoordinate : Interfaces.IReadOnlyCoordinate
{
    private static readonly System.Collections.Generic.IEqualityComparer<TCoordinate>
        _CoordinateEqualityComparer = System.Collections.Generic.EqualityComparer<TCoordinate>.Default;

    /// <summary>
    /// Null returns default, and any other coordinate kind throws NotSupportedException. The 3D
    /// test comes before the 2D one, so a coordinate implementing both keeps its Z. A TCoordinate
    /// that the new coordinate can't be cast to throws InvalidCastException.
    /// </summary>
    private static TCoordinate _DeepClone(TCoordinate Coordinate)
    {
        if (Coordinate is null)
        {
            return default;
        }

        Interfaces.IReadOnlyCoordinate returnValue;

        if (Coordinate is Interfaces.IReadOnlyCoordinate3D coordinate3D)
        {
            // Copies the axis values into a new struct, so the clone shares no coordinate object
            // with the source.
            returnValue = new Coordinate3D(coordinate3D.X, coordinate3D.Y, coordinate3D.Z);
        }
        else if (Coordinate is Interfaces.IReadOnlyCoordinate2D coordinate2D)
        {
            returnValue = new Coordinate2D(coordinate2D.X, coordinate2D.Y);
        }
        else
        {
            throw new System.NotSupportedException();
        }

        return (TCoordinate)returnValue;
    }

    public TCoordinate Position { get; } = ThrowHelper.AssertArgumentNotNull(Position);

    public TCoordinate Normal { get; } = Normal;

    public int CompareTo(object obj)
    {
        // Orders by hash code, not by coordinates. A null obj hands null to int.CompareTo, which
        // returns 1.
        return GetHashCode().CompareTo(obj?.GetHashCode());
    }

    public Interfaces.IReadOnlyVertex<TCoordinate> DeepClone()
    {
        return new Vertex<TCoordinate>
        (
            _DeepClone(Position),
            _DeepClone(Normal)
        );
    }

    public string ToString(string format, System.IFormatProvider formatProvider)
    {
        var output = new System.Text.StringBuilder();
        var numberFormat = System.Globalization.NumberFormatInfo.GetInstance(formatProvider);
        var separator = numberFormat.NumberGroupSeparator;

        output.Append('<');
        // A missing coordinate prints as { }. Example with invariant culture, a 2D position of 1
        // and 2, and no normal: <{1, 2}, { }>.
        output.Append(Position?.ToString(format, formatProvider) ?? "{ }");
        output.Append(separator);
        output.Append(' ');
        output.Append(Normal?.ToString(format, formatProvider) ?? "{ }");
        output.Append('>');
        
        return output.ToString();
    }

    public bool Equals([System.Diagnostics.CodeAnalysis.AllowNull] Interfaces.IReadOnlyVertex<TCoordinate> other)
    {
        return other is not null
                 && Position.Equals(other.Position)
                 && _CoordinateEqualityComparer.Equals(Normal, other.Normal);
    }

    public bool Equals([System.Diagnostics.CodeAnalysis.AllowNull] Vertex<TCoordinate> other)
    {
        return Equals((Interfaces.IReadOnlyVertex<TCoordinate>)other);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as Interfaces.IReadOnlyVertex<TCoordinate>);
    }

    public bool Equals(object other, System.Collections.IEqualityComparer comparer)
    {
        return other is Interfaces.IReadOnlyVertex<TCoordinate> vertex
            && ((System.Collections.IStructuralEquatable)(Position, Normal)).Equals((vertex.Position, vertex.Normal), comparer);
    }

    public override int GetHashCode()
    {
        // HashCode.Combine is seeded per process, so these values, and the CompareTo order built
        // on them, can differ between runs.
        return System.HashCode.Combine(Position, Normal);
    }

    public int GetHashCode(System.Collections.IEqualityComparer comparer)
    {
        return ((System.Collections.IStructuralEquatable)(Position, Normal)).GetHashCode(comparer);
    }

    public static bool operator ==(Vertex<TCoordinate> left, Vertex<TCoordinate> right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Vertex<TCoordinate> left, Vertex<TCoordinate> right)
    {
        return !(left == right);
    }
}
