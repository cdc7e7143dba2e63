/*
 * Stores triangles as an indexed mesh: a list of distinct vertices plus a flat index list in which
 * every three consecutive indices make one triangle. Add looks each vertex up in a dictionary,
 * appends unseen vertices and reuses the index of known ones, then appends the three indices under
 * a lock. Constructors either feed triangles or a flat vertex stream through Add, or copy
 * ready-made vertex and index arrays into exact-size buffers and rebuild the dictionary when
 * writable. Shapes reads the index list in threes to rebuild Triangle objects.
 */
using RensazaCommon.Extensions.System;
using RensazaCommon.Extensions.System.Collections.Generic;
using RensazaCommon.Utilities;
using RensazaCommon.Utilities.Enums;
using AldeVo.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using RensazaCommon.Factories;
using RensazaCommon.Collections.Interfaces;
using RensazaCommon.Collections;
using AldeVo.Collections.Interfaces;
using AldeVo.Shapes;

namespace AldeVo.Collections {
    internal sealed class TriangleCollection<TCoordinate> : ITriangleCollection<TCoordinate> where TCoordinate : IReadOnlyCoordinate {
        /// <summary>
        /// Scratch buffer for the three indices of the triangle being added. It is shared by every
        /// Add call, so it is filled and handed to AddRange inside _GeometryLock, which keeps
        /// concurrent Add calls from interleaving their writes to it.
        /// </summary>
        private readonly uint[] _IndicesBuffer = new uint[3];
        private readonly object _GeometryLock = new object();

        /// <summary>
        /// Maps each stored vertex to its position in _VertexCollection so a vertex shared by
        /// several triangles is stored once and referenced by the same index; lookups rely on the
        /// vertex type's equality and hash code.
        /// </summary>
        private readonly Dictionary<IReadOnlyVertex<TCoordinate>, uint> _VertexMap;

        private readonly IContiguousCollection<uint> _IndexCollection;
        private readonly IContiguousCollection<IReadOnlyVertex<TCoordinate>> _VertexCollection;

        /// <summary>
        /// Backs both collections with arrays sized exactly to the given capacities, so the
        /// array-copying constructors can write straight into GetArray().
        /// </summary>
        private TriangleCollection(uint VerticesCapacity, uint IndicesCapacity, bool IsReadOnly = false) {
            _VertexCollection = CollectionsFactory.WrapArray(new IReadOnlyVertex<TCoordinate>[VerticesCapacity], true);
            _IndexCollection = CollectionsFactory.WrapArray(new uint[IndicesCapacity], false);
            _VertexMap = new Dictionary<IReadOnlyVertex<TCoordinate>, uint>();
            this.IsReadOnly = IsReadOnly;
        }

        public TriangleCollection() {
            _VertexCollection = new ContiguousCollection<IReadOnlyVertex<TCoordinate>>();
            _IndexCollection = new ContiguousCollection<uint>();
            _VertexMap = new Dictionary<IReadOnlyVertex<TCoordinate>, uint>();
        }

        public TriangleCollection(IEnumerable<ITriangle<TCoordinate>> Triangles, bool IsReadOnly = false) : this() {

            // ForEach yields Add's result for each triangle; a false result, meaning a null or
            // degenerate triangle, aborts construction with InvalidOperation.
            foreach (bool added in ThrowHelper.AssertArgumentNotNull(Triangles)
                .ForEach(delegate (ITriangle<TCoordinate> triangle) { return Add(triangle); }))
                if (added == false)
                    ThrowHelper.Throw(ExceptionTypeTarget.InvalidOperation, ThrowHelper.GetMessage(ExceptionMessageTemplate.IncompatibleValue, "Invalid Triangle Value"));

            // Set only after all Add calls, because Add refuses every triangle once IsReadOnly is
            // true.
            this.IsReadOnly = IsReadOnly;

        }

        public TriangleCollection(IEnumerable<IReadOnlyVertex<TCoordinate>> Vertices, bool IsReadOnly = false) : this() {

            // Position within the current group of three; for example 7 vertices give two
            // triangles and the seventh vertex, with no partners, is never added.
            int index = 0;
            // One helper is reused for every triangle; this works because Add reads its three
            // vertices immediately and never keeps the helper itself.
            TriangleHelper tri = new TriangleHelper();


            foreach (IReadOnlyVertex<TCoordinate> vertex in ThrowHelper.AssertArgumentNotNull(Vertices)) {

                switch (index) {

                    case 0:

                        tri.VertexA = vertex;
                        break;

                    case 1:

                        tri.VertexB = vertex;
                        break;

                    case 2:

                        tri.VertexC = vertex;

                        if (Add(tri) == false)
                            ThrowHelper.Throw(ExceptionTypeTarget.InvalidOperation, ThrowHelper.GetMessage(ExceptionMessageTemplate.IncompatibleValue, "Non-Distinct / Degenerate Vertices"));

                        // Reset to -1 so the increment below brings it back to 0 for the next
                        // triangle.
                        index = -1;
                        break;
                }

                index++;

            }

            // Assigned last for the same reason as in the triangle constructor: Add would reject
            // everything if the flag were already set.
            this.IsReadOnly = IsReadOnly;

        }

        /// <summary>
        /// Array lengths are widened to long and range-checked into uint before being used as the
        /// buffer capacities.
        /// </summary>
        public TriangleCollection(IReadOnlyVertex<TCoordinate>[] DistinctVertices, uint[] Indices, bool IsReadOnly = false)
            : this(
                  (uint)((long)ThrowHelper.AssertArgumentNotNull(DistinctVertices).Length).CheckRangeThrow(0L, uint.MaxValue),
                  (uint)((long)ThrowHelper.AssertArgumentNotNull(Indices).Length).CheckRangeThrow(0L, uint.MaxValue),
                  IsReadOnly) {

            DistinctVertices.CopyTo(_VertexCollection.GetArray(), 0);
            Indices.CopyTo(_IndexCollection.GetArray(), 0);

            // A read-only instance never calls Add, so the vertex lookup map is only built when
            // further triangles can be added.
            if (IsReadOnly == false)
                _PopulateVertexMap();

        }

