namespace ProjectBase.Configuration
{
    /// <summary>
    /// One key/value setting as sent over the wire.
    /// </summary>
    public class RawDictionaryItem
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
