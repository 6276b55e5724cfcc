using System.Runtime.CompilerServices;

// The Advise host creates the internal FtaConfigurationClient; the examples and tests do the
// host's part.
[assembly: InternalsVisibleTo("Security.Examples")]
[assembly: InternalsVisibleTo("Security.Tests")]
