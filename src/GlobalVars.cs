namespace Pong
{
    /// <summary>
    /// The default screen size, under the names the menu pages and the alien manager use.
    /// </summary>
    public static class GlobalVars
    {
        public const int GAME_DEFAULT_WIDTH = Game1.SCREEN_WIDTH;
        public const int GAME_DEFAULT_HEIGHT = Game1.SCREEN_HEIGHT;
    }
}
