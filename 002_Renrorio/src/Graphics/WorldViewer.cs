/*
 * Shows a floor through three views: a ground tile layer, a sky layer, and a base background that
 * is created only when the floor names a base tile. A Glide holds the scroll position; Update
 * moves it and the background, and BoundsCheckScroll keeps it on the floor. Each draw call first
 * registers this viewer as the layer cache's scroll provider, then updates and draws its layer
 * through the cache. AllActorsInFloor turns the floor's thing definitions into actors.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.Actors;
using Renrorio.MapData;

namespace Renrorio.Graphics
{
    /// <summary>
    /// Shows a floor: the base background, the ground layer and the sky layer, the two layers
    /// drawn through the layer cache, all seen from a scroll position that glides.
    /// </summary>
    class WorldViewer : ILayerScrollProvider
    {
        readonly Floor _floor;
        readonly TileLayerView _groundLayer;
        readonly SkyLayerView _skyLayer;
        BaseLayerBackgroundView _baseLayer;

        public WorldViewer(Floor floor)
        {
            _floor = floor;
            _groundLayer = new TileLayerView(floor, false);
            _skyLayer = new SkyLayerView(floor);
            if (floor.BaseLayerTile != TileIndex.Empty)
                _baseLayer = new BaseLayerBackgroundView(floor.BaseLayerTile, floor.BaseLayerAutoScrollSpeed, floor.BaseLayerScrollLock);
            Scroll = new Glide(null);
            DrawFloorLayer = true;
            DrawSkyLayer = true;
        }

        public Glide Scroll { get; private set; }

        public int ScrollSpeed
        {
            get { return (int)Scroll.MoveSpeed; }
            set { Scroll.MoveSpeed = value; }
        }

        public Point ScrollPosition
        {
            get { return new Point(Scroll.X, Scroll.Y); }
        }

        public bool DrawFloorLayer { get; set; }

        public bool DrawSkyLayer { get; set; }

        public SkyLayerView SkyLayer
        {
            get { return _skyLayer; }
        }

        /// <summary>
        /// The actors a floor's things stand for, in the order of the things.
        /// </summary>
        public static List<Actor> AllActorsInFloor(Floor floor)
        {
            List<Actor> actors = new List<Actor>();
            // Things whose type matches none of the tests below are skipped, so the list can be
            // shorter than GetThings.
            foreach (ThingDefinition thing in floor.GetThings())
            {
                if (thing is DecorationDefinition)
                    actors.Add(Decoration.CreateFromDefinition((DecorationDefinition)thing));
                else if (thing is GateDefinition)
                    actors.Add(Gate.CreateFromDefinition((GateDefinition)thing));
                else if (thing is PickupItemDefinition)
                    actors.Add(PickupItem.CreateFromDefinition((PickupItemDefinition)thing));
                else if (thing is SpawnerDefinition)
                    actors.Add(Spawner.CreateFromDefinition((SpawnerDefinition)thing));
                else if (thing is TriggerDefinition)
                    actors.Add(Trigger.CreateFromDefinition((TriggerDefinition)thing));
                else if (thing is ShopDefinition)
                    actors.Add(Shop.CreateFromDefinition((ShopDefinition)thing));
                else if (thing is ExitDefinition)
                    actors.Add(Exit.CreateFromDefinition((ExitDefinition)thing));
            }
            return actors;
        }

        public void ScrollTo(Point position)
        {
            Scroll.WarpTo(new Vector2(position.X, position.Y));
        }

        public void Update()
        {
            Scroll.Update();
            if (_baseLayer != null)
                _baseLayer.Update();
        }

        /// <summary>
        /// Keeps the view on the floor; a floor smaller than the screen is centred.
        /// </summary>
        public void BoundsCheckScroll()
        {
            // A current position that is off the floor is warped straight to the nearest valid
            // spot. Otherwise only the target is clamped, so a movement in progress still ends on
            // the floor.
            Vector2 position = OnFloor(Scroll.PositionVector);
            if (position != Scroll.PositionVector)
                Scroll.WarpTo(position);
            else
                Scroll.TargetPosition = OnFloor(Scroll.TargetPosition);
        }

        Vector2 OnFloor(Vector2 scroll)
        {
            // All sizes are in pixels: the grid and screen tile counts are multiplied by 16.
            return new Vector2(Clamp(scroll.X, _floor.GridWidth * 16, SoulcasterGame.ScreenWidthInTiles * 16),
                Clamp(scroll.Y, _floor.GridHeight * 16, SoulcasterGame.ScreenHeightInTiles * 16));
        }

        static float Clamp(float scroll, int floorSize, int viewSize)
        {
            // A floor no larger than the view gets a fixed negative scroll that centres it, and
            // the requested value is ignored. For example, a 10-tile floor (160 px) in a 20-tile
            // view (320 px) gives -(320 - 160) / 2 = -80.
            if (floorSize <= viewSize)
                return -(viewSize - floorSize) / 2;
            // Otherwise the scroll is held between 0 and floorSize - viewSize; a 640 px floor in a
            // 320 px view allows 0 to 320, so 400 becomes 320 and -5 becomes 0.
            return Math.Max(0, Math.Min(floorSize - viewSize, scroll));
        }

        public void DrawGroundLevel(SpriteBatch spriteBatch)
        {
            // The provider is set before every cache call because LayerCacheManager keeps it in a
            // single static property that all viewers share.
            LayerCacheManager.ScrollProvider = this;
            if (_baseLayer != null)
                _baseLayer.Draw(spriteBatch, ScrollPosition);
            if (DrawFloorLayer)
            {
                LayerCacheManager.UpdateLayer(_groundLayer);
                LayerCacheManager.DrawLayer(_groundLayer);
            }
        }

        public void DrawSkyLevel(SpriteBatch spriteBatch)
        {
            LayerCacheManager.ScrollProvider = this;
            if (DrawSkyLayer)
            {
                LayerCacheManager.UpdateLayer(_skyLayer);
                LayerCacheManager.DrawLayer(_skyLayer);
            }
        }

        /// <summary>
        /// Replaces the background set up by the constructor, or removes it when given null, since
        /// every use checks _baseLayer for null.
        /// </summary>
        public void SetBaseLayer(BaseLayerBackgroundView view)
        {
            _baseLayer = view;
        }
    }
}
