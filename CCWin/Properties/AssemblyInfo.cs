using System.Runtime.CompilerServices;

// The tests reach the internal painting scopes and the file-transfer item's button bounds.
[assembly: InternalsVisibleTo("Tests")]
