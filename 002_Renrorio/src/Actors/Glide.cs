using System;
using Microsoft.Xna.Framework;
using Renrorio.MapData;

namespace Renrorio.Actors
{
    /// <summary>
    /// Where an actor is, in pixels, and its straight-line trip to a target position: each update
    /// moves it by its velocity and lands it exactly on the target.
    /// </summary>
    public class Glide
    {
        Vector2 _position;
        Vector2 _velocity;

        /// <summary>
        /// A glide at rest at the origin, for the given actor.
        /// </summary>
        public Glide(Actor owner)
        {
            MoveSpeed = 1f;
        }

        public Vector2 PositionVector
        {
            get { return _position; }
        }

        public int X
        {
            get { return (int)Math.Round(_position.X); }
        }

        public int Y
        {
            get { return (int)Math.Round(_position.Y); }
        }

        /// <summary>
        /// The tile holding the actor's centre; setting it warps the actor to that tile.
        /// </summary>
        public MapGridPosition MapPosition
        {
            get { return MapGridPosition.FromPixelPosition(X + 8, Y + 8); }
            set { WarpTo(new Vector2(value.X * 16, value.Y * 16)); }
        }

        public Vector2 TargetPosition { get; set; }

        public Vector2 Velocity
        {
            get { return _velocity; }
        }

        /// <summary>
        /// Pixels per update of trips started by MoveTargetPosition.
        /// </summary>
        public float MoveSpeed { get; set; }

        public bool ReachedTarget
        {
            get { return _position == TargetPosition; }
        }

        /// <summary>
        /// Puts the actor at the position at rest.
        /// </summary>
        public void WarpTo(Vector2 position)
        {
            _position = position;
            TargetPosition = position;
            _velocity = Vector2.Zero;
        }

        /// <summary>
        /// Starts a trip from start to target at the given speed and returns the updates it takes.
        /// </summary>
        public int SetVectors(Vector2 start, Vector2 target, float speed)
        {
            _position = start;
            TargetPosition = target;
            Vector2 trip = target - start;
            float distance = trip.Length();
            if (distance == 0f || speed <= 0f)
            {
                _velocity = Vector2.Zero;
                return 0;
            }
            _velocity = trip / distance * speed;
            return (int)Math.Ceiling(distance / speed);
        }

        /// <summary>
        /// Moves the target by the distance in the direction (diagonals move the distance along
        /// both axes) and heads there at MoveSpeed.
        /// </summary>
        public void MoveTargetPosition(Directions direction, int distance)
        {
            TargetPosition += DirectionVector(direction) * distance;
            SetVectors(_position, TargetPosition, MoveSpeed);
        }

        /// <summary>
        /// One step in the direction: a unit along one axis, or along both for a diagonal.
        /// </summary>
        public static Vector2 DirectionVector(Directions direction)
        {
            switch (direction)
            {
                case Directions.Up: return new Vector2(0, -1);
                case Directions.Down: return new Vector2(0, 1);
                case Directions.Left: return new Vector2(-1, 0);
                case Directions.Right: return new Vector2(1, 0);
                case Directions.UpLeft: return new Vector2(-1, -1);
                case Directions.UpRight: return new Vector2(1, -1);
                case Directions.DownLeft: return new Vector2(-1, 1);
                case Directions.DownRight: return new Vector2(1, 1);
                default: return Vector2.Zero;
            }
        }

        public void Update()
        {
            if (_position == TargetPosition)
                return;
            Vector2 remaining = TargetPosition - _position;
            if (_velocity == Vector2.Zero)
                _velocity = Vector2.Normalize(remaining) * MoveSpeed;
            if (remaining.LengthSquared() <= _velocity.LengthSquared())
                _position = TargetPosition;
            else
                _position += _velocity;
        }
    }
}
