using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;

namespace gScreenSaver.Controllers
{
    /// <summary>
    /// Plays the movies of the user's Videos folder on every screen, each screen going on to the
    /// next movie when one ends.
    /// </summary>
    public class MovieController
    {
        private static readonly string[] MovieExtensions = { ".mp4", ".wmv", ".avi" };

        private readonly string[] _movies;
        private readonly MediaElement[] _players;
        private readonly int[] _movieIndexes;

        public MovieController(int screenCount)
        {
            _movies = FindMovies();
            _players = new MediaElement[screenCount];
            _movieIndexes = new int[screenCount];
        }

        /// <summary>
        /// Takes the player of one screen; it goes on to the next movie when one ends.
        /// </summary>
        public void SetPlayer(int screenIndex, MediaElement player)
        {
            _players[screenIndex] = player;
            player.MediaEnded += (_, __) => Play(screenIndex, _movieIndexes[screenIndex] + 1);
        }

        /// <summary>
        /// Plays on every screen, screen i beginning with movie i.
        /// </summary>
        public void Start()
        {
            for (var screenIndex = 0; screenIndex < _players.Length; screenIndex++)
                Play(screenIndex, screenIndex);
        }

        private void Play(int screenIndex, int movieIndex)
        {
            var player = _players[screenIndex];
            if (player == null || _movies.Length == 0)
                return;

            _movieIndexes[screenIndex] = movieIndex % _movies.Length;
            // Stop rewinds, so a screen whose next movie is the same one plays it again.
            player.Stop();
            player.Source = new Uri(_movies[_movieIndexes[screenIndex]]);
            player.Play();
        }

        private static string[] FindMovies()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            if (!Directory.Exists(folder))
                return new string[0];

            return Directory.GetFiles(folder)
                .Where(file => MovieExtensions.Contains(Path.GetExtension(file).ToLowerInvariant()))
                .OrderBy(file => Path.GetFileName(file), StringComparer.OrdinalIgnoreCase)
                .ToArray();
        }
    }
}
