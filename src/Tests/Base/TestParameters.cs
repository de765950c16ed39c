namespace Zentevik.EvvaVex.Private.Tests.Base
{
	/// <summary>
	/// Tags under which the test cases hand over their data.
	/// </summary>
	public static class Tags
	{
		/// <summary>Group and element of the data attribute under test.</summary>
		public const uint TAG_DORLELIO_DATA_ATTRIBUTE_TYPE = 0x800E000Bu;
	}

	public static class Constants
	{
		/// <summary>The element (low 16 bits) of a tag.</summary>
		public const int MASK_16LSB = 0xFFFF;
	}

	public static class TestParameters
	{
		/// <summary>
		/// Each value is a tag, group high, element low: 0x8001000B is group 0x8001, element
		/// 0x000B.
		/// </summary>
		public enum DataParam : uint
		{
			DA_Name = 0x8001000B,
			DA_OutputData = 0x8001000C,
		}
	}
}
