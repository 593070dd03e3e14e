/*
 * Base for purchasable goods with a name, a price, an optional sprite and optional target creature
 * stats, each able to build a small purchase menu for itself. The constructors chain down to the
 * name-and-cost one. TargetStats therefore stays null unless a stats constructor is used, and the
 * sprite stays null unless a tile is passed or a subclass sets it.
 */
using Microsoft.Xna.Framework;
using Renrorio.Actors.Creatures;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Graphics;
using Renrorio.MapData;
using Renrorio.Menus;

namespace Renrorio.Items
{
    public abstract class Item: IMenuProvider
    {
        public readonly int Cost;
        public readonly string Name;
        protected Sprite _sprite;        
        public readonly CreatureStats TargetStats;

        public abstract void Obtain (Inventory inventory);   
        
       
        public Sprite Tile
        {
            get { return _sprite; }
        }

        public string ToolTipText
        {
            get { return _toolTipText; }
            set { _toolTipText = value; }
        }

        public string SalesPitch = "[REMOVE THIS TEXT]";
        string _toolTipText = string.Empty;
        
        protected Item(string name, int cost): this(name, cost, null) {}

        protected Item(string name, int cost, Sprite tile)
        {
            Name = name;
            Cost = cost;
            _sprite = tile;
        }
        protected Item(CreatureStats stats, string name, int cost, string salesPitch) : this(stats, name, cost)
        {
            SalesPitch = salesPitch;
        }

        protected Item(CreatureStats stats, string name, int cost) : this(name, cost)
        {
            TargetStats = stats;            
        }

        public override string ToString()
        {
            // Without TargetStats a Sickle gives "Sickle, 2G"; with them, the stats name followed
            // by "'s " comes first.
            return (TargetStats == null ? "" : TargetStats.Name + "'s ") + Name + ", " + Cost + "G";
        }

        public Menu CreateMenu()
        {
            Menu menu = new Menu(SalesPitch);
            menu.AddItem(new MenuItem(this, true));
            MenuItem cancel = new MenuItem("On second thought...", MenuActions.Cancel);            
            cancel.Icon = TileFactory.CreateMiscTile(new TileIndex(1, 7));
            menu.AddItem(cancel);
            
            return menu;
        }

        public string ItemText
        {
            get
            {
                // The name is padded to 20 columns but never cut. The custom format prints no
                // digits for 0, so cost 2 gives the name, spaces to column 20, then "2$", while
                // cost 0 gives just "$".
                return string.Format(Name.PadRight(20) + "{0:####}$", Cost);
            }
        }
    }
}
