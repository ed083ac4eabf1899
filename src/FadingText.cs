/*
 * Shows a queue of strings one at a time at the centre of the screen, fading each one in and then
 * out. Update only works on the head of the list. On a fixed step timer it moves the alpha up to
 * full and back down, and when the alpha reaches zero it drops the head and resets the fade state
 * for the next string. Draw renders that same head string as a black outline made of four diagonal
 * offsets, then draws the faded white text on top. AddText appends to the queue, and Clear empties
 * it and restarts the fade.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    /// <summary>
    /// The fading text component.  This is responsible for drawing in-game
    /// instructions and texts.
    /// </summary>

    public class FadingText : DrawableGameComponent
    {
        SpriteBatch spriteBatch;
        SpriteFont mFont;

        /// <summary>
        /// Starts at 1 and moves by mFadeIncrement per step: 1, 4, … 253, 256, where the sign
        /// flips, then 253 … 1, -2, where the string is removed; the overshoot is why Draw clamps
        /// it.
        /// </summary>
        int mAlphaValue;
        int mFadeIncrement;
        /// <summary>
        /// Seconds left until the next fade step; at 0.035 s per step, the roughly 171 steps above
        /// take about six seconds per string.
        /// </summary>
        double mFadeDelay;
        Vector2 mPos;

        List<String> mListText = new List<string>();

        /// <summary>
        /// Restores the per-string fade state, so every string, including one queued after Clear or
        /// after a removal, starts almost transparent and fading in.
        /// </summary>
        void SetDefaults()
        {
            this.mAlphaValue = 1;
            this.mFadeIncrement = 3;
            this.mFadeDelay = .035;
        }

        public FadingText(Game game)
            : base(game)
        {
            SetDefaults();
        }

        public void AddText(String text)
        {
            mListText.Add(text);
        }

        public void Clear()
        {
            mListText.Clear();
            SetDefaults();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            mFont = Game.Content.Load<SpriteFont>("BlackHole");
        }

        public override void Update(GameTime gameTime)
        {
            if (mListText.Count == 0)
                return;

            // The timer is reset to 0.035 rather than having the step added back, so leftover time
            // is dropped and at most one fade step happens per Update.
            mFadeDelay -= gameTime.ElapsedGameTime.TotalSeconds;
            if (mFadeDelay <= 0)
            {
                mFadeDelay = .035;
                mAlphaValue += mFadeIncrement;
                if (mAlphaValue >= 255)
                    mFadeIncrement *= -1;
                if (mAlphaValue <= 0)
                {
                    // Removing the head makes the next queued string current, and SetDefaults
                    // restarts its fade from the beginning.
                    mListText.RemoveAt(0);
                    SetDefaults();
                    // Returning here matters because the list may now be empty, and the measuring
                    // below would index past its end.
                    return;
                }
            }

            Vector2 sizeText = mFont.MeasureString(mListText[0]);
            // Centres the text by taking half its measured size off the screen centre: an 800x600
            // screen and a 200x40 string give (300, 280).
            mPos = new Vector2(GameMain.ScreenWidth / 2, GameMain.ScreenHeight / 2)-(sizeText/2);
        }

        public override void Draw(GameTime gameTime)
        {
            if (mListText.Count == 0)
                return;

            // Only this colour carries the fade; the outline copies below use opaque black, so
            // they stay fully visible while the white text fades.
            Color color = new Color(255, 255, 255, (int)MathHelper.Clamp(mAlphaValue, 0, 255));

            float angle = 0;
            float scale = 1f;
            
            Vector2 origin = Vector2.Zero;

            // Straight (non-premultiplied) blending is used because the alpha is set on an
            // unpremultiplied white colour.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);

            //Border
            spriteBatch.DrawString(mFont, mListText[0], mPos + new Vector2(1 * scale, 1 * scale),
                Color.Black, angle, origin, scale, SpriteEffects.None, 1f);
            spriteBatch.DrawString(mFont, mListText[0], mPos + new Vector2(-1 * scale, -1 * scale),
                Color.Black, angle, origin, scale, SpriteEffects.None, 1f);
            spriteBatch.DrawString(mFont, mListText[0], mPos + new Vector2(-1 * scale, 1 * scale),
                Color.Black, angle, origin, scale, SpriteEffects.None, 1f);
            spriteBatch.DrawString(mFont, mListText[0], mPos + new Vector2(1 * scale, -1 * scale),
                Color.Black, angle, origin, scale, SpriteEffects.None, 1f);

            // The coloured text is drawn after the four outline copies so that it sits on top of
            // them.
            spriteBatch.DrawString(mFont, mListText[0], mPos,
                color, angle, origin, scale, SpriteEffects.None, 1f);

            spriteBatch.End();
        }
    }
}
