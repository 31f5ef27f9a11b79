using System;
using Fujitsu.COBOL.Runtime.OmeLib;

public class Program
{
	public static void Main(string[] args)
	{
		// the calling program's data, with its parameter area at offset 4
		byte[] block = new byte[8];
		uint pointer = hPointerManager.COBOLDataToHPointer(block, 4);
		// Throws when no argument is given or it does not fit a short.
		short code = short.Parse(args[0]);
		QPRCLASS.FUNC(code, (int)pointer);
		Console.WriteLine(code + ": " + BitConverter.ToString(block));
	}
}
