using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    /// <summary>
    /// Wave enemy that holds its place on the map: no movement or fire of its own, only its
    /// animation.
    /// </summary>
    class SpriteWaveStatic : Sprite
    {
        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/ufo3", 10);
            EnergyMax = 3;
            Energy = 3;
            Score = 200;
            Stats.Enemies++;
        }
    }
}
