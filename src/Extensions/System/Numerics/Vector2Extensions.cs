/*
 * Converts a Vector2 into a read-only 2D coordinate by copying its X and Y into a new
 * Coordinate2D.
 */
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using RensazaCommon.Utilities;

namespace AldeVo.Extensions.System.Numerics {
    public static class Vector2Extensions {
        public static Interfaces.IReadOnlyCoordinate2D ToReadOnlyCoordinate(
            [NotNull] this Vector2 This) =>
            new Coordinate2D(
                ThrowHelper.AssertArgumentNotNull(This).X,
                This.Y);
    }
}
