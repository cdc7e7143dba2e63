/*
 * Holds an immutable pair of floats and gives it value equality, ordering and two text forms.
 * Equality and ordering accept any IReadOnlyCoordinate2D, not only this struct, so a coordinate
 * from another implementation with the same X and Y counts as equal. Ordering is lexicographic, X
 * first and then Y. The typed, object and interface overloads and the operators all end in either
 * a tuple comparison or the interface Equals.
 */
namespace AldeVo;

internal readonly struct Coordinate2D(float X, float Y) : Interfaces.IReadOnlyCoordinate2D
{
    public float X { get; } = X;

    public float Y { get; } = Y;

    /// <summary>
    /// Objects that are not coordinates return 1 without the comparer being called. The comparer
    /// must not be null, and it receives the axes one at a time, X first.
    /// </summary>
    public int CompareTo(object other, System.Collections.IComparer comparer)
    {
        if (other is not Interfaces.IReadOnlyCoordinate2D coord)
        {
            return 1;
        }

        // Wrapping the axes in a ValueTuple hands the element-by-element walk to its
        // IStructuralComparable code, which stops at the first axis the comparer finds unequal.
        return ((System.Collections.IStructuralComparable)(X, Y)).CompareTo((coord.X, coord.Y), comparer);
    }

    public bool Equals(object other, System.Collections.IEqualityComparer comparer)
    {
        return other is Interfaces.IReadOnlyCoordinate2D coord
            && ((System.Collections.IStructuralEquatable)(X, Y)).Equals((coord.X, coord.Y), comparer);
    }

    public int GetHashCode(System.Collections.IEqualityComparer comparer)
    {
        return ((System.Collections.IStructuralEquatable)(X, Y)).GetHashCode(comparer);
    }

    public int CompareTo(object obj)
    {
        if (obj is Interfaces.IReadOnlyCoordinate2D other)
        {
            return (X, Y).CompareTo((other.X, other.Y));
        }
        return 1;
    }

    public string ToString(string format, System.IFormatProvider formatProvider)
    {
        var output = new System.Text.StringBuilder();
        var numberFormat = System.Globalization.NumberFormatInfo.GetInstance(formatProvider);
        // The provider's number group separator, not a fixed comma, sits between the axes. With
        // invariant culture, format F1 and axes 1.5 and 2, the result is {1.5, 2.0}.
        var separator = numberFormat.NumberGroupSeparator;

        output.Append('{');
        output.Append(X.ToString(format, formatProvider));
        output.Append(separator);
        output.Append(' ');
        output.Append(Y.ToString(format, formatProvider));
        output.Append('}');

        return output.ToString();
    }

    public override string ToString()
    {
        // Interpolation formats each axis with the current culture, so the decimal mark can vary
        // by culture.
        return $"{{ X: {X}, Y: {Y} }}";
    }

    public bool Equals([System.Diagnostics.CodeAnalysis.AllowNull] Coordinate2D other)
    {
        return Equals((Interfaces.IReadOnlyCoordinate2D)other);
    }

    public bool Equals([System.Diagnostics.CodeAnalysis.AllowNull] Interfaces.IReadOnlyCoordinate2D other)
    {
        // float.Equals treats NaN as equal to NaN, unlike ==, so a coordinate holding NaN still
        // matches itself, and the == operator follows this.
        return other is not null && X.Equals(other.X) && Y.Equals(other.Y);
    }

    public int CompareTo([System.Diagnostics.CodeAnalysis.AllowNull] Coordinate2D other)
    {
        // Example: {1, 9} is less than {2, 0} because X decides first, while {1, 2} against {1, 3}
        // falls through to Y and gives a negative result.
        return (X, Y).CompareTo((other.X, other.Y));
    }

    public int CompareTo([System.Diagnostics.CodeAnalysis.AllowNull] Interfaces.IReadOnlyCoordinate2D other)
    {
        return other is null ? 1 : (X, Y).CompareTo((other.X, other.Y));
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as Interfaces.IReadOnlyCoordinate2D);
    }

    public override int GetHashCode()
    {
        return RensazaCommon.Utilities.SystemNumerics.CombineHashes(X.GetHashCode(), Y.GetHashCode());
    }

    public static bool operator ==(Coordinate2D left, Coordinate2D right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Coordinate2D left, Coordinate2D right)
    {
        return !(left == right);
    }

    public static bool operator <(Coordinate2D left, Coordinate2D right)
    {
        return left.CompareTo(right) < 0;
    }

    public static bool operator <=(Coordinate2D left, Coordinate2D right)
    {
        return left.CompareTo(right) <= 0;
    }

    public static bool operator >(Coordinate2D left, Coordinate2D right)
    {
        return left.CompareTo(right) > 0;
    }

    public static bool operator >=(Coordinate2D left, Coordinate2D right)
    {
        return left.CompareTo(right) >= 0;
    }
}
