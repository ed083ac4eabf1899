using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;

namespace DistantGalaxies
{
    /// <summary>
    /// Keeps the top 20 scores, highest first, as an XML list in the isolated-storage file
    /// GameData.exhd.
    /// </summary>
    public static class Highscores
    {
        static bool mOnline = false;
        static HighscoreOrdering mOrderer = new HighscoreOrdering();

        static List<Highscore> mHighscoreList = new List<Highscore>();
        public static List<Highscore> HighscoreList { get { return mHighscoreList; } }

        /// <summary>
        /// Online Highscores Property
        /// </summary>
        public static bool Online
        {
            get { return mOnline; }
            set { mOnline = value; }
        }

        public static void Clear()
        {
            mHighscoreList.Clear();
        }
        /// <summary>
        /// Returns false on success and true if an exception was caught. The list is cleared first,
        /// so after a failure it may be empty or partly filled.
        /// </summary>
        public static bool Load()
        {
            mHighscoreList.Clear();
            try
            {
                if (mOnline)
                {
                }
                else
                {
                    // Access to IsolatedStorage
                    using(IsolatedStorageFile isolatedFile = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        // A missing file leaves the list empty and still counts as success.
                        if (isolatedFile.FileExists("GameData.exhd"))
                        {
                            // Load into Stream.
                            using (IsolatedStorageFileStream fileStream = isolatedFile.OpenFile("GameData.exhd", FileMode.Open)) 
                            {
                                // XML Serializer to rebuild the HighScore list.
                                XmlSerializer xserializer = new XmlSerializer(typeof(List<Highscore>));

                                // Deserialize into a temporary list, then copy each entry
                                List<Highscore> temp = (List<Highscore>)xserializer.Deserialize(fileStream);
                                // Entries are copied in file order, with no sorting or trimming
                                // here. Sorted order depends on the file having been written by
                                // AddHighscore.
                                for (int i = 0; i < temp.Count; i++)
                                {
                                    Highscore h;
                                    h.Accuracy = temp[i].Accuracy;
                                    h.Gamertag = temp[i].Gamertag;
                                    h.Level = temp[i].Level;
                                    h.Score = temp[i].Score;
                                    mHighscoreList.Add(h);
                                }
                            }
                        }
                        
                    }

                   
                }
                return false;
            }
            catch (Exception e)
            {
                // The error is only written to the console.
                Console.WriteLine(e.Message);
                return true;
            }
        }

        /// <summary>
        /// Adds Highscore into list.
        /// </summary>
        /// <param name="score"></param>
        /// <param name="accuracy"></param>
        public static bool AddHighscore(int score, int accuracy, int level)
        {
            // Extract PlayerIndex Gamer
            SignedInGamer gamer = Gamer.SignedInGamers[Config.PlayerIndex];
            
            // Initialize store var with invalid value
            string store = null;
            
            // If exists then store gamertag
            if (gamer != null) store = gamer.Gamertag;
            
            // If gamer is invalid or does not exist, then store playername if any, else Guest
            if (store == null || store == "")
            {
                if (Config.PlayerName != null && Config.PlayerName != "") store = Config.PlayerName;
                else store = "Guest";
            }

            // At this point the name is never null or empty. True means the save failed.
            return AddHighscore(store, score, accuracy, level);
        }

        /// <summary>
        /// Saving highscore to XML
        /// </summary>
        /// <param name="score"></param>
        public static bool AddHighscore(string gamerTag, int score, int accuracy, int level)
        {
            try
            {
                // List.Sort is not stable, so the order among equal scores may change between
                // calls.
                Highscore h;
                h.Accuracy = accuracy;
                h.Gamertag = gamerTag;
                h.Score = score;
                h.Level = level;
                
                // Add Highscore into list
                mHighscoreList.Add(h);

                // Sorting
                mHighscoreList.Sort(mOrderer);

                // Deleting last highscores
                if (mHighscoreList.Count > Constants.Settings.HighscoresMax) mHighscoreList.RemoveRange(Constants.Settings.HighscoresMax, mHighscoreList.Count - Constants.Settings.HighscoresMax);

                // By now the list holds at most 20 entries. A new score lower than the existing
                // twenty has already been dropped.
                if (mOnline)
                {
                }
                else
                {
                    // Access to isolatedfile
                    using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        // Creates / rewrites the file
                        using (IsolatedStorageFileStream stream = file.OpenFile("GameData.exhd",
                            FileMode.Create))
                        {
                            // XML Serializer for the highscore list
                            XmlSerializer serializer = new XmlSerializer(typeof(List<Highscore>));

                            // Serialize (Stack) the List into the stream.
                            serializer.Serialize(stream, mHighscoreList);
                        }
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                // A failure while saving leaves the in-memory list updated but the file unchanged.
                Console.WriteLine(e.Message);
                return true;
            }
        }


    }

    class HighscoreOrdering : Comparer<Highscore>
    {
        /// <summary>
        /// Sorts by descending score only. Accuracy and level never break ties.
        /// </summary>
        public override int Compare(Highscore x, Highscore y)
        {
            if (x.Score > y.Score) return -1;
            else if (x.Score < y.Score) return 1;
            else return 0;
        }
    }
}
