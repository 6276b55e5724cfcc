namespace Xsquare.UI.XsquareProxy {
    /// <summary>
    /// One key/value parameter of a post-processing dictionary.
    /// </summary>
    public class DictionaryItem {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
