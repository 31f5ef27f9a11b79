// stand-in for the NetCOBOL runtime's pointers to COBOL data items
using System.Collections.Generic;

namespace Fujitsu.COBOL.Runtime.OmeLib
{
	public class COBOLData
	{
		public byte[] Block;
		public int Offset;
	}

	public static class hPointerManager
	{
		private static List<COBOLData> items = new List<COBOLData>();

		// set pointer to address of item
		public static uint COBOLDataToHPointer(byte[] block, int offset)
		{
			items.Add(new COBOLData { Block = block, Offset = offset });
			return (uint)items.Count;
		}

		public static COBOLData hPointerToCOBOLData(uint pointer)
		{
			return items[(int)pointer - 1];
		}
	}
}
