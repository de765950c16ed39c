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
	using Zentevik.EvvaVex.Public.Exceptions;

	/// <summary>
	/// Project: DORLELIODataAccessCore
	/// Testing Technique: Black Box, White Box, Equivalence Partitioning
	/// Classes under Test: IBulkDataStreamAccess -- SkipNext()
	/// 
	/// This is a negative scenario where the number of bytes requested to be skipped is invalid.
	/// Scenario:
	/// Try to Skip 'lMax' number of bytes, from Bulkdata Object, check for valid exception since the number of bytes requested to be skipped from the Bulkdata Object 'lMax' is < 0 (invalid value).
	/// </summary>
	[NUnit.Framework.TestFixture]
	public class BDIPMSBDStreamAccessSkipNext2TestCase
	{
		/// <summary>
		///  Number of bytes in the .bytes file (containing text being transferred to BD object to initialize it).
		/// </summary>
		private int bsize;

		/// <summary>
		/// Number of bytes to be skipped by the SkipNext() method.
		/// </summary>
		private int lMax;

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
			// Init runs outside the try in Execute, so an input problem reaches the caller
			// unwrapped.
			if (value == null)
			{
				TestLog.LogInfo("Test data input param null!!");
				throw new Exception("Test data input param null!!");
			}			
			TestLog.LogInfo("Input = " + string.Join(" ", value));
			bsize = int.Parse(value[0]);
			bdBytesFile = value[1];
			// Unlike the other SkipNext cases, the third value here must be negative, because this
			// case only exercises the rejection path.
			lMax = int.Parse(value[2]);
			if (bsize <= 0)
			{
				TestLog.LogInfo("Invalid test data, bsize <= 0");
				throw new Exception("Invalid test data, bsize <= 0");
			}
			// Zero is rejected along with positive values. A non-negative count is a legal skip
			// and would not raise the exception this test waits for.
			if(lMax >= 0)
			{
				TestLog.LogInfo("Invalid test data, 'lMax' is >= 0 !!");
				throw new Exception("Invalid test data, 'lMax' is >= 0 !!");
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
				TestLog.LogInfo("Starting execution of BDIPMSBDStreamAccessSkipNext2TestCase...");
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
				
				// The resource must hold exactly bsize bytes, the same as the size check on the
				// bulk data object below.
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
				//Try to Skip 'lMax' number of bytes, from Bulkdata Object, check for valid exception since the number of bytes requested to be skipped from the Bulkdata Object 'lMax' is < 0 (invalid value).
				bool atEnd = false;
				TestLog.LogInfo("Try to Skip 'lMax' number of bytes, from Bulkdata Object, check for valid exception since the number of bytes requested to be skipped from the Bulkdata Object 'lMax' is < 0 (invalid value).");
				// validExcep becomes true only when SkipNext throws FailException. Any other
				// exception type bypasses the inner catch and reaches the outer one, which fails
				// the test.
				bool validExcep = false;
				try
				{
					(bd as IBulkDataStreamAccess).SkipNext(lMax, ref atEnd);
				}
				catch(FailException)
				{
					//Valid Exception got
					validExcep = true;
					TestLog.LogInfo("Valid FailException in skipNext when lMax is < 0");
				}
				// This fails the test when SkipNext returns normally for a negative count.
				if(!validExcep)
				{
					throw new Exception("Valid FailException not got in skipNext when lMax is < 0");
				}

			}
			catch (Exception e)
			{
				TestLog.LogInfo(e.GetType().Name);
				TestLog.LogError(e.Message); 
				// All failures are rethrown as "Test Failed!!" with the cause kept as the inner
				// exception.
				throw new Exception("Test Failed!!", e);
			}
		}
	}
}
