/*
 * Checks sequential stream access on a bulk-data object, driven by data from the test input. Init
 * reads a bulk size, a resource name and three segment lengths n, m and p, and rejects
 * inconsistent values. Execute then loads the named embedded resource into a byte array, builds a
 * broker-created IBulkData from it, and calls ReadNext(n), SkipNext(m) and ReadNext(p) in that
 * order. The three calls share one cursor in the bulk-data object, so each must receive its full
 * requested count, with atEnd false until the last read and true after it. The bytes read are
 * compared with the matching slices of the source array, and any mismatch throws.
 */
namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    using System;
    using System.IO;
    using System.Reflection;
    using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Private.Base.Utilities.Stream;
    using Zentevik.EvvaVex.Private.Interfaces.DataAccess.Bulk;
    using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
    using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous.Brokering;
    using NUnit.Framework;

    /// <summary>
    /// Test Class for BDIPMSBDStreamAccess ReadNext SkipNext ReadNext
    /// </summary>
    [TestFixture]
    public class BDIPMSBDStreamAccessReadNextSkipNextReadNextTestCase
    {
        /// <summary>
        /// Size of the bulk data
        /// </summary>
        private int bsize;

        /// <summary>
        /// size for ReadNext
        /// </summary>
        private int n;

        /// <summary>
        /// size for SkipNext
        /// </summary>
        private int m;

        /// <summary>
        /// size for ReadNext
        /// </summary>
        private int p;

        /// <summary>
        /// Name of the bulk data bytes resource file
        /// </summary>
        private string bdBytesFile;

        #region Intialize the test data

        /// <summary>
        /// Initialize the test data
        /// </summary>
        /// <param name="testInput">Input param from xml as DataObject</param>
        public void Init(IDataObject testInput)
        {
            // key to retrieve the input string data
            uint key = 0x8001000B;

            // The string array is expected to hold, in order, bsize, the resource name, n, m and
            // p; fewer than five entries makes the indexing below throw IndexOutOfRangeException.
            string[] input = testInput.GetString(key);

            // A missing entry is logged and thrown here; because Execute calls Init outside its
            // try block, this exception and any parse errors reach the runner unwrapped, not as
            // "Test Failed!!".
            if (input == null)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new Exception("Test data input param null!!");
            }

            TestLog.LogInfo("Input = " + string.Join(" ", input));
            // int.Parse throws FormatException for non-numeric text and OverflowException beyond
            // Int32 range, so malformed input stops the test before any stream is opened.
            this.bsize = int.Parse(input[0]);

            this.bdBytesFile = input[1];
            this.n = int.Parse(input[2]);
            this.m = int.Parse(input[3]);
            this.p = int.Parse(input[4]);

            // Validation of the test data
            if (this.n <= 0 || this.m <= 0 || this.p <= 0)
            {
                TestLog.LogInfo("Invalid test data n, m or p <= 0!!");
                throw new Exception("Invalid test data n, m or p <= 0!!");
            }

            // The three segments must cover the resource exactly, for example bsize 10 with n 3, m
            // 4 and p 3; this is what lets the final read stop on the last byte and expect atEnd
            // true.
            if ((this.n + this.m + this.p) != this.bsize)
            {
                TestLog.LogInfo("Invalid test data, (n+m+p != bsize)!!");
                throw new Exception("Invalid test data, (n+m+p != bsize)!!");
            }

            // Each segment must leave room for the other two, so no single length may reach
            // bsize-1.
            if (this.n >= (this.bsize - 1) || this.m >= (this.bsize - 1) || this.p >= (this.bsize - 1))
            {
                TestLog.LogInfo("Invalid test data n, m or p is >= (bsize-1)!!");
                throw new Exception("Invalid test data n, m or p is >= (bsize-1)!!");
            }

            // When one segment takes bsize-2, the other two must be exactly 1 each, for example
            // bsize 5 with n 3, m 1 and p 1.
            if (this.n == (this.bsize - 2))
            {
                if (this.m != 1 || this.p != 1)
                {
                    TestLog.LogInfo("Invalid test Data (m != 1)||(p != 1) when n == (bsize-2)!!");
                    throw new Exception("Invalid test Data (m != 1)||(p != 1) when n == (bsize-2)!!");
                }

                TestLog.LogInfo("Valid test data, n = (bsize-2), m = 1, p = 1");
            }

            if (this.m == (this.bsize - 2))
            {
                if (this.n != 1 || this.p != 1)
                {
                    TestLog.LogInfo("Invalid test Data (n != 1)||(p != 1) when m == (bsize-2)!!");
                    throw new Exception("Invalid test Data (n != 1)||(p != 1) when m == (bsize-2)!!");
                }

                TestLog.LogInfo("Valid test data, m = (bsize-2), n = 1, p = 1");
            }

            if (this.p == (this.bsize - 2))
            {
                if (this.m != 1 || this.n != 1)
                {
                    TestLog.LogInfo("Invalid test Data (m != 1)||(n != 1) when p == (bsize-2)!!");
                    throw new Exception("Invalid test Data (m != 1)||(n != 1) when p == (bsize-2)!!");
                }

                TestLog.LogInfo("Valid test data, p = (bsize-2), m = 1, n = 1");
            }
        }
        #endregion

        /// <summary>
        /// Execute the test
        /// </summary>
        /// <param name="testInput">test data as DataObject</param>
        [DataObjectTest(TargetXmlFiles = new[] { @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml", @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            // Init fills the fields that every later step reads, so it must run first.
            this.Init(testInput);

            try
            {
                TestLog.LogInfo("Starting execution of BDIPMSBDStreamAccessReadNextSkipNextReadNextTestCase...");
                string conditionMessage;
                int lAct;
                bool atEnd;

                // get the resource from the Listing.
                using Stream inStream = ResourceUtil.GetResourceAsStream(this.bdBytesFile, Assembly.GetExecutingAssembly());
                TestLog.LogInfo(" File name " + this.bdBytesFile);
                // The concatenation uses the stream's ToString, so this logs an object description
                // rather than any contents.
                TestLog.LogInfo(" Stream name " + inStream);

                // The null check comes after the log lines above, and concatenating a null only
                // yields empty text, so a missing resource is first reported here.
                if (inStream == null)
                {
                    TestLog.LogInfo("Error:: File Not Found -> " + this.bdBytesFile);
                    throw new Exception("Error: File Not Found -" + this.bdBytesFile);
                }

                TestLog.LogInfo("FileInputStream created from bulkdata bytes file");

                long fAvailable = inStream.Length;
                TestLog.LogInfo("Number of Bytes in File = " + fAvailable);

                // Comparing against the real resource length ties the validated segment lengths to
                // the actual data, so the offsets used below stay inside the array.
                if (this.bsize != inStream.Length)
                {
                    conditionMessage = "wrong test data, bsize is not equal to number of bytes in file!!";
                    throw new Exception(conditionMessage);
                }

                byte[] bytebuffer = new byte[inStream.Length];
                TestLog.LogInfo("byte array created");

                // The loop reads exactly Length bytes, one at a time; ReadByte returns -1 at end
                // of stream, which the cast would turn into 255.
                for (int i = 0; i < bytebuffer.Length; i++)
                {
                    bytebuffer[i] = (byte)inStream.ReadByte();
                }

                TestLog.LogInfo("bytes read from file into byte array");

                // The broker creates the instance from an interface name, and the object is then
                // used through IBulkData, IBulkDataMemory and IBulkDataStreamAccess; an `as` cast
                // yields null if the object lacks one of these, and the call on it then throws
                // NullReferenceException, which is caught below.
                IBulkData testBulkData = (IBulkData)Broker.GetBroker(null).CreateInstance("IBulkData");
                TestLog.LogInfo("BulkData object created");

                // Initialize BulkData
                (testBulkData as IBulkDataMemory).Init(bytebuffer);
                TestLog.LogInfo("BulkData object initialized from byte array");
                // Size is checked right after Init, so the object is known to hold the whole array
                // before any cursor call.
                if (testBulkData.Size != this.bsize)
                {
                    throw new Exception("The size of bulkdata object is not equal to 'bsize'!!");
                }

                byte[] bytebuffer1 = new byte[this.n];
                atEnd = true;
                TestLog.LogInfo("Read 'n' number of bytes");
                // The first read starts at the beginning of the bulk data; both literal 0
                // arguments are passed as given, and the long result is narrowed to int for the
                // comparison.
                lAct = (int)(testBulkData as IBulkDataStreamAccess).ReadNext(0, this.n, ref bytebuffer1, 0, out atEnd);
                TestLog.LogInfo("readNext executed");
                if (this.n != lAct)
                {
                    throw new Exception("Number of bytes Retrieved (lAct) is not equal to number of bytes Requested (n)!!");
                }
                else
                {
                    conditionMessage = "Number of bytes Retrieved (lAct) is equal to number of bytes Requested (n)";
                    TestLog.LogInfo(conditionMessage);
                }

                // Since n is at most bsize-2, bytes remain after this read and the end flag must
                // still be false.
                if (atEnd != false)
                {
                    throw new Exception("atEnd is not equal to false!!");
                }
                else
                {
                    conditionMessage = "atEnd = false";
                    TestLog.LogInfo(conditionMessage);
                }

                TestLog.LogInfo("Compare 'n' bytes from byte array 'b' used for initializing bulkdata object with byte array 'b1' got from readNext");
                // Compares bytebuffer[0..n-1] with the returned buffer index by index; the first
                // mismatch throws.
                for (int i = 0; i < this.n; i++)
                {
                    if (bytebuffer[i] != bytebuffer1[i])
                    {
                        conditionMessage = "Byte array used for initializing bulkdata object and byte array got from readNext are not equal!!";
                        throw new Exception(conditionMessage);
                    }
                }

                conditionMessage = "First 'n' bytes of Byte array used for initializing bulkdata object and byte array got from readNext are equal";
                TestLog.LogInfo(conditionMessage);

                // atEnd is a ref argument to SkipNext, so presetting it to true means the check
                // below passes only if SkipNext writes false.
                atEnd = true;
                TestLog.LogInfo("Skip 'm' number of bytes");
                // SkipNext advances the shared cursor by m without returning bytes; its result is
                // the count actually skipped.
                lAct = (int)(testBulkData as IBulkDataStreamAccess).SkipNext(this.m, ref atEnd);
                TestLog.LogInfo("skipNext executed");

                // After n+m bytes, p bytes (at least 1) remain, so the flag must be false.
                if (atEnd != false)
                {
                    throw new Exception("atEnd is not equal to false!!");
                }
                else
                {
                    conditionMessage = "atEnd = false";
                    TestLog.LogInfo(conditionMessage);
                }

                if (this.m == lAct)
                {
                    conditionMessage = "Actual number of bytes skipped is equal to requested number of bytes to be skipped";
                    TestLog.LogInfo(conditionMessage);
                }
                else
                {
                    conditionMessage = "Actual number of bytes skipped is not equal to requested number of bytes to be skipped!!";
                    throw new Exception(conditionMessage);
                }

                // The buffer is sized to exactly p, so this read can fill it completely.
                byte[] bytebuffer2 = new byte[this.p];
                atEnd = false;
                TestLog.LogInfo("Read 'p' number of bytes - last segment");
                // This read starts where the skip left the cursor, at offset n+m, and consumes the
                // last p bytes.
                lAct = (int)(testBulkData as IBulkDataStreamAccess).ReadNext(0, this.p, ref bytebuffer2, 0, out atEnd);
                TestLog.LogInfo("readNext executed");
                if (this.p != lAct)
                {
                    throw new Exception("Number of bytes Retrieved (lAct) is not equal to number of bytes Requested (p)!!");
                }
                else
                {
                    conditionMessage = "Number of bytes Retrieved (lAct) is equal to number of bytes Requested (p)";
                    TestLog.LogInfo(conditionMessage);
                }

                // Because n+m+p equals bsize, this read reaches the end and atEnd must now be
                // true.
                if (atEnd != true)
                {
                    throw new Exception("atEnd is not equal to true!!");
                }
                else
                {
                    conditionMessage = "atEnd = true";
                    TestLog.LogInfo(conditionMessage);
                }

                // Maps source positions n+m..bsize-1 onto buffer positions 0..p-1; with n 3, m 4
                // and p 3 it compares indices 7, 8 and 9 with 0, 1 and 2. The skipped bytes
                // n..n+m-1 are never compared.
                for (int i = this.n + this.m, j = 0; i < (this.n + this.m + this.p) && j < this.p; i++, j++)
                {
                    if (bytebuffer[i] != bytebuffer2[j])
                    {
                        conditionMessage = "Segment of Byte array used for initializing bulkdata object and byte array got from readNext are not equal!!";
                        throw new Exception(conditionMessage);
                    }
                }

                conditionMessage = "Last 'p' bytes of Byte array used for initializing bulkdata object and byte array got from readNext are equal";
                TestLog.LogInfo(conditionMessage);
            }
            catch (Exception e)
            {
                // Every failure inside the try block, including the explicit checks above, is
                // logged by type name and message, then rethrown wrapped with the original as the
                // inner exception.
                TestLog.LogInfo(e.GetType().Name);
                TestLog.LogError(e.Message);
                throw new Exception("Test Failed!!", e);
            }
        }
    }
}
