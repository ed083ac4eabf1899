/*
 * Counts how many times Draw runs and, each time one second of game time has built up, shows that
 * count as an FPS figure in the top-left corner. No Update override exists, so the figure measures
 * draws rather than updates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    public class FrameRateComponent : DrawableGameComponent
    {
        #region Fields

        private int drawCount;
        private float drawTimer;
        private SpriteBatch spriteBatch;
        private SpriteFont font;
        /// <summary>
        /// Holds the plain label until the first full second has passed.
        /// </summary>
        private string drawString = "FPS: ";

        #endregion

        #region Initialization


        public FrameRateComponent(Game game)
            : base(game)
        {
        }


        /// <summary>
        /// Loads graphics for display.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = Game.Content.Load<SpriteFont>("BlackHole");
        }

        #endregion

        #region Update and Draw


        public override void Draw(GameTime gameTime)
        {
            drawCount++;
            drawTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (drawTimer >= 1)
            {
                // Subtracting one second instead of zeroing keeps the excess, so 1.02 s carries
                // 0.02 s into the next window.
                drawTimer--;
                drawString = "FPS: " + drawCount;
                // The count restarts only when the label is refreshed, so each figure covers about
                // one second of draws.
                drawCount = 0;
            }

            // Draw the string.
            spriteBatch.Begin();
            spriteBatch.DrawString(
                font, drawString,
                new Vector2(10, 10),
                Color.LightGreen);
            spriteBatch.End();
        }


        #endregion
    }
}
