/*
 * Collects fixed game values (scale, resolution, highscore limit, level count, speeds and debug
 * switches) as compile-time constants.
 */
namespace DistantGalaxies.Constants
{
    public static class Settings
    {
        #region Constants

        // Atributes
        public const int Scale              = 2;
        public const int ResolutionWidth    = 1280; // --> 640
        public const int ResolutionHeight   = 720;  // --> 360
        public const int HighscoresMax      = 20;
        public const int MainMenuDistance   = 0;
        public const int DifficultyBullets  = 5000;
        public const int LastLevel          = 19;
        public const int TitleSafeArea      = 80;
        public const float CameraSpeed = 29.0f;
        public const float AccelerometerPrecision = 0.03f;

        // Debug
        public const bool Debug             = false;
        public const bool FullScreen        = false;

        #endregion
    }
}
