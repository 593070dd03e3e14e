/*
 * Configures and loads the first Soulcaster game on top of the shared SoulcasterGame engine.
 * Initialize writes game-specific settings, floor lists and the content path into shared static
 * and instance fields, runs the base initialization, and then registers this game's title, credits
 * and statistics scenes, music choices and spirit world. LoadAssets runs the base asset loading
 * first and then binds portrait, song and sound-effect identifiers to content asset names.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Renrorio;
using Renrorio.MapData;
using Renrorio.GameModes;
using Renrorio.Menus;
using Renrorio.Actors.Creatures;
using Renrorio.Graphics;

namespace Renrorio
{
	//Class that manages the first Soulcaster game
	class SoulcasterOne : SoulcasterGame
	{
		private static string[] _debugFloors = new string[]
    	{
			"Debug1", 
		};
		
		/// <summary>
		/// Campaign floors in the order they are listed, 23 names from the tutorial floors to the
		/// epilogue; Initialize hands this array to FloorList.Floors.
		/// </summary>
		private static string[] _floors = new string[]
    	{
			"TutorialArcher4", "TutorialTank4", "TutorialBomber4", "TrainingGrounds",
			"Vignette3", "VignettePeninsula", "Cellar", "Vignette4", 
			"TowerDefenseSingle", "CirclesOfHell", "VillageRuins2", "ToTheCliffs", "Cliffs",
            "Flanked", "Godspeed", "Concentrik", "Bloodbath", "TheSewers", 
			"TheMaze", "MazeToCrucible", "TheCrucible", "Citadel", "Epilogue2"
		};
		
		/// <summary>
		/// Eight challenge room floor names, handed to FloorList.ChallengeRooms by Initialize.
		/// </summary>
		private static string[] _challengeRoomFloors = new string[]
		{
			"ChallengeI", 
			"ChallengeP",
			"ChallengeN",
			"ChallengeO",
			"ChallengeH",
			"ChallengeR",
			"ChallengeQ",
			"ChallengeM"
		};
		
		/// <summary>
		/// Settings are split around base.Initialize: the values assigned above the call are
		/// already in place when the base setup runs, and the scene, music and spirit world
		/// settings below it are applied after the base setup has finished.
		/// </summary>
		protected override void Initialize()
		{
			// A screen is 20 by 14 tiles, so 280 tiles are shown at once.
			SoulcasterGame.ScreenWidthInTiles = 20;
			SoulcasterGame.ScreenHeightInTiles = 14;
			StorySequence.TextWrapColumns = 24;
			
			StorageContainerName = "Soulcaster";
						
			Sfx.SfxPath = "Sfx/";

            ContentProjectName = "Soulcaster1Content";

            CanPlayAsMerchant = false;

            StartingLevelSpecialModes = 4;
            MaxWeaponLevel = 4;


            // Arrays are reference types, so FloorList shares these static arrays rather than
            // holding copies of them.
            FloorList.Floors = _floors;
            FloorList.ChallengeRooms = _challengeRoomFloors;

            // Built from ContentProjectName, so it must follow that assignment; with the value
            // above it becomes "../../../../../Soulcaster1Content", a relative path five directory
            // levels up.
            ContentEditorSaveDirectory = "../../../../../" + ContentProjectName;
			
			//Perform the base initialization
			base.Initialize();
			
			// These calls come after base.Initialize, so the title, credits and statistics entries
			// they store are the ones in the scene table once initialization has finished.
			SceneManager.SetSceneTableEntry(Scenes.TitleScreen, new SoulcasterOneTitleMenu());
			SceneManager.SetSceneTableEntry(Scenes.Credits, new SoulcasterOneCredits());
			SceneManager.SetSceneTableEntry(Scenes.PlayStatistics, new SoulcasterOnePlayStatistics());
			
			SceneManager.TitleMenu.Song = Songs.Title;
			
			ActionMode.Instance.MerchantSong = Songs.ActionMerchant;
			
            ActionMode.Instance.ChanceToSummonFriendlyMonsterOnScrollUse = false;
			
			// Assigned last, after the scene table and ActionMode settings have been applied.
			SpiritWorld = new SoulcasterOneSpiritWorld();
		}
		
		protected override void LoadAssets()
		{
			// Base assets load first, and the game-specific portraits, songs and effects are added
			// afterwards.
			base.LoadAssets();
			
			TileFactory.LoadPortrait(Portraits.Archer, "portrait_archer");
			TileFactory.LoadPortrait(Portraits.Tank, "portrait_tank");
			TileFactory.LoadPortrait(Portraits.Bomber, "portrait_bomber");
			TileFactory.LoadPortrait(Portraits.Merchant, "portrait_merchant");
			
			SoundPlayer.LoadSongAsset(Songs.Title, "Music/Soulcaster_Mastered");
			SoundPlayer.LoadSongAsset(Songs.Dungeon, "Music/Dungeon_Mastered");
			SoundPlayer.LoadSongAsset(Songs.Done, "Music/Remembrance_Mastered");
			SoundPlayer.LoadSongAsset(Songs.ActionMerchant, "Music/Merchant_Mastered");
			SoundPlayer.LoadSongAsset(Songs.Ruins, "Music/Ruins_Mastered");
            SoundPlayer.LoadSongAsset(Songs.MarchOfDespair, "Music/Glade_Mastered");
			SoundPlayer.LoadSongAsset(Songs.DungeonQuest, "Music/Quest_Mastered");
            SoundPlayer.LoadSongAsset(Songs.CityRuins, "Music/Awakening_Mastered");
			
			// Each call pairs a SoundEffects identifier with an asset name and a third float
			// argument; an asset may serve more than one identifier, as living/chirp1 does for
			// both RatDie and ScorpionDie.
			SoundPlayer.LoadSfxAsset(SoundEffects.ArrowFlight, "arrow_flight_hi", 0.27f);
			SoundPlayer.LoadSfxAsset(SoundEffects.TheUpgrade, "toss1", 0.7f);
			SoundPlayer.LoadSfxAsset(SoundEffects.ScrollUse, "burst_low", 0.7f);
			SoundPlayer.LoadSfxAsset(SoundEffects.PlayerStep, "scrape", 0.5f);
			SoundPlayer.LoadSfxAsset(SoundEffects.PartyAttack, "noise1", 0.3f);
			SoundPlayer.LoadSfxAsset(SoundEffects.EnemyAttack, "noize2", 0.5f);
			SoundPlayer.LoadSfxAsset(SoundEffects.RatDie, "living/chirp1", 0.5f);
			SoundPlayer.LoadSfxAsset(SoundEffects.BatDie, "living/bat_die", 0.4f);
			SoundPlayer.LoadSfxAsset(SoundEffects.ScorpionDie, "living/chirp1", 0.5f); 
			SoundPlayer.LoadSfxAsset(SoundEffects.TarDie, "living/birdy2", 0.5f); 
			SoundPlayer.LoadSfxAsset(SoundEffects.Summon, "living/menacing", 0.5f);
			SoundPlayer.LoadSfxAsset(SoundEffects.ArcherDie, "living/death3", 0.4f);
			SoundPlayer.LoadSfxAsset(SoundEffects.AxemanDie, "living/death1", 0.5f);
			SoundPlayer.LoadSfxAsset(SoundEffects.ReaperDie, "living/cry_of_undead2", 0.6f);
			SoundPlayer.LoadSfxAsset(SoundEffects.Reaper, "living/scaryreaper2", 0.5f);
			SoundPlayer.LoadSfxAsset(SoundEffects.Legion, "living/scaryreaper4", 0.6f);
			SoundPlayer.LoadSfxAsset(SoundEffects.Axeman, "living/scaryreaper3", 0.65f);
			SoundPlayer.LoadSfxAsset(SoundEffects.PlayerAttack, "whoosh3", 0.5f);
			SoundPlayer.LoadSfxAsset(SoundEffects.PlayerDie, "living/archer_die2", 0.45f);
			SoundPlayer.LoadSfxAsset(SoundEffects.Downstairs, "living/human1", 0.5f);
			SoundPlayer.LoadSfxAsset(SoundEffects.Demolisher, "living/zombie_death", 0.5f);
			SoundPlayer.LoadSfxAsset(SoundEffects.Unlock, "rip", 0.3f);
	        SoundPlayer.LoadSfxAsset(SoundEffects.LongMeleeAttack, "burst_hi", 0.3f);
			SoundPlayer.LoadSfxAsset(SoundEffects.WitchheimerDie, "explosion", 0.65f);
			SoundPlayer.LoadSfxAsset(SoundEffects.Blarble, "blarble", 0.45f);
			SoundPlayer.LoadSfxAsset(SoundEffects.Absorb, "absorb", 0.3f);
			SoundPlayer.LoadSfxAsset(SoundEffects.Burst, "lowness", 0.6f);
			SoundPlayer.LoadSfxAsset(SoundEffects.MageDie, "lowblast2", 0.4f);  
			SoundPlayer.LoadSfxAsset(SoundEffects.ArenaStart, "break_glass", 0.5f); 
			SoundPlayer.LoadSfxAsset(SoundEffects.ArenaWin, "ui_sharp1", 0.3f); 
			SoundPlayer.LoadSfxAsset(SoundEffects.ArenaLose, "switch2", 0.5f); 
			SoundPlayer.LoadSfxAsset(SoundEffects.GameStart, "gamestart", 0.8f);
			SoundPlayer.LoadSfxAsset(SoundEffects.MechanicHalf, "break_lo_flange", 0.5f);     
			SoundPlayer.LoadSfxAsset(SoundEffects.ShopBuy, "coins2", 0.7f); 
			SoundPlayer.LoadSfxAsset(SoundEffects.ChestOpen, "coins1", 0.7f); 
			SoundPlayer.LoadSfxAsset(SoundEffects.MechanicAll, "powerup_mega", 0.7f);
			SoundPlayer.LoadSfxAsset(SoundEffects.HealingStaff, "powerup_8bit", 0.5f);
			SoundPlayer.LoadSfxAsset(SoundEffects.PoisonRing, "burst_short2", 0.45f);	
			SoundPlayer.LoadSfxAsset(SoundEffects.ScrollInfo, "scroll_pickup", 0.55f);	
			SoundPlayer.LoadSfxAsset(SoundEffects.Brainmage, "powerup2", 0.3f);
            
            // Only these two "_lp" entries pass true as a fourth argument, and both have lower
            // third arguments, .07 and .12, than the other effects.
            SoundPlayer.LoadSfxAsset(SoundEffects.Wind_lp, "wind_lp", .07f, true);
            SoundPlayer.LoadSfxAsset(SoundEffects.Stream_lp, "stream_lp", .12f, true);

			// The logo effect passes false explicitly as its fourth argument, unlike the earlier
			// effect entries, which give no fourth argument.
			SoundPlayer.LoadSfxAsset(SoundEffects.TelraNixLogo, "logo", .2f, false);
		}
		
	}
}
