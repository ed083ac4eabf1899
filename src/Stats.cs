namespace DistantGalaxies
{
    /// <summary>
    /// Counters of the running game that the sprites, the menus and the game class share. Level is
    /// 0-based; the per-level counters are zeroed when a level loads, the totals at a new game.
    /// </summary>
    public static class Stats
    {
        public static int Level;
        public static int Score;
        public static int Enemies;
        public static int EnemiesKilled;
        public static int Bullets;
        public static int BulletsImpact;
        public static int TotalBullets;
        public static int TotalBulletsImpact;
    }
}
