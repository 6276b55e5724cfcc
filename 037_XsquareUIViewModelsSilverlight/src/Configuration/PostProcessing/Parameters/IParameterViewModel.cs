/*
 * Defines the contract for one key/value parameter entry: a settable SelectedKey, Key and Value, a
 * ResetValue operation, a read-only DictionaryItem and a sequence of extra parameter strings.
 */
#region Using

using System.Collections.Generic;
using Xsquare.UI.XsquareProxy;

#endregion Using

namespace Xsquare.UI.ViewModels.Silverlight.Configuration.PostProcessing.Parameters
{
    public interface IParameterViewModel
    {
        #region Properties

        string SelectedKey { get; set; }

        string Key { get; set; }
        string Value { get; set; }

        void ResetValue();

        DictionaryItem Item { get; }

        IEnumerable<string> ExtraParameters { get; }

        #endregion  Properties
    }
}
