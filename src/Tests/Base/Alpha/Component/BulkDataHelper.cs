using System.IO;
using System.Reflection;
using System.Text;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Base.Utilities.Stream;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	public class BulkDataHelper
	{
		/// <summary>
		/// Bulk data holding the bytes of the data file of that name, or, where there is no such file, the name's UTF-8 bytes.
		/// </summary>
		public static IBulkData CreateBulkData(string bulkDataValueName)
		{
			// A null name yields null rather than empty bulk data. CompareBulkData treats two
			// nulls as equal.
			if (bulkDataValueName == null)
			{
				return null;
			}
			byte[] bytes;
			using Stream stream = ResourceUtil.GetResourceAsStream(bulkDataValueName, Assembly.GetExecutingAssembly());
			if (stream == null)
			{
				// When no resource has this name, the name's own UTF-8 bytes become the content.
				bytes = Encoding.UTF8.GetBytes(bulkDataValueName);
			}
			else
			{
				bytes = new byte[stream.Length];
				// ReadExactly throws EndOfStreamException if the stream ends before the array is
				// full.
				stream.ReadExactly(bytes);
			}
			IBulkData bulkData = (IBulkData) Broker.GetBroker().CreateInstance("IBulkData");
			((IBulkDataMemory) bulkData).Init(bytes);
			return bulkData;
		}

		/// <summary>
		/// True if both are null, or both hold the same bytes.
		/// </summary>
		public static bool CompareBulkData(IBulkData bulkData1, IBulkData bulkData2)
		{
			if (bulkData1 == null || bulkData2 == null)
			{
				// Two nulls compare equal. Exactly one null compares unequal.
				return bulkData1 == bulkData2;
			}
			// Objects of different sizes are unequal without copying any bytes.
			if (bulkData1.Size != bulkData2.Size)
			{
				return false;
			}
			byte[] bytes1 = new byte[bulkData1.Size];
			byte[] bytes2 = new byte[bulkData2.Size];
			((IBulkDataAccess) bulkData1).GetBulk(bulkData1.Size, ref bytes1);
			((IBulkDataAccess) bulkData2).GetBulk(bulkData2.Size, ref bytes2);
			return System.Linq.Enumerable.SequenceEqual(bytes1, bytes2);
		}
	}
}
