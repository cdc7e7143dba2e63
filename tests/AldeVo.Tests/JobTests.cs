/*
 * Runs each job end to end through Geometry. Coordinates and vertices must compare, hash and
 * format by value, and triangles must index, enumerate and spot equal vertices. Vertex and
 * triangle collections must store each distinct vertex once and refer to it by index, and
 * coordinates must convert to and from System.Numerics vectors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using AldeVo.Extensions;
using AldeVo.Extensions.System.Numerics;
using AldeVo.Factories;
using AldeVo.Interfaces;
using Xunit;

namespace AldeVo.Tests {

    /// <summary>
    /// One test for each job in the jobs list, through Geometry and the extension methods.
    /// </summary>
    public class JobTests {

        [Fact]
        public void Coordinates_CompareByValue_AndFormat() {
            // The two coordinates are made separately, so the checks below test value equality
            // rather than reference identity.
            IReadOnlyCoordinate2D a = Geometry.GetReadOnlyCoordinate2D(1, 2);
            IReadOnlyCoordinate2D b = Geometry.GetReadOnlyCoordinate2D(1, 2);

            Assert.True(a.Equals(b));
            Assert.False(a.Equals(Geometry.GetReadOnlyCoordinate2D(1, 3)));
            Assert.False(Geometry.GetReadOnlyCoordinate3D(1, 2, 3).Equals(Geometry.GetReadOnlyCoordinate3D(1, 2, 4)));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            Assert.Equal(0, a.CompareTo(b));
            // The test expects X to decide first: 2 > 1 outweighs Y being 1 < 2.
            Assert.True(Geometry.GetReadOnlyCoordinate2D(2, 1).CompareTo(Geometry.GetReadOnlyCoordinate2D(1, 2)) > 0);
            // X ties at 1, so Y (2 < 3) decides the order even though Z is 3 > 1.
            Assert.True(Geometry.GetReadOnlyCoordinate3D(1, 2, 3).CompareTo(Geometry.GetReadOnlyCoordinate3D(1, 3, 1)) < 0);
            // These overloads take a comparer, as the IStructuralEquatable and
            // IStructuralComparable members do, and the StructuralComparisons comparers below call
            // those members.
            Assert.True(a.Equals(b, EqualityComparer<object>.Default));
            Assert.Equal(0, a.CompareTo(b, Comparer<object>.Default));
            Assert.True(StructuralComparisons.StructuralEqualityComparer.Equals(a, b));
            Assert.True(StructuralComparisons.StructuralComparer.Compare(a, Geometry.GetReadOnlyCoordinate2D(1, 3)) < 0);
            // The format string applies to each component, and the components are joined by ", "
            // inside braces.
            Assert.Equal("{1.0, 2.0}", a.ToString("F1", CultureInfo.InvariantCulture));
            Assert.Equal("{1.0, 2.0, 3.0}", Geometry.GetReadOnlyCoordinate3D(1, 2, 3).ToString("F1", CultureInfo.InvariantCulture));
        }

        [Fact]
        public void Vertices_CompareByPositionAndNormal() {
            IReadOnlyVertex<IReadOnlyCoordinate3D> vertex = Geometry.GetReadOnlyVertex3D(1, 2, 3);

            Assert.True(vertex.Equals(Geometry.GetReadOnlyVertex3D(1, 2, 3)));
            Assert.Equal(vertex.GetHashCode(), Geometry.GetReadOnlyVertex3D(1, 2, 3).GetHashCode());
            // This compares the same position with normal (0, 0, 1) against the same position with
            // no normal, so the normal takes part in equality.
            Assert.False(vertex.Equals(Geometry.GetReadOnlyVertex3D(1, 2, 3, 0, 0, 1)));
            IReadOnlyVertex<IReadOnlyCoordinate3D> other = Geometry.GetReadOnlyVertex3D(4, 5, 6);
            Assert.Equal(0, vertex.CompareTo(Geometry.GetReadOnlyVertex3D(1, 2, 3)));
            Assert.Equal(-vertex.CompareTo(other), other.CompareTo(vertex));
            Assert.True(StructuralComparisons.StructuralEqualityComparer.Equals(vertex, Geometry.GetReadOnlyVertex3D(1, 2, 3)));
            // The general factory, given a position and a normal coordinate, must equal the 2D
            // shortcut given the four numbers.
            Assert.True(Geometry.GetReadOnlyVertex(Geometry.GetReadOnlyCoordinate2D(1, 2), Geometry.GetReadOnlyCoordinate2D(0, 1))
                .Equals(Geometry.GetReadOnlyVertex2D(1, 2, 0, 1)));
            Assert.Throws<ArgumentNullException>(() => Geometry.GetReadOnlyVertex<IReadOnlyCoordinate2D>(null));
        }

        [Fact]
        public void Triangles_IndexEnumerateAndDetectDegenerates() {
            var a = Geometry.GetReadOnlyVertex3D(0, 0, 0);
            var b = Geometry.GetReadOnlyVertex3D(1, 0, 0);
            var c = Geometry.GetReadOnlyVertex3D(0, 1, 0);
            ITriangle<IReadOnlyCoordinate3D> triangle = Geometry.GetTriangle(a, b, c);

            Assert.True(triangle[1].Equals(b));
            Assert.True(triangle.SequenceEqual(new[] { a, b, c }));
            Assert.Equal(3, triangle.Count);
            Assert.False(triangle.IsDegenerate);
            Assert.True(triangle.Equals(Geometry.GetTriangle(a, b, c)));
            // The same three vertices in rotated order count as a different triangle, so vertex
            // order matters.
            Assert.False(triangle.Equals(Geometry.GetTriangle(b, c, a)));

            // Two vertices made separately but equal make a degenerate triangle, which a triangle
            // collection refuses.
            ITriangle<IReadOnlyCoordinate3D> degenerate = Geometry.GetTriangle(a, Geometry.GetReadOnlyVertex3D(0, 0, 0), b);
            // Degeneracy follows vertex equality, not reference identity.
            Assert.True(degenerate.IsDegenerate);
            Assert.False(Geometry.GetTriangleCollection<IReadOnlyCoordinate3D>().Add(degenerate));
            // Add returns false for a degenerate triangle, but building a collection from one
            // throws instead.
            Assert.Throws<InvalidOperationException>(() => Geometry.GetTriangleCollection(new[] { degenerate }));
        }

        [Fact]
        public void VertexCollection_StoresEachDistinctVertexOnce() {
            var a = Geometry.GetReadOnlyVertex2D(0, 0);
            var b = Geometry.GetReadOnlyVertex2D(1, 0);
            // The third vertex equals a but is a separate object.
            var collection = Geometry.GetVertexCollection(new[] { a, b, Geometry.GetReadOnlyVertex2D(0, 0) });

            Assert.True(collection.Add(Geometry.GetReadOnlyVertex2D(1, 0)));
            // Worked example: a gets index 0 and b gets 1; the copy of a reuses 0, and the added
            // copy of b reuses 1.
            Assert.Equal(new uint[] { 0, 1, 0, 1 }, collection.Indices);
            Assert.Equal(2u, collection.DistinctVertices.Count);
            // Enumeration follows the index list, so each stored vertex comes back once for every
            // index that refers to it.
            Assert.True(collection.SequenceEqual(new[] { a, b, a, b }));
            // Count here is the int count of referenced vertices, four, while
            // DistinctVertices.Count is a uint, two.
            Assert.Equal(4, collection.Count);
        }

        [Fact]
        public void TriangleCollection_StoresASharedVertexOnce() {
            var a = Geometry.GetReadOnlyVertex3D(0, 0, 0);
            var b = Geometry.GetReadOnlyVertex3D(1, 0, 0);
            var c = Geometry.GetReadOnlyVertex3D(0, 1, 0);
            var d = Geometry.GetReadOnlyVertex3D(1, 1, 0);
            // The six vertices are read as two triangles; the fourth is a new object equal to b,
            // and the sixth is c itself.
            var collection = Geometry.GetTriangleCollection(new[] { a, b, c, Geometry.GetReadOnlyVertex3D(1, 0, 0), d, c });

            // Worked example: a, b and c take 0, 1 and 2; the copy of b reuses 1; d is new and
            // takes 3; c reuses 2.
            Assert.Equal(new uint[] { 0, 1, 2, 1, 3, 2 }, collection.Indices);
            Assert.Equal(4u, collection.DistinctVertices.Count);
            Assert.Equal(2u, collection.Count);
            // The second triangle is expected back as (b, d, c), from indices 1, 3 and 2.
            Assert.True(collection.Shapes.SequenceEqual(new[] { Geometry.GetTriangle(a, b, c), Geometry.GetTriangle(b, d, c) }));
        }

        [Fact]
        public void VectorConversion_RoundTrips() {
            Assert.Equal(new Vector2(1, 2), Geometry.GetReadOnlyCoordinate2D(1, 2).ToVector());
            Assert.Equal(new Vector3(1, 2, 3), Geometry.GetReadOnlyCoordinate3D(1, 2, 3).ToVector());
            Assert.True(new Vector2(1, 2).ToReadOnlyCoordinate().Equals(Geometry.GetReadOnlyCoordinate2D(1, 2)));
            Assert.True(new Vector3(1, 2, 3).ToReadOnlyCoordinate().Equals(Geometry.GetReadOnlyCoordinate3D(1, 2, 3)));
            Assert.Throws<ArgumentNullException>(() => ((IReadOnlyCoordinate2D)null).ToVector());
            Assert.Throws<ArgumentNullException>(() => ((IReadOnlyCoordinate3D)null).ToVector());
        }

    }

}
