/*
 * A melee attack that stays invisible for a set number of frames, then shows its tile and runs the
 * base attack update for as long as the tile's animation lasts.
 */
using Microsoft.Xna.Framework;
using Renrorio.Actors.Creatures;
using Renrorio.MapData;
using Renrorio.Graphics;

namespace Renrorio.Actors.Attacks
{
    class MeleeAttack : Attack
    {
        int delayTimer;

        public MeleeAttack(Creature attacker, int damage, int delayInFrames, 
            Vector2 mapPosition, Sprite tile) :
            base(attacker, damage, mapPosition, tile)
        {
            delayTimer = delayInFrames;
            Sprite = null;
            lifeTimer = tile.AnimationLengthInFrames;
        }

        public override void Update()
        {
            // The pre-decrement means a delay of 3 skips two updates and acts on the third, and a
            // delay of 0 or less acts at once; resetting to 0 keeps the counter from sinking
            // further on later frames.
            if (--delayTimer > 0) { return; }
            delayTimer = 0;
            Sprite = ActiveTile;
            base.Update();
        }
    }
}
