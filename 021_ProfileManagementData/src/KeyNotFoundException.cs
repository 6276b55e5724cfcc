namespace ProfileManagement.Data
{
    /// <summary>
    /// This exception is thrown relative to ProfileManagement.Data;
    /// it is triggered when the searched for key is not found in the Keys array
    /// </summary>
    public class KeyNotFoundException : System.Exception
    {
        #region public methods
        /// <summary>
        /// Common exception subclass constructor
        /// </summary>
        public KeyNotFoundException()
        {
        }
        #endregion
    }
}
