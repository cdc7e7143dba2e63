/*
 * Pins down the rules the jobs rest on. Collections built from distinct vertices and an index list
 * keep reusing those vertices on Add, triangles are read three vertices at a time, and read-only
 * collections answer Add with false. Null and out-of-range input either returns false or throws,
 * and vertices format a missing normal and deep clone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AldeVo.Collections.Interfaces;
using AldeVo.Factories;
using AldeVo.Interfaces;
using Xunit;

namespace AldeVo.Tests {

    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests {

        /// <summary>
        /// These are the corners of a unit square in the z = 0 plane; tests add separately made
        /// equal copies to check reuse by value.
        /// </summary>
        private static readonly IReadOnlyVertex<IReadOnlyCoordinate3D>
            _A = Geometry.GetReadOnlyVertex3D(0, 0, 0),
            _B = Geometry.GetReadOnlyVertex3D(1, 0, 0),
            _C = Geometry.GetReadOnlyVertex3D(0, 1, 0),
            _D = Geometry.GetReadOnlyVertex3D(1, 1, 0);

        [Fact]
        public void EditableCollectionsFromDistinctVerticesAndIndices_ReuseTheirVerticesOnAdd() {
            IVertexCollection<IReadOnlyCoordinate3D> vertices = Geometry.GetVertexCollection(new[] { _A, _B, _C }, new uint[] { 0, 1, 2 });
            // The new vertex equals _B, so it reuses index 1 and the distinct count stays at 3.
            Assert.True(vertices.Add(Geometry.GetReadOnlyVertex3D(1, 0, 0)));
            Assert.Equal(new uint[] { 0, 1, 2, 1 }, vertices.Indices);
            Assert.Equal(3u, vertices.DistinctVertices.Count);

            // A second collection made from the first one's distinct vertices and index list must
            // reuse them in the same way.
            IVertexCollection<IReadOnlyCoordinate3D> copied = Geometry.GetVertexCollection(vertices.DistinctVertices, vertices.Indices);
            // _C already sits at index 2, so 2 is appended and the distinct vertices stay the
            // same.
            Assert.True(copied.Add(_C));
            Assert.Equal(new uint[] { 0, 1, 2, 1, 2 }, copied.Indices);
            Assert.Equal(3u, copied.DistinctVertices.Count);

            ITriangleCollection<IReadOnlyCoordinate3D> triangles = Geometry.GetTriangleCollection(new[] { _A, _B, _C }, new uint[] { 0, 1, 2 });
            // Worked example: the copy of _B reuses 1, _D is new and takes 3, and _C reuses 2.
            Assert.True(triangles.Add(Geometry.GetTriangle(Geometry.GetReadOnlyVertex3D(1, 0, 0), _D, _C)));
            Assert.Equal(new uint[] { 0, 1, 2, 1, 3, 2 }, triangles.Indices);

            ITriangleCollection<IReadOnlyCoordinate3D> copiedTriangles = Geometry.GetTriangleCollection(triangles.DistinctVertices, triangles.Indices);
            // Worked example: _A reuses 0, _D reuses 3 and _C reuses 2, so the distinct count
            // stays at 4 while the triangle count grows to 3.
            Assert.True(copiedTriangles.Add(Geometry.GetTriangle(_A, _D, _C)));
            Assert.Equal(new uint[] { 0, 1, 2, 1, 3, 2, 0, 3, 2 }, copiedTriangles.Indices);
            Assert.Equal(4u, copiedTriangles.DistinctVertices.Count);
            Assert.Equal(3u, copiedTriangles.Count);
        }

        /// <summary>
        /// Seven and eight vertices leave one and two vertices over after the full triangles.
        /// </summary>
        [Theory]
        [InlineData(7)]
        [InlineData(8)]
        public void TrianglesReadThreeVerticesAtATime_DropLeftoverVertices(int VertexCount) {
            // Each vertex gets its own X, so all of them are distinct.
            IEnumerable<IReadOnlyVertex<IReadOnlyCoordinate2D>> vertices = Enumerable.Range(0, VertexCount)
                .Select(i => Geometry.GetReadOnlyVertex2D(i, i * i));

            IReadOnlyTriangleCollection<IReadOnlyCoordinate2D> triangles = Geometry.GetReadOnlyTriangleCollection(vertices);

            // Worked example: 7 / 3 and 8 / 3 both give 2 triangles. The 6 distinct vertices
            // belong only to those full triangles, so the one or two leftover vertices are not
            // stored.
            Assert.Equal(2u, triangles.Count);
            Assert.Equal(6u, triangles.DistinctVertices.Count);
        }

        [Fact]
        public void ReadOnlyCollections_RefuseAdd() {
            var vertexCollections = new[] {
                Geometry.GetReadOnlyVertexCollection(new[] { _A }),
                Geometry.GetReadOnlyVertexCollection(new[] { _A }, new uint[] { 0 }),
            };
            // Declaring the loop variable as the editable interface lets the test call Add on the
            // read-only collections.
            foreach (IVertexCollection<IReadOnlyCoordinate3D> collection in vertexCollections) {
                Assert.True(collection.IsReadOnly);
                // Add answers false rather than throwing, and the index list keeps its single
                // entry.
                Assert.False(collection.Add(_B));
                Assert.Single(collection.Indices);
            }

            var triangleCollections = new[] {
                Geometry.GetReadOnlyTriangleCollection(new[] { Geometry.GetTriangle(_A, _B, _C) }),
                Geometry.GetReadOnlyTriangleCollection(new[] { _A, _B, _C }, new uint[] { 0, 1, 2 }),
            };
            foreach (ITriangleCollection<IReadOnlyCoordinate3D> collection in triangleCollections) {
                Assert.False(collection.Add(Geometry.GetTriangle(_B, _C, _D)));
                Assert.Equal(1u, collection.Count);
            }
        }

        [Fact]
        public void NullInput_IsRefusedOrThrown() {
            // Add refuses null by returning false, but a null in a constructor's input throws,
            // whether it is one element or the whole sequence.
            Assert.False(Geometry.GetVertexCollection<IReadOnlyCoordinate3D>().Add(null));
            Assert.Throws<ArgumentNullException>(() => Geometry.GetVertexCollection(new[] { _A, null }));
            Assert.Throws<ArgumentNullException>(() => Geometry.GetVertexCollection((IEnumerable<IReadOnlyVertex<IReadOnlyCoordinate3D>>)null));

            Assert.False(Geometry.GetTriangleCollection<IReadOnlyCoordinate3D>().Add(null));
            // The triangle collection reports a null triangle with InvalidOperationException, not
            // ArgumentNullException.
            Assert.Throws<InvalidOperationException>(() => Geometry.GetTriangleCollection(new ITriangle<IReadOnlyCoordinate3D>[] { null }));
        }

        [Fact]
        public void TriangleIndexer_OutsideZeroToTwo_Throws() {
            ITriangle<IReadOnlyCoordinate3D> triangle = Geometry.GetTriangle(_A, _B, _C);

            Assert.True(triangle[2].Equals(_C));
            // Valid indices run from 0 to 2, so 3 is the first index outside the range.
            Assert.Throws<ArgumentOutOfRangeException>(() => triangle[3]);
        }

        [Fact]
        public void Vertex_FormatsAMissingNormal_AndDeepClonesToAnEqualVertex() {
            // A vertex without a normal prints empty braces where the normal would go.
            Assert.Equal("<{1, 2}, { }>", Geometry.GetReadOnlyVertex2D(1, 2).ToString(null, CultureInfo.InvariantCulture));
            Assert.Equal("<{1, 2}, {0, 1}>", Geometry.GetReadOnlyVertex2D(1, 2, 0, 1).ToString(null, CultureInfo.InvariantCulture));

            IReadOnlyVertex<IReadOnlyCoordinate3D> vertex = Geometry.GetReadOnlyVertex3D(1, 2, 3, 0, 0, 1);
            IReadOnlyVertex<IReadOnlyCoordinate3D> clone = vertex.DeepClone();
            Assert.True(clone.Equals(vertex));
            // The clone is equal but does not share the Position object, so it holds its own
            // coordinates.
            Assert.NotSame(vertex.Position, clone.Position);

            IReadOnlyVertex<IReadOnlyCoordinate2D> withoutNormal = Geometry.GetReadOnlyVertex2D(1, 2).DeepClone();
            Assert.True(withoutNormal.Equals(Geometry.GetReadOnlyVertex2D(1, 2)));
            // A missing normal stays null through the clone.
            Assert.Null(withoutNormal.Normal);

            // A caller's own coordinate type can't hold the rebuilt coordinate: that is a cast error.
            IReadOnlyVertex<UserCoordinate> userVertex = Geometry.GetReadOnlyVertex(new UserCoordinate(1, 2, 3));
            Assert.Throws<InvalidCastException>(() => userVertex.DeepClone());
        }

        /// <summary>
        /// Its members return fixed values; the test uses it only as a coordinate type of the
        /// caller's own.
        /// </summary>
        private sealed class UserCoordinate(float X, float Y, float Z) : IReadOnlyCoordinate3D {
            public float X { get; } = X;
            public float Y { get; } = Y;
            public float Z { get; } = Z;
            public int CompareTo(object Other) => 0;
            public int CompareTo(object Other, IComparer Comparer) => 0;
            public bool Equals(object Other, IEqualityComparer Comparer) => false;
            public int GetHashCode(IEqualityComparer Comparer) => 0;
            public string ToString(string Format, IFormatProvider FormatProvider) => "";
        }

    }

}
