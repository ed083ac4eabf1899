/*
 * Runs a four-hit destructible obstacle whose frame shows its damage: Update maps the remaining
 * energy to one of four frames and keeps the sprite at its current position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteImpactKill : Sprite

    {
        #region Constructors
        public SpriteImpactKill():base()
        {                    
        }
        #endregion

        #region Public methods

        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/wall1", 4);
            AutoIncreaseFrame = false;
            EnergyMax = 4;
            Energy = 4;
            Damage = 60;

            Stats.Enemies++;
        }
        #endregion

        #region Overriden methods
        public override void Update(GameTime theGameTime)
        {
            // Energy 3, 2 and 1 select frames 1, 2 and 3; full energy 4 and any other value show
            // frame 0.
            if (Energy == 1)
                FrameNumber = 3;
            else if (Energy == 2)
                FrameNumber = 2;
            else if (Energy == 3)
                FrameNumber = 1;
            else
                FrameNumber = 0;

            ValidatePosition(theGameTime, this.Position);

            base.Update(theGameTime);
        }
        #endregion
    }
}
