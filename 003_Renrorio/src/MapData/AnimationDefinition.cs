/*
 * Describes an animation by a tile sheet, a starting TileIndex and a frame skip. The constructors
 * that take a frame count or a frame rate write those values into the TileStart index itself, so
 * the index carries the frame count and delay.
 */
namespace Renrorio.MapData
{
	public class AnimationDefinition
	{
		public readonly TileSheets TileSheet;
		public readonly TileIndex TileStart;
		public readonly int FrameSkip;

		public AnimationDefinition(TileSheets tileSheet, TileIndex index, int frames, int frameSkip, float frameRate)
		{
			TileSheet = tileSheet;
			TileStart = index;
			FrameSkip = frameSkip;
			TileStart.FrameCount = frames;
			// The float frame rate is turned into the index's delay value through
			// TileIndex.GetFrameRateFromFloat before it is stored.
			TileStart.FrameDelay = TileIndex.GetFrameRateFromFloat(frameRate);
		}

		/// <summary>
		/// Sets the frame count and keeps the frame delay the index already holds.
		/// </summary>
		public AnimationDefinition(TileSheets tileSheet, TileIndex index, int frames, int frameSkip)
		{
			TileSheet = tileSheet;
			TileStart = index;
			FrameSkip = frameSkip;
			TileStart.FrameCount = frames;
		}

		/// <summary>
		/// Frame count and delay are left as the given index already holds them.
		/// </summary>
		public AnimationDefinition(TileSheets tileSheet, TileIndex index, int frameSkip)
		{
			TileSheet = tileSheet;
			TileStart = index;
			FrameSkip = frameSkip;
		}

		public AnimationDefinition(TileSheets tileSheet, TileIndex index)
		{
			TileSheet = tileSheet;
			TileStart = index;
			FrameSkip = 0;
		}
	}
}
