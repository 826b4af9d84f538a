namespace constants
{
    /// <summary>
    /// Return codes of the native communication adapter.
    /// </summary>
    public enum CC_ID : uint
    {
        /// <summary>
        /// Every wrapper call is checked against this value, and any other return value is treated
        /// as an error.
        /// </summary>
        CC_NO_ERROR = 0
    }

    public class CCPTags
    {
        /// <summary>
        /// Progress callback that the native adapter calls while it transfers codeplug data.
        /// </summary>
        public delegate void SetProgressBar(uint uiProgress);
    }
}
