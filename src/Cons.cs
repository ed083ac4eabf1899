namespace DistantGalaxies
{
    /// <summary>
    /// Direction values the sprites keep in their int directions. Down is 1, so up and left share
    /// -1.
    /// </summary>
    public static class Cons
    {
        public const int DIRECTION_LEFT     = -1;
        public const int DIRECTION_RIGHT    = 1;
        public const int DIRECTION_UP       = -1;
    }
}
