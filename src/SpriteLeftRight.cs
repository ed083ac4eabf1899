/*
 * An enemy that cycles through four phases: hidden waiting, dropping to the player's height,
 * shadowing the player sideways, then rising out of view. mElapsed counts milliseconds against
 * mWait to time the waiting and sideways phases. Each phase only sets a velocity. The shared tail
 * then moves the sprite, advances the timer and may fire a chaser bullet, whatever the phase.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteLeftRight : Sprite
    {
        public enum StatusCustom : int
        {
            
            sMOVINGDOWN,
            sMOVINGLEFTRIGHT,
            sMOVINGUP,
            sWAITINGTOSTART
            
        }

        private StatusCustom mStatusCustom;
        private double mWait;
        private double mElapsed;
        /// <summary>
        /// How far above the player, 50 to 150 units, the sprite climbs before hiding.
        /// </summary>
        private float mTop;

        public SpriteLeftRight()
        {
            mWait = 0;
            mElapsed = 0;
            // Starting with mWait 0 means the first frame with elapsed time ends the wait, and the
            // sprite heads down.
            mStatusCustom = StatusCustom.sWAITINGTOSTART;
        }

        public void LoadContent(ContentManager theContentManager)
        {
            base.LoadContent(theContentManager, "Sprites/ufo1",3);
            Speed = 25;
            EnergyMax = 3;
            Energy = 1;
            Stats.Enemies++;

        }

        public override void Update(GameTime theGameTime)
        {
            Vector2 aVelocity = Vector2.Zero;
            SpriteBulletChaser aSprite;

            switch(mStatusCustom)
            {
                case StatusCustom.sMOVINGDOWN:
                    //Deja de bajar
                    if (Position.Y < GameMain.SpriteMain.Position.Y)
                        aVelocity.Y += 1;
                    else
                        mStatusCustom=StatusCustom.sMOVINGLEFTRIGHT;
                    // Reset on every frame while descending, so the sideways phase lasts 1.5 to 2
                    // seconds counted from the frame it starts.
                    mWait = 1500 + Utils.RandomBetween(0, 500);
                    mElapsed = 0;
                    break;
                case StatusCustom.sMOVINGLEFTRIGHT:
                    //Se mueve a la izquierd y derecha
                    if (mElapsed > mWait)
                    {
                        
                        //Se mueve a la izquierda y derecha y cuando pase el tiempo movido sube

                        mWait = 0;
                        mElapsed = 0;
                        mStatusCustom=StatusCustom.sMOVINGUP;
                        mTop = 50 + Utils.RandomBetween(0, 100);
                    }
                    // Steps of 1 to 3 times Speed toward the player's X; when the X values are
                    // equal, neither branch applies.
                    if (Position.X < GameMain.SpriteMain.Position.X)
                        aVelocity.X += Utils.RandomBetween(1, 3);
                    if (Position.X > GameMain.SpriteMain.Position.X)
                        aVelocity.X -= Utils.RandomBetween(1, 3);

                    break;
                // Rising uses ten times Speed, 250 units per second with Speed 25, until the
                // sprite is at least mTop above the player.
                case StatusCustom.sMOVINGUP:
                    //Sube  hasta que quede oculto
                    if (Position.Y - GameMain.SpriteMain.Position.Y > -mTop)
                        aVelocity.Y -= 10;
                    else
                    {
                        mStatusCustom = StatusCustom.sWAITINGTOSTART; //Espera bajar
                        mWait = 1500 + Utils.RandomBetween(0, 500);
                        mElapsed = 0;
                    }


                    break;
                case StatusCustom.sWAITINGTOSTART:
                    //Espera un tiempo oculto
                    if (mElapsed > mWait)
                    {
                        mWait = 0;
                        mElapsed = 0;
                        mStatusCustom = StatusCustom.sMOVINGDOWN;
                    }

                    // While hidden it keeps tracking the player's X, and a roll of 0 lets it
                    // pause.
                    if (Position.X < GameMain.SpriteMain.Position.X)
                        aVelocity.X += Utils.RandomBetween(0, 3);
                    if (Position.X > GameMain.SpriteMain.Position.X)
                        aVelocity.X -= Utils.RandomBetween(0, 3);

                    break;

            }
            

            Vector2 aPossiblePosition = Position + aVelocity * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
            ValidatePosition(theGameTime, aPossiblePosition);


            mElapsed += theGameTime.ElapsedGameTime.TotalMilliseconds;

            // Checked on every Update in every phase; a larger DifficultyBullets makes shots
            // rarer.
            if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 50)
            {
                //Lanza una bala
                aSprite = new SpriteBulletChaser(true, 2);
                aSprite.LoadContent(mContentManager);
                aSprite.Position = new Vector2(Position.X + DisplayWidth / 2, Position.Y + DisplayHeight / 2);
                SpriteList.Add(aSprite);
            }

            base.Update(theGameTime);

        }
    }
}
