/*
 * Enemy using the two-frame "Sprites/alien" texture, which pauses scrolling while updated. It
 * cycles through idle, attracting and firing phases on timers. While firing it spawns chaser
 * bullets and a limited number of slow followers, and while attracting it jitters and pulls the
 * player toward itself. Each Update either changes phase or performs the current one, then moves
 * within the screen's vertical range and calls base Update.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace DistantGalaxies
{
    class SpriteAttrack : Sprite
    {
        public enum StatusCustom {sIDLE = 0, sATTRACTING, sFIRINGBULLETS}
        
        private StatusCustom    mStatusCustom;
        /// <summary>
        /// mWait is the current phase length in ms, and mElapsed is the time spent in it.
        /// </summary>
        private double          mWait;

        private double          mElapsed= 0;
        
        /// <summary>
        /// Remaining slow-follower spawns, counted down per spawn across all firing phases.
        /// </summary>
        int mWaveAttack = 50;
        
        public SpriteAttrack()
        {
            mElapsed        = 0;
            mStatusCustom   = StatusCustom.sIDLE;
            mWait           = 3000;
        }

        /// <summary>
        /// Speed is set after base LoadContent so it is scaled. Energy comes after EnergyMax
        /// because the Energy setter caps it at the max, which defaults to 1. Each call adds one to
        /// Stats.Enemies.
        /// </summary>
        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/alien", 2);
			
			StopScrollUntilDies();
            Speed       = 30;
            EnergyMax   = 75;
            Energy      = 75;
            Score       = 3000;
            Damage      = 40;
			Stats.Enemies ++;
        }

        public override void Update(GameTime theGameTime)
        {
            Vector2 direction = Vector2.Zero;

			#region Change "Status"
            // On a call that changes phase, the phase's action is skipped for that frame. Idle
            // lasts 3000 ms at first, attracting 4000 ms.
            if (mElapsed > mWait)
            {
                switch (mStatusCustom)
                {
                    case StatusCustom.sIDLE:
                        mStatusCustom = StatusCustom.sATTRACTING;
                        mWait = 4000;
                        mElapsed = 0;
                    break;

                    case StatusCustom.sATTRACTING:
                        mStatusCustom = StatusCustom.sFIRINGBULLETS;
                        mElapsed = 0;
                        mWait = 1000*Utils.RandomBetween(1,3);
                    break;

                    case StatusCustom.sFIRINGBULLETS:
                        mElapsed = 0;
                        // After firing, the next wait is 2000 + 1000 * RandomBetween(0,3) ms,
                        // followed by either idle or another firing phase.
                        mWait = 2000 + 1000 * Utils.RandomBetween(0, 3);
                        if (Utils.RandomBetween(0, 1) == 0) mStatusCustom = StatusCustom.sIDLE; 
                        else mStatusCustom = StatusCustom.sFIRINGBULLETS;
                    break;
                }
            }
			#endregion

			#region Perform "Status"
			else
			{
	            switch (mStatusCustom)
	            {
		            case StatusCustom.sFIRINGBULLETS:
		            		// Rolls each frame, so a larger DifficultyBullets widens the range and
		            		// reduces the chance of a value below 300.
		            		if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets)<300)
							{
								bool dir = false;
								if (Utils.RandomBetween(0,1)==0)
									dir = true;
								
								SpriteBulletChaser spriteBullet = new SpriteBulletChaser(dir, 7);
								spriteBullet.LoadContent(mContentManager);
								spriteBullet.Speed 		= 300;
								// Centres the bullet horizontally on the alien, starting at its
								// vertical middle.
								spriteBullet.Position 	= new Vector2(Position.X + DisplayWidth/2 - spriteBullet.DisplayWidth/2,
                        										Position.Y + DisplayHeight/2);
								
	                           	SpriteList.Add(spriteBullet);
							}
							
							if (mWaveAttack > 0 && Utils.RandomBetween(0,30) == 0)
							{
								mWaveAttack--;
								SpriteSlowFollow spriteSlow = new SpriteSlowFollow();
								spriteSlow.LoadContent(mContentManager);
								spriteSlow.Score 	= 0;
								
								// Places the follower just above the camera's top edge; Score 0
								// means it awards nothing.
								spriteSlow.Position 	= new Vector2(Utils.RandomBetween(0,GameMain.ScreenWidth), Camera.Position.Y - spriteSlow.DisplayHeight);
	                           	SpriteList.Add(spriteSlow);
							}
		            break;

		            case StatusCustom.sATTRACTING:
						// Adds and subtracts random amounts per axis, giving a small random drift.
						direction.X += Utils.RandomBetween(0,3);
						direction.X -= Utils.RandomBetween(0,3);
						
						direction.Y += Utils.RandomBetween(0,3);
						direction.Y -= Utils.RandomBetween(0,3);


						// Moves the player 7 * player Speed * seconds on each axis toward the
						// alien, setting Position directly without ValidatePosition.
						if (Utils.RandomBetween(0,1000) < 100)
						{
							Vector2 dir = Vector2.Zero;
							
							if (GameMain.SpriteMain.Position.X < Position.X)
								dir.X += 7;
							else
								dir.X -= 7;
							
							
							if (GameMain.SpriteMain.Position.Y < Position.Y)
								dir.Y += 7;
							else
								dir.Y -= 7; 
								
							 dir = GameMain.SpriteMain.Position + dir * GameMain.SpriteMain.Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
							 GameMain.SpriteMain.Position = dir;
						}

		            break;
	            }
			}
			#endregion           

            // Keep in screen position
            if (Position.Y < Camera.Position.Y) direction.Y += 1;
            // Nudges the alien back between the camera's top and the bottom minus its height.
            if (Position.Y >= Camera.Position.Y + GameMain.ScreenHeight - DisplayHeight) direction.Y -= 1;
            // Example: Speed 30 at scale 1, 0.016 s and direction.Y 1 gives 0.48 pixels.
            direction = Position + direction * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
            
            //check bound and adjust position
            ValidatePosition(theGameTime, direction);

            // Time is added after the phase logic, so a change happens on the first call after
            // mElapsed exceeds mWait.
            mElapsed += theGameTime.ElapsedGameTime.TotalMilliseconds;
			
			// Runs last: blinking, animation and the camera pause.
			base.Update(theGameTime);
        }
    }
}
