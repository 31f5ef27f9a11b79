/*
 * Turns an integer handle into a native pointer and passes it with a function code to the native
 * QPR entry point. FUNC looks up a handle-to-data method in the loaded COBOL runtime assembly by
 * reflection, calls it with the handle, and reads the Block and Offset fields of the returned
 * object. It pins Block, adds Offset to its address and calls the 32- or 64-bit library. The
 * static reflection handles are filled on the first call and reused by all later calls.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

public class QPRCLASS	// print-resolved-funcprototype: QPR
{
	private static System.Reflection.MethodInfo mymethod = null;
	/// <summary>
	/// Set from the first result's type, so the cached field handles assume later results have that
	/// same type.
	/// </summary>
	private static System.Type mydatatype = null;
	private static System.Reflection.FieldInfo myblockfield = null;
	private static System.Reflection.FieldInfo myoffsetfield = null;

	[DllImport("qprreg", EntryPoint = "QPR", CallingConvention = CallingConvention.Cdecl)]
		public static extern int qprreg([MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)]
	  [In()] short[] pfunc,[In()] IntPtr pparm);

	[DllImport("qprreg64", EntryPoint = "QPR", CallingConvention = CallingConvention.Cdecl)]
	public static extern int qprreg64([MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)]
  [In()] short[] pfunc,[In()] IntPtr pparm);

	public static void FUNC(short func, int parm)
	{
		{
			// The native entry expects the function code as a one-element array.
			short[] pfunc = new short[1];
			pfunc[0] = func;

			Type mytype;
			Object deref;
			Object myblock;
			Object myoffset;
			// initialize call to set unnamed parameter to parameter
			// find location of hPointerManger -- find Fujitsu.COBOL.dll
			if (mymethod == null)
			{

				System.AppDomain theappdom = System.AppDomain.CurrentDomain;

				System.Reflection.Assembly[] theassys = theappdom.GetAssemblies();
				int index;

				for (index = 0; index < theassys.Length; index++)
					if (theassys[index].FullName.Contains("Fujitsu.COBOL,"))
						break;

				mytype = theassys[index].GetType("Fujitsu.COBOL.Runtime.OmeLib.hPointerManager");
				mymethod = mytype.GetMethod("hPointerToCOBOLData");
			}
			Object[] objArray = new Object[1];
			objArray[0] = (uint)parm;

			deref = mymethod.Invoke(null, objArray);

			// initialize reflect out
			if (mydatatype == null)
			{
				mydatatype = deref.GetType();
				myblockfield = mydatatype.GetField("Block");
				myoffsetfield = mydatatype.GetField("Offset");
			}

			// get blockname
			myblock = myblockfield.GetValue(deref);
			// get offset
			myoffset = myoffsetfield.GetValue(deref);

			System.Runtime.InteropServices.GCHandle ParmBuffer;

			// Pinning keeps the block from moving while native code holds its address, until Free
			// below.
			ParmBuffer = System.Runtime.InteropServices.GCHandle.Alloc(myblock, System.Runtime.InteropServices.GCHandleType.Pinned);

			// For example, pinned base 0x1000 and Offset 16 give 0x1010; the (int) unbox requires
			// Offset to hold an int.
			IntPtr pparm = new IntPtr(ParmBuffer.AddrOfPinnedObject().ToInt64() + (int)myoffset);

			// call the function
			if (System.IntPtr.Size == 8) // 64 bits
				qprreg64(pfunc, pparm);
			else			     // 32 bits
				qprreg(pfunc, pparm);

			// free pinned block
			ParmBuffer.Free();
		}
	}
}
