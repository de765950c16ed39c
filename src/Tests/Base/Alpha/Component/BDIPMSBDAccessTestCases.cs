using NUnit.Framework;
using System;
using System.IO;
using System.Reflection;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Base.Utilities.Stream;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Digs the BulkDataAccess method 'getBulk' (getBulk(long lMax,byte$[] b)) 
    /// with a number of bytes to retrieve from a BulkData Object equals to the number of bytes available in the bulkData Object (lMax==bsize) 
    /// It is covering success case for this method
    ///</summary>
    [TestFixture]
    public class BDIPMSBDAccessGetBulk1TestCase
    {
        private int bsize;
        private string bdBytesFile;
        private int lMax;

        /// <summary>
        /// Parses and validates the test data before any stream or bulk data object is created.
        /// </summary>
        public void Init(IDataObject testInput)
        {
            // The test data arrives as one string array: [0] bsize, [1] the resource name of the
            // bytes file, [2] lMax. Example with bsize 10 and lMax 10: { "10", resource name, "10"
            // }.
            string[] input = testInput.GetString(0x8001000Bu);
            if (null == input)
            {
                throw new System.Exception("Test data input param null!!");
            }
            // Logged before parsing, so a malformed entry is visible when Int32.Parse throws
            // FormatException or a short array throws IndexOutOfRangeException.
            TestLog.LogInfo("Input = " + string.Join(" ", input));
            bsize = Int32.Parse(input[0]);
            bdBytesFile = input[1];
            lMax = Int32.Parse(input[2]);

            //verify that test data is valid
            if (bsize <= 0)
            {
                TestLog.LogInfo("Invalid test Data (bsize <= 0)!!");
                throw new System.Exception("Invalid test Data (bsize <= 0)!!");
            }
            // Only the exact-fit request is tested here: lMax equal to bsize, both positive after
            // the check above.
            if (bsize != lMax)
            {
                TestLog.LogInfo("Invalid test Data (bsize != lMax)!!");
                throw new System.Exception("Invalid test Data (bsize != lMax)!!");
            }
            TestLog.LogInfo("Test data: bsize is equal to lMax");
        }

        #region IPMSBDAccessGetBulk1 tests

        /// <summary>
        /// Execute takes its IDataObject from the XML files named here through
        /// DataObjectTestAttribute.
        /// </summary>
        [Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting.DataObjectTestAttribute(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            // Init runs before the try, so bad or missing test data throws its own exception,
            // without the "Test Failed!!" wrapper and without the logging in the catch below.
            Init(testInput);

            try
            {
                TestLog.LogInfo("Starting execution of BDIPMSBDAccessGetBulk1TestCase...");
                //Create FileInputStream Obj of File containing Byte representation of a Bulk Data file 
                using System.IO.Stream fis = ResourceUtil.GetResourceAsStream(bdBytesFile, System.Reflection.Assembly.GetExecutingAssembly());
                TestLog.LogInfo(" File name " + bdBytesFile);
                // Concatenating null yields an empty string, so this line does not throw even
                // though the null check comes after it.
                TestLog.LogInfo(" Stream name " + fis);
                // A using declaration accepts null and then disposes nothing, which is why the
                // null test can follow it.
                if (null == fis)
                {
                    TestLog.LogInfo("Error:: File Not Found -> " + bdBytesFile);
                    throw new System.Exception("Error: File Not Found -" + bdBytesFile);
                }
                TestLog.LogInfo("FileInputStream created from bulkdata bytes file");
                
                //Get file size nSize
                int nSize =(int)fis.Length;
                // nSize is only logged. The check below compares bsize with the long Length, so a
                // resource beyond int range fails there rather than being truncated, and once it
                // passes the (int) cast when sizing b cannot truncate.
                TestLog.LogInfo("Number of Bytes in File = " + nSize);
                 //       	verify that test data is valid (bsize==nSize)
                if (bsize != fis.Length)
                {
                    String msg0 = "wrong test data, bsize is not equal to number of bytes in file!!";
                    throw new Exception(msg0);
                }
                //Create array b of bytes for size nSize
                byte[] b = new byte[(int)fis.Length];
                TestLog.LogInfo("byte array created");

                //Read all the bytes from the file stream into array bytes (b[])
                int index;
                // Length equals bsize at this point, so the loop reads exactly bsize single bytes.
                for (index = 0; index < b.Length; ++index)
                {
                    b[index] = (byte)fis.ReadByte();

                }
                TestLog.LogInfo("bytes read from file into byte array");

                //Create a Bulk Data empty
                IBulkData bd = (IBulkData)Broker.GetBroker().CreateInstance("IBulkData");
                TestLog.LogInfo("BulkData object created");
                
                //Use method init with input argument array of bytes b[]
                ((Zentevik.EvvaVex.Private.Interfaces.DataAccess.Bulk.IBulkDataMemory)bd).Init(b);
                TestLog.LogInfo("BulkData object initialized from byte array");
                
                // Verify that the size of the BulkData object is 'bsize'.
                if (bd.Size != bsize)
                {
                    // The byte comparisons below index b up to bsize, so the object must report
                    // exactly the length of the array given to Init.
                    throw new Exception("The size of bulkdata object is not equal to 'bsize'!!");
                }
                //Create an byte array bytes1 empty with size lMax(nSize==lMax)
                byte[] b1 = new byte[lMax];
                //call method getBulk with input params lMax and bytes1, storing output value from the method in int var local 'lAct'
                int lAct = (int)(((Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk.IBulkDataAccess)bd).GetBulk(lMax, ref b1));
                TestLog.LogInfo("getBulk executed");
                //verify that the number of bytes Retrieved (lAct) is equal to the numbers of requested bytes retrieved 
                if (lMax != lAct)
                {
                    throw new Exception("Number of bytes Retrieved (lAct) is not equal to number of bytes Requested (lMax)!!");
                }
                String msg = "Number of bytes Retrieved (lAct) is equal to number of bytes Requested (lMax)";
                TestLog.LogInfo(msg);
                //Compare to see that bytes array used for creating BulkDataObject(bytes) contains same number of bytes as 
                //the bytes array retrieved from the method getBulk(lMax,bytes1); that is bytes is equal to bytes1
                TestLog.LogInfo("Compare byte array 'b' used for initializing bulkdata object with byte array 'b1' got from getBulk");
                // b1 has length lMax, which equals bsize, so indexing both arrays up to bsize
                // stays in range.
                for (int i = 0; i < bsize; i++)
                {
                    if (b[i] != b1[i])
                    {
                        msg = "Byte array used for initializing bulkdata object and byte array got from getBulk are not equal!!";
                        throw new Exception(msg);
                    }
                }
                msg = "Byte array used for initializing bulkdata object and byte array got from getBulk are equal";
                TestLog.LogInfo(msg);
            }

            catch (Exception e)
            {
                // Every failure inside the try, including the explicit checks, is logged here and
                // rethrown wrapped, with the original kept as InnerException.
                TestLog.LogInfo(e.GetType().Name);
                TestLog.LogError(e.Message);
                throw new Exception("Test Failed!!", e);
            }
        }
        #endregion
    }

    /// <summary>
    /// Digs the BulkDataAccess method 'getBulk' (getBulk(long lMax,byte$[] b)) 
    /// with a number of bytes to retrieve from a BulkData Object greater than the number of bytes available in the bulkData Object (lMax > bsize) 
    /// It is covering success case for this method
    ///</summary>
    [TestFixture]
    public class BDIPMSBDAccessGetBulk2TestCase
    {
        private int bsize;
        private string bdBytesFile;
        private int lMax;

        /// <summary>
        /// Same layout as the other cases: [0] bsize, [1] resource name, [2] lMax.
        /// </summary>
        public void Init(IDataObject testInput)
        {
            string[] input = testInput.GetString(0x8001000Bu);
            if (null == input)
            {
                throw new System.Exception("Test data input param null!!");
            }
            TestLog.LogInfo("Input = " + string.Join(" ", input));
            bsize = Int32.Parse(input[0]);
            bdBytesFile = input[1];
            lMax = Int32.Parse(input[2]);

            //verify that test data is valid
            if (bsize <= 0)
            {
                TestLog.LogInfo("Invalid test Data (bsize <= 0)!!");
                throw new System.Exception("Invalid test Data (bsize <= 0)!!");
            }
            // lMax equal to bsize is rejected too, so after this check lMax >= bsize + 1 >= 2.
            if (bsize >= lMax)
            {
                TestLog.LogInfo("Invalid test Data (lMax <= bsize)!!");
                throw new System.Exception("Invalid test Data (lMax <= bsize)!!");
            }
            TestLog.LogInfo("Test data: lMax is greater than bsize");
        }

        #region IPMSBDAccessGetBulk2 tests

        [Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting.DataObjectTestAttribute(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            Init(testInput);

            try
            {
                TestLog.LogInfo("Starting execution of BDIPMSBDAccessGetBulk2TestCase...");
                //Create FileInputStream Obj of File containing Byte representation of a Bulk Data file 
                using System.IO.Stream fis = ResourceUtil.GetResourceAsStream(bdBytesFile, System.Reflection.Assembly.GetExecutingAssembly());
                TestLog.LogInfo(" File name " + bdBytesFile);
                TestLog.LogInfo(" Stream name " + fis);
                if (null == fis)
                {
                    TestLog.LogInfo("Error:: File Not Found -> " + bdBytesFile);
                    throw new System.Exception("Error: File Not Found -" + bdBytesFile);
                }
                TestLog.LogInfo("FileInputStream created from bulkdata bytes file");
               
                //Get file size nSize
                long nSize = fis.Length;
                TestLog.LogInfo("Number of Bytes in File = " + nSize);
                
                //verify that test data is valid (bsize==nSize)
                if (bsize != fis.Length)
                {
                    String msg = "wrong test data, bsize is not equal to number of bytes in file!!";
                    throw new Exception(msg);
                }
                
                //Create array b of bytes for size nSize
                byte[] b = new byte[(int)fis.Length];
                TestLog.LogInfo("byte array created");
                
                //Read all the bytes from the file stream into array bytes (b[])
                int index;
                for (index = 0; index < b.Length; ++index)
                {
                    b[index] = (byte)fis.ReadByte();

                }
                TestLog.LogInfo("bytes read from file into byte array");

                //Create a Bulk Data empty
                IBulkData bd = (IBulkData)Broker.GetBroker().CreateInstance("IBulkData");
                TestLog.LogInfo("BulkData object created");

                //Use method init with input argument array of bytes b[]
                ((Zentevik.EvvaVex.Private.Interfaces.DataAccess.Bulk.IBulkDataMemory)bd).Init(b);
                TestLog.LogInfo("BulkData object initialized from byte array");
                
                // Verify that the size of the BulkData object is 'bsize'.
                if (bd.Size != bsize)
                {
                    throw new Exception("The size of bulkdata object is not equal to 'bsize'!!");
                }
                //Create an byte array bytes1 empty with size lMax(lMax>bsize)
                byte[] b1 = new byte[lMax];
                //call method getBulk with input params lMax and bytes1, storing output value from the method in int var local 'lAct'
                int lAct = (int)(((Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk.IBulkDataAccess)bd).GetBulk(lMax, ref b1));
                // Two checks follow: lAct must be below lMax, then exactly bsize. Since Init
                // ensures bsize < lMax, the second implies the first, but the first fails with its
                // own message.
                TestLog.LogInfo("getBulk executed");
                //verify that the number of bytes Retrieved (lAct) is less than number of bytes Requested (lMax)
                if (lAct < lMax)
                {
                    String msg = "Number of bytes Retrieved (lAct) is less than the number of bytes Requested (lMax)";
                    TestLog.LogInfo(msg);
                }
                else
                {
                    String msg = "Number of bytes Retrieved (lAct) is not less than the number of bytes Requested (lMax)!!";
                    throw new Exception(msg);
                }

                //verify that the number of bytes Retrieved (lAct) is equal to the size of the bulk data Object (bsize)
                if (lAct != bsize)
                {
                    throw new Exception("Number of bytes Retrieved (lAct) is not equal to the size of the bulk data Object (bsize)!!");
                }
                String msg1 = "Number of bytes Retrieved (lAct) is equal to the size of the bulk data Object (bsize)";
                TestLog.LogInfo(msg1);
                //Compare to see that bytes array used for creating BulkDataObject(bytes) contains same number of bytes as 
                //the bytes array retrieved from the method getBulk(lMax,bytes1); that is bytes is equal to bytes1
                TestLog.LogInfo("Compare byte array 'b' used for initializing bulkdata object with byte array 'b1' got from getBulk");
                // The loop stops at bsize, not lMax. With bsize 10 and lMax 16, b1[0..9] is
                // compared and b1[10..15] is not checked.
                for (int i = 0; i < bsize; i++)
                {
                    if (b[i] != b1[i])
                    {
                        msg1 = "Byte array used for initializing bulkdata object and byte array got from getBulk are not equal!!";
                        throw new Exception(msg1);
                    }
                }
                msg1 = "Byte array used for initializing bulkdata object and byte array got from getBulk are equal";
                TestLog.LogInfo(msg1);
            }

            catch (Exception e)
            {
                TestLog.LogInfo(e.GetType().Name);
                TestLog.LogError(e.Message);
                throw new Exception("Test Failed!!", e);
            }
        }
        #endregion
    }

    /// <summary>
    /// Digs the BulkDataAccess method 'getBulk' (getBulk(long lMax,byte$[] b)) 
    /// with a number of bytes to retrieve from a BulkData Object smaller than the number of bytes available in the bulkData Object (lMax < bsize) 
    /// It is covering failure case for this method
    ///</summary>
    [TestFixture]
    public class BDIPMSBDAccessGetBulk3TestCase
    {
        private int bsize;
        private string bdBytesFile;
        private int lMax;

        public void Init(IDataObject testInput)
        {
            string[] input = testInput.GetString(0x8001000Bu);
            if (null == input)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new System.Exception("Test data input param null!!");
            }
            TestLog.LogInfo("Input = " + string.Join(" ", input));
            bsize = Int32.Parse(input[0]);
            bdBytesFile = input[1];
            lMax = Int32.Parse(input[2]);

            //verify that test data is valid
            if (bsize <= 0)
            {
                TestLog.LogInfo("Invalid test Data (bsize <= 0)!!");
                throw new System.Exception("Invalid test Data (bsize <= 0)!!");
            }
            // lMax equal to bsize is rejected here. A negative lMax passes, but new byte[lMax]
            // then throws OverflowException, which the FailException catch does not take, so the
            // test fails.
            if (lMax >= bsize)
            {
                TestLog.LogInfo("Invalid test Data (lMax >= bsize)!!");
                throw new System.Exception("Invalid test Data (lMax >= bsize)!!");
            }
            TestLog.LogInfo("Test data: Valid test data for lMax");
        }

        #region IPMSBDAccessGetBulk3 tests

        [Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting.DataObjectTestAttribute(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            Init(testInput);

            try
            {
                TestLog.LogInfo("Starting execution of BDIPMSBDAccessGetBulk3TestCase...");
                //Create FileInputStream Obj of File containing Byte representation of a Bulk Data file 
                using System.IO.Stream fis = ResourceUtil.GetResourceAsStream(bdBytesFile, System.Reflection.Assembly.GetExecutingAssembly());
                TestLog.LogInfo(" File name " + bdBytesFile);
                TestLog.LogInfo(" Stream name " + fis);
                if (null == fis)
                {
                    TestLog.LogInfo("Error:: File Not Found -> " + bdBytesFile);
                    throw new System.Exception("Error: File Not Found -" + bdBytesFile);
                }
                TestLog.LogInfo("FileInputStream created from bulkdata bytes file");
                
                //Get file size nSize
                long nSize = fis.Length;
                TestLog.LogInfo("Number of Bytes in File = " + nSize);
                
                //verify that test data is valid (bsize==nSize)
                if (bsize != fis.Length)
                {
                    String msg = "wrong test data, bsize is not equal to number of bytes in file!!";
                    throw new Exception(msg);
                }
                
                //Create array b of bytes for size nSize
                byte[] b = new byte[(int)fis.Length];
                TestLog.LogInfo("byte array created");
                
                //Read all the bytes from the file stream into array bytes (b[])
                int index;
                for (index = 0; index < b.Length; ++index)
                {
                    b[index] = (byte)fis.ReadByte();

                }
                TestLog.LogInfo("bytes read from file into byte array");

                //Create a Bulk Data empty
                IBulkData bd = (IBulkData)Broker.GetBroker().CreateInstance("IBulkData");
                TestLog.LogInfo("BulkData object created");
                
                //Use method init with input argument array of bytes b[]
                ((Zentevik.EvvaVex.Private.Interfaces.DataAccess.Bulk.IBulkDataMemory)bd).Init(b);
                TestLog.LogInfo("BulkData object initialized from byte array");
                
                // Verify that the size of the BulkData object is 'bsize'.
                if (bd.Size != bsize)
                {
                    throw new Exception("The size of bulkdata object is not equal to 'bsize'!!");
                }
                //verify valid exception when the number of bytes requested to be retrieved from bulkData Object (lMax) is less than actual size of bulkData Object (bsize)
                String msg1 = "Check getBulk method for valid exception when the number of bytes requested to be retrieved from bulkData Object (lMax) is less than actual size of bulkData Object (bsize)";
                TestLog.LogInfo(msg1);
                // Set only by the FailException catch. Any other exception from GetBulk skips the
                // check below and reaches the outer catch instead.
                bool FailExceptionFlag = false;
                // -1 only satisfies definite assignment. When the message below is built, no
                // FailException was caught, so lAct always holds the value GetBulk returned.
                int lAct = -1;
                // Only a FailException counts as the expected outcome. GetBulk returning normally
                // with lMax below bsize fails the test.
                try
                {
                    //Create an byte array bytes1 empty with size lMax (lMax<bsize)
                    byte[] b1 = new byte[lMax];
                    //call method getBulk with input params lMax and bytes1, storing output value from the method in int var local 'lAct'
                    lAct = (int)(((Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk.IBulkDataAccess)bd).GetBulk(lMax, ref b1));
                }
                catch (Zentevik.EvvaVex.Public.Exceptions.FailException fe)
                {
                    TestLog.LogInfo("Valid FailException thrown because whole bulkdata object has not been read, " + fe.Message);
                    FailExceptionFlag = true;
                }
                if (FailExceptionFlag == false)
                {
                    // The exception thrown here is caught by the outer catch and rethrown as "Test
                    // Failed!!" with this one as InnerException.
                    msg1 = "Valid FailException not got when the number of bytes requested to be retrieved from bulkData Object (lMax = " + lMax + ") is less than actual size of bulkData Object (lAct = " + lAct + ")!!";
                    throw new Exception(msg1);
                }
            }
            catch (Exception e)
            {
                TestLog.LogInfo(e.GetType().Name);
                TestLog.LogError(e.Message);
                throw new Exception("Test Failed!!", e);
            }
        }
        #endregion
    }

	/// <summary>
    /// Digs the BulkData construction API  init(byte$[])(public  boolean init (byte$[] b)).
    ///</summary>
    [TestFixture]
    public class BDIPMSBDinitTestCase
    {
        private int bsize;
        private string bdBytesFile;

        public void Init(IDataObject testInput)
        {
            // This case reads only [0] bsize and [1] the resource name; any further entries are
            // ignored.
            string[] input = testInput.GetString(0x8001000Bu);
            if (null == input)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new System.Exception("Test data input param null!!");
            }
            TestLog.LogInfo("Input = " + string.Join(" ", input));
            bsize = Int32.Parse(input[0]);
            bdBytesFile = input[1];

            //verify that test data is valid
            if (bsize <= 0)
            {
                TestLog.LogInfo("Invalid test Data (bsize <= 0)!!");
                throw new System.Exception("Invalid test Data (bsize <= 0)!!");
            }
        }

        #region BDIPMSBD.init tests

        [Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting.DataObjectTestAttribute(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            Init(testInput);

            try
            {
                TestLog.LogInfo("Starting execution of BDIPMSBDinitTestCase...");
                //Create Stream Obj of File containing Byte representation of a Bulk Data file 
                using System.IO.Stream fis = ResourceUtil.GetResourceAsStream(bdBytesFile, System.Reflection.Assembly.GetExecutingAssembly());
                TestLog.LogInfo(" File name " + bdBytesFile);
                TestLog.LogInfo(" Stream name " + fis); 
                if (null == fis)
                {
                    TestLog.LogInfo("Error:: File Not Found -> " + bdBytesFile);
                    throw new System.Exception("Error: File Not Found -" + bdBytesFile);
                }
                TestLog.LogInfo("FileInputStream created from bulkdata bytes file");

                //Get file size nSize
                long nSize = fis.Length;
                TestLog.LogInfo("Number of Bytes in File = " + nSize);
               
                //verify that test data is valid (bsize==nSize)
                if (bsize != fis.Length)
                {
                    String msg = "wrong test data, bsize is not equal to number of bytes in file!!";
                    throw new Exception (msg);
                }
                //Create array b of bytes for size nSize
                byte[] b = new byte[(int)fis.Length];
                TestLog.LogInfo("byte array created");

                //Read all the bytes from the file stream into array b[]
                int index;
                for (index = 0; index < b.Length; ++index)
                {
                    b[index] = (byte)fis.ReadByte();
                    
                }
                TestLog.LogInfo("bytes read from file into byte array"); 

                //Create a Bulk Data empty
                IBulkData bd = (IBulkData)Broker.GetBroker().CreateInstance("IBulkData");
                TestLog.LogInfo("BulkData object created");
                
                //Use method init with input argument array of bytes b[]
                ((Zentevik.EvvaVex.Private.Interfaces.DataAccess.Bulk.IBulkDataMemory)bd).Init(b);
                TestLog.LogInfo("BulkData object initialized from byte array");
                // Size is checked before IsFixed, so a size mismatch fails the test without
                // IsFixed being read.
                TestLog.LogInfo("Call BD.Size and compare with expected result 'bsize'");
                //Verify method Size() with expected result of bsize
                if (bd.Size != bsize)
                {
                    throw new System.Exception("The size of bulkdata object is not equal to 'bsize'!!");
                }
                // Besides Size, an object initialized from a byte array must report IsFixed as
                // true, or the test fails.
                TestLog.LogInfo("The size of bulkdata object is equal to 'bsize'");
                //Verify BD.IsFixed with expected result of true
                if (bd.IsFixed)
                {
                    TestLog.LogInfo("BD.IsFixed is true");
                }
                else
                {
                    throw new Exception("BD.IsFixed is false!!");
                }
            }
            catch (Exception e)
            {
                TestLog.LogInfo(e.GetType().Name);
                TestLog.LogError(e.Message); 
                throw new Exception("Test Failed!!", e);
            }
        }
        #endregion
    }
	
	/// <summary>
    /// Digs the BulkDataRandomAccess method 'getBulk' (getBulkSegment(long nOffset,long lMax,byte$[] b,int nDataOffset)) 
    /// with a number of bytes to retrieve from a BulkData Object (lMax),
    /// starting at a valid offset from the beginning of the bulkData Object,
    /// and a valid position of the output data array where the data has to be written. 
    /// It is covering success case for this method
    ///</summary>
    [TestFixture]
    public class BDIPMSBDRandomAccessGetBulkSegment1TestCase
    {
        private int bsize;
        private string bdBytesFile;
        private int offset;
        private int lMax;

        public void Init(IDataObject testInput)
        {
            // Here the array holds [0] bsize, [1] resource name, [2] offset, [3] lMax.
            string[] input = testInput.GetString(0x8001000Bu);
            if (null == input)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new System.Exception("Test data input param null!!");
            }
            TestLog.LogInfo("Input = " + string.Join(" ", input));
            bsize = Int32.Parse(input[0]);
            bdBytesFile = input[1];
            offset = Int32.Parse(input[2]);
            lMax = Int32.Parse(input[3]);

            //verify that test data is valid
            if (bsize <= 0)
            {
                TestLog.LogInfo("Invalid test Data (bsize <= 0)!!");
                throw new System.Exception("Invalid test Data (bsize <= 0)!!");
            }
            // offset equal to bsize is accepted and gives an empty segment at the end. lMax is not
            // bounded by bsize - offset, so a request running past the end is valid data for this
            // case, and lMax 0 is accepted too.
            if ((offset < 0) || (offset > bsize))
            {
                TestLog.LogInfo("Invalid test data: (offset < 0)||(offset > bsize)!!");
                throw new System.Exception("Invalid test data: (offset < 0)||(offset > bsize)!!");
            }
            if (lMax < 0)
            {
                TestLog.LogInfo("Invalid test Data (lMax < 0)!!");
                throw new System.Exception("Invalid test Data (lMax < 0)!!");
            }
        }

        #region IPMSBDRandomAccessGetBulkSegment1 tests

        [Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting.DataObjectTestAttribute(TargetXmlFiles = new string[] { "Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            Init(testInput);

            try
            {
                TestLog.LogInfo("Starting execution of BDIPMSBDRandomAccessGetBulkSegment1TestCase...");
                //Create FileInputStream Obj of File containing Byte representation of a Bulk Data file 
                using System.IO.Stream fis = ResourceUtil.GetResourceAsStream(bdBytesFile, System.Reflection.Assembly.GetExecutingAssembly());
                TestLog.LogInfo(" File name " + bdBytesFile);
                TestLog.LogInfo(" Stream name " + fis);
                if (null == fis)
                {
                    TestLog.LogInfo("Error:: File Not Found -> " + bdBytesFile);
                    throw new System.Exception("Error: File Not Found -" + bdBytesFile);
                }
                TestLog.LogInfo("FileInputStream created from bulkdata bytes file");
               
                //Get file size nSize
                long nSize = fis.Length;
                TestLog.LogInfo("Number of Bytes in File = " + nSize);
                
                //verify that test data is valid (bsize==nSize)
                if (bsize != fis.Length)
                {
                    String msg = "wrong test data, bsize is not equal to number of bytes in file!!";
                    throw new Exception(msg);
                }
                
                //Create array b of bytes for size nSize
                byte[] b = new byte[(int)fis.Length];
                TestLog.LogInfo("byte array created");
                
                //Read all the bytes from the file stream into array bytes (b[])
                int index;
                for (index = 0; index < b.Length; ++index)
                {
                    b[index] = (byte)fis.ReadByte();

                }
                TestLog.LogInfo("bytes read from file into byte array");

                //Create a Bulk Data empty
                IBulkData bd = (IBulkData)Broker.GetBroker().CreateInstance("IBulkData");
                TestLog.LogInfo("BulkData object created");
                
                //Use method init with input argument array of bytes b[]
                ((Zentevik.EvvaVex.Private.Interfaces.DataAccess.Bulk.IBulkDataMemory)bd).Init(b);
                TestLog.LogInfo("BulkData object initialized from byte array");
                
                // Verify that the size of the BulkData object is 'bsize'.
                if (bd.Size != bsize)
                {
                    throw new Exception("The size of bulkdata object is not equal to 'bsize'!!");
                }
                //Create a byte array bytes1 empty with size bsize
                byte[] b1 = new byte[bsize];
                
                //call method getBulkSegment with input params nOffset (has to be a valid offset from the bulkData object beginning), 
                // lMax  (number of bytes to retrieve from the bulkData Object starting from nOffset), 
                // b1 (byte array buffer to store the bytes retrieved from the bulkData Object) , 
                // and nDataOffset (position of the output data array where the data has to be written. From where to compare with array b in the verification loop at the end of this test )
                int lAct =  (int)(((Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk.IBulkDataRandomAccess)bd).GetBulkSegment(offset, lMax, ref b1, 0));
                // b1 is sized bsize and passed with nDataOffset 0, so any segment fits from index
                // 0 and the comparison below starts at b1[0]. A short read (lAct below lMax) is
                // only logged, never failed, and the comparison is bounded by lAct rather than
                // lMax.
                TestLog.LogInfo("getBulkSegment executed");
                
                //log when the number of retrieved bytes lAct is less than lMax
                if (lAct < lMax)
                {
                   TestLog.LogInfo("Number of bytes Retrieved (lAct) is less than number of bytes Requested (lMax)");
                } //We already know that lAct<=bsize by specification of getBulkSegment.

                //Compare the bytes array (b) used for creating BulkDataObject(bytes) starting at input param 'offset' (nOffset)
                //with  array bytes1 retrieved from the method getBulkSegment b1
                //compare to see that bytes bytesMax are equal to bytesMax1
                TestLog.LogInfo("Compare segment of byte array 'b' from 'offset' to 'offset+lAct-1' used for initializing bulkdata object with byte array 'b1' from '0' to 'lAct-1'got from getBulkSegment");
                // i and j advance together and i - offset always equals j, so both conditions end
                // the loop at the same step and only the lAct bytes written are compared. Example:
                // bsize 10, offset 4, lMax 8 leaves at most 6 bytes, so lAct 6 compares b[4..9]
                // with b1[0..5].
                for (int i = offset, j=0; ( (i < offset + lAct) && (j<lAct) ); i++, j++)
                {
                    if (b[i] != b1[j])
                    {
                        String msg = "Byte array used for initializing bulkdata object and byte array got from getBulkSegment are not equal!!";
                        throw new Exception(msg);
                    }
                }
                String msg1 = "Byte array used for initializing bulkdata object and byte array got from getBulkSegment are equal";
                TestLog.LogInfo(msg1);
            }

            catch (Exception e)
            {
                TestLog.LogInfo(e.GetType().Name);
                TestLog.LogError(e.Message);
                throw new Exception("Test Failed!!", e);
            }
        }
        #endregion
    }
}
