namespace ElteVo.Utils
{
    /// <summary>
    /// Small helpers shared by the settings classes.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// True for null or the empty string.
        /// </summary>
        public static bool IsNullOrEmpty(string value)
        {
            return value == null || value.Length == 0;
        }
    }
}
