/*
 * Converts a read-only 3D coordinate into a System.Numerics Vector3 by copying X, Y and Z,
 * throwing on a null argument.
 */
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using RensazaCommon.Utilities;
using AldeVo.Interfaces;

namespace AldeVo.Extensions {
    public static class IReadOnlyCoordinate3DExtensions {
        public static Vector3 ToVector(
            [NotNull] this IReadOnlyCoordinate3D This) =>
            new Vector3(
                ThrowHelper.AssertArgumentNotNull(This).X,
                This.Y,
                This.Z);
    }
}
