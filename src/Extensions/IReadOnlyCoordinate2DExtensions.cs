/*
 * Converts a read-only 2D coordinate into a System.Numerics Vector2 by copying X and Y, throwing
 * on a null argument.
 */
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using RensazaCommon.Utilities;
using AldeVo.Interfaces;

namespace AldeVo.Extensions {
    public static class IReadOnlyCoordinate2DExtensions {
        public static Vector2 ToVector(
            [NotNull] this IReadOnlyCoordinate2D This) =>
            new Vector2(
                ThrowHelper.AssertArgumentNotNull(This).X,
                This.Y);
    }
}
