/*
 * Computes a polygon's area and winding from its vertex list with the shoelace sum. It keeps the
 * list by reference, so later changes to that list change the results. An empty list sums to zero,
 * which gives winding NONE.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Delaunay.Geo
{
	public sealed class Polygon
	{
		private List<Vector2> _vertices;

		public Polygon(List<Vector2> vertices)
		{
			_vertices = vertices;
		}

		public float Area()
		{
			return Mathf.Abs (SignedDoubleArea () * 0.5f);
		}

		public Winding Winding()
		{
			float signedDoubleArea = SignedDoubleArea ();
			if (signedDoubleArea < 0f){
				return Geo.Winding.CLOCKWISE;
			}
			if (signedDoubleArea > 0f) {
				return Geo.Winding.COUNTERCLOCKWISE;
			}
			return Geo.Winding.NONE;
		}

		private float SignedDoubleArea()
		{
			int index, nextIndex;
			int n = _vertices.Count;
			Vector2 point, next;
			float signedDoubleArea = 0f;
			for (index = 0; index  < n; ++index) {
				// The modulo wraps the last vertex back to the first. For example, the square
				// (0,0),(1,0),(1,1),(0,1) sums to 2, which gives area 1 and counterclockwise
				// winding.
				nextIndex = (index + 1) % n;
				point = _vertices [index];
				next = _vertices [nextIndex];
				signedDoubleArea += point.x * next.y - next.x * point.y;
			}
			return signedDoubleArea;
		}
	}
}
