using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;


namespace DistantGalaxies
{
    /// <summary>
    /// Static sound-effect player; effects are found by the names passed to Play.
    /// </summary>
    public static class Audio
    {
        static readonly string[] mNames = { "energyup", "explosion1", "explosion2", "impact1", "laser",
                                            "lifeup", "object", "powerdown", "powerup" };
        static Dictionary<string, SoundEffect> mSoundList = new Dictionary<string, SoundEffect>();
        static bool mEnabled = true;

        public static bool Enabled
        {
            get { return mEnabled; }
        }

        public static void LoadContent(ContentManager theContentManager)
        {
            foreach (string name in mNames)
                mSoundList[name] = theContentManager.Load<SoundEffect>("Sounds/" + name);
        }

        public static void SetAudio(bool enabled)
        {
            mEnabled = enabled;
        }

        /// <summary>
        /// Does nothing while disabled or for a name it doesn't hold.
        /// </summary>
        public static void Play(string name)
        {
            SoundEffect aSound;

            if (mEnabled && mSoundList.TryGetValue(name, out aSound))
                aSound.Play();
        }
    }
}
