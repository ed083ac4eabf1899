/*
 * Draws a two-line readout each frame: the main sprite's grid cell and world position plus the
 * camera position in yellow, then enemy and bullet counts from Stats in white. LoadContent creates
 * the SpriteBatch and loads the font, so it must run before Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    public class Debug : DrawableGameComponent
    {
        SpriteBatch spriteBatch;
        SpriteFont font;

        public Debug(Game game)
            : base(game)
        {
        }
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = Game.Content.Load<SpriteFont>("BlackHole");
        }
        public override void Draw(GameTime gameTime)
        {
            // The cell comes from Surface.VectorToCell on the main sprite's position, so the grid
            // figure follows the player rather than the camera.
            Point theCell = Surface.VectorToCell(GameMain.SpriteMain.Position);
            string theData = string.Format("Grid: {0},{1} .World: {2},{3}. Camera: {4},{5}", theCell.X, theCell.Y, GameMain.SpriteMain.Position.X, GameMain.SpriteMain.Position.Y, Camera.Position.X, Camera.Position.Y);
            string theStats = string.Format("Enemies: {0}/{1}. Bullets: {2}/{3}", Stats.EnemiesKilled, Stats.Enemies,
                                            Stats.BulletsImpact, Stats.Bullets);

            spriteBatch.Begin();
            spriteBatch.DrawString(font, theData, new Vector2(10, 30), Color.Yellow);
            spriteBatch.DrawString(font, theStats, new Vector2(10, 45), Color.White);
            spriteBatch.End();
        }
    }
}
