// The host's part: creates the procedure with its own context, calls it and prints the chart's HTML.
System.Console.WriteLine( new GeneXus.Programs.aprc_retornar_graf03( ).executeUdp( ));
