/*
 * Flat row-major colour array with its size: pixel (x, y) is at index x + y·width, so (3, 2) at
 * width 256 is 515. Indices are not range-checked, and copies of the struct share one array.
 */
using UnityEngine;

public struct TextureWorkingData
{
	internal Color[] color;
	internal int width;
	internal int height;

	internal Color GetColorAtCoord(Coord a_coord)
	{
		return color [a_coord.x + (a_coord.y * width)];
	}

	internal Color GetColorAtXY(int a_x, int a_y)
	{
		return color [a_x + (a_y * width)];
	}

	internal void SetColorAtCoord(Coord a_coord, Color a_color)
	{
		color [a_coord.x + (a_coord.y * width)] = a_color;
	}

	internal void SetColorAtXY(int a_x, int a_y, Color a_color)
	{
		color [a_x + (a_y * width)] = a_color;
	}
}
