namespace taltaVel.Utilities.Launcher
{
    /// <summary>
    /// Has no members beyond the default constructor.
    /// </summary>
    public class ResultVerifier
    {
        #region ResultVerifier

        /// <summary>
        /// Default constructor for the ResultVerifier class
        /// </summary>
        public ResultVerifier() { }

        #endregion ResultVerifier

    }
}
