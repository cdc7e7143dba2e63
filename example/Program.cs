/*
 * Builds a square from two triangles and prints its index list, distinct vertices, triangle count
 * and each triangle's vertices. It then tries to add a degenerate triangle and turns one stored
 * position into a Vector3.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Numerics;
using AldeVo.Extensions;
using AldeVo.Factories;
using AldeVo.Interfaces;

// A unit square as two triangles from six vertices: the two shared corners are stored once.
var square = Geometry.GetTriangleCollection(new[] {
    Geometry.GetReadOnlyVertex3D(0, 0, 0), Geometry.GetReadOnlyVertex3D(1, 0, 0), Geometry.GetReadOnlyVertex3D(1, 1, 0),
    Geometry.GetReadOnlyVertex3D(0, 0, 0), Geometry.GetReadOnlyVertex3D(1, 1, 0), Geometry.GetReadOnlyVertex3D(0, 1, 0),
});

// Passes null as the format, so each value uses its default format, and passes the invariant
// culture as provider.
string Format(IFormattable Value) => Value.ToString(null, CultureInfo.InvariantCulture);

// If distinct vertices are numbered in first-seen order, as the tests expect, this prints 0, 1, 2,
// 0, 2, 3.
Console.WriteLine($"Indices: {string.Join(", ", square.Indices)}");
Console.WriteLine($"Distinct vertices: {string.Join(" ", square.DistinctVertices.Select(Format))}");
Console.WriteLine($"Triangles: {square.Count}");
foreach (ITriangle<IReadOnlyCoordinate3D> triangle in square.Shapes)
    Console.WriteLine($"  {string.Join(" ", triangle.Select(Format))}");

// Two equal vertices make a degenerate triangle, which Add refuses.
ITriangle<IReadOnlyCoordinate3D> degenerate = Geometry.GetTriangle(
    Geometry.GetReadOnlyVertex3D(0, 0, 0), Geometry.GetReadOnlyVertex3D(0, 0, 0), Geometry.GetReadOnlyVertex3D(1, 0, 0));
Console.WriteLine($"Add degenerate triangle: {square.Add(degenerate)}");

// In that order, index 2 is the corner (1, 1, 0).
Vector3 corner = square.DistinctVertices[2].Position.ToVector();
Console.WriteLine($"Third vertex as Vector3: {corner}");
