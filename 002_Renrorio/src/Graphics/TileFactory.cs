/*
 * Keeps named textures (tile sheets and portraits) loaded through a ContentManager and builds
 * Sprite objects that all share one SpriteBatch. Initialize must run before any Load call or
 * Create method, since they use the stored content manager and batch. Each Create method looks up
 * its sheet by key, so a sheet that was never loaded makes the lookup throw. CurrentTileSheet
 * chooses the sheet for map and gate tiles, and CurrentTileSheetName converts it to and from asset
 * names.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.MapData;

namespace Renrorio.Graphics
{
public static class TileFactory
{
	/// <summary>
	/// Filled by the static constructor. Each exit group shares its base group's color, except
	/// BlueExit, which uses CornflowerBlue.
	/// </summary>
	private static readonly Dictionary<GateGroups, Color> GateGroupColors = new Dictionary<GateGroups, Color>();

	private static Dictionary<TileSheets, Texture2D> _tileSheets = new Dictionary<TileSheets, Texture2D>();

	/// <summary>
	/// Sheet that map tiles and gate tiles are cut from.
	/// </summary>
	public static TileSheets CurrentTileSheet = TileSheets.MajesticRuins;

	private static SpriteBatch SpriteBatch;

	private static ContentManager Content;

	private static Dictionary<Portraits, Texture2D> _portraits = new Dictionary<Portraits, Texture2D>();

	/// <summary>
	/// ForestRuins maps to "ForestRuins_Tilesheet", not its bare name. Unmapped sheets read as
	/// empty, and setting an unknown name leaves the sheet unchanged.
	/// </summary>
	public static string CurrentTileSheetName
	{
		get
		{
			switch (TileFactory.CurrentTileSheet)
			{
			case TileSheets.MajesticRuins:
			    return "MajesticRuins";
			case TileSheets.ForestRuins:
			    return "ForestRuins_Tilesheet";
			case TileSheets.ForgottenHills:
			    return "ForgottenHills";
			case TileSheets.CursedWoods:
			    return "CursedWoods";
			case TileSheets.ObsidianPit:
			    return "ObsidianPit";
			case TileSheets.StoneGarden:
			    return "StoneGarden";
			default:
			    return string.Empty;
			}
		}
		set
		{
		    switch (value)
		    {
		        case "MajesticRuins":
		            CurrentTileSheet = TileSheets.MajesticRuins;
		            break;
		        case "ForestRuins_Tilesheet":
		            CurrentTileSheet = TileSheets.ForestRuins;
		            break;
		        case "ForgottenHills":
		            CurrentTileSheet = TileSheets.ForgottenHills;
		            break;
		        case "CursedWoods":
		            CurrentTileSheet = TileSheets.CursedWoods;
		            break;
		        case "ObsidianPit":
		            CurrentTileSheet = TileSheets.ObsidianPit;
		            break;
		        case "StoneGarden":
		            CurrentTileSheet = TileSheets.StoneGarden;
		            break;
		    }
		}
	}

	static TileFactory()
	{
		TileFactory.GateGroupColors[GateGroups.Blue] = Color.Blue;
		TileFactory.GateGroupColors[GateGroups.Green] = Color.Green;
		TileFactory.GateGroupColors[GateGroups.Red] = Color.Red;
		TileFactory.GateGroupColors[GateGroups.Yellow] = Color.Yellow;
		TileFactory.GateGroupColors[GateGroups.Orange] = Color.Orange;
		TileFactory.GateGroupColors[GateGroups.Gray] = Color.Gray;
		TileFactory.GateGroupColors[GateGroups.Purple] = Color.Violet;
		TileFactory.GateGroupColors[GateGroups.Brown] = Color.Olive;
		TileFactory.GateGroupColors[GateGroups.BlueExit] = Color.CornflowerBlue;
		TileFactory.GateGroupColors[GateGroups.GreenExit] = Color.Green;
		TileFactory.GateGroupColors[GateGroups.RedExit] = Color.Red;
		TileFactory.GateGroupColors[GateGroups.YellowExit] = Color.Yellow;
		TileFactory.GateGroupColors[GateGroups.OrangeExit] = Color.Orange;
		TileFactory.GateGroupColors[GateGroups.GrayExit] = Color.Gray;
		TileFactory.GateGroupColors[GateGroups.PurpleExit] = Color.Violet;
		TileFactory.GateGroupColors[GateGroups.BrownExit] = Color.Olive;
	}

	public static void Initialize(ContentManager content, SpriteBatch spriteBatch)
	{
		TileFactory.Content = content;
		TileFactory.SpriteBatch = spriteBatch;
	}

	/// <summary>
	/// Uses Add, so loading the same portrait twice throws. Tile sheets use the indexer instead, so
	/// a later load replaces the earlier one.
	/// </summary>
	public static void LoadPortrait(Portraits portrait, string assetName)
	{
		TileFactory._portraits.Add(portrait, TileFactory.Content.Load<Texture2D>(assetName));
	}

	public static Texture2D GetPortrait(Portraits portrait)
	{
		return TileFactory._portraits[portrait];
	}

	public static void LoadTileSheet(TileSheets tileSheet, string assetName)
	{
		TileFactory._tileSheets[tileSheet] = TileFactory.Content.Load<Texture2D>(assetName);
	}

	/// <summary>
	/// Uses column 15 for triggers and 14 for gates. The row is 15 when the group's numeric value
	/// is below 100 and 14 otherwise. A group missing from the color table throws, as does any
	/// other definition type.
	/// </summary>
	public static Sprite CreateGateGroupIcon(ThingDefinition def)
	{
		Sprite sprite = null;
		if (def is TriggerDefinition)
		{
			int y = (int) (def as TriggerDefinition).GateGroup < 100 ? 15 : 14;
			sprite = new Sprite(TileFactory.SpriteBatch, TileFactory._tileSheets[TileSheets.SoulcasterMiscTileSheet], new TileIndex(15, y));
			sprite.DrawColor = TileFactory.GateGroupColors[(def as TriggerDefinition).GateGroup];
		}
		else if (def is GateDefinition)
		{
			int y = (int) (def as GateDefinition).GateGroup < 100 ? 15 : 14;
			sprite = new Sprite(TileFactory.SpriteBatch, TileFactory._tileSheets[TileSheets.SoulcasterMiscTileSheet], new TileIndex(14, y));
			sprite.DrawColor = TileFactory.GateGroupColors[(def as GateDefinition).GateGroup];
		}
		else
			throw new System.ArgumentException("Unsupported definition type.", "def");
		return sprite;
	}

	/// <summary>
	/// Draws from the current sheet, so the same definition looks different after the sheet
	/// changes.
	/// </summary>
	public static Sprite CreateGateGroupTile(ThingDefinition def)
	{
		return new Sprite(TileFactory.SpriteBatch, TileFactory._tileSheets[TileFactory.CurrentTileSheet], def.TileIndex);
	}

	public static Sprite CreateSpawnerTile(SpawnerDefinition def)
	{
		return new Sprite(TileFactory.SpriteBatch, TileFactory._tileSheets[TileSheets.SoulcasterMiscTileSheet], def.TileIndex);
	}

	public static Sprite CreateMapTile(TileIndex index)
	{
		return new Sprite(TileFactory.SpriteBatch, TileFactory._tileSheets[TileFactory.CurrentTileSheet], index);
	}

	/// <summary>
	/// Cuts the current sheet into 16-pixel cells indexed [x, y], and partial edge cells are
	/// dropped. A 256x200 sheet gives 16x12 sprites.
	/// </summary>
	public static Sprite[,] CreateMapTiles()
	{
		Texture2D sheet = TileFactory._tileSheets[TileFactory.CurrentTileSheet];
		int widthInTiles = sheet.Width / 16;
		int heightInTiles = sheet.Height / 16;
		Sprite[,] spriteArray = new Sprite[widthInTiles, heightInTiles];
		for (int y = 0; y < heightInTiles; ++y)
		{
			for (int x = 0; x < widthInTiles; ++x)
				spriteArray[x, y] = new Sprite(TileFactory.SpriteBatch, sheet, new TileIndex(x, y));
		}
		return spriteArray;
	}

	public static Sprite CreateCreatureTile(AnimationDefinition def)
	{
		TileIndex index = new TileIndex(def.TileStart.X, def.TileStart.Y, def.TileStart.FrameCount, def.TileStart.FrameDelay);
		return new Sprite(TileFactory.SpriteBatch, TileFactory._tileSheets[def.TileSheet], index);
	}

	public static Sprite CreateCreatureTile(TileIndex tileIndex)
	{
		return new Sprite(TileFactory.SpriteBatch, TileFactory._tileSheets[TileSheets.SoulcasterCreatureTileSheet], tileIndex);
	}

	/// <summary>
	/// Each direction's frames start FrameCount plus FrameSkip columns after the previous one. With
	/// X 2, FrameCount 3 and FrameSkip 1, the four sprites start at columns 2, 6, 10 and 14 on the
	/// same row.
	/// </summary>
	public static Sprite[] CreateCreatureFourDirectionalTiles(AnimationDefinition def)
	{
		Sprite[] spriteArray = new Sprite[4];
		for (int index = 0; index < spriteArray.Length; ++index)
		{
			TileIndex tileIndex = new TileIndex(def.TileStart.X + (def.FrameSkip + def.TileStart.FrameCount) * index, def.TileStart.Y, def.TileStart.FrameCount, def.TileStart.FrameDelay);
			spriteArray[index] = new Sprite(TileFactory.SpriteBatch, TileFactory._tileSheets[def.TileSheet], tileIndex);
		}
		return spriteArray;
	}

	public static Sprite CreateTile(AnimationDefinition def)
	{
		return new Sprite(TileFactory.SpriteBatch, TileFactory._tileSheets[def.TileSheet], def.TileStart);
	}

	public static Sprite CreateItemTile(int x, int y)
	{
		return new Sprite(TileFactory.SpriteBatch, TileFactory._tileSheets[TileSheets.SoulcasterItemTileSheet], new TileIndex(x, y));
	}

	public static Sprite CreateMiscTile(int x, int y)
	{
		return new Sprite(TileFactory.SpriteBatch, TileFactory._tileSheets[TileSheets.SoulcasterMiscTileSheet], new TileIndex(x, y));
	}

	public static Sprite CreateMiscTile(TileIndex tileIndex)
	{
		return new Sprite(TileFactory.SpriteBatch, TileFactory._tileSheets[TileSheets.SoulcasterMiscTileSheet], tileIndex);
	}

	public static Sprite CreateMiscTile(TileIndex tileIndex, int frames, float frameRate)
	{
		// Writes the frame count into the given index, and the frame rate as converted by
		// GetFrameRateFromFloat, before building the sprite.
		tileIndex.FrameCount = frames;
		tileIndex.FrameDelay = TileIndex.GetFrameRateFromFloat(frameRate);
		return new Sprite(TileFactory.SpriteBatch, TileFactory._tileSheets[TileSheets.SoulcasterMiscTileSheet], tileIndex);
	}
}

}
