/*
 * Holds a fixed byte table and hands out strings cut from it. The static constructor first
 * rewrites every byte in place, XOR-ing it with its own index and with 170, and only after that
 * can any getter run. Each getter owns one StringCache slot and one slice of the table, given as a
 * byte offset and a byte count. On the first call DecodeString reads that slice as UTF-8, stores
 * the result in the slot and returns it; later calls return the stored string. The 58 slices are
 * laid end to end with no gaps or overlaps and cover all 901 bytes.
 */
using System.Runtime.InteropServices; 
using System.Text; 

namespace ResourceStrings
{ 
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	internal partial class DavConstants 
	{
		/// <summary>
		/// Holds 901 bytes. Once the static constructor has run, these are no longer the values
		/// written here, so any code that reads this field directly sees the rewritten bytes; the
		/// getters' offsets are positions in this array.
		/// </summary>
		internal static byte[] EncodedBytes = new byte[]
		{
			238, 202, 222, 225, 218, 219, 220, 239, 203, 205, 196, 200, 200, 192, 231, 196, 212, 213, 215, 205, 
			158, 207, 221, 207, 193, 214, 144, 193, 217, 197, 192, 149, 228, 254, 229, 235, 235, 253, 172, 235, 
			240, 236, 237, 161, 245, 243, 246, 236, 244, 252, 184, 226, 174, 226, 221, 214, 219, 210, 217, 211, 
			217, 193, 208, 163, 173, 167, 165, 175, 169, 220, 186, 187, 186, 162, 182, 144, 138, 176, 163, 164, 
			150, 204, 150, 131, 198, 188, 157, 159, 150, 128, 163, 168, 188, 149, 195, 193, 250, 156, 135, 153, 
			251, 137, 137, 172, 245, 150, 169, 167, 151, 180, 136, 189, 191, 143, 185, 183, 186, 169, 180, 169, 
			166, 163, 234, 254, 249, 187, 187, 182, 75, 71, 64, 70, 93, 91, 22, 86, 18, 94, 15, 100, 
			84, 85, 75, 87, 26, 84, 91, 90, 75, 77, 89, 89, 18, 92, 94, 17, 69, 67, 85, 71, 
			126, 98, 102, 110, 46, 124, 105, 127, 116, 106, 99, 100, 83, 116, 101, 98, 127, 33, 56, 37, 
			117, 122, 101, 35, 50, 47, 99, 116, 117, 101, 113, 97, 84, 75, 84, 11, 27, 12, 7, 8, 
			22, 93, 64, 93, 22, 8, 22, 17, 68, 43, 23, 11, 10, 95, 21, 14, 82, 29, 31, 5, 
			86, 5, 17, 4, 63, 34, 58, 44, 42, 52, 8, 12, 20, 121, 61, 34, 52, 34, 37, 49, 
			51, 52, 54, 61, 63, 43, 57, 38, 22, 18, 6, 107, 43, 51, 61, 38, 218, 199, 201, 208, 
			192, 206, 193, 200, 217, 231, 225, 247, 156, 218, 195, 192, 206, 216, 215, 215, 202, 218, 210, 201, 
			222, 210, 222, 214, 195, 214, 211, 208, 241, 207, 201, 223, 180, 242, 235, 232, 246, 224, 239, 239, 
			242, 226, 234, 241, 246, 254, 246, 254, 234, 247, 231, 217, 211, 197, 170, 236, 241, 242, 224, 246, 
			133, 133, 156, 140, 128, 155, 152, 148, 146, 134, 155, 165, 167, 177, 222, 152, 157, 158, 140, 156, 
			138, 158, 155, 134, 182, 178, 166, 203, 139, 144, 145, 129, 166, 170, 187, 189, 163, 160, 168, 164, 
			164, 170, 165, 165, 189, 131, 133, 147, 224, 166, 180, 182, 189, 180, 184, 180, 161, 176, 191, 167, 
			179, 165, 173, 174, 110, 106, 126, 19, 83, 93, 73, 94, 77, 86, 82, 66, 67, 83, 93, 85, 
			95, 64, 124, 120, 104, 5, 65, 78, 71, 67, 64, 94, 68, 67, 81, 81, 102, 100, 107, 98, 
			97, 110, 124, 125, 110, 106, 99, 96, 114, 110, 107, 107, 53, 116, 123, 109, 123, 107, 49, 110, 
			102, 97, 117, 112, 123, 127, 96, 97, 26, 15, 71, 28, 0, 6, 20, 64, 6, 10, 18, 4, 
			5, 19, 11, 23, 3, 41, 3, 61, 63, 41, 70, 0, 17, 28, 28, 29, 19, 20, 0, 28, 
			37, 37, 103, 10, 33, 35, 32, 40, 33, 55, 41, 46, 40, 1, 45, 41, 63, 21, 31, 45, 
			59, 44, 40, 45, 32, 60, 40, 40, 120, 36, 61, 33, 207, 199, 199, 202, 207, 195, 205, 219, 
			203, 205, 207, 198, 212, 198, 212, 215, 213, 223, 217, 201, 206, 211, 213, 222, 211, 199, 217, 222, 
			216, 152, 204, 216, 230, 176, 235, 225, 239, 253, 255, 232, 246, 190, 162, 244, 224, 243, 169, 189, 
			184, 255, 253, 233, 234, 247, 245, 243, 244, 250, 254, 248, 226, 238, 165, 212, 134, 135, 135, 158, 
			161, 191, 184, 164, 173, 173, 179, 205, 182, 178, 176, 201, 183, 176, 187, 182, 178, 176, 172, 169, 
			187, 188, 190, 162, 218, 191, 177, 180, 142, 231, 143, 140, 154, 227, 152, 159, 131, 128, 133, 142, 
			150, 147, 141, 138, 148, 136, 244, 145, 155, 158, 152, 241, 149, 150, 132, 253, 130, 133, 149, 150, 
			111, 7, 120, 123, 97, 127, 106, 100, 108, 103, 12, 113, 116, 104, 116, 117, 123, 111, 123, 113, 
			18, 115, 115, 126, 121, 31, 101, 127, 122, 120, 119, 126, 38, 79, 77, 69, 75, 91, 73, 33, 
			79, 76, 86, 68, 42, 68, 75, 85, 67, 95, 89, 79, 83, 76, 49, 92, 103, 103, 120, 126, 
			100, 58, 66, 124, 11, 47, 44, 40, 56, 85, 40, 87, 72, 24, 36, 32, 48, 93, 25, 21, 
			8, 20, 8, 23, 31, 18, 25, 6, 54, 50, 38, 75, 11, 7, 6, 26, 58, 48, 12, 8, 
			24, 117, 49, 44, 46, 47, 48, 51, 41, 55, 63, 1, 27, 13, 98, 36, 51, 42, 48, 41, 
			59, 32, 36, 48, 34, 34, 39, 122, 238, 145, 216, 219, 193, 223, 131, 233, 152, 137, 227, 206, 
			200, 211, 193, 203, 206, 150, 244, 220, 208, 216, 200, 213, 201, 247, 241, 231, 140, 202, 198, 208, 
			249, 251, 231, 231, 253, 234, 247, 201, 195, 213, 186, 252, 238, 245, 225, 227, 225, 223, 217, 207, 
			164, 226, 236, 239, 253, 227, 227, 229, 247, 227, 239, 209, 171, 189, 210, 148, 157, 155, 141, 153, 
			151, 144, 168, 181, 178, 183, 203, 212, 212, 202, 216, 203, 206, 207, 220, 178, 185, 187, 164, 165, 
			166, 216, 197, 219, 251, 235, 252, 249, 253, 239, 138, 162, 176, 161, 169, 165, 162, 162, 170, 141, 
			142, 143, 136, 246, 239, 241, 237, 253, 230, 227, 228, 241, 152, 184, 160, 245, 108, 68, 93, 71, 
			74
		}; 
		/// <summary>
		/// One slot per getter, A to ac (in the order A, a, B, b, ..., Z, z, aA, aa, aB, ab, aC, ac). A null slot means that string has not
		/// been decoded yet, so growing the table means growing this array too.
		/// </summary>
		internal static string[] StringCache = new string[58]; 
		/// <summary>
		/// Counts are bytes, not characters, so a slice holding multi-byte UTF-8 sequences yields a
		/// string shorter than its count. An offset or count that runs past the array end makes
		/// GetString throw ArgumentOutOfRangeException, and nothing is cached. index picks the
		/// cache slot and is not checked against the slice, so each getter must pass its own slot
		/// number.
		/// </summary>
		private static string DecodeString(int index, int offset, int count)
		{ 
			string value = Encoding.UTF8.GetString(EncodedBytes, offset, count);
			// GetString never returns null, so once a slot is filled every later call takes the
			// cached value through the ?? in its getter. Two threads calling the same getter for
			// the first time may both decode; the second store replaces the first with an equal
			// string.
			StringCache[index] = value;
			return value;
		}
		
		/// <summary>
		/// C# runs this once, before the first access to any static member of the class, so a
		/// getter's first call always sees the rewritten table. Field initializers run before this
		/// body, so EncodedBytes is already filled when the loop starts.
		/// </summary>
		static DavConstants()
		{
			for (int index = 0; index < EncodedBytes.Length; index++)
			{
				// The mask is index ^ 170, computed as an int and then narrowed by the byte cast,
				// so only the low 8 bits of index matter: positions 0 and 256 use the same mask.
				// Because XOR undoes itself, running this loop a second time would give back the
				// bytes as written in the source, so it must run exactly once.
				EncodedBytes[index] = (byte)(EncodedBytes[index] ^ index ^ 170);
			}
		}
		
		public static string A()
		{ 
			// First slice, offset 0 and count 14, covers bytes 0 to 13. The next getter starts at
			// 14, and every later offset is the previous offset plus its count.
			return StringCache[0] ?? DecodeString(0, 0, 14);
		}
		
		public static string a()
		{ 
			// Slot 1 with offset 14: slot numbers follow the getter order, and each offset starts
			// where the previous slice ends.
			return StringCache[1] ?? DecodeString(1, 14, 40);
		}
		
		public static string B()
		{ 
			return StringCache[2] ?? DecodeString(2, 54, 20);
		}
		
		public static string b()
		{ 
			return StringCache[3] ?? DecodeString(3, 74, 40);
		}
		
		public static string C()
		{ 
			return StringCache[4] ?? DecodeString(4, 114, 4);
		}
		
		public static string c()
		{ 
			return StringCache[5] ?? DecodeString(5, 118, 21);
		}
		
		public static string D()
		{ 
			return StringCache[6] ?? DecodeString(6, 139, 33);
		}
		
		public static string d()
		{ 
			return StringCache[7] ?? DecodeString(7, 172, 37);
		}
		
		public static string E()
		{ 
			return StringCache[8] ?? DecodeString(8, 209, 20);
		}
		
		public static string e()
		{ 
			return StringCache[9] ?? DecodeString(9, 229, 18);
		}
		
		public static string F()
		{ 
			return StringCache[10] ?? DecodeString(10, 247, 17);
		}
		
		public static string f()
		{ 
			return StringCache[11] ?? DecodeString(11, 264, 24);
		}
		
		public static string G()
		{ 
			return StringCache[12] ?? DecodeString(12, 288, 22);
		}
		
		public static string g()
		{ 
			return StringCache[13] ?? DecodeString(13, 310, 20);
		}

		public static string H()
		{
			return StringCache[14] ?? DecodeString(14, 330, 13);
		}

		public static string h()
		{
			return StringCache[15] ?? DecodeString(15, 343, 21);
		}

		public static string I()
		{
			return StringCache[16] ?? DecodeString(16, 364, 19);
		}

		public static string i()
		{
			return StringCache[17] ?? DecodeString(17, 383, 18);
		}

		public static string J()
		{
			return StringCache[18] ?? DecodeString(18, 401, 19);
		}

		public static string j()
		{
			// Count 1, so this string is at most one character; the same holds for L, M, r and V.
			return StringCache[19] ?? DecodeString(19, 420, 1);
		} 
		
		public static string K()
		{ 
			return StringCache[20] ?? DecodeString(20, 421, 24);
		}
		
		public static string k()
		{ 
			return StringCache[21] ?? DecodeString(21, 445, 20);
		}
		
		public static string L()
		{ 
			return StringCache[22] ?? DecodeString(22, 465, 1);
		}
		
		public static string l()
		{ 
			return StringCache[23] ?? DecodeString(23, 466, 16);
		}
		
		public static string M()
		{ 
			return StringCache[24] ?? DecodeString(24, 482, 1);
		}
		
		public static string m()
		{ 
			return StringCache[25] ?? DecodeString(25, 483, 10);
		}

		public static string N()
		{
			return StringCache[26] ?? DecodeString(26, 493, 4);
		}
		
		public static string n()
		{ 
			// Two-byte slice covering 497 and 498; read as UTF-8, it yields one or two characters.
			return StringCache[27] ?? DecodeString(27, 497, 2);
		}

		public static string O()
		{ 
			return StringCache[28] ?? DecodeString(28, 499, 4);
		}
		
		public static string o()
		{ 
			return StringCache[29] ?? DecodeString(29, 503, 15);
		}
		
		public static string P()
		{ 
			return StringCache[30] ?? DecodeString(30, 518, 8);
		}
		
		public static string p()
		{ 
			return StringCache[31] ?? DecodeString(31, 526, 4);
		}
		
		public static string Q()
		{ 
			return StringCache[32] ?? DecodeString(32, 530, 31);
		}
		
		public static string q()
		{ 
			return StringCache[33] ?? DecodeString(33, 561, 5);
		}
		
		public static string R()
		{ 
			return StringCache[34] ?? DecodeString(34, 566, 8);
		}
		
		public static string r()
		{ 
			return StringCache[35] ?? DecodeString(35, 574, 1);
		}

		public static string S()
		{ 
			return StringCache[36] ?? DecodeString(36, 575, 5);
		}
		
		public static string s()
		{ 
			return StringCache[37] ?? DecodeString(37, 580, 17);
		}

		public static string T()
		{ 
			return StringCache[38] ?? DecodeString(38, 597, 22);
		}
		
		public static string t()
		{ 
			// The longest slice, 70 bytes, covers 619 to 688; U then begins at 689.
			return StringCache[39] ?? DecodeString(39, 619, 70);
		}

		public static string U()
		{ 
			return StringCache[40] ?? DecodeString(40, 689, 3);
		}
		
		public static string u()
		{ 
			return StringCache[41] ?? DecodeString(41, 692, 13);
		}
		
		public static string V()
		{ 
			return StringCache[42] ?? DecodeString(42, 705, 1);
		}
		
		public static string v()
		{ 
			return StringCache[43] ?? DecodeString(43, 706, 4);
		}
		
		public static string W()
		{ 
			return StringCache[44] ?? DecodeString(44, 710, 3);
		}
		
		public static string w()
		{ 
			return StringCache[45] ?? DecodeString(45, 713, 14);
		}

		public static string X()
		{ 
			return StringCache[46] ?? DecodeString(46, 727, 10);
		}
		
		public static string x()
		{ 
			return StringCache[47] ?? DecodeString(47, 737, 13);
		}

		public static string Y()
		{ 
			return StringCache[48] ?? DecodeString(48, 750, 17);
		}
		
		public static string y()
		{ 
			return StringCache[49] ?? DecodeString(49, 767, 11);
		}
		
		public static string Z()
		{ 
			return StringCache[50] ?? DecodeString(50, 778, 14);
		}
		
		public static string z()
		{ 
			return StringCache[51] ?? DecodeString(51, 792, 14);
		}

		/// <summary>
		/// From here the getters use two-letter names and continue the same sequence at slot 52 and
		/// byte 806.
		/// </summary>
		public static string aA()
		{ 
			return StringCache[52] ?? DecodeString(52, 806, 10);
		}
		
		public static string aa()
		{ 
			return StringCache[53] ?? DecodeString(53, 816, 14);
		}

		public static string aB()
		{ 
			return StringCache[54] ?? DecodeString(54, 830, 12);
		}
		
		public static string ab()
		{ 
			return StringCache[55] ?? DecodeString(55, 842, 15);
		}

		public static string aC()
		{ 
			return StringCache[56] ?? DecodeString(56, 857, 22);
		}

		public static string ac()
		{ 
			// Last slice: 879 plus 22 ends at 901, the array length. A new string would take slot
			// 58 and offset 901 after its bytes are appended.
			return StringCache[57] ?? DecodeString(57, 879, 22);
		} 
	}
} 
