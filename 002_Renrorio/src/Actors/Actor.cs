using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.Actors.Attacks;
using Renrorio.Actors.Creatures;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Actors
{
    /// <summary>
    /// Anything that lives on a floor: a position and motion (Glide), a sprite drawn at the
    /// position less the scroll and raised by Elevation, and a collision area. An actor that is
    /// expired leaves the world.
    /// </summary>
    public class Actor
    {
        readonly Rectangle _collisionRectangle;
        protected Rectangle _collisionRectangleCached;
        protected Color _collisionColor = Color.White;
        protected ClipTypes clipType;

        public Actor()
            : this(new Rectangle(0, 0, 16, 16))
        {
        }

        /// <summary>
        /// The collision rectangle is given relative to the actor's position.
        /// </summary>
        public Actor(Rectangle collisionRectangle)
        {
            _collisionRectangle = collisionRectangle;
            Glide = new Glide(this);
            DrawColor = Color.White;
        }

        public Glide Glide { get; set; }

        public Sprite Sprite { get; set; }

        public int Elevation { get; set; }

        public bool IsExpired { get; set; }

        public IGameWorld GameWorld { get; set; }

        public IScrollPositionProvider ScrollProvider { get; set; }

        public Color DrawColor { get; set; }

        public ClipTypes ClipType
        {
            get { return clipType; }
        }

        public Rectangle CollisionArea
        {
            get
            {
                UpdateCollisionRectangle(Glide.X, Glide.Y);
                return _collisionRectangleCached;
            }
        }

        public virtual DrawOrders DrawOrder
        {
            get { return DrawOrders.GroundLevelSprites; }
        }

        public virtual void Update()
        {
            Glide.Update();
            if (Sprite != null)
                Sprite.Update();
        }

        /// <summary>
        /// Takes the actor out of the world.
        /// </summary>
        public virtual void Destroy()
        {
            IsExpired = true;
        }

        /// <summary>
        /// Called when the main character touches the actor.
        /// </summary>
        public virtual void Activate(Creature creature)
        {
        }

        /// <summary>
        /// Orders actors for drawing: attacks after everything else, the rest top to bottom.
        /// </summary>
        public virtual int CompareTo(Actor other)
        {
            if (other is Attack)
                return -1;
            return Glide.PositionVector.Y.CompareTo(other.Glide.PositionVector.Y);
        }

        protected virtual void UpdateCollisionRectangle(int x, int y)
        {
            _collisionRectangleCached = new Rectangle(x + _collisionRectangle.X, y + _collisionRectangle.Y,
                _collisionRectangle.Width, _collisionRectangle.Height);
        }

        protected virtual Color GetDrawColor()
        {
            return DrawColor;
        }

        protected bool CheckCollision(Actor other)
        {
            return CollidesWith(this, other);
        }

        protected void PlaySoundEffectInWorld(SoundEffects sound)
        {
            SoundPlayer.PlaySoundEffect(sound, this);
        }

        protected static bool CollidesWith(Rectangle area, Actor actor)
        {
            return area.Intersects(actor.CollisionArea);
        }

        protected static bool CollidesWith(Actor a, Actor b)
        {
            return a.CollisionArea.Intersects(b.CollisionArea);
        }

        /// <summary>
        /// The direction in which a lies as seen from b, when they stand on neighbouring tiles;
        /// else None.
        /// </summary>
        public static Directions GetDirectionIfAdjacent(Actor a, Actor b)
        {
            MapGridPosition from = b.Glide.MapPosition;
            MapGridPosition to = a.Glide.MapPosition;
            int dx = to.X - from.X;
            int dy = to.Y - from.Y;
            if (dx == 0 && dy == -1)
                return Directions.Up;
            if (dx == 0 && dy == 1)
                return Directions.Down;
            if (dx == -1 && dy == 0)
                return Directions.Left;
            if (dx == 1 && dy == 0)
                return Directions.Right;
            return Directions.None;
        }

        public virtual void Draw()
        {
            if (Sprite == null)
                return;
            Point scroll = ScrollProvider != null ? ScrollProvider.ScrollPosition : Point.Zero;
            Sprite.DrawPosition = new Point(Glide.X - scroll.X, Glide.Y - scroll.Y - Elevation);
            Sprite.Draw(GetDrawColor());
        }

        /// <summary>
        /// Shades the collision area, for DebugSettings.DrawCollisionActors.
        /// </summary>
        internal void DrawCollisionArea(SpriteBatch spriteBatch)
        {
            Point scroll = ScrollProvider != null ? ScrollProvider.ScrollPosition : Point.Zero;
            Rectangle area = CollisionArea;
            area.Offset(-scroll.X, -scroll.Y);
            spriteBatch.Draw(SoulcasterGame.whiteTile, area, _collisionColor * 0.5f);
        }
    }
}
