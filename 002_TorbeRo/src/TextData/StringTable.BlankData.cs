namespace TextData
{
	internal partial class StringTable
	{
		/// <summary>
		/// The table's encoded data is absent, so it is filled with a blank placeholder: 7291 bytes
		/// of '_' (the size the last range needs) and 375 empty cache slots.
		/// </summary>
		static StringTable()
		{
			EncodedData = new byte[7291];
			for (int i = 0; i < EncodedData.Length; i++)
			{
				EncodedData[i] = (byte)'_';
			}
			StringCache = new string[375];
		}
	}
}
