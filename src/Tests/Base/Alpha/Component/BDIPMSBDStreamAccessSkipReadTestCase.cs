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
	/// Classes under Test: IBulkDataStreamAccess -- SkipNext(), ReadNext()
	/// 
	/// Skip first half of 'bsize/2' number of bytes of bulkdata object (skip first half), and compare the remaining (last half of bulkdata object) bytes of string ('bsize/2' bytes) 
	/// used for initializing bulkdata object with byte array got from readNext
	/// </summary>
	[NUnit.Framework.TestFixture]
	public class BDIPMSBDStreamAccessSkipReadTestCase
	{
		/// <summary>
		/// Number of bytes in the .bytes file (containing text being transferred to BD object to initialize it).
		/// </summary>
		private int bsize;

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
			bsize = int.Parse(value[0]);
			bdBytesFile = value [1];
			if (bsize <= 0)
			{
				TestLog.LogInfo("Invalid test data, 'bsize' is <= 0 !!");
				throw new Exception("Invalid test data, 'bsize' is <= 0 !!");
			}
			// bsize must be even so that bsize/2 splits the object exactly. With bsize 9, bsize/2
			// is 4: the skip and the read would stop one byte short, and the atEnd check after the
			// read would fail.
			if (bsize%2 != 0)
			{
				TestLog.LogInfo("Invalid test data, 'bsize' is not even!!");
				throw new Exception("Invalid test data, 'bsize' is not even!!");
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
				TestLog.LogInfo("Starting execution of BDIPMSBDStreamAccessSkipReadTestCase...");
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

				// The resource must hold exactly bsize bytes, so the two halves together reach the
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
				
				//Skip first half of 'bsize/2' bytes, assuming skipping to be sucessfull.
				bool atEnd = true;
				TestLog.LogInfo("Skip 'bsize/2' number of bytes");
				// For example, bsize 10 skips 5 bytes. atEnd is preset to true, so the check below
				// passes only when SkipNext clears it.
				int lAct = (int)(bd as IBulkDataStreamAccess).SkipNext(bsize/2, ref atEnd);
				TestLog.LogInfo("skipNext executed");
				if (bsize/2 == lAct)
				{
					message = "Actual number of bytes skipped is equal to requested number of bytes to be skipped";
					TestLog.LogInfo(message);
				}
				else
				{
					message = "Actual number of bytes skipped is not equal to requested number of bytes to be skipped!!";
					throw new Exception(message);
				}
				// After skipping half the object the other half is still unread, so atEnd must be
				// false.
				if (!atEnd)
				{
					message = "atEnd = false";
					TestLog.LogInfo(message);
				}
				else
				{
					throw new Exception("atEnd is not equal to false!!");
				}
				//Read next half of 'bsize/2' bytes into byte array 'b2'.
				byte[] b2 = new byte[bsize/2];
				atEnd = false;
				TestLog.LogInfo("Read 'bsize/2' number of Bytes (next half)");
				// This reads the remaining half from the post-skip position. Because it consumes
				// the last byte, atEnd must be true.
				lAct = (int)(bd as IBulkDataStreamAccess).ReadNext(0, bsize/2, ref b2, 0, out atEnd);
				TestLog.LogInfo("readNext executed");
				if (bsize/2 == lAct)
				{
					message = "Actual number of bytes read is equal to requested number of bytes to be read";
					TestLog.LogInfo(message);
				}
				else
				{
					message = "Actual number of bytes read is not equal to requested number of bytes to be read!!";
					throw new Exception(message);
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
				TestLog.LogInfo("Compare next half of 'bsize/2' bytes from byte array 'b' (from 'bsize/2' to 'bsize-1') used for initializing bulkdata object with byte array 'b2' got from readNext");
				for (int i = bsize/2, j = 0; (i < bsize) && (j < bsize/2); i++, j++)
				{
					// For example, bsize 10 compares byteArray[5..9] with b2[0..4].
					if (byteArray[i] != b2[j])
					{
						message = "Byte array used for initializing bulkdata object and byte array got from readNext are not equal!!";
						throw new Exception(message);
					}
				}
				message = "Last 'bsize/2' bytes of Byte array used for initializing bulkdata object and byte array got from readNext are equal";
				TestLog.LogInfo(message);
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
