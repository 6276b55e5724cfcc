#region Using

using System.Collections.ObjectModel;

#endregion Using

namespace Xsquare.UI.ViewModels.Silverlight.Configuration.PostProcessing.Parameters
{
    /// <summary>
    /// Parameters cannot be changed through the collection itself; callers use the add, set and
    /// remove methods. Bound views still see those changes through the collection's notifications.
    /// </summary>
    public interface IParameterDictionaryViewModel
    {
        #region Property.

        /// <summary>
        /// Gets the list of <see cref="IParameterViewModel"/>.
        /// </summary>
        ReadOnlyObservableCollection<IParameterViewModel> Parameters { get; }

        #endregion Property.

        #region Methodes

        bool SetParameter(string key, string value);

        /// <summary>
        /// Determines whether the <see cref="ParameterDictionaryViewModel"/> contains the specified key.
        /// </summary>
        bool Contains(string key);

        string GetParameterOrDefault(string key, string defaultValue);

        void AddParameter(string key, string value);

        /// <summary>
        /// Removes the Specified <see cref="IParameterViewModel"/> from the <see cref="Parameters"/> collection.
        /// </summary>
        /// <param name="parameter">The Element to remove.</param>
        /// <returns>True if it succeed else false.</returns>
        bool RemoveParameter(IParameterViewModel parameter);

        #endregion Methodes.
    }
}
