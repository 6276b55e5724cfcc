/*
 * Copies each key and its value from an IDictionaryView into this Dictionary once, during
 * construction; nothing here syncs later changes to the view.
 */
using System;
using Gateway.Plugin.Common.AddInViews;
using ProjectBase.Configuration;

namespace Advise.WFG.Plugin.Common
{
    public class ViewToDictionaryAdapter : Dictionary
    {
        private readonly IDictionaryView _dict;

        public ViewToDictionaryAdapter(IDictionaryView dict)
        {
            _dict = dict;
            String value;
            foreach (String k in dict.Keys)
            {
                dict.TryGetValue(k, out value);
                Add(k, value);
            }
        }
    }
}
