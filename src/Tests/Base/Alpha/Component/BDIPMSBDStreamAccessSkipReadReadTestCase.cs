namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	using System;
	using System.IO;
	using System.Reflection;
	using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
	using Zentevik.EvvaVex.Private.Base.Utilities.Stream;
	using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
	using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
	using Zentevik.EvvaVex.Private.Interfaces.DataAccess.Bulk;
	using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit;
	using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
	using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;

	/// <summary>
	/// Project: DORLELIODataAccessCore
	/// Testing Technique: Black Box, White Box, Equivalence Partitioning
	/// Classes under Test: IBulkDataStreamAccess -- ReadNext(), SkipNext()
	/// 
	/// Skip first 'n' bytes, and read the next 'm' bytes (next segment after skipped bytes) using ReadNext(), check for correctness,
	/// after this read the last 'p' bytes (last segment) using ReadNext(), check for correctness.
	/// 
	/// The test data should satisfy the following conditions this is so because the
	/// current version of ReadNext() doesn't follow stream semantics. That is it does not stop reading when there are no more bytes
	/// to read. It fails instead.
	/// For stream semantics, we can skip past the end and try to read past the end. Hence the following condition.
	///	This class handles method calls for streams created from byte array, It does not handle read from files.
	///
	///	1. if n = bsize-2, then m = 1 and p = 1
	///	2. if m = bsize-2, then n = 1 and p = 1
	///	3. if p = bsize-2, then n = 1 and m = 1
	///	4. n,m,p > 0
	///	5. n < bsize-1
	///	6. m < bsize-1
	///	7. p < bsize-1
	///	8. (n+m+p = bsize)
	/// </summary>
	[NUnit.Framework.TestFixture]
	public class BDIPMSBDStreamAccessSkipReadReadTestCase
	{
		/// <summary>
		///  Number of bytes in the .bytes file (containing text being transferred to BD object to initialize it).
		/// </summary>
		private int bsize;

		/// <summary>
		///  Number of bytes to be skipped by the SkipNext() method.
		/// </summary>
		private int n;

		/// <summary>
		///  Number of bytes to be read(after skipping)(middle segment) by the ReadNext() method.
		/// </summary>
		private int m;

		/// <summary>
		///  Number of bytes to be read(after skipping)(last segment) by the ReadNext() method.
		/// 
		/// 'p' is the number of bytes left in BulkData object after skipping 'n' bytes and reading 'm' bytes
		/// </summary>
		private int p;

		/// <summary>
		///  Bytes File Name for the Bulk Data Object.
		/// </summary>
		private string bdBytesFile; 

		/// <summary>
		/// "Init(IDataObject)" method initializes TestCase with parameters
		/// specified in XML files. This method is executed before every
		/// test execution in this TestCase. 
		/// </summary>
		/// <param name="testInput">
		/// This contains all test data inputs
		/// </param>			
		public void Init(IDataObject testInput)
		{
			//Get parameters from testInput
			string []value = testInput.GetString(0x8001000B);
			// Init runs outside the try in Execute, so rejected test data reaches the caller
			// unwrapped.
			if (value == null)
			{
				TestLog.LogInfo("Test data input param null!!");
				throw new Exception("Test data input param null!!");
			}			
			TestLog.LogInfo("Input = " + string.Join(" ", value));
			// The input order is fixed: bsize, the resource name, then the three segment lengths
			// n, m and p.
			bsize = int.Parse(value[0]);
			bdBytesFile = value[1];
			n = int.Parse(value[2]);
			m = int.Parse(value[3]);
			p = int.Parse(value[4]);
			// Every segment must be positive so each call moves the position. A zero-length read
			// would also leave nothing to compare.
			if(n <= 0 || m <= 0 || p <= 0)
			{
				TestLog.LogInfo("Invalid test data n, m or p <= 0!!");
				throw new Exception("Invalid test data n, m or p <= 0!!");
			}
			// Together the three segments must cover the object exactly. For example, with bsize
			// 10, n 3, m 4 and p 3 the last read ends on the final byte.
			if(n+m+p != bsize)
			{
				TestLog.LogInfo("Invalid test data, (n+m+p != bsize)!!");
				throw new Exception("Invalid test data, (n+m+p != bsize)!!");
			}
			// When all three are at least 1 and sum to bsize, none can exceed bsize-2. For
			// example, with bsize 10 each segment must be 8 or less.
			if(n >= bsize-1 || m >= bsize-1 || p >= bsize-1)
			{
				TestLog.LogInfo("Invalid test data n, m or p is >= (bsize-1)!!");
				throw new Exception("Invalid test data n, m or p is >= (bsize-1)!!");
			}
			// At the limit, one segment takes bsize-2 bytes and the other two take one byte each.
			// For example, bsize 4 gives n 2, m 1 and p 1.
			if(n == bsize-2)
			{
				if(m != 1 || p != 1)
				{
					TestLog.LogInfo("Invalid test Data (m != 1)||(p != 1) when n == (bsize-2)!!");
					throw new Exception("Invalid test Data (m != 1)||(p != 1) when n == (bsize-2)!!");
				}
				TestLog.LogInfo("Valid test data, n = (bsize-2), m = 1, p = 1");
			}
			if(m == bsize-2)
			{
				if(n != 1 || p != 1)
				{
					TestLog.LogInfo("Invalid test Data (n != 1)||(p != 1) when m == (bsize-2)!!");
					throw new Exception("Invalid test Data (n != 1)||(p != 1) when m == (bsize-2)!!");
				}
				TestLog.LogInfo("Valid test data, m = (bsize-2), n = 1, p = 1");
			}
			if(p == bsize-2)
			{
				if(m != 1 || n != 1)
				{
					TestLog.LogInfo("Invalid test Data (m != 1)||(n != 1) when p == (bsize-2)!!");
					throw new Exception("Invalid test Data (m != 1)||(n != 1) when p == (bsize-2)!!");
				}
				TestLog.LogInfo("Valid test data, p = (bsize-2), m = 1, n = 1");
			}
		}
		

		[DataObjectTest(TargetXmlFiles=new string[]{"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml","Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput )
		{
			//Get Input parameters
			Init(testInput);
			try
			{
				//Start the execution of testcase
				TestLog.LogInfo("Starting execution of BDIPMSBDStreamAccessSkipReadReadTestCase...");
				string message;
				//convert the bytes of file contents to FileInputStream
				using Stream stream = ResourceUtil.GetResourceAsStream(bdBytesFile,Assembly.GetExecutingAssembly());
				TestLog.LogInfo(" File name " + bdBytesFile); 
				TestLog.LogInfo(" Stream name " + stream); 

				if (stream == null)
				{
					TestLog.LogInfo("Error:: File Not Found -> "+bdBytesFile);
					throw new Exception("Error: File Not Found -"+bdBytesFile);
				}
				TestLog.LogInfo("FileInputStream created from bulkdata bytes file");
				long strCmp = stream.Length;
				TestLog.LogInfo("Number of Bytes in File = " + strCmp);

				// The resource must hold exactly bsize bytes, or the segments would not end at the
				// end of the object.
				if (bsize != stream.Length)
				{
					message = "wrong test data, bsize is not equal to number of bytes in file!!";
					throw new Exception(message);
				}
				//read the bytes from FileInputStream and store them in byte array
				byte[] byteArray = new byte[(int)(stream.Length)];
				TestLog.LogInfo("byte array created");
				for (int i = 0; i < byteArray.Length; i++)
				{
					byteArray[i] = (byte)stream.ReadByte();
				}
				TestLog.LogInfo("bytes read from file into byte array");
				//create bulkdata object

				IBulkData bd = (IBulkData)Broker.GetBroker().CreateInstance("IBulkData");
				
				TestLog.LogInfo("BulkData object created");
				//Initialize the bulkdata object from byte array.
				(bd as IBulkDataMemory).Init(byteArray);
				TestLog.LogInfo("BulkData object initialized from byte array");
				if (bd.Size != bsize)
				{
					throw new Exception("The size of bulkdata object is not equal to 'bsize'!!");
				}
				//Sip n bytes, assuming skipping to be sucessfull.
				bool atEnd = true;
				TestLog.LogInfo("Skip 'n' number of bytes");
				// atEnd is preset to true, so the check below passes only when SkipNext clears it.
				// m+p bytes still remain after the skip.
				int lAct = (int)(bd as IBulkDataStreamAccess).SkipNext(n, ref atEnd);
				TestLog.LogInfo("skipNext executed");
				if (n != lAct)
				{
					throw new Exception("Number of bytes Skipped (lAct) is not equal to number of bytes Requested (n)!!");
				}
				else
				{
					message = "Number of bytes Skipped (lAct) is equal to number of bytes Requested (n)";
					TestLog.LogInfo(message);
				}
				if (!atEnd)
				{
					message = "atEnd = false";
					TestLog.LogInfo(message);
				}
				else
				{
					throw new Exception("atEnd is not equal to false!!");
				}
				//Read next 'm' number of bytes into byte array 'b1'
				byte[] b1 = new byte[m];
				atEnd = true;
				TestLog.LogInfo("Read next 'm' number of bytes");
				// ReadNext continues from the position the skip left. b1 should therefore hold the
				// m bytes that start at index n, and atEnd must stay false because p bytes remain.
				lAct = (int)(bd as IBulkDataStreamAccess).ReadNext(0, m, ref b1, 0, out atEnd);
				TestLog.LogInfo("readNext executed");
				if (m == lAct)
				{
					message = "Actual number of bytes retrieved is equal to requested number of bytes";
					TestLog.LogInfo(message);
				}
				else
				{
					message = "Actual number of bytes retrieved is not equal to requested number of bytes!!";
					throw new Exception(message);
				}
				if (!atEnd)
				{
					message = "atEnd = false";
					TestLog.LogInfo(message);
				}
				else
				{
					throw new Exception("atEnd is not equal to false!!");
				}
				//Test if the bytes got by readNext (Byte array 'b1' ) are correct. 
				for (int i = n, j = 0; (i < n+m) && (j < m); i++, j++)
				{
					// For example, with n 3 and m 4 this compares byteArray[3..6] with b1[0..3].
					if (byteArray[i] != b1[j])
					{
						message = "Segment of Byte array used for initializing bulkdata object and byte array got from readNext are not equal!!";
						throw new Exception(message);
					}
				}
				message = "Next 'm' bytes of Byte array used for initializing bulkdata object and byte array got from readNext are equal";
				TestLog.LogInfo(message);
				//Read the next p bytes (Last segment) from Byte array into byte array 'b2'.
				byte[] b2 = new byte[p];
				atEnd = false;
				TestLog.LogInfo("Read 'p' number of bytes - last segment");
				// This read takes exactly the p bytes that are left, so atEnd must become true.
				lAct = (int)(bd as IBulkDataStreamAccess).ReadNext(0, p, ref b2, 0, out atEnd);
				TestLog.LogInfo("readNext executed");
				if (p != lAct)
				{
					throw new Exception("Number of bytes Retrieved (lAct) is not equal to number of bytes Requested (p)!!");
				}
				else
				{
					message = "Number of bytes Retrieved (lAct) is equal to number of bytes Requested (p)";
					TestLog.LogInfo(message);
				}
				if (atEnd)
				{
					message = "atEnd = true";
					TestLog.LogInfo(message);
				}
				else
				{
					throw new Exception("atEnd is not equal to true!!");
				}
				//Test if the bytes got by readNext (Byte array 'b2' ) are correct. 
				for (int i = n+m, j = 0; (i < n+m+p) && (j < p); i++, j++)
				{
					// For example, with n 3, m 4 and p 3 this compares byteArray[7..9] with
					// b2[0..2].
					if (byteArray[i] != b2[j])
					{
						message = "Segment of Byte array used for initializing bulkdata object and byte array got from readNext are not equal!!";
						throw new Exception(message);
					}
				}
				message = "Last 'p' bytes of Byte array used for initializing bulkdata object and byte array got from readNext are equal";
				TestLog.LogInfo(message);
			}
			catch (Exception e)
			{
				TestLog.LogInfo(e.GetType().Name);
				TestLog.LogError(e.Message); 
				throw new Exception("Test Failed!!", e);
			}
		}
	}
}
