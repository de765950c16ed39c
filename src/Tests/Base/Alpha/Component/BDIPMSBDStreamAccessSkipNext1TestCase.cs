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
	/// Classes under Test: IBulkDataStreamAccess -- SkipNext()
	/// 
	/// Test Scenario:
	/// Skip 'bsize' number of bytes (the whole of the bulkdata object) from its start, so the current position reaches the end.
	/// Then skip 'n' bytes again. Since the current position is already at the end of the bulkdata object,
	/// the position stays at the Length of the byte array stored in BulkData object itself (follows stream semantics, skipping past end),
	/// no skipping is done and 0 is returned as the number of bytes skipped.
	/// </summary>
	[NUnit.Framework.TestFixture]
	public class BDIPMSBDStreamAccessSkipNext1TestCase
	{
		/// <summary>
		///  Number of bytes in the .bytes file (containing text being transferred to BD object to initialize it).
		/// </summary>
		private int bsize;

		/// <summary>
		/// Number of bytes to be skipped by the SkipNext() method.
		/// </summary>
		private int n;

		/// <summary>
		/// Bytes File Name for the Bulk Data Object.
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
			// Init runs outside the try in Execute, so a null input, a parse error or a rejected
			// value reaches the caller unwrapped rather than as "Test Failed!!".
			if (value == null)
			{
				TestLog.LogInfo("Test data input param null!!");
				throw new Exception("Test data input param null!!");
			}			
			TestLog.LogInfo("Input = " + string.Join(" ", value));
			// The input order is fixed: bsize, then the resource name, then the skip count n.
			// int.Parse throws on text that is not a whole number.
			bsize = int.Parse(value[0]);
			bdBytesFile = value [1];
			n = int.Parse(value[2]);
			if (bsize <= 0)
			{
				TestLog.LogInfo("Invalid test data, 'bsize' is <= 0 !!");
				throw new Exception("Invalid test data, 'bsize' is <= 0 !!");
			}
			// n must be positive. A zero-byte skip returns nothing at any position, so it could
			// not show that skipping from the end is a no-op.
			if (n <= 0)
			{
				TestLog.LogInfo("Invalid test data, 'n' is <= 0 !!");
				throw new Exception("Invalid test data, 'n' is <= 0 !!");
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
				TestLog.LogInfo("Starting execution of BDIPMSBDStreamAccessSkipNext1TestCase...");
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

				// bsize must equal the resource length exactly, so that skipping bsize bytes lands
				// on the end. For example, a 10-byte resource needs bsize 10.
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
				// This confirms Init took every byte. Otherwise skipping bsize would not reach the
				// end and the second skip would not start from there.
				if (bd.Size != bsize)
				{
					throw new Exception("The size of bulkdata object is not equal to 'bsize'!!");
				}
				//Skip 'bsize' bytes, assuming number of bytes Skipped to be equal to (bsize)
				bool atEnd = false;
				TestLog.LogInfo("Skip 'bsize' number of bytes, whole of Bulkdata Object");
				// Skipping the whole object must report bsize bytes skipped and set atEnd.
				int lAct = (int)(bd as IBulkDataStreamAccess).SkipNext(bsize, ref atEnd);
				TestLog.LogInfo("skipNext executed");
				if (bsize != lAct)
				{
					throw new Exception("Number of bytes Skipped (lAct) is not equal to number of bytes Requested (bsize)!!");
				}
				else
				{
					message = "Number of bytes Skipped (lAct) is equal to number of bytes Requested (bsize)";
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
				//now the current position points to the end of bytes (bytes.Length).
				//skip 'n' number of bytes past the end of bulkdata object (bytes get's skipped past the end - follows stream semantics
				//assumption is that the skipping will not take place and 0 will be returned)
				atEnd = false;
				TestLog.LogInfo("Skip 'n' Number of bytes past the end of BulkData Object");
				// The position is already at the end, so a request for n more bytes must return 0
				// and not throw. Any exception here ends up in the catch and fails the test.
				lAct = (int)(bd as IBulkDataStreamAccess).SkipNext(n, ref atEnd);
				TestLog.LogInfo("skipNext executed");
				if (lAct != 0)
				{
					throw new Exception("Number of bytes Skipped (lAct) is not equal to 0 on skipping past end!!");
				}
				else
				{
					message = "Number of bytes Skipped (lAct) is equal to 0 on skipping past end";
					TestLog.LogInfo(message);
				}
			}
			catch (Exception e)
			{
				TestLog.LogInfo(e.GetType().Name);
				TestLog.LogError(e.Message); 
				// Every failure inside the try, including the deliberate checks, is rethrown as
				// "Test Failed!!" with the original kept as the inner exception.
				throw new Exception("Test Failed!!", e);
			}
		}
	}
}
