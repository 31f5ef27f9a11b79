/*
 * Checks that FUNC writes its code as two bytes, low byte first, at the offset of the item the
 * pointer refers to.
 */
using Fujitsu.COBOL.Runtime.OmeLib;
using Xunit;

public class FuncTest
{
	[Fact]
	public void WritesCodeAtPointedItem()
	{
		byte[] first = { 9, 9, 9, 9, 9, 9 };
		byte[] second = { 9, 9, 9, 9, 9, 9, 9, 9 };
		QPRCLASS.FUNC(7, (int)hPointerManager.COBOLDataToHPointer(first, 2));
		Assert.Equal(new byte[] { 9, 9, 7, 0, 9, 9 }, first);
		// 300 is 0x012C, so bytes 5 and 6 become 0x2C and 1.
		QPRCLASS.FUNC(300, (int)hPointerManager.COBOLDataToHPointer(second, 5));
		Assert.Equal(new byte[] { 9, 9, 9, 9, 9, 0x2C, 1, 9 }, second);
	}
}
