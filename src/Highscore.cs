namespace DistantGalaxies
{
    /// <summary>
    /// One entry in the high-score table.
    /// </summary>
    public struct Highscore
    {
        public string Gamertag;
        public int Score;
        public int Level;
        public int Accuracy;
    }
}
