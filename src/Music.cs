/*
 * Keeps one shared list of songs and plays at most one at a time through MediaPlayer. It remembers
 * the last requested name so that repeated Play calls don't restart the track. LoadContent must
 * run before Play can find anything. SetMusic and Clear both go through Stop, which also forgets
 * the current name.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;


namespace DistantGalaxies
{
    /// <summary>
    /// Static background music player; songs are found by the file name that ends the name passed
    /// to Play ("Music\\menu" finds the song named "menu").
    /// </summary>
    public static class Music
    {
        /// <summary>
        /// Songs are added in load order and Play takes the first one whose Name matches, so
        /// calling LoadContent twice leaves duplicates that are never chosen.
        /// </summary>
        static List<Song> mSongList = new List<Song>();
        /// <summary>
        /// Holds the full string given to Play, not the trimmed song name, so "Music\\menu"
        /// followed by "menu" counts as a new request and restarts the song.
        /// </summary>
        static string mCurrentSong = "";
        static bool mEnabled = true;

        public static bool Enabled
        {
            get { return mEnabled; }
        }

        public static void LoadContent(ContentManager theContentManager)
        {

            // A load that throws ends the block: songs added before it stay in the list, the later
            // ones are skipped, and no error reaches the caller.
            try
            {
                Song aSong;

                aSong = theContentManager.Load<Song>("Music/game");
                mSongList.Add(aSong);

                aSong = theContentManager.Load<Song>("Music/boss");
                mSongList.Add(aSong);

                aSong = theContentManager.Load<Song>("Music/levelcompleted");
                mSongList.Add(aSong);

                aSong = theContentManager.Load<Song>("Music/menu");
                mSongList.Add(aSong);

                aSong = theContentManager.Load<Song>("Music/gamecompleted");
                mSongList.Add(aSong);
            }
            catch { }

        }

        public static void SetMusic(bool enabled)
        {

            mEnabled = enabled;

            if (!enabled)
                Stop();
                
        }

        public static void Clear()
        {
            Stop();
            mSongList.Clear();
        }

        public static void Stop()
        {
            MediaPlayer.Stop();
            mCurrentSong = "";
        }

        public static void SetVolume(float volume)
        {
            // Clamped to 0..1 before reaching MediaPlayer, e.g. 1.5 becomes 1 and -0.2 becomes 0.
            if (volume < 0) volume = 0;
            if (volume > 1) volume = 1;
            MediaPlayer.Volume = volume;

        }

        public static void Play(string name)
        {
            if (!mEnabled)
                return;

            if (name == mCurrentSong)
                return;

            // Stop runs before the search, so an unknown name leaves the music silent with no
            // current song.
            Stop();

            foreach (Song aSong in mSongList)
            {
                // Compares only the text after the last backslash, e.g. "Music\\boss" compares
                // "boss"; with no backslash LastIndexOf gives -1 and the whole name is compared.
                if (aSong.Name == name.Substring(name.LastIndexOf('\\') + 1))
                {
                    MediaPlayer.Play(aSong);
                    mCurrentSong = name;
                    break;
                }
            }

        }

    }
}
