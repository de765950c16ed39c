using System;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Base.Utilities.Logging;
using Zentevik.EvvaVex.Private.Base.Utilities.Stream;
using Zentevik.EvvaVex.Private.Base.Utilities.String;

using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;

using NUnit.Framework;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// This test case is to test the ReadNext functionality in BulkDataStreamAccess interface
    /// </summary>

    [TestFixture()]
    public class BDIPMSBDStreamAccessReadReadTestCase
    {
        /// <summary>
        /// Size of bulkdata
        /// </summary>
        private int    bsize;

        /// <summary>
        /// bulkdata file
        /// </summary>
        private String bdBytesFile = null;


        /// <summary>
        /// read input xml file to get test data
        /// </summary>
        /// <param name="testInput"></param>
        public void Init(IDataObject testInput)
        {
            // Read the input file to get test data
            string[] lStringArray = testInput.GetString(0x8001000B);

            // if input test data is null then throw a exception
            if (lStringArray == null)
            {
                // Init runs outside the try in Execute, so its exceptions are not wrapped as "Test
                // Failed!!".
                TestLog.LogInfo("Test data input param null!!");
                throw new Exception("Test data input param null!!");
            }

            TestLog.LogInfo("Input = " + string.Join(" ", lStringArray));

            // Only the first two entries are used: bsize, then the resource name. Extra entries
            // are ignored, and a missing second entry throws IndexOutOfRangeException.
            bsize       = Int32.Parse(lStringArray[0]);
            bdBytesFile = lStringArray[1];


            // if input value is not valid throw exception
            if (bsize <= 0)
            {
                TestLog.LogInfo("Invalid test data, 'bsize' is <= 0 !!");
                throw new Exception("Invalid test data, 'bsize' is <= 0 !!");
            }

            // Logic is designed to read next 'half' and next 'half' in this test case, therefore it needs bsize to be in multiple of 2
            if (bsize % 2 != 0)
            {
                // Both reads use bsize / 2, so an odd size would leave a byte uncovered. For
                // example, bsize 11 gives two reads of 5, which reach only 10 of the 11 bytes.
                TestLog.LogInfo("Invalid test data, 'bsize' is not even!!");
                throw new Exception("Invalid test data, 'bsize' is not even!!");
            }
        }





        [DataObjectTest(TargetXmlFiles = new string[] {
            @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml",
            @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml"})]
        public void Execute(IDataObject testInput)
        {
            Init(testInput);
            try
            {
                // Logs into the log file to track the executation. just help in debugging
                TestLog.LogInfo("Starting execution of BDIPMSBDStreamAccessReadReadTestCase...");

                // Holds the message for the current step. It is logged when the step passes and
                // used as the exception text when it fails.
                String exception;

                // Create File Input Stream and read bulkdata bytes file

                using System.IO.Stream InStream = ResourceUtil.GetResourceAsStream(bdBytesFile, System.Reflection.Assembly.GetExecutingAssembly());
                TestLog.LogInfo(" File name " + bdBytesFile);
                TestLog.LogInfo(" Stream name " + InStream);
                // A using declaration accepts a null stream, so this check is what reports a
                // missing resource before Length is read.
                if (InStream == null)
                {
                    TestLog.LogInfo("Error:: File Not Found -> " + bdBytesFile);
                    throw new Exception("Error: File Not Found -" + bdBytesFile);
                }

                // If the code reaches here, then the creation of FileInputStream would have passed
                TestLog.LogInfo("FileInputStream created from bulkdata bytes file");

                //Get the no. of Bytes in the File, This may be used to cross check our bsize value
                long fileLength = InStream.Length;
                TestLog.LogInfo("Number of Bytes in File = " + fileLength);

                // cross check bsize by verifying it with actual number of bytes in the file
                if (bsize != InStream.Length)
                {
                    exception = "wrong test data, bsize is not equal to number of bytes in file!!";
                    throw new Exception(exception);
                }

                // read bytes from file and store them in a byte array
                byte[] b0 = new byte[(int)(InStream.Length)];
                // Length was checked equal to the int bsize above, so the (int) cast cannot
                // truncate.
                TestLog.LogInfo("byte array created");

                for (int i = 0; i < b0.Length; i++)
                    b0[i] = (byte)(InStream.ReadByte());

                TestLog.LogInfo("bytes read from file into byte array");



                //create an IBulkData object

                IBulkData ibd;

                // get an IBulkData  object from broker
                ibd = (IBulkData)Broker.GetBroker().CreateInstance("IBulkData");
                TestLog.LogInfo("BulkData object created");


                // initialize an IBulkData object with byte array
                (ibd as IBulkDataMemory).Init(b0);
                TestLog.LogInfo("BulkData object initialized from byte array");


                // check the size of bulkdata object
                if (ibd.Size != bsize)
                {
                    // A size mismatch would shift every offset that the halves are compared
                    // against.
                    throw new Exception("The size of bulkdata object is not equal to 'bsize'!!");
                }


                // test readNext method of BulkDataStreamAccess interface

                byte[] b1 = new byte[bsize / 2];
                Boolean atEndFlag = true;

                // Read the next 'half' bytes using readNext

                TestLog.LogInfo("Read 'bsize/2' number of bytes");
                // This is the first stream call on ibd, so the read is expected to start at the
                // beginning of the data and b1 to match b0[0..bsize/2).
                long lActb1 = (ibd as IBulkDataStreamAccess).ReadNext(0, bsize / 2, ref b1, 0, out atEndFlag);
                TestLog.LogInfo("readNext executed");

                // check whether the actual number read is equal to max bytes to read

                if (bsize / 2 != lActb1)
                {
                    throw new Exception("Number of bytes Retrieved (lAct) is not equal to number of bytes Requested (bsize/2)!!");
                }

                exception = "Number of bytes Retrieved (lAct) is equal to number of bytes Requested (bsize/2)";
                TestLog.LogInfo(exception);

                // verify atEnd out parameter returned by readNext
                // since we have not read in the last two bytes of bulkdata containing End Of Data (EOD) tag, atEnd need to be false

                if (atEndFlag == false)
                {
                    exception = "atEnd = false";
                    TestLog.LogInfo(exception);
                }
                else
                {
                    throw new Exception("atEnd is not equal to false!!");
                }


                // compare read bytes with original byte array from 'bsize/2' to 0

                TestLog.LogInfo("Compare 'bsize/2' bytes from byte array 'b' used for initializing bulkdata object with byte array 'b1' got from readNext");

                for (int i = 0; i < bsize / 2; i++)
                    if (b0[i] != b1[i])
                    {
                        exception = "Byte array used for initializing bulkdata object and byte array got from readNext are not equal!!";
                        throw new Exception(exception);
                    }



                exception = "First 'bsize/2' bytes of Byte array used for initializing bulkdata object and byte array got from readNext are equal";
                TestLog.LogInfo(exception);



                // read the next half using readNext

                byte[] b2 = new byte[bsize / 2];
                atEndFlag = false;

                // Read the next half using readNext

                TestLog.LogInfo("Read 'bsize/2' number of Bytes (next half)");
                // The second read must continue at bsize / 2 and end on the last byte. For
                // example, with bsize 10, b2 should equal b0[5..10), so atEnd is expected true.
                long lActb2 = (ibd as IBulkDataStreamAccess).ReadNext(0, bsize / 2, ref b2, 0, out atEndFlag);
                TestLog.LogInfo("readNext executed");

                // check whether the actual number read is equal to max bytes to read

                if (bsize / 2 == lActb2)
                {
                    exception = "Actual number of bytes read is equal to requested number of bytes to be read";
                    TestLog.LogInfo(exception);
                }
                else
                {
                    exception = "Actual number of bytes read is not equal to requested number of bytes to be read!!";
                    throw new Exception(exception);
                }


                // verify atEnd out parameter returned by readNext
                // since we have read in the last two bytes of bulkdata containing End Of Data (EOD) tag, atEnd need to be true

                if (atEndFlag == true)
                {
                    exception = "atEnd = true";
                    TestLog.LogInfo(exception);
                }
                else
                {
                    throw new Exception("atEnd is not equal to true!!");
                }


                // compare read bytes with original byte array from 'bsize/2' to 'bsize'

                TestLog.LogInfo("Compare next half of 'bsize/2' bytes from byte array 'b' (from 'bsize/2' to 'bsize-1') used for initializing bulkdata object with byte array 'b2' got from readNext");

                // i walks b0 from the middle while j walks b2 from 0. Because both halves are
                // equal in size, both bounds stop at the same step.
                for (int i = bsize / 2, j = 0; (i < bsize) && (j < bsize / 2); i++, j++)
                    if (b0[i] != b2[j])
                    {
                        exception = "Byte array used for initializing bulkdata object and byte array got from readNext are not equal!!";
                        throw new Exception(exception);
                    }



                exception = "Last 'bsize/2' bytes of Byte array used for initializing bulkdata object and byte array got from readNext are equal";
                TestLog.LogInfo(exception);




                // byte array used to initialize bulkdata object b0 and b1 successfully read using readNext

                // we have also verified whether EOD is read while reading last bytes using readNext

            }
            // AssertionException if not passed, and general exception as a catch all for any unknown exceptions
            catch (Exception e)
            {
                // Logs the type and message, then rethrows with the caught exception as
                // InnerException.
                TestLog.LogInfo(e.GetType().Name);
                TestLog.LogError(e.Message);
                throw new Exception("Test Failed!!", e);
            }
        }
    }
}
