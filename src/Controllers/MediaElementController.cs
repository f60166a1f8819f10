namespace gScreenSaver.Controllers
{
    /// <summary>
    /// Creates the controller that plays the movies of the full-screen saver.
    /// </summary>
    public static class MediaElementController
    {
        public static MovieController CreateController(int screenCount)
        {
            return new MovieController(screenCount);
        }
    }
}
