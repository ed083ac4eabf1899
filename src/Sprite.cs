/*
 * Animates a texture made of frames stacked vertically, tracks energy, score and damage, moves
 * against the map's bound grid, and draws itself relative to the camera. A subclass must call
 * LoadContent(manager, asset, frames) first, because the FrameNumber and Scale setters read the
 * texture and the source rectangle. On each frame a subclass works out a wanted position and
 * passes it to ValidatePosition. That method clamps and blocks movement one axis at a time and
 * hands objects in the touched cell to ProcessObject. Base Update then counts down blinking and
 * advances the animation. Energy reaching zero disables the sprite and spawns explosion and smoke
 * particles through GameMain.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
#endregion

namespace DistantGalaxies
{
    public class Sprite
    {

        /// <summary>
        /// Draw skips Invisible and Disabled sprites; Blinking ones draw only when
        /// Utils.RandomBetween(0,100) returns below 50.
        /// </summary>
        public enum Status {Idle, Blinking, Invisible, Disabled}

        public Texture2D SpriteTexture {
			get { return mSpriteTexture;}}

        /// <summary>
        /// Once StopScrollUntilDies sets this, every Update call writes 1 to Camera.Pause.
        /// </summary>
        private bool 					mStopScrollUntilDies;
        protected bool                  AutoIncreaseFrame {
                                        set { mAutoIncreaseFrame = value;}}

        protected ContentManager        mContentManager;
        private Texture2D               mSpriteTexture;
        private bool                    mAutoIncreaseFrame;
        /// <summary>
        /// Milliseconds gathered toward the next animation frame; Update advances one frame per 100
        /// ms.
        /// </summary>
        private double                  mElapsedTimeFrame;
        /// <summary>
        /// Seconds of blinking left, set by SetBlinkingTime and counted down in Update.
        /// </summary>
        private double                  mElapsedTimeBlinking;
        private int                     mEnergy;
        private int                     mScore;
        private int                     mEnergyMax;
        private int                     mDamage;
        private int                     mDisplayWidth;
        private int                     mDisplayHeight;
        private int                     mTotalFrames;
        /// <summary>
        /// Pixel height of one frame: texture height divided by the frame count.
        /// </summary>
        private int                     mSingleFrameSize;
        private Vector2                 mPosition;
        /// <summary>
        /// mSpeed is already multiplied by Scale; mSpeedSource keeps the raw value so the Scale
        /// setter can recompute it.
        /// </summary>
        private int                     mSpeed;
        private int                     mSpeedSource;
        private Rectangle               mSource;
        private int                     mFramenumber;
        private float                   mScale;
        private float                   mRotation;
        private Vector2                 mOrigin;
        /// <summary>
        /// mOriginSource is the origin as given; mOrigin is that value divided by mScale.
        /// </summary>
        private Vector2                 mOriginSource;

        /// <summary>
        /// The setter caps the value at EnergyMax. At zero or below, it pins energy to 0, disables
        /// the sprite and spawns particles at its centre. Every assignment at or below zero does
        /// this again, even when the sprite is already Disabled.
        /// </summary>
        public int 						Energy	{
											get { return mEnergy; }

											set { mEnergy = value;

												if (mEnergy > mEnergyMax) mEnergy = mEnergyMax;

												if (mEnergy <= 0)
												{
													mEnergy = 0;
													mStatus = Status.Disabled;

													Vector2 vPos = Vector2.Zero;
													
													vPos.X = Position.X + DisplayWidth/2;
													vPos.Y = Position.Y + DisplayHeight/2;
													
													// Uses the unscaled size: a 48x48 display at scale
													// 1.5 gives 32x32, so it gets the small effects.
													if (DisplayWidth/Scale <=32 && DisplayHeight/Scale <= 32)
													{
												  		GameMain.Explosion.SetSmall();
                                                		GameMain.Explosion.AddParticles(vPos);

												  		GameMain.Smoke.SetSmall();
                                                		GameMain.Smoke.AddParticles(vPos);
                                                    }
                                                    else
                                                    {
												  		GameMain.Explosion.SetMedium();
                                                		GameMain.Explosion.AddParticles(vPos);

												  		GameMain.Smoke.SetMedium();
                                                		GameMain.Smoke.AddParticles(vPos);
													}
												}
											}}
		public int Score				{
											get { return mScore; }
											set	{ mScore = value; }}

		public int EnergyMax			{
											get { return mEnergyMax;}

											// Energy is assigned while mEnergyMax still holds the
											// old, larger max, so the value is not capped.
											// Example: energy 50, max 75, new max 30 gives energy
											// 30, then max 30.
											set {if (value < mEnergy) Energy = value;
												mEnergyMax = value;}}

        public int Damage				{	get { return mDamage;}
                                    		set { mDamage = value;}}

		public int DisplayWidth			{	get { return mDisplayWidth;}}
		public int DisplayHeight		{	get { return mDisplayHeight;}}

		public Vector2 Position			{
											get { return mPosition;}
											
											// Vector2 is a struct, so callers must assign a whole
											// vector here; changing a component of the getter's
											// result changes only a copy.
											set { mPosition.X = value.X;
												  mPosition.Y = value.Y;}}

		public int Speed				{
											get { return mSpeed; }
											
											// The result is truncated to int: scale 1.5 with speed
											// 25 gives 37.
											set	{ mSpeedSource = value;
												  mSpeed = (int) (Scale * value);}}

		protected int FrameNumber		{
											get { return mFramenumber;}
											
											// The frame wraps to 0 at mTotalFrames. Frame n is the
											// full-width strip at y = n * frame height. For
											// example, frame 1 of a 64-pixel-high, 2-frame texture
											// starts at y 32 and is 32 high.
											set	{	mFramenumber = value;
													if (mFramenumber >= mTotalFrames) mFramenumber = 0;
													mSource = new Rectangle(0,mFramenumber * mSingleFrameSize,mSpriteTexture.Width,mSingleFrameSize);}}

        protected float Scale			{
											get { return mScale;}
											
											// Display size comes from the current mSource, so
											// FrameNumber must already be set. Speed and Origin
											// are then reapplied so they follow the new scale.
											set	{	mScale = value;
                                                    mDisplayWidth = (int)(mSource.Width* mScale);
                                                    mDisplayHeight = (int)(mSource.Height * mScale);
													Speed = mSpeedSource;
													Origin = mOriginSource;}}

		public float Rotation			{
											get { return mRotation;}
											
											// Wraps to exactly 0 once the value reaches 2π,
											// dropping any excess.
											set	{	mRotation = value;
												if (mRotation >= MathHelper.TwoPi) mRotation = 0f;}}

		public Vector2 Origin			{
											get { return mOrigin;}
											
											// Draw adds mOrigin * mScale back, which is the given
											// value in screen pixels.
											set	{ mOriginSource = value;
												  mOrigin = mOriginSource/mScale;}}

		public Status StatusCurrent		{	get { return mStatus; }}

        protected Status mStatus;


        /// <summary>
        /// Defaults only; texture, frames, scale and size come from LoadContent.
        /// </summary>
        public Sprite()
        {
            mStatus             = Status.Idle;
            mPosition           = new Vector2(0, 0);
            mEnergyMax          = 1;
            mEnergy             = 1;
            mDamage             = 2;
            mAutoIncreaseFrame  = true;
            mScore              = 100;
            mElapsedTimeBlinking = 0;
            mElapsedTimeFrame   = 0;
            mRotation           = 0;
            mOriginSource		= Vector2.Zero;
            mSpeedSource        = 0;
			mStopScrollUntilDies = false;
        }


        /// <summary>
        /// The order matters. FrameNumber needs the texture and mSingleFrameSize, Scale needs
        /// mSource, and Speed and Origin need the final scale. frames must be at least 1.
        /// </summary>
        protected void LoadContent(ContentManager theContentManager, string theAssetName, int frames)
        {
            mContentManager             = theContentManager;
            mSpriteTexture              = mContentManager.Load<Texture2D>(theAssetName);
            mSingleFrameSize            = mSpriteTexture.Height/frames;
            mTotalFrames                = frames;
            FrameNumber					= 0;
            Scale						= Constants.Settings.Scale;
            Speed						= 0;
            Origin						= Vector2.Zero;
        }

        /// <summary>
        /// The Blinking status returns to Idle only if nothing else changed it meanwhile. The
        /// animation subtracts 100 ms instead of resetting, so a 250 ms step advances one frame and
        /// keeps 150 ms.
        /// </summary>
        public virtual void Update(GameTime theGameTime)
        {

			if (mStopScrollUntilDies)
				Camera.Pause = 1;

            if (mElapsedTimeBlinking > 0)
            {
                mElapsedTimeBlinking -= theGameTime.ElapsedGameTime.TotalSeconds;
                if (mElapsedTimeBlinking <= 0 && mStatus == Status.Blinking) mStatus = Status.Idle;
            }

            if (mAutoIncreaseFrame)
            {
                mElapsedTimeFrame += theGameTime.ElapsedGameTime.TotalMilliseconds;
                if (mElapsedTimeFrame >= 100)
                {
                    FrameNumber += 1;
                    mElapsedTimeFrame -=100;
                }
            }
        }


        /// <summary>
        /// Overload for callers that ignore the collision flag.
        /// </summary>
        protected void ValidatePosition(GameTime theGameTime, Vector2 newPos)
        {
			bool col;
			ValidatePosition(theGameTime, newPos, out col);
		}

        /// <summary>
        /// First clamps newPos to the map edges and writes any clamped coordinate straight into
        /// mPosition. Then, per axis, it probes one cell at the middle of the leading edge in the
        /// direction of travel. The move is accepted only if that cell's low byte is 0. col reports
        /// either an edge clamp or a block. Example: width 32 moving right to X 100 probes x 131,
        /// at y newPos.Y + 15 for a 32-high sprite.
        /// </summary>
        protected void ValidatePosition(GameTime theGameTime, Vector2 newPos, out bool col)
        {
			col = false;
			
            if (newPos.X < 0)
            {
                newPos.X 	= 0;
                mPosition.X = newPos.X;
				col = true;
            }
            else
			if (newPos.X + mDisplayWidth > Surface.MapWidthInPixels)
			{
                newPos.X    = Surface.MapWidthInPixels - mDisplayWidth;
	            mPosition.X = newPos.X;
				col = true;
			}

            if (newPos.Y < 0)
            {
                newPos.Y 	= 0;
                mPosition.Y = newPos.Y;
				col = true;
            }
            else
			if (newPos.Y + mDisplayHeight > Surface.MapHeightInPixels)
			{
                newPos.Y    = Surface.MapHeightInPixels - mDisplayHeight;
	            mPosition.Y = newPos.Y;
				col = true;
			}
			
			float x;
			float y;
			UInt16 p0 = 0;
			Point p = new Point();

			if (newPos.X < mPosition.X)
			{
				x = newPos.X;
				y = newPos.Y + (DisplayHeight - 1) / 2;
				p = Surface.VectorToCell(y, x);
				p0 = Surface.mBoundMap[p.Y, p.X];
				if ((p0 & 0xFF) == 0)
					mPosition.X = newPos.X;
				else
					col = true;
			}
			else
			if (newPos.X > mPosition.X)
			{
				x = newPos.X + DisplayWidth - 1;
				y = newPos.Y + (DisplayHeight -1) / 2;
				p = Surface.VectorToCell(y, x);
				p0 = Surface.mBoundMap[p.Y, p.X];
				if ((p0 & 0xFF) == 0)
					mPosition.X = newPos.X;
				else
					col = true;
			}

			if (newPos.Y < mPosition.Y)
			{
				x = newPos.X + (DisplayWidth - 1) / 2;
				y = newPos.Y;
				p = Surface.VectorToCell(y, x);
				
				p0 = Surface.mBoundMap[p.Y, p.X];
				if ((p0 & 0xFF) == 0)
					mPosition.Y = newPos.Y;
				else
					col = true;
					
			}
			else
			if (newPos.Y > mPosition.Y)
			{
				x = newPos.X + (DisplayWidth - 1) / 2;
				y = newPos.Y + DisplayHeight - 1;

				p = Surface.VectorToCell(y, x);
				p0 = Surface.mBoundMap[p.Y, p.X];
				if ((p0 & 0xFF) == 0)
					mPosition.Y = newPos.Y;
				else
					col = true;
			}

			// p0 holds the last probed cell (the Y probe if Y moved, otherwise X). It stays 0
			// without movement, so objects fire only while moving, whether or not the move was
			// blocked.
			if (p0 >> 8 != 0) ProcessObject(p0, p.Y, p.X);
        }

        /// <summary>
        /// Converts world position to screen by subtracting the camera, and culls sprites wholly
        /// off screen.
        /// </summary>
        public virtual void Draw(SpriteBatch theSpriteBatch)
        {
            switch(mStatus)
            {
                case Status.Invisible:
                case Status.Disabled:
                return;

                case Status.Blinking:
                    if (Utils.RandomBetween(0, 100) < 50) return;
                break;
            }

			Vector2 newPos = Vector2.Zero;
			newPos.X = mPosition.X - Camera.Position.X;
			newPos.Y = mPosition.Y - Camera.Position.Y;


			if (newPos.Y + DisplayHeight - 1 >= 0 && 
				newPos.Y < GameMain.ScreenHeight &&
				newPos.X + DisplayWidth - 1 >= 0 && 
				newPos.X < GameMain.ScreenWidth)
				{
						// SpriteBatch pivots around mOrigin in texture pixels, scaled. Adding
						// mOrigin * mScale keeps the unrotated image's top-left at Position.
						if (mOrigin != Vector2.Zero)
						{
							newPos.X += mOrigin.X * mScale;
							newPos.Y += mOrigin.Y * mScale;
						}
						
						theSpriteBatch.Draw(mSpriteTexture, newPos, mSource, Color.White, mRotation, mOrigin, mScale,SpriteEffects.None, 0);
				}
        }

        /// <summary>
        /// The high byte of a bound-map cell is the object code. The pickups clear both map cells,
        /// so they apply once. oENERGYDOWNFIXED leaves its cell in place and drains 1 on every
        /// touching move. Energy changes go through the capping setter.
        /// </summary>
        public virtual void ProcessObject(UInt16 p0, int y, int x)
        {
            switch (p0 >> 8)
            {
                case (int)Constants.Static.oENERGYUPBASIC:
                    Surface.mMap[y, x] = 0;
                    Surface.mBoundMap[y, x] = 0;
                    Energy += 2;
                    Audio.Play("energyup");
                break;

                case (int)Constants.Static.oENERGYUPPLUS:
                    Surface.mMap[y, x] = 0;
                    Surface.mBoundMap[y, x] = 0;
                    Energy += 5;
                    Audio.Play("energyup");
                break;

                case (int)Constants.Static.oENERGYDOWN:
                    Surface.mMap[y, x] = 0;
                    Surface.mBoundMap[y, x] = 0;
                    Energy -= 5;
                    Audio.Play("object");
                break;
                
                case (int)Constants.Static.oENERGYDOWNFIXED:
                    Energy -= 1;
                    Audio.Play("object");
                break;
                case (int)Constants.Static.oLIFEUP:
                break;
            }
        }

		/// <summary>
		/// Axis-aligned overlap test with each box shrunk 4 pixels per side; exactly touching edges
		/// count as a hit. Example: two 32-wide sprites at X 0 and 25 overlap by 7 pixels, but r1 =
		/// 28 &lt; l2 = 29, so there is no collision.
		/// </summary>
		protected bool CheckCollision(Sprite spriteSec)
		{
            double l1;
            double l2;
            double r1;
            double r2;
            double t1;
            double t2;
            double b1;
            double b2;
            bool col;
			byte pad = 4;
            
            l1 = Position.X + pad;
			l2 = spriteSec.Position.X + pad;
			
			t1 = Position.Y + pad;
			t2 = spriteSec.Position.Y + pad;

            r1 = (Position.X + DisplayWidth) - pad;
			r2 = (spriteSec.Position.X + spriteSec.DisplayWidth) - pad;
            
			b1 = (Position.Y + DisplayHeight) - pad;
			b2 = (spriteSec.Position.Y + spriteSec.DisplayHeight) - pad;
            
			col = true;

            if (b1 < t2) col = false;
            if (t1 > b2) col = false;
            if (r1 < l2) col = false;
            if (l1 > r2) col = false;

			return col;
		}

        /// <summary>
        /// sec is in seconds, matching the countdown in Update.
        /// </summary>
        protected void SetBlinkingTime(int sec)
        {
			mStatus 					= Status.Blinking;
			mElapsedTimeBlinking		= sec;
        }

		public void StopScrollUntilDies()
		{
			mStopScrollUntilDies = true;
		}

	}
}
