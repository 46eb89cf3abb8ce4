// The start: `dotnet run --project example -- <Scene>` loads that scene, then runs one command a line from standard input.
using System;
using System.Text;

static class Program
{
	static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		Console.InputEncoding = Encoding.UTF8;
		Start.Load(args.Length > 0 ? args[0] : "Title");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string output = Start.Do(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
	}
}
