/*
 * Static factory that builds coordinates, vertices, triangles and vertex or triangle collections
 * while returning only their interfaces, so callers never name the concrete types. The read-only
 * collection factories pass true as the read-only flag and the writable ones pass false, over the
 * same constructors. Overloads take either an enumerable of shapes or vertices, or a ready-made
 * pair of distinct vertices plus an index list.
 */
using System.Collections.Generic;
using RensazaCommon.Collections.Interfaces;
using AldeVo.Shapes;
using AldeVo.Interfaces;
using AldeVo.Collections;
using AldeVo.Collections.Interfaces;

namespace AldeVo.Factories {

    public static class Geometry {

        public static IReadOnlyCoordinate2D GetReadOnlyCoordinate2D(

            float XPlaneCoordinate,
            float YPlaneCoordinate)
            => new Coordinate2D(XPlaneCoordinate, YPlaneCoordinate);

        public static IReadOnlyCoordinate3D GetReadOnlyCoordinate3D(

            float XPlaneCoordinate,
            float YPlaneCoordinate,
            float ZPlaneCoordinate)
            => new Coordinate3D(XPlaneCoordinate, YPlaneCoordinate, ZPlaneCoordinate);

        /// <summary>
        /// Normal defaults to default(TCoordinate), which is null when the coordinate type is a
        /// reference type, giving a vertex with no normal.
        /// </summary>
        public static IReadOnlyVertex<TCoordinate> GetReadOnlyVertex<TCoordinate>(

            TCoordinate Position,
            TCoordinate Normal = default)
            where TCoordinate : IReadOnlyCoordinate
            => new Vertex<TCoordinate>(Position, Normal);

        /// <summary>
        /// Position-only vertex; the normal is passed as null.
        /// </summary>
        public static IReadOnlyVertex<IReadOnlyCoordinate2D> GetReadOnlyVertex2D(

            float X,
            float Y)
            => new Vertex<IReadOnlyCoordinate2D>(GetReadOnlyCoordinate2D(X, Y), null);

        /// <summary>
        /// The normal is stored as a second 2D coordinate built from XNormal and YNormal.
        /// </summary>
        public static IReadOnlyVertex<IReadOnlyCoordinate2D> GetReadOnlyVertex2D(

            float X,
            float Y,

            float XNormal,
            float YNormal)
            => new Vertex<IReadOnlyCoordinate2D>(
                GetReadOnlyCoordinate2D(X, Y),
                GetReadOnlyCoordinate2D(XNormal, YNormal));

        public static IReadOnlyVertex<IReadOnlyCoordinate3D> GetReadOnlyVertex3D(

            float X,
            float Y,
            float Z)
            => new Vertex<IReadOnlyCoordinate3D>(GetReadOnlyCoordinate3D(X, Y, Z), null);

        /// <summary>
        /// Same as the 2D overload with a normal, with the normal built as a 3D coordinate from the
        /// three normal components.
        /// </summary>
        public static IReadOnlyVertex<IReadOnlyCoordinate3D> GetReadOnlyVertex3D(

            float X,
            float Y,
            float Z,

            float XNormal,
            float YNormal,
            float ZNormal)
            => new Vertex<IReadOnlyCoordinate3D>(
                GetReadOnlyCoordinate3D(X, Y, Z),
                GetReadOnlyCoordinate3D(XNormal, YNormal, ZNormal));

        public static ITriangle<TCoordinate> GetTriangle<TCoordinate>(

            IReadOnlyVertex<TCoordinate> VertexA,
            IReadOnlyVertex<TCoordinate> VertexB,
            IReadOnlyVertex<TCoordinate> VertexC)
            where TCoordinate : IReadOnlyCoordinate
            => new Triangle<TCoordinate>(VertexA, VertexB, VertexC);

        public static IReadOnlyVertexCollection<TCoordinate> GetReadOnlyVertexCollection<TCoordinate>(

            IEnumerable<IReadOnlyVertex<TCoordinate>> Vertices)
            where TCoordinate : IReadOnlyCoordinate
            => new VertexCollection<TCoordinate>(Vertices, true);

        public static IReadOnlyVertexCollection<TCoordinate> GetReadOnlyVertexCollection<TCoordinate>(
            IReadOnlyContiguousCollection<IReadOnlyVertex<TCoordinate>> DistinctVertices,
            IReadOnlyContiguousCollection<uint> Indices)
            where TCoordinate : IReadOnlyCoordinate
            => new VertexCollection<TCoordinate>(DistinctVertices, Indices, true);

        public static IReadOnlyVertexCollection<TCoordinate> GetReadOnlyVertexCollection<TCoordinate>(
            IReadOnlyVertex<TCoordinate>[] DistinctVertices,
            uint[] Indices)
            where TCoordinate : IReadOnlyCoordinate
            => new VertexCollection<TCoordinate>(DistinctVertices, Indices, true);

        public static IVertexCollection<TCoordinate> GetVertexCollection<TCoordinate>()
            where TCoordinate : IReadOnlyCoordinate
            => new VertexCollection<TCoordinate>();

