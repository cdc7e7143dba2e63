/*
 * Holds an immutable triple of floats with value equality, lexicographic ordering by X, then Y,
 * then Z, and two text forms. Comparisons and equality take any IReadOnlyCoordinate3D, so equal
 * axes from another implementation count as equal. The object overloads return 1 or false for
 * anything that is not such a coordinate, including null, so null sorts before every coordinate.
 */
namespace AldeVo;

internal readonly struct Coordinate3D(float X, float Y, float Z) :
    Interfaces.IReadOnlyCoordinate3D,
    System.IComparable<Coordinate3D>,
    System.IComparable<Interfaces.IReadOnlyCoordinate3D>,
    System.IEquatable<Coordinate3D>,
    System.IEquatable<Interfaces.IReadOnlyCoordinate3D>
{
    public float X { get; } = X;

    public float Y { get; } = Y;

    public float Z { get; } = Z;

    /// <summary>
    /// Objects that are not coordinates return 1 without the comparer being called. The comparer
    /// must not be null, and it receives the axes one at a time, X first.
    /// </summary>
    public int CompareTo(object other, System.Collections.IComparer comparer)
    {
        if (other is not Interfaces.IReadOnlyCoordinate3D coord)
        {
            return 1;
        }

        // The three-element ValueTuple walks X, Y and Z in turn through the comparer and returns
        // the first nonzero result.
        return ((System.Collections.IStructuralComparable)(X, Y, Z)).CompareTo((coord.X, coord.Y, coord.Z), comparer);
    }

    public bool Equals(object other, System.Collections.IEqualityComparer comparer)
    {
        return other is Interfaces.IReadOnlyCoordinate3D coord
            && ((System.Collections.IStructuralEquatable)(X, Y, Z)).Equals((coord.X, coord.Y, coord.Z), comparer);
    }

    public int GetHashCode(System.Collections.IEqualityComparer comparer)
    {
        return ((System.Collections.IStructuralEquatable)(X, Y, Z)).GetHashCode(comparer);
    }

    public int CompareTo(object obj)
    {
        if (obj is Interfaces.IReadOnlyCoordinate3D other)
        {
            return (X, Y, Z).CompareTo((other.X, other.Y, other.Z));
        }
        return 1;
    }

    public string ToString(string format, System.IFormatProvider formatProvider)
    {
        var output = new System.Text.StringBuilder();
        var numberFormat = System.Globalization.NumberFormatInfo.GetInstance(formatProvider);
        // A null provider makes GetInstance fall back to the current culture. Example with
        // invariant culture, format F0 and axes 1, 2 and 3: {1, 2, 3}.
        var separator = numberFormat.NumberGroupSeparator;

        output.Append('{');
        output.Append(X.ToString(format, formatProvider));
        output.Append(separator);
        output.Append(' ');
        output.Append(Y.ToString(format, formatProvider));
        output.Append(separator);
        output.Append(' ');
        output.Append(Z.ToString(format, formatProvider));
        output.Append('}');
        
        return output.ToString();
    }

    public override string ToString()
    {
        return $"{{ X: {X}, Y: {Y}, Z: {Z} }}";
    }

    public bool Equals([System.Diagnostics.CodeAnalysis.AllowNull] Coordinate3D other)
    {
        // The struct is boxed into the interface, so from here the null check in the next overload
        // always passes.
        return Equals((Interfaces.IReadOnlyCoordinate3D)other);
    }

    public bool Equals([System.Diagnostics.CodeAnalysis.AllowNull] Interfaces.IReadOnlyCoordinate3D other)
    {
        // Each axis uses float.Equals, so NaN matches NaN and 0 matches -0. The equality operators
        // inherit both rules.
        return other is not null && X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
    }

    public int CompareTo([System.Diagnostics.CodeAnalysis.AllowNull] Coordinate3D other)
    {
        // Example: {1, 5, 0} is less than {1, 5, 2} because X and Y tie and Z decides.
        return (X, Y, Z).CompareTo((other.X, other.Y, other.Z));
    }

    public int CompareTo([System.Diagnostics.CodeAnalysis.AllowNull] Interfaces.IReadOnlyCoordinate3D other)
    {
        return other is null ? 1 : (X, Y, Z).CompareTo((other.X, other.Y, other.Z));
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as Interfaces.IReadOnlyCoordinate3D);
    }

    public override int GetHashCode()
    {
        // Nesting the two-argument combine folds X and Y together first, then mixes in Z.
        return RensazaCommon.Utilities.SystemNumerics.CombineHashes(RensazaCommon.Utilities.SystemNumerics.CombineHashes(X.GetHashCode(), Y.GetHashCode()), Z.GetHashCode());
    }

    public static bool operator ==(Coordinate3D left, Coordinate3D right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Coordinate3D left, Coordinate3D right)
    {
        return !(left == right);
    }

    public static bool operator <(Coordinate3D left, Coordinate3D right)
    {
        // All four ordering operators call the typed CompareTo, so they follow the same X, Y, Z
        // order.
        return left.CompareTo(right) < 0;
    }

    public static bool operator <=(Coordinate3D left, Coordinate3D right)
    {
        return left.CompareTo(right) <= 0;
    }

    public static bool operator >(Coordinate3D left, Coordinate3D right)
    {
        return left.CompareTo(right) > 0;
    }

    public static bool operator >=(Coordinate3D left, Coordinate3D right)
    {
        return left.CompareTo(right) >= 0;
    }
}
