namespace Zentevik.EvvaVex.Private.Tests.Framework.TestFrameworkAPI
{
	/// <summary>
	/// The element types of attribute values, numbered as the library's DORLELIO representations.
	/// </summary>
	public enum ElementType
	{
		BYTEARRAY = 0,
		INT16SET = 1,
		INT16ARRAY = 2,
		UINT16SET = 3,
		UINT16ARRAY = 4,
		INT32Set = 5,
		INT32ARRAY = 6,
		UINT32Set = 7,
		UINT32ARRAY = 8,
		INT64SET = 9,
		INT64ARRAY = 10,
		SINGLESET = 11,
		SINGLEARRAY = 12,
		DOUBLESET = 13,
		DOUBLEARRAY = 14,
		STRINGSET = 15,
		STRINGARRAY = 16,
		DATAROIDSET = 17,
		DATAROIDARRAY = 18,
	}
}
