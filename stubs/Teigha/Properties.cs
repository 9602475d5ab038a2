// Stand-in for the DWG library: the library is one assembly, so its wrapper part (096) sees the internals here.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Teigha")]
