using System.Runtime.CompilerServices;

// The tests reach the explorer's internal classes (ErrorLogger, Resources, the string tables).
[assembly: InternalsVisibleTo("Tests")]
