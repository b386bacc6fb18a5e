namespace AccessHelper
{
    /// <summary>
    /// Fixed values the checks compare with.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// The Type text that ADOX gives an ordinary table.
        /// </summary>
        public const string TableStr = "TABLE";
    }
}
