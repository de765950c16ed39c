/*
 * Checks that the TransferSyntax property of the DICOM data-object output stream returns a
 * transfer syntax with the same settings that were set. Init reads three flags from the test input
 * and builds an IDICOMTransferSyntax through the broker. Execute finds the output stream type by
 * name, constructs it over an empty byte-array output stream, sets the property and reads it back
 * through reflection. The read value must match on endianness, explicit VR and compress format.
 * Execute depends on Init having filled the transferSyntax field first.
 */
using System;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    using System.Text;
    using NUnit.Framework;

    using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;
    using Zentevik.EvvaVex.Private.Tests.Base;
    using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
    using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// Testcase for DICOMDataObjectOutputStream
    /// </summary>
    [TestFixture]
    public class CompDICOMDOOSIConfigTsxSetGetTsxTestCase
    {
        public const int defaultTimeout = 5000;

        /// <summary>
        /// The expected value for the round trip: Init creates it, the setter receives it, and the
        /// getter's result is checked against it.
        /// </summary>
        private IDICOMTransferSyntax transferSyntax;

        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("CompDICOMDOOSIConfigTsxSetGetTsxSubTest");
            // The first three strings are the big-endian flag, the explicit-VR flag and the
            // compression choice; a missing input or a short array throws here, outside Execute's
            // try, so the error is not wrapped as "TestFailed".
            string[] setGetTransferSyntaxArray = testInput.GetString(0x8001000B);
            if (setGetTransferSyntaxArray == null)
            {
                TestLog.LogError("Input param is null");
                throw new Exception("TestFailed");
            }

            // Any capitalisation of "true" gives true, and every other text gives false.
            bool useBigEndian = setGetTransferSyntaxArray[0].ToUpper().Equals("TRUE");
            bool useExplicitVR = setGetTransferSyntaxArray[1].ToUpper().Equals("TRUE");

            int compressFormat = 1;
            string transferSyntaxUID = "JPEG_LOSSY_BASELINE";

            // Only the exact, case-sensitive "no" gives compressFormat 0 and a null UID; for
            // example "NO" or "jpeg" both leave compressFormat 1 and "JPEG_LOSSY_BASELINE".
            if (setGetTransferSyntaxArray[2].CompareTo("no") == 0)
            {
                compressFormat = 0;
                transferSyntaxUID = null;
            }

            // With the "as" cast, a broker result of another type becomes null and fails with
            // NullReferenceException on the Init call below, not with InvalidCastException.
            this.transferSyntax = Broker.CreateInstance("IDICOMTransferSyntax", "DICOM") as IDICOMTransferSyntax;
            this.transferSyntax.Init(useBigEndian, useExplicitVR, compressFormat, transferSyntaxUID);
        }

        /// <summary>
        /// This test intention of the test is to test the behavior of SetGetTransferSyntax method
        /// in DICOMDataObjectOutputStream class
        /// </summary>
        [DataObjectTest(TargetXmlFiles = new string[] { @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml", @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            this.Init(testInput);

            Type dicomDOOS = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Access.DICOMDataObjectOutputStream");

            try
            {
                TestLog.LogInfo("Starting execution of theSetGetTransferSyntax subtest");

                // Create byteOutputStream component
                Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream byteOutputStreams = new Zentevik.EvvaVex.Private.Base.Utilities.IO.ByteOutputStreamByteArray();
                // Activator picks a public constructor matching two arguments: the empty
                // ByteOutputStreamByteArray and null.
                object compDICOMDOOSObj = Activator.CreateInstance(dicomDOOS, byteOutputStreams, null);

                // Only public accessors are found; a missing getter or setter gives null, and the
                // Invoke that follows then throws inside the try.
                System.Reflection.MethodInfo getMethodInfo = dicomDOOS.GetProperty("TransferSyntax").GetGetMethod();
                System.Reflection.MethodInfo setMethodInfo = dicomDOOS.GetProperty("TransferSyntax").GetSetMethod();

                TestLog.LogInfo("Checking the functionality of setgetTransferSyntax");

                // call the Setmethod of setgetTransferSyntax property
                setMethodInfo.Invoke(compDICOMDOOSObj, new object[] { this.transferSyntax });

                TestLog.LogInfo("'SetTransferSyntax' method executed");

                TestLog.LogInfo("Calling 'GetTransferSyntax' method");

                // call the Getmethod of setgetTransferSyntax property
                IDICOMTransferSyntax gotTransferSyntax = (IDICOMTransferSyntax)getMethodInfo.Invoke(compDICOMDOOSObj, null);
                bool testIsPassed = false;

                // Compare the transfer syntax parameters to check whether
                // output from get is same as the parameters use during set
                if ((gotTransferSyntax.UseBigEndian == this.transferSyntax.UseBigEndian) &&
                    (gotTransferSyntax.UseExplicitVR == this.transferSyntax.UseExplicitVR) &&
                   (gotTransferSyntax.CompressFormat == this.transferSyntax.CompressFormat))
                {
                    testIsPassed = true;
                }

                if (testIsPassed)
                {
                    TestLog.LogInfo("Both the transfer syntaxes are equal");
                }
                else
                {
                    TestLog.LogError("Both transfer syntaxes are not equal");
                    throw new Exception("TestFailed");
                }
            }
            catch (Exception e)
            {
                TestLog.LogError("TestFailed" + e.Message);
                throw new Exception("TestFailed", e);
            }
        }
        
        /// <summary>
        /// CleanUp
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            // Clears the field so the next test run depends only on what its own Init builds.
            this.transferSyntax = null;
        }
    }
}