        public TriangleCollection(IReadOnlyContiguousCollection<IReadOnlyVertex<TCoordinate>> DistinctVertices, IReadOnlyContiguousCollection<uint> Indices, bool IsReadOnly = false)
            : this(
                  ThrowHelper.AssertArgumentNotNull(DistinctVertices).Count.CheckRangeThrow(0u, uint.MaxValue),
                  ThrowHelper.AssertArgumentNotNull(Indices).Count.CheckRangeThrow(0u, uint.MaxValue),
                  IsReadOnly) {
            _Copy(DistinctVertices, _VertexCollection.GetArray());
            _Copy(Indices, _IndexCollection.GetArray());
            if (IsReadOnly == false)
                _PopulateVertexMap();
        }

        /// <summary>
        /// Copies element by element up to Source.Count; Dest must be at least that long, which the
        /// capacity passed to the private constructor ensures.
        /// </summary>
        private static void _Copy<T>(IReadOnlyContiguousCollection<T> Source, T[] Dest) {
            for (uint i = 0; i < Source.Count; i++)
                Dest[i] = Source[i];
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void _PopulateVertexMap() {

            // Walks the index list rather than the vertex array, so only referenced vertices enter
            // the map; if equal vertices sit at two positions, the one referenced last wins.
            for (uint i = 0; i < _IndexCollection.Count; i++)
                _VertexMap[_VertexCollection[_IndexCollection[i]]] = _IndexCollection[i];

        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private uint _GetIndex(IReadOnlyVertex<TCoordinate> Vertex) {

            if (_VertexMap.TryGetValue(Vertex, out uint index))
                return index;

            // The new index is the vertex count before appending, e.g. with 4 vertices stored the
            // new one gets index 3.
            index = _VertexCollection.Count;
            _VertexMap.Add(Vertex, index);
            _VertexCollection.Add(Vertex);

            return index;

        }

        public IReadOnlyContiguousCollection<uint> Indices {
            get => _IndexCollection;
        }

        /// <summary>
        /// Number of triangles: every three indices form one, so 9 indices give 3.
        /// </summary>
        uint IReadOnlyShapeCollection<ITriangle<TCoordinate>, TCoordinate>.Count {
            get => Indices.Count / 3;
        }

        public IReadOnlyContiguousCollection<IReadOnlyVertex<TCoordinate>> DistinctVertices {
            get => _VertexCollection;
        }

        /// <summary>
        /// Number of indices, not triangles; 2 triangles give 6.
        /// </summary>
        public int Count => ((IReadOnlyCollection<uint>)Indices).Count;

        public bool Add(ITriangle<TCoordinate> Shape) {

            // Null, degenerate, or read-only cases return false and leave both collections
            // unchanged.
            if (IsReadOnly == false && Shape is object && Shape.IsDegenerate == false) {

                lock (_GeometryLock) {

                    _IndicesBuffer[0] = _GetIndex(Shape.VertexA);
                    _IndicesBuffer[1] = _GetIndex(Shape.VertexB);
                    _IndicesBuffer[2] = _GetIndex(Shape.VertexC);

                    _IndexCollection.AddRange(_IndicesBuffer);

                }

                return true;

            }

            return false;

        }

        public IEnumerator<IReadOnlyVertex<TCoordinate>> GetEnumerator() => VertexCollection<TCoordinate>._GetEnumerator(this);

        public IEnumerable<ITriangle<TCoordinate>> Shapes {

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get {

                // Reads the backing arrays directly and creates a new Triangle for every three
                // indices, so each enumeration returns fresh triangle objects.
                IReadOnlyVertex<TCoordinate>[] vertexArray = _VertexCollection.GetArray();
                uint[] indexArray = _IndexCollection.GetArray();

                for (uint i = 0; i < _IndexCollection.Count; i += 3)
                    yield return new Triangle<TCoordinate>(
                        vertexArray[indexArray[i]],
                        vertexArray[indexArray[i + 1]],
                        vertexArray[indexArray[i + 2]]);

            }

        }

        public bool IsReadOnly { get; }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Mutable triangle used only by the flat-vertex constructor, letting one object carry each
        /// group of three vertices into Add; the indexer accepts 0 to 2 and throws for any other
        /// index.
        /// </summary>
        private sealed class TriangleHelper : ITriangle<TCoordinate> {
            public IReadOnlyVertex<TCoordinate> this[ulong Index] => Index switch {
                0 => VertexA,
                1 => VertexB,
                2 => VertexC,
                _ => throw new InvalidOperationException(),
            };

            public IReadOnlyVertex<TCoordinate> VertexA { get; set; }
            public IReadOnlyVertex<TCoordinate> VertexB { get; set; }
            public IReadOnlyVertex<TCoordinate> VertexC { get; set; }

            public bool IsDegenerate {
                get {
                    return Triangle<TCoordinate>.IsDegenerateSet(VertexA, VertexB, VertexC);
                }
            }

            public int Count => 3;

            public bool Equals([AllowNull] ITriangle<TCoordinate> other) => Triangle<TCoordinate>.Equals(this, other);

            public IEnumerator<IReadOnlyVertex<TCoordinate>> GetEnumerator() {
                yield return VertexA;
                yield return VertexB;
                yield return VertexC;
            }
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
