namespace MdsApi
{
    /// <summary>
    /// Definition of the login error codes.
    /// </summary>
    public enum LoginErrorCode
    {
        /// <summary>
        /// Internal customer error.
        /// </summary>
        InternalError = -1,

        /// <summary>
        /// No error.
        /// </summary>
        None = 0,

        /// <summary>
        /// Version failed error.
        /// </summary>
        VersionFailed,

        /// <summary>
        /// Wrong password error, Demo expired.
        /// </summary>
        WrongPassword
    }
}
