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
    /// This test case is to test the ReadNext and SkipNext functionality in BulkDataStreamAccess interface
    /// </summary>

    [TestFixture()]
    public class BDIPMSBDStreamAccessReadReadSkipTestCase
    {
        /// <summary>
        /// Size of bulkdata
        /// </summary>
        private int    bsize;
        /// <summary>
        /// bytes to be read to read the next 'n' number of bytes
        /// </summary>
        private int    n;
        /// <summary>
        /// bytes to be read to read the next consecutive 'm' number of bytes
        /// </summary>
        private int    m;
        /// <summary>
        /// bytes to be skipped after n and m bytes
        /// </summary>
        private int    p;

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
                // Init runs outside the try in Execute, so this and the other validation
                // exceptions reach the framework as they are, without the "Test Failed!!" wrapper.
                TestLog.LogInfo("Test data input param null!!");
                throw new Exception("Test data input param null!!");
            }

            TestLog.LogInfo("Input = " + string.Join(" ", lStringArray));

            // Entries are expected in the order bsize, resource name, n, m, p. Fewer than five
            // entries throw IndexOutOfRangeException, and a non-numeric entry throws
            // FormatException from Int32.Parse, both before any stream work.
            bsize      = Int32.Parse(lStringArray[0]);
            bdBytesFile= lStringArray[1];
            n          = Int32.Parse(lStringArray[2]);
            m          = Int32.Parse(lStringArray[3]);
            p          = Int32.Parse(lStringArray[4]);

            // if input value is not valid throw exception

            if ((n <= 0) || (m <= 0) || (p <= 0))
            {
                TestLog.LogInfo("Invalid test data n, m or p <= 0!!");
                throw new Exception("Invalid test data n, m or p <= 0!!");
            }

            // The three steps must use up the data exactly, e.g. bsize 10 with n 3, m 4, p 3. That
            // is why atEnd is expected false after both reads and true after the skip.
            if (n + m + p != bsize)
            {
                TestLog.LogInfo("Invalid test data, (n+m+p != bsize)!!");
                throw new Exception("Invalid test data, (n+m+p != bsize)!!");
            }

            // Will throw an exception, if this condition is trying to read more than what is available
            if ((n >= (bsize - 1)) || (m >= (bsize - 1))|| (p >= (bsize - 1)))
            {
                TestLog.LogInfo("Invalid test data n, m or p is >= (bsize-1)!!");
                throw new Exception("Invalid test data n, m or p is >= (bsize-1)!!");
            }

            // Every part is at least 1 and the parts sum to bsize, so n = bsize - 2 leaves exactly
            // 2 for m and p, e.g. bsize 10, n 8, m 1, p 1.
            if (n == (bsize - 2))
            {
                if ((m != 1) || (p != 1))
                {
                    TestLog.LogInfo("Invalid test Data (m != 1)||(p != 1) when n == (bsize-2)!!");
                    throw new Exception("Invalid test Data (m != 1)||(p != 1) when n == (bsize-2)!!");
                }
                else
                    TestLog.LogInfo("Valid test data, n = (bsize-2), m = 1, p = 1");
            }

            // The same sum rule applies: m = bsize - 2 leaves exactly 1 each for n and p.
            if (m == (bsize - 2))
            {
                if ((n != 1) || (p != 1))
                {
                    TestLog.LogInfo("Invalid test Data (n != 1)||(p != 1) when m == (bsize-2)!!");

                    throw new Exception("Invalid test Data (n != 1)||(p != 1) when m == (bsize-2)!!");
                }
                else
                    TestLog.LogInfo("Valid test data, m = (bsize-2), n = 1, p = 1");
            }

            // The same sum rule applies: p = bsize - 2 leaves exactly 1 each for n and m.
            if (p == (bsize - 2))
            {
                if ((m != 1) || (n != 1))
                {
                    TestLog.LogInfo("Invalid test Data (m != 1)||(n != 1) when p == (bsize-2)!!");
                    throw new Exception("Invalid test Data (m != 1)||(n != 1) when p == (bsize-2)!!");
                }
                else
                    TestLog.LogInfo("Valid test data, p = (bsize-2), m = 1, n = 1");
            }
        }




        /// <summary>
        /// The data-driven attribute supplies testInput from these XML files. Init reads the
        /// entries under the same key the other stream access test cases use.
        /// </summary>
        [DataObjectTest(TargetXmlFiles = new string[] {
            @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml",
            @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml"})]
        public void Execute(IDataObject testInput)
        {
            Init(testInput);

            try
            {
                // Logs into the log file to track the executation. just heklp in debugging
                TestLog.LogInfo("Starting execution of BDIPMSBDStreamAccessReadReadSkipTestCase...");

                // Holds the message for the current step. It is logged when the step passes and
                // used as the exception text when it fails.
                String exception;

                // Create File Input Stream and read bulkdata bytes file
                using System.IO.Stream InStream = ResourceUtil.GetResourceAsStream(bdBytesFile, System.Reflection.Assembly.GetExecutingAssembly());

                TestLog.LogInfo(" File name " + bdBytesFile);
                TestLog.LogInfo(" Stream name " + InStream);
                // A using declaration accepts a null stream and skips disposal, so this check is
                // what turns a missing resource into a named failure before Length is read.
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
                // Length was checked equal to the int bsize above, so the (int) cast of Length
                // cannot truncate.
                TestLog.LogInfo("byte array created");

                for (int i = 0; i < b0.Length; i++)
                    b0[i] = (byte)(InStream.ReadByte());

                TestLog.LogInfo("bytes read from file into byte array");


                //create an IBulkData object

                IBulkData ibd;

                // get an IBulkData  object from broker
                ibd = (IBulkData)Broker.GetBroker().CreateInstance("IBulkData");
                // The broker result is cast directly, so a different registered type fails here
                // with InvalidCastException. The as-casts below yield null instead and fail with
                // NullReferenceException on the call. Both are wrapped by the catch.
                TestLog.LogInfo("BulkData object created");


                // initialize an IBulkData object with byte array
                (ibd as IBulkDataMemory).Init(b0);
                TestLog.LogInfo("BulkData object initialized from byte array");


                // check the size of bulkdata object
                if (ibd.Size != bsize)
                {
                    // This confirms Init took the whole array, so offsets in b0 match positions in
                    // the bulk data for the comparisons below.
                    throw new Exception("The size of bulkdata object is not equal to 'bsize'!!");
                }


                // test readNext method of BulkDataStreamAccess interface

                byte[] b1 = new byte[n];
                Boolean atEndFlag = true;

                // Read the next 'n' bytes using readNext

                TestLog.LogInfo("Read 'n' number of bytes");
                // This is the first stream call on ibd, so the read is expected to start at the
                // beginning of the data and b1 to match b0[0..n).
                long lActn = (ibd as IBulkDataStreamAccess).ReadNext(0, n, ref b1, 0, out atEndFlag);
                TestLog.LogInfo("readNext executed");

                // check whether the actual number read is equal to max bytes to read

                if (n != lActn)
                {
                    throw new Exception("Number of bytes Retrieved (lAct) is not equal to number of bytes Requested (n)!!");
                }

                exception = "Number of bytes Retrieved (lAct) is equal to number of bytes Requested (n)";
                TestLog.LogInfo(exception);

                // verify atEnd out parameter returned by readNext
                // since we have read 'n' bytes out of 'bsize', also since 'n' < ('bsize' -1), atEnd need to be false


                if (atEndFlag == false)
                {
                    exception = "atEnd = false";
                    TestLog.LogInfo(exception);
                }
                else
                {
                    throw new Exception("atEnd is not equal to false!!");
                }


                // compare read bytes with original byte array (the first 'n' bytes)


                TestLog.LogInfo("Compare 'n' bytes from byte array 'b' used for initializing bulkdata object with byte array 'b1' got from readNext");

                for (int i = 0; i < n; i++)
                    if (b0[i] != b1[i])
                    {
                        exception = "Byte array used for initializing bulkdata object and byte array got from readNext are not equal!!";
                        throw new Exception(exception);
                    }



                exception = "First 'n' bytes of Byte array used for initializing bulkdata object and byte array got from readNext are equal";
                TestLog.LogInfo(exception);






                // read the next 'm' bytes using readNext

                byte[] b2 = new byte[m];
                atEndFlag = true;

                // Read the next 'm' bytes using readNext

                TestLog.LogInfo("Read next 'm' number of bytes");
                // The read must continue where the first one stopped. With n 3 and m 4, b2 should
                // equal b0[3..7), which the loop below checks.
                long lActm = (ibd as IBulkDataStreamAccess).ReadNext(0, m, ref b2, 0, out atEndFlag);
                TestLog.LogInfo("readNext executed");

                // check whether the actual number read is equal to max bytes to read
                if (lActm == m)
                {
                    exception = "Actual number of bytes retrieved is equal to requested number of bytes";
                    TestLog.LogInfo(exception);
                }
                else
                {
                    exception = "Actual number of bytes retrieved is not equal to requested number of bytes!!";
                    throw new Exception(exception);
                }


                // verify atEnd out parameter returned by readNext
                // since we have read 'n' + 'm' bytes out of 'bsize' and 'p' bytes remain, atEnd need to be false


                if (atEndFlag == false)
                {
                    exception = "atEnd = false";
                    TestLog.LogInfo(exception);
                }
                else
                {
                    throw new Exception("atEnd is not equal to false!!");
                }


                // compare read bytes with original byte array (the next 'm' bytes to begin with from 'n')

                for (int i = n, j = 0; (i < n + m) && (j < m); i++, j++)
                    if (b0[i] != b2[j])
                    {
                        exception = "Segment of Byte array used for initializing bulkdata object and byte array got from readNext are not equal!!";
                        throw new Exception(exception);
                    }



                exception = "Next 'm' bytes of Byte array used for initializing bulkdata object and byte array got from readNext are equal";
                TestLog.LogInfo(exception);




                // skip bytes using SkipNext

                atEndFlag = false;
                TestLog.LogInfo("Skip 'p' number of bytes - last segment");
                // atEndFlag was set false just above and is passed by ref, so a true value
                // afterwards can only come from SkipNext. Skipping p from position n + m lands
                // exactly at bsize, e.g. 3 + 4 + 3 = 10.
                long lActp = (ibd as IBulkDataStreamAccess).SkipNext(p, ref atEndFlag);
                TestLog.LogInfo("skipNext executed");

                // verify the return value
                if (p != lActp)
                {
                    throw new Exception("Number of bytes Skipped (lAct) is not equal to number of bytes Requested (p)!!");
                }

                exception = "Number of bytes Skipped (lAct) is equal to number of bytes Requested (p)";
                TestLog.LogInfo(exception);



                // atEndFlag = false -> true
                if (atEndFlag == true)
                {
                    exception = "atEnd = true";
                    TestLog.LogInfo(exception);
                }
                else
                {
                    throw new Exception("atEnd is not equal to true!!");
                }
            }
            catch (Exception e) //AssertionException if not passed and any other unknown exception
            {
                // Logs the type and message, then rethrows with the caught exception as
                // InnerException so the failing step stays visible.
                TestLog.LogInfo(e.GetType().Name);
                TestLog.LogError(e.Message);
                throw new Exception("Test Failed!!", e);
            }

        }
    }




}
