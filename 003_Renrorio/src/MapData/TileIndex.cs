using System;

namespace Renrorio.MapData
{
	/// <summary>
	/// Index of a tile on the XNA texture sheet.
	/// </summary>
	public struct TileIndex
	{
		/// <summary>
		/// x position.
		/// </summary>
		public readonly int X;

		/// <summary>
		/// y position.
		/// </summary>
		public readonly int Y;

		/// <summary>
		/// size of the tile. Assumed to be square.
		/// </summary>
		public readonly int Size;

		/// <summary>
		/// Number of frames in animation, 1 if static.
		/// </summary>
		public int FrameCount;

		/// <summary>
		/// Delay between frames.
		/// </summary>
		public int FrameDelay;

		/// <summary>
		/// Defaults to Directions.Down in every constructor that does not take a rotation.
		/// </summary>
		public readonly Directions Rotation;

		/// <summary>
		/// Convert from a floating point number of seconds per frame
		/// to a whole number of frames per second.
		/// </summary>
		public static int GetFrameRateFromFloat(float f)
		{
			// Truncates toward zero. For example, 0.25 seconds gives 4 and 0.3 gives 3.
			return (int)(1.0f / f);
		}

		/// <summary>
		/// Get a single number representing the complete size of an
		/// animation, in frames.
		/// </summary>
		public int AnimationTimeInFrames
		{
			// For example, 4 frames with a delay of 8 gives 32.
			get { return this.FrameCount * this.FrameDelay; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Renrorio.MapData.TileIndex"/> struct.
		/// </summary>
		public TileIndex(int x, int y) : this(x, y, Directions.Down)
		{

		}

		public TileIndex(int x, int y, Directions rotation) : this(x, y, 1, 1)
		{
			// The chained constructor sets Down, so this assignment has to run after it to take
			// effect.
			this.Rotation = rotation;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Renrorio.MapData.TileIndex"/> struct.
		/// </summary>
		public TileIndex(int x, int y, int frames, int frameDelay, int size) : this(x, y, frames, frameDelay, size, Directions.Down)
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TileIndex"/> struct.
		/// </summary>
		public TileIndex(int x, int y, int frames, int frameDelay, int size, Directions rotation)
		{
			this.Rotation = rotation;
			this.X = x;
			this.Y = y;
			this.Size = size;

			this.FrameCount = frames;
			this.FrameDelay = frameDelay;

			// FrameDelay of 0 causes divide by zero during animation
			// so change it to 1.
			if (this.FrameDelay <= 0)
			{
				this.FrameDelay = 1;
			}
		}

		/// <summary>
		/// Convenience wrapper around another overload
		/// </summary>
		public TileIndex(int x, int y, int frames, int frameDelay) : this(x, y, frames, frameDelay, 16)
		{ }

		/// <summary>
		/// Convenience wrapper that takes a size for non-animating tiles.
		/// </summary>
		public TileIndex(int x, int y, int size) : this(x, y, 1, 1, size)
		{ }

		public static TileIndex Empty
		{
			get
			{
				// Equality looks only at X and Y, so any tile at (-1,-1) equals this.
				return new TileIndex(-1, -1);
			}
		}

		/// <summary>
		/// Takes a string in the format of "x,y" and creates a TileIndex out of it
		/// </summary>
		public static TileIndex FromString(string input)
		{
			// Each coordinate may have at most 8 digits.
			char[] tempX = new char[8];
			char[] tempY = new char[8];

			int i = 0;
			int j = 0;

			for (int k = 0; k < input.Length; k++)
			{
				char c = input[k];

				// j restarts so that the Y digits fill their buffer from the start.
				if (c == ',')
				{
					i++;
					j = 0;
				}

				// Only '0' to '9' and minus signs are kept. Spaces, brackets and other characters are
				// skipped, and so are digits after a second comma.
				if ((c >= '0' && c <= '9') || c == '-')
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

			// Size, frames and rotation take the defaults of TileIndex(x, y).
			return new TileIndex(X, Y);
		}

		/// <returns>
		/// True if this position contains the same tile indices
		/// as another
		/// </returns>
		public bool Equals(TileIndex rhs)
		{
			// Only X and Y are compared. Size, frames and rotation are ignored.
			return rhs.X == this.X && rhs.Y == this.Y;
		}

		/// <returns>
		/// True if this position contains the same tile indices
		/// as another
		/// </returns>
		public override bool Equals(Object obj)
		{
			// The cast throws for null or for an object that is not a TileIndex.
			return this.Equals((TileIndex)obj);
		}

		/// <returns>
		/// True if <paramref name="a"/> and <paramref name="b"/>
		/// contain the same tile indices
		/// </returns>
		public static bool operator ==(TileIndex a, TileIndex b)
		{
			return a.Equals(b);
		}

		/// <returns>
		/// True if <paramref name="a"/> and <paramref name="b"/>
		/// do not contain the same tile indices
		/// </returns>
		public static bool operator !=(TileIndex a, TileIndex b)
		{
			return !a.Equals(b);
		}

		public override int GetHashCode()
		{
			// Uses the same fields as Equals, so equal tiles hash alike.
			return this.X ^ this.Y;
		}

		public override String ToString()
		{
			return "[" + this.X + "," + this.Y + "]";
		}
	}
}
