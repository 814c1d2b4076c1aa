/*
 * Names a winding direction; NONE is zero, the enum's default value.
 */
namespace Delaunay.Geo
{
	public enum Winding
	{
		NONE = 0, CLOCKWISE, COUNTERCLOCKWISE
	}
}
