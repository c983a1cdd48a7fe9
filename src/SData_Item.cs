/*
 * Byte-packed sequential record: an enum, signed and unsigned integers from 8 to 64 bits and a
 * fixed 30-character string, laid out field by field.
 */
using System.Runtime.InteropServices;

//주의 : [StructLayout(LayoutKind.Sequential, Pack = 1)] 는 무슨 경우에도 생략하지 말것.
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SData_Item{//data 의 구조체 이름.
	public enum E{
		Test1 = 0,
		Test2,
		Test3,
		Test4,
		/// <summary>
		/// Numbering restarts at 10, so Test6 to Test9 are 11 to 14.
		/// </summary>
		Test5 = 10,
		Test6,
		Test7,
		Test8,
		Test9,
	}
	
	//---------------------------------------------------------------------------
	public readonly E 		eTest;
	public readonly sbyte 	int08;
	public readonly byte 	uint08;
	public readonly short 	int16;
	public readonly ushort 	uint16;
	public readonly int 	int32;
	public readonly uint 	uint32;
	public readonly long 	int64;
	public readonly ulong 	uint64;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=30)]
	public readonly string 	str;
}
