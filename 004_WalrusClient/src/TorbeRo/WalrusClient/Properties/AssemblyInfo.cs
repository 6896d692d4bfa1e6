using System.Runtime.CompilerServices;

// The tests sign a request with the client's internal request details.
[assembly: InternalsVisibleTo("Tests")]
