using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo( "Lx2Kasse.Tests" )]
