using System.Runtime.CompilerServices;

// The ticket layout's XML variant has no public caller; the tests reach it.
[assembly: InternalsVisibleTo("Tests")]
