/*
 * Holds the tunable description of one creature kind: its animations, sounds, combat numbers and
 * behaviour flags. It also holds the ordered weapon and upgrade lists that Inventory indexes with
 * the zero-based levels kept in each summon's UpgradeState. Every value is a public mutable field
 * with a default, so callers change a creature kind by assigning fields directly.
 */
using System.Collections.Generic;
using Renrorio.Graphics;
using Renrorio.Items;
using Renrorio.MapData;
using Renrorio.Menus;

namespace Renrorio.Actors.Creatures
{
    public class CreatureStats
    {
        public AnimationDefinition FacingTileDef;

        public AnimationDefinition AttackingTileDef;

        public AnimationDefinition WalkingTileDef;

        public AnimationDefinition DeathTileDef;

        public ClipTypes ClipType = ClipTypes.Walking;

        public string Name = "Unnamed Creature";

        public CreatureTypes CreatureType;

        public SoundEffects DamageSoundEffect = SoundEffects.EnemyDamage;

        public SoundEffects DeathSoundEffect = SoundEffects.EnemyDieRat;

        public SoundEffects AttackSoundEffect;

        /// <summary>
        /// Ordered by weapon level: index L is the weapon held at weapon level L. Inventory treats
        /// Count - 1 as the top and holds back that last entry until IsMaxedOut is true.
        /// </summary>
        public IList<Weapon> WeaponList = new List<Weapon>();

        public int MaxHealth = 30;

        public int AttackDelay = 60;

        public int AttackRangeInTiles = 1;

        public float MoveSpeed = 0.5f;

        public int GoldForKill = 1;

        public int Armor;

        public float FacingArmor;

        public bool FireImmunity;

        public bool ArrowImmunity;

        public bool HardModeIncreasedAttackSpeed;

        public bool OnlyMovesWhenPlayerMoves;

        public bool OnlyTargetsPlayer;

        public bool RangedAttack;

        public bool SpawnsMonstersOnDeath;

        public Factions Faction;

        public bool Bleeds;

        public bool Invulnerable;

        /// <summary>
        /// These three lists follow the same rule as WeaponList. The entry at a summon's current
        /// level describes its present value, and the next index is what the shop sells.
        /// </summary>
        public List<AttackSpeedUpgrade> UpgradeAttackSpeedList = new List<AttackSpeedUpgrade>();

        public List<RangeUpgrade> UpgradeRangeList = new List<RangeUpgrade>();

        public List<MaxHealthUpgrade> UpgradeMaxHealthList = new List<MaxHealthUpgrade>();

        public bool usesPathing = true;

        /// <summary>
        /// Picks the tile just past the facing animation's frames. Example: TileStart X 2,
        /// FrameCount 3, FrameSkip 1 and Y 5 give column 6 on row 5.
        /// </summary>
        public TileIndex DefaultTile
        {
            get
            {
                return new TileIndex(FacingTileDef.TileStart.X + FacingTileDef.TileStart.FrameCount +
                                     FacingTileDef.FrameSkip, FacingTileDef.TileStart.Y);
            }
        }

        public Sprite Tile
        {
            get { return TileFactory.CreateMiscTile(0, 4); }
        }

        /// <summary>
        /// Same text the per-summon upgrade menu shows, built from Name.
        /// </summary>
        public string ItemText
        {
            get { return "Upgrade " + Name; }
        }
    }
}
