using System.Runtime.CompilerServices;

// The tests drive Program and MainForm directly.
[assembly: InternalsVisibleTo("DALNORA.Tests")]
