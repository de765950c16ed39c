using System;
using System.Text;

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

        private IDICOMTransferSyntax transferSyntax;

        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("CompDICOMDOOSIConfigTsxSetGetTsxSubTest");
            string[] setGetTransferSyntaxArray = ((IDataObjectReadAccess)testInput).GetString(2147549195);
            if (setGetTransferSyntaxArray == null)
            {
                TestLog.LogError("Input param is null");
                throw new Exception("TestFailed");
            }

            bool useBigEndian = setGetTransferSyntaxArray[0].ToUpper().Equals("TRUE");
            bool useExplicitVR = setGetTransferSyntaxArray[1].ToUpper().Equals("TRUE");

            int compressFormat = 1;
            string transferSyntaxUID = "JPEG_LOSSY_BASELINE";

            if (setGetTransferSyntaxArray[2].CompareTo("no") == 0)
            {
                compressFormat = 0;
                transferSyntaxUID = null;
            }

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

            Type DOOSType = AssemblyUtil.GetType("Zentevik.EvvaVex.Private.Connectivity.Dicom.Access.DICOMDataObjectOutputStream");

            try
            {
                TestLog.LogInfo("Starting execution of theSetGetTransferSyntax subtest");

                // Create byteOutputStream component
                Zentevik.EvvaVex.Private.Interfaces.Utilities.IO.IByteOutputStream byteOutputStreams = new Zentevik.EvvaVex.Private.Base.Utilities.IO.ByteOutputStreamByteArray();
                object compDOOSObj = Activator.CreateInstance(DOOSType, byteOutputStreams, null);

                System.Reflection.MethodInfo Getmethod =
                    DOOSType.GetProperty("TransferSyntax").GetGetMethod();
                System.Reflection.MethodInfo Setmethod =
                    DOOSType.GetProperty("TransferSyntax").GetSetMethod();

                TestLog.LogInfo("Checking the functionality of setgetTransferSyntax");

                // call the Setmethod of setgetTransferSyntax property
                Setmethod.Invoke(compDOOSObj, new object[] { this.transferSyntax });

                TestLog.LogInfo("'SetTransferSyntax' method executed");

                TestLog.LogInfo("Calling 'GetTransferSyntax' method");

                // call the Getmethod of setgetTransferSyntax property
                IDICOMTransferSyntax localTansferSyntax = (IDICOMTransferSyntax)Getmethod.Invoke(compDOOSObj, null);
                bool testIsPassed = false;

                // Compare the transfer syntax parameters to check whether
                // output from get is same as the parameters use during set
                if ((localTansferSyntax.UseBigEndian == this.transferSyntax.UseBigEndian) &&
                    (localTansferSyntax.UseExplicitVR == this.transferSyntax.UseExplicitVR) &&
                   (localTansferSyntax.CompressFormat == this.transferSyntax.CompressFormat))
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
                TestLog.LogError("TestFailed"+ e.Message);
                throw new Exception("TestFailed", e);
            }
        }
        
        /// <summary>
        /// CleanUp
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            this.transferSyntax = null;
        }
    }
}
