/*
 * Holds a segment between two optional points and orders segments by length. CompareLengths_MAX
 * sorts the longest first, and CompareLengths, its negation, sorts the shortest first.
 */
using System;
using UnityEngine;

namespace Delaunay.Geo
{
	public sealed class LineSegment
	{
		public Nullable<Vector2> p0;
		public Nullable<Vector2> p1;

		public LineSegment(Nullable<Vector2> p0, Nullable<Vector2> p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		public static int CompareLengths_MAX(LineSegment segment0, LineSegment segment1)
		{
			// Both ends must be set, because reading Value on an empty Nullable throws
			// InvalidOperationException.
			float length0 = Vector2.Distance(segment0.p0.Value, segment0.p1.Value);
			float length1 = Vector2.Distance(segment1.p0.Value, segment1.p1.Value);

			if (length0 < length1) {
				return 1; 
			}
			if (length0 > length1) {
				return -1;
			}

			return 0;
		}

		public static int CompareLengths(LineSegment edge0, LineSegment edge1)
		{
			return -CompareLengths_MAX(edge0, edge1);
		}
	}
}
