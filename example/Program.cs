using Pellaren.Meta;

// Opens the database file named on the command line and prints its signature and version.
using (System.IO.FileStream stream = System.IO.File.OpenRead(args[0])) {
	try {
		Header header = new Header(new DatabaseIO(stream));
		System.Console.WriteLine(header.Magic);
		System.Console.WriteLine(header.Version);
	} catch (System.NotSupportedException e) {
		System.Console.Error.WriteLine(e.Message);
		return 1;
	}
}
return 0;
