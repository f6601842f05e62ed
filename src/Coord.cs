/*
 * Integer pixel position used to index texture colour arrays.
 */
using UnityEngine;

public struct Coord
{
	internal int x;
	internal int y;

	internal Coord(int a_x, int a_y)
	{
		x = a_x;
		y = a_y;
	}
}
