using System;
using Microsoft.Xna.Framework;
using System.IO.IsolatedStorage;
using System.IO;
using System.Xml.Serialization;

namespace DistantGalaxies
{
    public static class Config
    {
        private static PlayerIndex mPlayerIndex = PlayerIndex.One;
        private static ConfigParameters mParameters;

        #region Public properties
        public static bool IsTrialStarted = false; // Used to disable the score in trial mode.
        public static PlayerIndex PlayerIndex
        {
            get { return mPlayerIndex; }
            set { mPlayerIndex = value; }
        }

        public static bool AutoFire
        {
            get { return mParameters.AutoFire; }
            set { mParameters.AutoFire = value; }
        }

        public static bool Audio
        {
            get { return mParameters.Audio; }
            set { mParameters.Audio = value; }
        }

        public static bool Music
        {
            get { return mParameters.Music; }
            set { mParameters.Music = value; }
        }

        public static string PlayerName
        {
            get { return mParameters.PlayerName; }
            set { mParameters.PlayerName = value; }
        }

        public static bool Exist
        {
            get { try
                    {
                        using (var storage = IsolatedStorageFile.GetUserStoreForApplication())
                        {
                            return storage.FileExists("Config.exhd");
                        }
                }
            catch (Exception ex)
                {
                #if !WINDOWS_PHONE
                    Console.WriteLine(ex.Message);
                    return false;
                #else
                return false;
                #endif
                }}
        }
        #endregion

        #region Public methods

        public static void Load()
        {
            try
            {
                mParameters.AutoFire = false;
                mParameters.PlayerName = "Guest";
                mParameters.Audio = true;
                mParameters.Music = true;

                mPlayerIndex = PlayerIndex.One;
                using (var storage = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (storage.FileExists("Config.exhd"))
                    {
                        using (var stream = storage.OpenFile("Config.exhd", FileMode.Open))
                        {
                            XmlSerializer xmlser = new XmlSerializer(typeof(ConfigParameters));
                            ConfigParameters data = (ConfigParameters)xmlser.Deserialize(stream);

                            mParameters.AutoFire = data.AutoFire;
                            mParameters.PlayerName = data.PlayerName;
                            mParameters.Music = data.Music;
                            mParameters.Audio = data.Audio;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                #if !WINDOWS_PHONE
                Console.WriteLine(ex.Message);
                #endif
            }
        }

        public static void Save()
        {
            try
            { 
                using (var storage = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (var stream = storage.OpenFile("Config.exhd", FileMode.Create))
                    {
                        XmlSerializer xmlser = new XmlSerializer(typeof(ConfigParameters));
                        xmlser.Serialize(stream, mParameters);
                    }
                }
            }
            catch(Exception ex)
            {
                #if !WINDOWS_PHONE
                Console.WriteLine(ex.Message);
                #endif
            }
        }

        #endregion
    }
}
