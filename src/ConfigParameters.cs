/*
 * Holds the player's settings: auto-fire, player name, and audio and music on/off switches.
 */
using System.Xml.Serialization;


namespace DistantGalaxies
{
    public struct ConfigParameters
    {
        public bool AutoFire;
        public string PlayerName;
        public bool Audio;
        public bool Music;
    }
}
