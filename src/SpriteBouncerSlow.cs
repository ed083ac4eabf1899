/*
 * A slow bubble enemy that drifts at Speed 25 and changes course at random. About one time in six
 * it loads bubble2 with 2 energy, and otherwise bubble1 with 1 energy, both against an EnergyMax
 * of 2. It never loses its direction for good: a blocked step reverses the matching axis.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteBouncerSlow : Sprite
    {
        int mDirectionX, mDirectionY;

        public SpriteBouncerSlow()
        {
 			// The int RandomBetween includes both ends, so the bubble starts moving left (0) or
 			// right (1) with equal odds. Vertically it starts at 1, which means increasing Y.
 			mDirectionX = Utils.RandomBetween(0, 1);
            mDirectionY = 1;
        }
        public void LoadContent(ContentManager theContentManager)
        {
            EnergyMax = 2;
            if (Utils.RandomBetween(0, 5) == 0)
            {
                LoadContent(theContentManager, "Sprites/bubble2", 2);
                Energy = 2;
            }
            else
            {
                LoadContent(theContentManager, "Sprites/bubble1", 2);
                Energy = 1;
            }

            Damage = 3;
           
            Speed = 25;

            Stats.Enemies++;
        }
        public override void Update(GameTime theGameTime)
        {
            Vector2 val = Vector2.Zero;
            bool xChanged, yChanged;
            xChanged = yChanged = false;

            // On each frame, each axis moves only with a one-in-ten chance, which makes the drift
            // slow and jerky. The flags record whether a step was tried on that axis.
            if (mDirectionX == 1 && Utils.RandomBetween(0, 9) == 0) { val.X = val.X + 1; xChanged = true; }
            if (mDirectionX == 0 && Utils.RandomBetween(0, 9) == 0) { val.X  = val.X - 1; xChanged = true; }

            if (mDirectionY == 0 && Utils.RandomBetween(0, 9) == 0) { val.Y =val.Y - 1; yChanged = true;}
            if (mDirectionY == 1 && Utils.RandomBetween(0, 9) == 0) { val.Y = val.Y + 1; yChanged = true; }

            val = Position+val * this.Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;


            ValidatePosition(theGameTime, val);

            // A direction flips only when a step was tried and validation left the position
            // different from the request. A blocked vertical step also flips the horizontal
            // direction half the time.
            if (val.X != Position.X && xChanged)
            {
                if (mDirectionX == 0) mDirectionX = 1; else mDirectionX = 0;
            }

            if (val.Y != Position.Y && yChanged)
            {
                if (mDirectionY == 0) mDirectionY = 1; else mDirectionY = 0;
                if (Utils.RandomBetween(0, 1) == 1)
                    if (mDirectionX == 0) mDirectionX = 1; else mDirectionX = 0;
                    
            }

           

            base.Update(theGameTime);
        }
    }
}
