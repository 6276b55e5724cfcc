/*
 * Signals that no source could be elected; SourceElector throws it and SourceElectionService
 * rewraps it as the core-services exception of the same name.
 */
namespace Advise.Jobs.SourceElection {
    #region Namespaces

    using System;

    #endregion

    public class CannotElectSourceException : Exception {
        #region Constructors and Destructors

        public CannotElectSourceException() {
        }

        public CannotElectSourceException(string message)
            : base(message) {
        }

        public CannotElectSourceException(string message, Exception inner)
            : base(message, inner) {
        }

        #endregion
    }
}
