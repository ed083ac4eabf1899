/*
 * A slow bubble enemy that drifts toward the player in occasional steps. On each Update, each axis
 * moves independently: it takes one Speed-scaled step toward the player only when its roll from 0
 * to 9 comes up 0, and otherwise stays still on that axis.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteSlowFollow : Sprite
    {

        public SpriteSlowFollow()
        {

        }

        public void LoadContent(ContentManager theContentManager)
        {
            base.LoadContent(theContentManager, "Sprites/bubble1", 2);
            EnergyMax = 2;
            Energy = 1;
            Damage = 3;
            // Between 50 and 100 units per second, applied only on the frames it moves.
            Speed = 50 + Utils.RandomBetween(0, 50);
            Stats.Enemies++;

        }

        public override void Update(GameTime theGameTime)
        {
            Vector2 aVelocity = Vector2.Zero;
            if (Utils.RandomBetween(0, 9) == 0)
            {
                // A tie on X goes left, because the else branch takes equal positions.
                if (Position.X < GameMain.SpriteMain.Position.X)
                    aVelocity.X += 1;
                else
                    aVelocity.X -= 1;
            }

            if (Utils.RandomBetween(0, 9) == 0)
            {
                if (Position.Y < GameMain.SpriteMain.Position.Y)
                    aVelocity.Y += 1;
                else
                    aVelocity.Y -= 1;
            }

            Vector2 aPossiblePosition = Position + aVelocity * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
            ValidatePosition(theGameTime, aPossiblePosition);

            base.Update(theGameTime);

        }

    }
}
