namespace Tools
{
    /// <summary>
    /// Result of a BOM import or export
    /// </summary>
    public enum ErrorType
    {
        NoError,
        Warning,
        Error,
        /// <summary>
        /// Critical means the operation stopped before any report was written.
        /// </summary>
        Critical,
        CANCELED
    }
}
