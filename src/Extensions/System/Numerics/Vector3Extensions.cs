/*
 * Converts a Vector3 into a read-only 3D coordinate by copying its X, Y and Z into a new
 * Coordinate3D.
 */
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using RensazaCommon.Utilities;

namespace AldeVo.Extensions.System.Numerics {
    public static class Vector3Extensions {
        public static Interfaces.IReadOnlyCoordinate3D ToReadOnlyCoordinate(
            [NotNull] this Vector3 This) =>
            new Coordinate3D(
                ThrowHelper.AssertArgumentNotNull(This).X,
                This.Y,
                This.Z);
    }
}
