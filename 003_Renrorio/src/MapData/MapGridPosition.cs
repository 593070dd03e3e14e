using System;

namespace Renrorio.MapData
{
	/// <summary>
	/// Represents a 2D position on the map's grid.
	/// </summary>
	public struct MapGridPosition
	{
		/// <summary>
		/// Horizontal position.
		/// </summary>
		public readonly int X;
		/// <summary>
		/// Vertical position.
		/// </summary>
		public readonly int Y;


		/// <summary>
		/// Initializes a new instance of a map position with the specified coordinates.
		/// </summary>
		/// <param name="x">
		/// Horizontal location.
		/// </param>
		/// <param name="y">
		/// Vertical location.
		/// </param>
		public MapGridPosition(int x, int y)
		{
			this.X = x;
			this.Y = y;
		}

		/// <summary>
		/// An empty position; this.X and this.Y are both -1.
		/// </summary>
		public static MapGridPosition Empty
		{
			get
			{
				// FromPixelPosition never yields -1 for non-negative pixels, so this value can
				// mark "no position".
				return new MapGridPosition(-1, -1);
			}
		}

		/// <summary>
		/// Overriden for debugging ease.
		/// </summary>
		public override String ToString()
		{
			return "[" + this.X + "," + this.Y + "]";
		}

		/// <summary>
		/// Takes a string in the format of "x,y" and creates a MapGridPosition
		/// out of it.
		/// </summary>
		public static MapGridPosition FromString(string input)
		{
			// This parses like TileIndex.FromString, but without minus signs. It takes at most 8
			// digits per coordinate, skips non-digits and ignores text after a second comma.
			char[] tempX = new char[8];
			char[] tempY = new char[8];

			int i = 0;
			int j = 0;

			for (int k = 0; k < input.Length; k++)
			{
				char c = input[k];

				if (c == ',')
				{
					i++;
					// j restarts so that the Y digits fill their buffer from the start.
					j = 0;
				}

				if (c >= '0' && c <= '9')
				{
					if (i == 0)
					{
						tempX[j] = c;
						j++;
					}
					else if (i == 1)
					{
						tempY[j] = c;
						j++;
					}
				}
			}

			int X = Int32.Parse(new string(tempX));
			int Y = Int32.Parse(new string(tempY));

			return new MapGridPosition(X, Y);
		}

		/// <summary>
		/// Converts a pixel position to a map grid position
		/// </summary>
		public static MapGridPosition FromPixelPosition(int x, int y)
		{
			// Cells are 16 pixels square, so (40, 17) gives (2, 1). Division truncates toward
			// zero, so pixels -15 to 15 all fall in cell 0.
			return new MapGridPosition(x / 16, y / 16);
		}

		#region Boolean Operators


		/// <returns>
		/// True if this position contains the same horizontal and
		/// vertical location as another.
		/// </returns>
		public bool Equals(MapGridPosition rhs)
		{
			return rhs.X == this.X && rhs.Y == this.Y;
		}

		/// <returns>
		/// True if this position contains the same horizontal and
		/// vertical location as another.
		/// </returns>
		public override bool Equals(Object obj)
		{
			// The cast throws for null or for an object that is not a MapGridPosition.
			return this.Equals((MapGridPosition)obj);
		}

		/// <returns>
		/// True if <paramref name="a"/> and <paramref name="b"/>
		/// contain the same horizontal and vertical location.
		/// </returns>
		public static bool operator ==(MapGridPosition a, MapGridPosition b)
		{
			return a.Equals(b);
		}

		/// <returns>
		/// True if <paramref name="a"/> and <paramref name="b"/>
		/// do not contain the same horizontal and vertical
		/// location.
		/// </returns>
		public static bool operator !=(MapGridPosition a, MapGridPosition b)
		{
			return !a.Equals(b);
		}
		#endregion

		public override int GetHashCode()
		{
			// Matches the fields Equals compares, so equal positions hash alike.
			return this.X ^ this.Y;
		}
	}
}
