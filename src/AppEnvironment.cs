namespace gScreenSaver
{
    /// <summary>
    /// Facts about the session the screen saver runs in.
    /// </summary>
    internal static class AppEnvironment
    {
        /// <summary>
        /// True in a Remote Desktop session.
        /// </summary>
        public static bool IsRemoteSession => System.Windows.Forms.SystemInformation.TerminalServerSession;
    }
}