        public static IVertexCollection<TCoordinate> GetVertexCollection<TCoordinate>(

            IEnumerable<IReadOnlyVertex<TCoordinate>> Vertices)
            where TCoordinate : IReadOnlyCoordinate
            => new VertexCollection<TCoordinate>(Vertices, false);

        public static IVertexCollection<TCoordinate> GetVertexCollection<TCoordinate>(
            IReadOnlyContiguousCollection<IReadOnlyVertex<TCoordinate>> DistinctVertices,
            IReadOnlyContiguousCollection<uint> Indices)
            where TCoordinate : IReadOnlyCoordinate
            => new VertexCollection<TCoordinate>(DistinctVertices, Indices, false);

        public static IVertexCollection<TCoordinate> GetVertexCollection<TCoordinate>(
            IReadOnlyVertex<TCoordinate>[] DistinctVertices,
            uint[] Indices)
            where TCoordinate : IReadOnlyCoordinate
            => new VertexCollection<TCoordinate>(DistinctVertices, Indices, false);

        /// <summary>
        /// Every triangle still goes through Add before the read-only flag takes effect, so a null
        /// or degenerate triangle throws InvalidOperation.
        /// </summary>
        public static IReadOnlyTriangleCollection<TCoordinate> GetReadOnlyTriangleCollection<TCoordinate>(

            IEnumerable<ITriangle<TCoordinate>> Triangles)
            where TCoordinate : IReadOnlyCoordinate
            => new TriangleCollection<TCoordinate>(Triangles, true);

        /// <summary>
        /// Vertices are taken in groups of three to form triangles; a trailing group of one or two
        /// vertices is dropped, and a degenerate group throws.
        /// </summary>
        public static IReadOnlyTriangleCollection<TCoordinate> GetReadOnlyTriangleCollection<TCoordinate>(

            IEnumerable<IReadOnlyVertex<TCoordinate>> Vertices)
            where TCoordinate : IReadOnlyCoordinate
            => new TriangleCollection<TCoordinate>(Vertices, true);

        /// <summary>
        /// Copies both collections into exact-size arrays; since the instance is read-only, no
        /// vertex lookup map is built and Add always returns false.
        /// </summary>
        public static IReadOnlyTriangleCollection<TCoordinate> GetReadOnlyTriangleCollection<TCoordinate>(
            IReadOnlyContiguousCollection<IReadOnlyVertex<TCoordinate>> DistinctVertices,
            IReadOnlyContiguousCollection<uint> Indices)
            where TCoordinate : IReadOnlyCoordinate
            => new TriangleCollection<TCoordinate>(DistinctVertices, Indices, true);

        /// <summary>
        /// Same as the previous overload, but copies from plain arrays; the index values are copied
        /// as given.
        /// </summary>
        public static IReadOnlyTriangleCollection<TCoordinate> GetReadOnlyTriangleCollection<TCoordinate>(
            IReadOnlyVertex<TCoordinate>[] DistinctVertices,
            uint[] Indices)
            where TCoordinate : IReadOnlyCoordinate
            => new TriangleCollection<TCoordinate>(DistinctVertices, Indices, true);

        /// <summary>
        /// Empty, growable collection that starts with no vertices or indices.
        /// </summary>
        public static ITriangleCollection<TCoordinate> GetTriangleCollection<TCoordinate>()
            where TCoordinate : IReadOnlyCoordinate
            => new TriangleCollection<TCoordinate>();

        public static ITriangleCollection<TCoordinate> GetTriangleCollection<TCoordinate>(

            IEnumerable<ITriangle<TCoordinate>> Triangles)
            where TCoordinate : IReadOnlyCoordinate
            => new TriangleCollection<TCoordinate>(Triangles, false);

        public static ITriangleCollection<TCoordinate> GetTriangleCollection<TCoordinate>(

            IEnumerable<IReadOnlyVertex<TCoordinate>> Vertices)
            where TCoordinate : IReadOnlyCoordinate
            => new TriangleCollection<TCoordinate>(Vertices, false);

        /// <summary>
        /// Because the result is writable, the copied indices are used to rebuild the vertex map,
        /// so later Add calls reuse the indices of vertices already present.
        /// </summary>
        public static ITriangleCollection<TCoordinate> GetTriangleCollection<TCoordinate>(
            IReadOnlyContiguousCollection<IReadOnlyVertex<TCoordinate>> DistinctVertices,
            IReadOnlyContiguousCollection<uint> Indices)
            where TCoordinate : IReadOnlyCoordinate
            => new TriangleCollection<TCoordinate>(DistinctVertices, Indices, false);

        /// <summary>
        /// Array form of the previous overload, also writable and with the vertex map rebuilt from
        /// the copied indices.
        /// </summary>
        public static ITriangleCollection<TCoordinate> GetTriangleCollection<TCoordinate>(
            IReadOnlyVertex<TCoordinate>[] DistinctVertices,
            uint[] Indices)
            where TCoordinate : IReadOnlyCoordinate
            => new TriangleCollection<TCoordinate>(DistinctVertices, Indices, false);

    }

}
