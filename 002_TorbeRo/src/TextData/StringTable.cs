/*
 * Lazily decodes slices of one shared UTF-8 byte buffer into strings and caches each result by
 * index. Each numbered accessor first checks its own slot in StringCache. Only when that slot is
 * null does it call DecodeString with its index, a byte offset and a byte length. DecodeString
 * decodes that slice, stores the text in the same slot and returns it, so later calls skip
 * decoding. The slices sit back to back in index order: every offset is the previous offset plus
 * the previous length, from 0 for entry 0 to the end of entry 374 at byte 7291. Both static arrays
 * must be assigned before the first accessor runs, EncodedData with at least 7291 bytes and
 * StringCache with at least 375 slots.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace TextData
{
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal partial class StringTable
	{
		/// <summary>
		/// Holds the packed bytes of all 375 entries as one contiguous block, read only through
		/// DecodeString. Entries use bytes 0 through 7290. A shorter buffer makes the entries that
		/// reach past its end throw ArgumentOutOfRangeException from GetString, while earlier
		/// entries still work. For example, with 5000 bytes, CachedString244 (bytes 4990 to 4999)
		/// decodes, but CachedString245 (offset 5000, length 24) throws. If this field is null,
		/// GetString throws ArgumentNullException on the first call whose slot is empty.
		/// </summary>
		internal static byte[] EncodedData;

		/// <summary>
		/// Slot i holds the decoded text of CachedStringi, and null means it has not been decoded
		/// yet. The array needs at least 375 elements, or CachedString374 throws
		/// IndexOutOfRangeException. If the array itself is null, every accessor throws
		/// NullReferenceException at its null check. A slot that already holds a non-null string is
		/// returned as is, so whatever is stored there takes precedence over the bytes in
		/// EncodedData.
		/// </summary>
		internal static string[] StringCache;

		/// <summary>
		/// Decodes one entry and records it in the cache. The index picks the cache slot; offset
		/// and length are measured in bytes of EncodedData, not in characters. The method does no
		/// range checks of its own: GetString rejects a negative offset or length, or a slice that
		/// runs past the end of the buffer. The string stored in the slot is the same instance the
		/// method returns.
		/// </summary>
		static string DecodeString(int index, int offset, int length)
		{
			// Encoding.UTF8 replaces malformed byte sequences with U+FFFD rather than throwing. A
			// slice boundary must therefore fall between complete UTF-8 sequences, or the split
			// character comes out as replacement characters. A multi-byte character yields fewer
			// chars than bytes, so the 43-byte entry 1 gives a string of at most 43 chars.
			string text = System.Text.Encoding.UTF8.GetString(EncodedData, offset, length);
			// The text is stored before it is returned so that the accessor's next null check
			// succeeds and decoding happens once per slot. If GetString throws, nothing is stored
			// and the slot stays null, so the next call tries again. Two threads making the first
			// call at the same time can both decode and both store equal text; the later store
			// replaces the earlier, and the two callers may hold different but equal instances.
			StringCache[index] = text;
			return text;
		}

		/// <summary>
		/// Trace of the first call: slot 0 is null, so DecodeString(0, 0, 11) decodes bytes 0
		/// through 10, stores the result in slot 0 and returns it. Any later call finds slot 0
		/// non-null and returns that same string without touching EncodedData.
		/// </summary>
		public static string CachedString0() => StringCache[0] ?? DecodeString(0, 0, 11);

		/// <summary>
		/// Entry 1 starts at 11, which is entry 0's offset 0 plus its length 11. Entry 2 then
		/// starts at 11 + 43 = 54. Because of this packing, changing one entry's byte length means
		/// every later offset must shift by the same amount, and the bytes in EncodedData must move
		/// with them.
		/// </summary>
		public static string CachedString1() => StringCache[1] ?? DecodeString(1, 11, 43);

		public static string CachedString2() => StringCache[2] ?? DecodeString(2, 54, 41);

		public static string CachedString3() => StringCache[3] ?? DecodeString(3, 95, 26);

		/// <summary>
		/// Each accessor passes its own number both as the cache slot and as the index of its
		/// entry. Here slot 4 covers the 6 bytes from 121 to 126, and entry 5 picks up at 127.
		/// </summary>
		public static string CachedString4() => StringCache[4] ?? DecodeString(4, 121, 6);

		public static string CachedString5() => StringCache[5] ?? DecodeString(5, 127, 26);

		public static string CachedString6() => StringCache[6] ?? DecodeString(6, 153, 6);

		public static string CachedString7() => StringCache[7] ?? DecodeString(7, 159, 14);

		public static string CachedString8() => StringCache[8] ?? DecodeString(8, 173, 24);

		public static string CachedString9() => StringCache[9] ?? DecodeString(9, 197, 14);

		public static string CachedString10() => StringCache[10] ?? DecodeString(10, 211, 14);

		public static string CachedString11() => StringCache[11] ?? DecodeString(11, 225, 14);

		public static string CachedString12() => StringCache[12] ?? DecodeString(12, 239, 11);

		public static string CachedString13() => StringCache[13] ?? DecodeString(13, 250, 12);

		public static string CachedString14() => StringCache[14] ?? DecodeString(14, 262, 9);

		public static string CachedString15() => StringCache[15] ?? DecodeString(15, 271, 7);

		public static string CachedString16() => StringCache[16] ?? DecodeString(16, 278, 16);

		public static string CachedString17() => StringCache[17] ?? DecodeString(17, 294, 13);

		public static string CachedString18() => StringCache[18] ?? DecodeString(18, 307, 21);

		public static string CachedString19() => StringCache[19] ?? DecodeString(19, 328, 33);

		public static string CachedString20() => StringCache[20] ?? DecodeString(20, 361, 16);

		public static string CachedString21() => StringCache[21] ?? DecodeString(21, 377, 7);

		public static string CachedString22() => StringCache[22] ?? DecodeString(22, 384, 21);

		public static string CachedString23() => StringCache[23] ?? DecodeString(23, 405, 12);

		public static string CachedString24() => StringCache[24] ?? DecodeString(24, 417, 9);

		public static string CachedString25() => StringCache[25] ?? DecodeString(25, 426, 7);

		public static string CachedString26() => StringCache[26] ?? DecodeString(26, 433, 13);

		public static string CachedString27() => StringCache[27] ?? DecodeString(27, 446, 21);

		public static string CachedString28() => StringCache[28] ?? DecodeString(28, 467, 24);

		public static string CachedString29() => StringCache[29] ?? DecodeString(29, 491, 10);

		public static string CachedString30() => StringCache[30] ?? DecodeString(30, 501, 7);

		public static string CachedString31() => StringCache[31] ?? DecodeString(31, 508, 13);

		public static string CachedString32() => StringCache[32] ?? DecodeString(32, 521, 12);

		public static string CachedString33() => StringCache[33] ?? DecodeString(33, 533, 20);

		public static string CachedString34() => StringCache[34] ?? DecodeString(34, 553, 5);

		public static string CachedString35() => StringCache[35] ?? DecodeString(35, 558, 13);

		public static string CachedString36() => StringCache[36] ?? DecodeString(36, 571, 21);

		public static string CachedString37() => StringCache[37] ?? DecodeString(37, 592, 3);

		public static string CachedString38() => StringCache[38] ?? DecodeString(38, 595, 6);

		public static string CachedString39() => StringCache[39] ?? DecodeString(39, 601, 8);

		public static string CachedString40() => StringCache[40] ?? DecodeString(40, 609, 7);

		public static string CachedString41() => StringCache[41] ?? DecodeString(41, 616, 7);

		public static string CachedString42() => StringCache[42] ?? DecodeString(42, 623, 5);

		public static string CachedString43() => StringCache[43] ?? DecodeString(43, 628, 5);

		public static string CachedString44() => StringCache[44] ?? DecodeString(44, 633, 6);

		/// <summary>
		/// Entry 45 reads zero bytes at offset 639. GetString returns a zero-length string, which
		/// is not null, so it is cached on the first call and never decoded again. Because it takes
		/// up no bytes, the next entry starts at the same offset.
		/// </summary>
		public static string CachedString45() => StringCache[45] ?? DecodeString(45, 639, 0);

		/// <summary>
		/// Shares offset 639 with entry 45 because entry 45 has length 0. This entry covers bytes
		/// 639 through 654, and entry 47 starts at 655.
		/// </summary>
		public static string CachedString46() => StringCache[46] ?? DecodeString(46, 639, 16);

		public static string CachedString47() => StringCache[47] ?? DecodeString(47, 655, 7);

		public static string CachedString48() => StringCache[48] ?? DecodeString(48, 662, 14);

		public static string CachedString49() => StringCache[49] ?? DecodeString(49, 676, 15);

		public static string CachedString50() => StringCache[50] ?? DecodeString(50, 691, 15);

		public static string CachedString51() => StringCache[51] ?? DecodeString(51, 706, 15);

		public static string CachedString52() => StringCache[52] ?? DecodeString(52, 721, 10);

		public static string CachedString53() => StringCache[53] ?? DecodeString(53, 731, 10);

		public static string CachedString54() => StringCache[54] ?? DecodeString(54, 741, 11);

		public static string CachedString55() => StringCache[55] ?? DecodeString(55, 752, 10);

		public static string CachedString56() => StringCache[56] ?? DecodeString(56, 762, 9);

		public static string CachedString57() => StringCache[57] ?? DecodeString(57, 771, 11);

		public static string CachedString58() => StringCache[58] ?? DecodeString(58, 782, 10);

		public static string CachedString59() => StringCache[59] ?? DecodeString(59, 792, 18);

		public static string CachedString60() => StringCache[60] ?? DecodeString(60, 810, 10);

		public static string CachedString61() => StringCache[61] ?? DecodeString(61, 820, 17);

		public static string CachedString62() => StringCache[62] ?? DecodeString(62, 837, 18);

		public static string CachedString63() => StringCache[63] ?? DecodeString(63, 855, 17);

		public static string CachedString64() => StringCache[64] ?? DecodeString(64, 872, 18);

		public static string CachedString65() => StringCache[65] ?? DecodeString(65, 890, 21);

		public static string CachedString66() => StringCache[66] ?? DecodeString(66, 911, 16);

		public static string CachedString67() => StringCache[67] ?? DecodeString(67, 927, 12);

		public static string CachedString68() => StringCache[68] ?? DecodeString(68, 939, 16);

		public static string CachedString69() => StringCache[69] ?? DecodeString(69, 955, 10);

		public static string CachedString70() => StringCache[70] ?? DecodeString(70, 965, 13);

		public static string CachedString71() => StringCache[71] ?? DecodeString(71, 978, 25);

		public static string CachedString72() => StringCache[72] ?? DecodeString(72, 1003, 13);

		public static string CachedString73() => StringCache[73] ?? DecodeString(73, 1016, 14);

		public static string CachedString74() => StringCache[74] ?? DecodeString(74, 1030, 43);

		public static string CachedString75() => StringCache[75] ?? DecodeString(75, 1073, 7);

		public static string CachedString76() => StringCache[76] ?? DecodeString(76, 1080, 31);

		/// <summary>
		/// Two bytes, 1111 and 1112, decode to between one and two chars depending on whether they
		/// form a single two-byte UTF-8 sequence or two single-byte ones.
		/// </summary>
		public static string CachedString77() => StringCache[77] ?? DecodeString(77, 1111, 2);

		public static string CachedString78() => StringCache[78] ?? DecodeString(78, 1113, 28);

		public static string CachedString79() => StringCache[79] ?? DecodeString(79, 1141, 6);

		public static string CachedString80() => StringCache[80] ?? DecodeString(80, 1147, 2);

		public static string CachedString81() => StringCache[81] ?? DecodeString(81, 1149, 26);

		public static string CachedString82() => StringCache[82] ?? DecodeString(82, 1175, 4);

		public static string CachedString83() => StringCache[83] ?? DecodeString(83, 1179, 2);

		public static string CachedString84() => StringCache[84] ?? DecodeString(84, 1181, 21);

		public static string CachedString85() => StringCache[85] ?? DecodeString(85, 1202, 6);

		public static string CachedString86() => StringCache[86] ?? DecodeString(86, 1208, 3);

		/// <summary>
		/// One of the larger slices: 99 bytes from 1211 to 1309. Its end, 1211 + 99 = 1310, is
		/// exactly where entry 88 begins.
		/// </summary>
		public static string CachedString87() => StringCache[87] ?? DecodeString(87, 1211, 99);

		public static string CachedString88() => StringCache[88] ?? DecodeString(88, 1310, 15);

		public static string CachedString89() => StringCache[89] ?? DecodeString(89, 1325, 3);

		/// <summary>
		/// Covers 131 bytes, 1328 through 1458. Entry 91 starts at 1328 + 131 = 1459.
		/// </summary>
		public static string CachedString90() => StringCache[90] ?? DecodeString(90, 1328, 131);

		public static string CachedString91() => StringCache[91] ?? DecodeString(91, 1459, 18);

		public static string CachedString92() => StringCache[92] ?? DecodeString(92, 1477, 2);

		public static string CachedString93() => StringCache[93] ?? DecodeString(93, 1479, 37);

		/// <summary>
		/// A one-byte slice at 1516. A byte below 0x80 decodes to one char. A lone byte of 0x80 or
		/// above is not a complete UTF-8 sequence and decodes to U+FFFD.
		/// </summary>
		public static string CachedString94() => StringCache[94] ?? DecodeString(94, 1516, 1);

		public static string CachedString95() => StringCache[95] ?? DecodeString(95, 1517, 2);

		public static string CachedString96() => StringCache[96] ?? DecodeString(96, 1519, 4);

		public static string CachedString97() => StringCache[97] ?? DecodeString(97, 1523, 3);

		public static string CachedString98() => StringCache[98] ?? DecodeString(98, 1526, 27);

		public static string CachedString99() => StringCache[99] ?? DecodeString(99, 1553, 29);

		public static string CachedString100() => StringCache[100] ?? DecodeString(100, 1582, 31);

		public static string CachedString101() => StringCache[101] ?? DecodeString(101, 1613, 49);

		public static string CachedString102() => StringCache[102] ?? DecodeString(102, 1662, 26);

		public static string CachedString103() => StringCache[103] ?? DecodeString(103, 1688, 62);

		public static string CachedString104() => StringCache[104] ?? DecodeString(104, 1750, 18);

		/// <summary>
		/// Covers 146 bytes from 1768. 1768 + 146 = 1914, where entry 106 begins.
		/// </summary>
		public static string CachedString105() => StringCache[105] ?? DecodeString(105, 1768, 146);

		public static string CachedString106() => StringCache[106] ?? DecodeString(106, 1914, 44);

		public static string CachedString107() => StringCache[107] ?? DecodeString(107, 1958, 79);

		public static string CachedString108() => StringCache[108] ?? DecodeString(108, 2037, 21);

		public static string CachedString109() => StringCache[109] ?? DecodeString(109, 2058, 50);

		public static string CachedString110() => StringCache[110] ?? DecodeString(110, 2108, 40);

		public static string CachedString111() => StringCache[111] ?? DecodeString(111, 2148, 5);

		public static string CachedString112() => StringCache[112] ?? DecodeString(112, 2153, 13);

		public static string CachedString113() => StringCache[113] ?? DecodeString(113, 2166, 14);

		public static string CachedString114() => StringCache[114] ?? DecodeString(114, 2180, 13);

		public static string CachedString115() => StringCache[115] ?? DecodeString(115, 2193, 17);

		public static string CachedString116() => StringCache[116] ?? DecodeString(116, 2210, 16);

		public static string CachedString117() => StringCache[117] ?? DecodeString(117, 2226, 16);

		public static string CachedString118() => StringCache[118] ?? DecodeString(118, 2242, 15);

		public static string CachedString119() => StringCache[119] ?? DecodeString(119, 2257, 25);

		public static string CachedString120() => StringCache[120] ?? DecodeString(120, 2282, 4);

		public static string CachedString121() => StringCache[121] ?? DecodeString(121, 2286, 14);

		public static string CachedString122() => StringCache[122] ?? DecodeString(122, 2300, 11);

		public static string CachedString123() => StringCache[123] ?? DecodeString(123, 2311, 21);

		public static string CachedString124() => StringCache[124] ?? DecodeString(124, 2332, 11);

		public static string CachedString125() => StringCache[125] ?? DecodeString(125, 2343, 19);

		public static string CachedString126() => StringCache[126] ?? DecodeString(126, 2362, 8);

		public static string CachedString127() => StringCache[127] ?? DecodeString(127, 2370, 18);

		/// <summary>
		/// Covers 113 bytes, 2388 through 2500. Entry 129 follows at 2501.
		/// </summary>
		public static string CachedString128() => StringCache[128] ?? DecodeString(128, 2388, 113);

		public static string CachedString129() => StringCache[129] ?? DecodeString(129, 2501, 18);

		public static string CachedString130() => StringCache[130] ?? DecodeString(130, 2519, 15);

		public static string CachedString131() => StringCache[131] ?? DecodeString(131, 2534, 21);

		public static string CachedString132() => StringCache[132] ?? DecodeString(132, 2555, 28);

		public static string CachedString133() => StringCache[133] ?? DecodeString(133, 2583, 13);

		public static string CachedString134() => StringCache[134] ?? DecodeString(134, 2596, 15);

		/// <summary>
		/// Entries 135 to 138 are four separate 7-byte slices at 2611, 2618, 2625 and 2632. Each
		/// has its own cache slot, so each is decoded and stored on its own even if their bytes
		/// happen to match.
		/// </summary>
		public static string CachedString135() => StringCache[135] ?? DecodeString(135, 2611, 7);

		public static string CachedString136() => StringCache[136] ?? DecodeString(136, 2618, 7);

		public static string CachedString137() => StringCache[137] ?? DecodeString(137, 2625, 7);

		public static string CachedString138() => StringCache[138] ?? DecodeString(138, 2632, 7);

		public static string CachedString139() => StringCache[139] ?? DecodeString(139, 2639, 14);

		public static string CachedString140() => StringCache[140] ?? DecodeString(140, 2653, 14);

		public static string CachedString141() => StringCache[141] ?? DecodeString(141, 2667, 34);

		public static string CachedString142() => StringCache[142] ?? DecodeString(142, 2701, 12);

		public static string CachedString143() => StringCache[143] ?? DecodeString(143, 2713, 11);

		public static string CachedString144() => StringCache[144] ?? DecodeString(144, 2724, 5);

		public static string CachedString145() => StringCache[145] ?? DecodeString(145, 2729, 14);

		public static string CachedString146() => StringCache[146] ?? DecodeString(146, 2743, 23);

		public static string CachedString147() => StringCache[147] ?? DecodeString(147, 2766, 5);

		public static string CachedString148() => StringCache[148] ?? DecodeString(148, 2771, 30);

		/// <summary>
		/// Covers 73 bytes, 2801 through 2873, and entry 150 continues straight on with 78 bytes
		/// from 2874.
		/// </summary>
		public static string CachedString149() => StringCache[149] ?? DecodeString(149, 2801, 73);

		public static string CachedString150() => StringCache[150] ?? DecodeString(150, 2874, 78);

		public static string CachedString151() => StringCache[151] ?? DecodeString(151, 2952, 15);

		public static string CachedString152() => StringCache[152] ?? DecodeString(152, 2967, 14);

		public static string CachedString153() => StringCache[153] ?? DecodeString(153, 2981, 27);

		public static string CachedString154() => StringCache[154] ?? DecodeString(154, 3008, 23);

		public static string CachedString155() => StringCache[155] ?? DecodeString(155, 3031, 9);

		public static string CachedString156() => StringCache[156] ?? DecodeString(156, 3040, 7);

		public static string CachedString157() => StringCache[157] ?? DecodeString(157, 3047, 25);

		public static string CachedString158() => StringCache[158] ?? DecodeString(158, 3072, 30);

		public static string CachedString159() => StringCache[159] ?? DecodeString(159, 3102, 13);

		public static string CachedString160() => StringCache[160] ?? DecodeString(160, 3115, 17);

		public static string CachedString161() => StringCache[161] ?? DecodeString(161, 3132, 19);

		public static string CachedString162() => StringCache[162] ?? DecodeString(162, 3151, 9);

		public static string CachedString163() => StringCache[163] ?? DecodeString(163, 3160, 5);

		public static string CachedString164() => StringCache[164] ?? DecodeString(164, 3165, 10);

		public static string CachedString165() => StringCache[165] ?? DecodeString(165, 3175, 7);

		public static string CachedString166() => StringCache[166] ?? DecodeString(166, 3182, 7);

		public static string CachedString167() => StringCache[167] ?? DecodeString(167, 3189, 7);

		public static string CachedString168() => StringCache[168] ?? DecodeString(168, 3196, 12);

		public static string CachedString169() => StringCache[169] ?? DecodeString(169, 3208, 12);

		/// <summary>
		/// Entries 168 to 171 each take 12 bytes, so their offsets step by 12, from 3196 to 3232.
		/// Entry 172 starts at 3232 + 12 = 3244.
		/// </summary>
		public static string CachedString170() => StringCache[170] ?? DecodeString(170, 3220, 12);

		public static string CachedString171() => StringCache[171] ?? DecodeString(171, 3232, 12);

		public static string CachedString172() => StringCache[172] ?? DecodeString(172, 3244, 9);

		public static string CachedString173() => StringCache[173] ?? DecodeString(173, 3253, 9);

		public static string CachedString174() => StringCache[174] ?? DecodeString(174, 3262, 17);

		public static string CachedString175() => StringCache[175] ?? DecodeString(175, 3279, 14);

		public static string CachedString176() => StringCache[176] ?? DecodeString(176, 3293, 14);

		public static string CachedString177() => StringCache[177] ?? DecodeString(177, 3307, 7);

		public static string CachedString178() => StringCache[178] ?? DecodeString(178, 3314, 10);

		public static string CachedString179() => StringCache[179] ?? DecodeString(179, 3324, 16);

		public static string CachedString180() => StringCache[180] ?? DecodeString(180, 3340, 13);

		public static string CachedString181() => StringCache[181] ?? DecodeString(181, 3353, 18);

		public static string CachedString182() => StringCache[182] ?? DecodeString(182, 3371, 16);

		public static string CachedString183() => StringCache[183] ?? DecodeString(183, 3387, 16);

		public static string CachedString184() => StringCache[184] ?? DecodeString(184, 3403, 18);

		public static string CachedString185() => StringCache[185] ?? DecodeString(185, 3421, 16);

		public static string CachedString186() => StringCache[186] ?? DecodeString(186, 3437, 39);

		public static string CachedString187() => StringCache[187] ?? DecodeString(187, 3476, 16);

		public static string CachedString188() => StringCache[188] ?? DecodeString(188, 3492, 21);

		public static string CachedString189() => StringCache[189] ?? DecodeString(189, 3513, 27);

		public static string CachedString190() => StringCache[190] ?? DecodeString(190, 3540, 15);

		public static string CachedString191() => StringCache[191] ?? DecodeString(191, 3555, 16);

		public static string CachedString192() => StringCache[192] ?? DecodeString(192, 3571, 22);

		public static string CachedString193() => StringCache[193] ?? DecodeString(193, 3593, 20);

		public static string CachedString194() => StringCache[194] ?? DecodeString(194, 3613, 18);

		public static string CachedString195() => StringCache[195] ?? DecodeString(195, 3631, 24);

		public static string CachedString196() => StringCache[196] ?? DecodeString(196, 3655, 19);

		public static string CachedString197() => StringCache[197] ?? DecodeString(197, 3674, 10);

		public static string CachedString198() => StringCache[198] ?? DecodeString(198, 3684, 14);

		public static string CachedString199() => StringCache[199] ?? DecodeString(199, 3698, 17);

		public static string CachedString200() => StringCache[200] ?? DecodeString(200, 3715, 15);

		public static string CachedString201() => StringCache[201] ?? DecodeString(201, 3730, 28);

		public static string CachedString202() => StringCache[202] ?? DecodeString(202, 3758, 25);

		public static string CachedString203() => StringCache[203] ?? DecodeString(203, 3783, 35);

		public static string CachedString204() => StringCache[204] ?? DecodeString(204, 3818, 14);

		public static string CachedString205() => StringCache[205] ?? DecodeString(205, 3832, 18);

		public static string CachedString206() => StringCache[206] ?? DecodeString(206, 3850, 18);

		public static string CachedString207() => StringCache[207] ?? DecodeString(207, 3868, 24);

		public static string CachedString208() => StringCache[208] ?? DecodeString(208, 3892, 26);

		public static string CachedString209() => StringCache[209] ?? DecodeString(209, 3918, 18);

		public static string CachedString210() => StringCache[210] ?? DecodeString(210, 3936, 7);

		public static string CachedString211() => StringCache[211] ?? DecodeString(211, 3943, 12);

		public static string CachedString212() => StringCache[212] ?? DecodeString(212, 3955, 12);

		public static string CachedString213() => StringCache[213] ?? DecodeString(213, 3967, 14);

		public static string CachedString214() => StringCache[214] ?? DecodeString(214, 3981, 14);

		public static string CachedString215() => StringCache[215] ?? DecodeString(215, 3995, 9);

		public static string CachedString216() => StringCache[216] ?? DecodeString(216, 4004, 15);

		public static string CachedString217() => StringCache[217] ?? DecodeString(217, 4019, 6);

		public static string CachedString218() => StringCache[218] ?? DecodeString(218, 4025, 18);

		public static string CachedString219() => StringCache[219] ?? DecodeString(219, 4043, 18);

		public static string CachedString220() => StringCache[220] ?? DecodeString(220, 4061, 16);

		public static string CachedString221() => StringCache[221] ?? DecodeString(221, 4077, 12);

		public static string CachedString222() => StringCache[222] ?? DecodeString(222, 4089, 12);

		public static string CachedString223() => StringCache[223] ?? DecodeString(223, 4101, 16);

		public static string CachedString224() => StringCache[224] ?? DecodeString(224, 4117, 16);

		public static string CachedString225() => StringCache[225] ?? DecodeString(225, 4133, 18);

		public static string CachedString226() => StringCache[226] ?? DecodeString(226, 4151, 18);

		public static string CachedString227() => StringCache[227] ?? DecodeString(227, 4169, 10);

		public static string CachedString228() => StringCache[228] ?? DecodeString(228, 4179, 17);

		public static string CachedString229() => StringCache[229] ?? DecodeString(229, 4196, 10);

		public static string CachedString230() => StringCache[230] ?? DecodeString(230, 4206, 19);

		/// <summary>
		/// Another single-byte slice, at 4225. Entry 232 starts right after it, at 4226.
		/// </summary>
		public static string CachedString231() => StringCache[231] ?? DecodeString(231, 4225, 1);

		public static string CachedString232() => StringCache[232] ?? DecodeString(232, 4226, 13);

		public static string CachedString233() => StringCache[233] ?? DecodeString(233, 4239, 9);

		public static string CachedString234() => StringCache[234] ?? DecodeString(234, 4248, 14);

		public static string CachedString235() => StringCache[235] ?? DecodeString(235, 4262, 11);

		public static string CachedString236() => StringCache[236] ?? DecodeString(236, 4273, 21);

		public static string CachedString237() => StringCache[237] ?? DecodeString(237, 4294, 17);

		public static string CachedString238() => StringCache[238] ?? DecodeString(238, 4311, 30);

		/// <summary>
		/// The longest slice: 603 bytes, from 4341 through 4943. A single call here decodes the
		/// most bytes of any accessor. Entry 240 resumes at 4341 + 603 = 4944.
		/// </summary>
		public static string CachedString239() => StringCache[239] ?? DecodeString(239, 4341, 603);

		public static string CachedString240() => StringCache[240] ?? DecodeString(240, 4944, 11);

		public static string CachedString241() => StringCache[241] ?? DecodeString(241, 4955, 9);

		public static string CachedString242() => StringCache[242] ?? DecodeString(242, 4964, 15);

		public static string CachedString243() => StringCache[243] ?? DecodeString(243, 4979, 11);

		public static string CachedString244() => StringCache[244] ?? DecodeString(244, 4990, 10);

		public static string CachedString245() => StringCache[245] ?? DecodeString(245, 5000, 24);

		public static string CachedString246() => StringCache[246] ?? DecodeString(246, 5024, 30);

		public static string CachedString247() => StringCache[247] ?? DecodeString(247, 5054, 16);

		public static string CachedString248() => StringCache[248] ?? DecodeString(248, 5070, 9);

		public static string CachedString249() => StringCache[249] ?? DecodeString(249, 5079, 13);

		public static string CachedString250() => StringCache[250] ?? DecodeString(250, 5092, 38);

		public static string CachedString251() => StringCache[251] ?? DecodeString(251, 5130, 33);

		public static string CachedString252() => StringCache[252] ?? DecodeString(252, 5163, 6);

		public static string CachedString253() => StringCache[253] ?? DecodeString(253, 5169, 17);

		public static string CachedString254() => StringCache[254] ?? DecodeString(254, 5186, 18);

		public static string CachedString255() => StringCache[255] ?? DecodeString(255, 5204, 18);

		public static string CachedString256() => StringCache[256] ?? DecodeString(256, 5222, 11);

		public static string CachedString257() => StringCache[257] ?? DecodeString(257, 5233, 12);

		public static string CachedString258() => StringCache[258] ?? DecodeString(258, 5245, 12);

		public static string CachedString259() => StringCache[259] ?? DecodeString(259, 5257, 12);

		public static string CachedString260() => StringCache[260] ?? DecodeString(260, 5269, 22);

		public static string CachedString261() => StringCache[261] ?? DecodeString(261, 5291, 13);

		public static string CachedString262() => StringCache[262] ?? DecodeString(262, 5304, 14);

		public static string CachedString263() => StringCache[263] ?? DecodeString(263, 5318, 22);

		/// <summary>
		/// Covers 68 bytes, 5340 through 5407. Entry 265 starts at 5408.
		/// </summary>
		public static string CachedString264() => StringCache[264] ?? DecodeString(264, 5340, 68);

		public static string CachedString265() => StringCache[265] ?? DecodeString(265, 5408, 23);

		public static string CachedString266() => StringCache[266] ?? DecodeString(266, 5431, 8);

		public static string CachedString267() => StringCache[267] ?? DecodeString(267, 5439, 14);

		public static string CachedString268() => StringCache[268] ?? DecodeString(268, 5453, 17);

		public static string CachedString269() => StringCache[269] ?? DecodeString(269, 5470, 4);

		public static string CachedString270() => StringCache[270] ?? DecodeString(270, 5474, 21);

		public static string CachedString271() => StringCache[271] ?? DecodeString(271, 5495, 29);

		public static string CachedString272() => StringCache[272] ?? DecodeString(272, 5524, 9);

		public static string CachedString273() => StringCache[273] ?? DecodeString(273, 5533, 7);

		public static string CachedString274() => StringCache[274] ?? DecodeString(274, 5540, 6);

		public static string CachedString275() => StringCache[275] ?? DecodeString(275, 5546, 12);

		public static string CachedString276() => StringCache[276] ?? DecodeString(276, 5558, 9);

		public static string CachedString277() => StringCache[277] ?? DecodeString(277, 5567, 9);

		public static string CachedString278() => StringCache[278] ?? DecodeString(278, 5576, 19);

		public static string CachedString279() => StringCache[279] ?? DecodeString(279, 5595, 27);

		/// <summary>
		/// Covers 80 bytes from 5622. 5622 + 80 = 5702, the offset of entry 281.
		/// </summary>
		public static string CachedString280() => StringCache[280] ?? DecodeString(280, 5622, 80);

		public static string CachedString281() => StringCache[281] ?? DecodeString(281, 5702, 35);

		public static string CachedString282() => StringCache[282] ?? DecodeString(282, 5737, 16);

		public static string CachedString283() => StringCache[283] ?? DecodeString(283, 5753, 24);

		public static string CachedString284() => StringCache[284] ?? DecodeString(284, 5777, 21);

		public static string CachedString285() => StringCache[285] ?? DecodeString(285, 5798, 27);

		public static string CachedString286() => StringCache[286] ?? DecodeString(286, 5825, 23);

		/// <summary>
		/// Covers 53 bytes, 5848 through 5900. It is followed by four 12-byte entries at 5901,
		/// 5913, 5925 and 5937.
		/// </summary>
		public static string CachedString287() => StringCache[287] ?? DecodeString(287, 5848, 53);

		public static string CachedString288() => StringCache[288] ?? DecodeString(288, 5901, 12);

		public static string CachedString289() => StringCache[289] ?? DecodeString(289, 5913, 12);

		public static string CachedString290() => StringCache[290] ?? DecodeString(290, 5925, 12);

		public static string CachedString291() => StringCache[291] ?? DecodeString(291, 5937, 12);

		public static string CachedString292() => StringCache[292] ?? DecodeString(292, 5949, 19);

		public static string CachedString293() => StringCache[293] ?? DecodeString(293, 5968, 39);

		public static string CachedString294() => StringCache[294] ?? DecodeString(294, 6007, 29);

		public static string CachedString295() => StringCache[295] ?? DecodeString(295, 6036, 8);

		public static string CachedString296() => StringCache[296] ?? DecodeString(296, 6044, 18);

		public static string CachedString297() => StringCache[297] ?? DecodeString(297, 6062, 18);

		public static string CachedString298() => StringCache[298] ?? DecodeString(298, 6080, 11);

		public static string CachedString299() => StringCache[299] ?? DecodeString(299, 6091, 11);

		public static string CachedString300() => StringCache[300] ?? DecodeString(300, 6102, 10);

		public static string CachedString301() => StringCache[301] ?? DecodeString(301, 6112, 15);

		public static string CachedString302() => StringCache[302] ?? DecodeString(302, 6127, 8);

		public static string CachedString303() => StringCache[303] ?? DecodeString(303, 6135, 7);

		public static string CachedString304() => StringCache[304] ?? DecodeString(304, 6142, 8);

		public static string CachedString305() => StringCache[305] ?? DecodeString(305, 6150, 20);

		public static string CachedString306() => StringCache[306] ?? DecodeString(306, 6170, 9);

		public static string CachedString307() => StringCache[307] ?? DecodeString(307, 6179, 36);

		public static string CachedString308() => StringCache[308] ?? DecodeString(308, 6215, 15);

		/// <summary>
		/// Covers 69 bytes, 6230 through 6298. Entry 310 starts at 6299.
		/// </summary>
		public static string CachedString309() => StringCache[309] ?? DecodeString(309, 6230, 69);

		public static string CachedString310() => StringCache[310] ?? DecodeString(310, 6299, 11);

		public static string CachedString311() => StringCache[311] ?? DecodeString(311, 6310, 9);

		public static string CachedString312() => StringCache[312] ?? DecodeString(312, 6319, 20);

		public static string CachedString313() => StringCache[313] ?? DecodeString(313, 6339, 29);

		public static string CachedString314() => StringCache[314] ?? DecodeString(314, 6368, 18);

		public static string CachedString315() => StringCache[315] ?? DecodeString(315, 6386, 25);

		public static string CachedString316() => StringCache[316] ?? DecodeString(316, 6411, 9);

		public static string CachedString317() => StringCache[317] ?? DecodeString(317, 6420, 8);

		public static string CachedString318() => StringCache[318] ?? DecodeString(318, 6428, 20);

		public static string CachedString319() => StringCache[319] ?? DecodeString(319, 6448, 16);

		public static string CachedString320() => StringCache[320] ?? DecodeString(320, 6464, 16);

		public static string CachedString321() => StringCache[321] ?? DecodeString(321, 6480, 18);

		public static string CachedString322() => StringCache[322] ?? DecodeString(322, 6498, 33);

		public static string CachedString323() => StringCache[323] ?? DecodeString(323, 6531, 26);

		public static string CachedString324() => StringCache[324] ?? DecodeString(324, 6557, 9);

		public static string CachedString325() => StringCache[325] ?? DecodeString(325, 6566, 21);

		public static string CachedString326() => StringCache[326] ?? DecodeString(326, 6587, 11);

		public static string CachedString327() => StringCache[327] ?? DecodeString(327, 6598, 7);

		public static string CachedString328() => StringCache[328] ?? DecodeString(328, 6605, 30);

		public static string CachedString329() => StringCache[329] ?? DecodeString(329, 6635, 38);

		public static string CachedString330() => StringCache[330] ?? DecodeString(330, 6673, 9);

		public static string CachedString331() => StringCache[331] ?? DecodeString(331, 6682, 15);

		public static string CachedString332() => StringCache[332] ?? DecodeString(332, 6697, 23);

		public static string CachedString333() => StringCache[333] ?? DecodeString(333, 6720, 10);

		public static string CachedString334() => StringCache[334] ?? DecodeString(334, 6730, 9);

		public static string CachedString335() => StringCache[335] ?? DecodeString(335, 6739, 6);

		public static string CachedString336() => StringCache[336] ?? DecodeString(336, 6745, 8);

		public static string CachedString337() => StringCache[337] ?? DecodeString(337, 6753, 9);

		public static string CachedString338() => StringCache[338] ?? DecodeString(338, 6762, 14);

		public static string CachedString339() => StringCache[339] ?? DecodeString(339, 6776, 10);

		/// <summary>
		/// A single byte at 6786. As with the other one-byte entries, it yields one char when the
		/// byte is below 0x80 and U+FFFD otherwise.
		/// </summary>
		public static string CachedString340() => StringCache[340] ?? DecodeString(340, 6786, 1);

		public static string CachedString341() => StringCache[341] ?? DecodeString(341, 6787, 13);

		public static string CachedString342() => StringCache[342] ?? DecodeString(342, 6800, 6);

		public static string CachedString343() => StringCache[343] ?? DecodeString(343, 6806, 7);

		public static string CachedString344() => StringCache[344] ?? DecodeString(344, 6813, 13);

		public static string CachedString345() => StringCache[345] ?? DecodeString(345, 6826, 14);

		public static string CachedString346() => StringCache[346] ?? DecodeString(346, 6840, 14);

		public static string CachedString347() => StringCache[347] ?? DecodeString(347, 6854, 14);

		public static string CachedString348() => StringCache[348] ?? DecodeString(348, 6868, 10);

		public static string CachedString349() => StringCache[349] ?? DecodeString(349, 6878, 21);

		public static string CachedString350() => StringCache[350] ?? DecodeString(350, 6899, 17);

		public static string CachedString351() => StringCache[351] ?? DecodeString(351, 6916, 31);

		public static string CachedString352() => StringCache[352] ?? DecodeString(352, 6947, 27);

		public static string CachedString353() => StringCache[353] ?? DecodeString(353, 6974, 13);

		public static string CachedString354() => StringCache[354] ?? DecodeString(354, 6987, 19);

		public static string CachedString355() => StringCache[355] ?? DecodeString(355, 7006, 13);

		public static string CachedString356() => StringCache[356] ?? DecodeString(356, 7019, 7);

		public static string CachedString357() => StringCache[357] ?? DecodeString(357, 7026, 7);

		/// <summary>
		/// Entries 356 to 358 are consecutive 7-byte slices at 7019, 7026 and 7033. Entry 359 then
		/// takes 18 bytes from 7040.
		/// </summary>
		public static string CachedString358() => StringCache[358] ?? DecodeString(358, 7033, 7);

		public static string CachedString359() => StringCache[359] ?? DecodeString(359, 7040, 18);

		public static string CachedString360() => StringCache[360] ?? DecodeString(360, 7058, 12);

		public static string CachedString361() => StringCache[361] ?? DecodeString(361, 7070, 7);

		public static string CachedString362() => StringCache[362] ?? DecodeString(362, 7077, 7);

		public static string CachedString363() => StringCache[363] ?? DecodeString(363, 7084, 11);

		public static string CachedString364() => StringCache[364] ?? DecodeString(364, 7095, 25);

		public static string CachedString365() => StringCache[365] ?? DecodeString(365, 7120, 11);

		public static string CachedString366() => StringCache[366] ?? DecodeString(366, 7131, 13);

		public static string CachedString367() => StringCache[367] ?? DecodeString(367, 7144, 24);

		public static string CachedString368() => StringCache[368] ?? DecodeString(368, 7168, 9);

		public static string CachedString369() => StringCache[369] ?? DecodeString(369, 7177, 17);

		public static string CachedString370() => StringCache[370] ?? DecodeString(370, 7194, 30);

		public static string CachedString371() => StringCache[371] ?? DecodeString(371, 7224, 11);

		public static string CachedString372() => StringCache[372] ?? DecodeString(372, 7235, 19);

		public static string CachedString373() => StringCache[373] ?? DecodeString(373, 7254, 15);

		/// <summary>
		/// The last entry covers bytes 7269 through 7290. 7269 + 22 = 7291 is therefore the minimum
		/// size of EncodedData, and these accessors never read any byte beyond it. A new entry 375
		/// would start at offset 7291 and would need StringCache to have at least 376 slots.
		/// </summary>
		public static string CachedString374() => StringCache[374] ?? DecodeString(374, 7269, 22);
	}
}
