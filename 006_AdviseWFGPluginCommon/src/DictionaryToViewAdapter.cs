using System.Collections.Generic;
using Gateway.Plugin.Common.AddInViews;
using ProjectBase.Configuration;

namespace Advise.WFG.Plugin.Common
{
    /// <summary>
    /// Presents the plug-in's settings as the host's dictionary view; the counterpart of
    /// ViewToDictionaryAdapter. The dictionary is read live, not copied.
    /// </summary>
    public class DictionaryToViewAdapter : IDictionaryView
    {
        private readonly Dictionary _dict;

        public DictionaryToViewAdapter(Dictionary dict)
        {
            _dict = dict;
        }

        public IEnumerable<string> Keys
        {
            get { return _dict.Keys; }
        }

        public bool TryGetValue(string key, out string value)
        {
            return _dict.TryGetValue(key, out value);
        }
    }
}
