/*
 * Checks the TransferSyntax property of the DICOM data attribute in two states. Init reads a
 * group, an element and three transfer-syntax flags from the test input, packs group and element
 * into a tag, and builds an IDICOMTransferSyntax through the broker. Execute creates the attribute
 * through the DICOM broker and, before calling the attribute's Init, expects both the setter and
 * the getter to throw FailException. It then initialises the attribute with the tag, sets the
 * transfer syntax, reads it back and compares endianness, explicit VR and compress format. The
 * order matters: the failure checks are valid only while the attribute is uninitialised.
 */
using System;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    using System.Text;
    using NUnit.Framework;

    using Zentevik.EvvaVex.Private.Base.Utilities.BootStrapping;
    using Zentevik.EvvaVex.Private.Base.Utilities.IO;
    using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;
    using Zentevik.EvvaVex.Private.Interfaces.Dicom.DataAccess;
    using Zentevik.EvvaVex.Private.Tests.Base;
    using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
    using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// Testcase for DICOMDataAttribute
    /// Transfer syntax parameters will be passed from input xml file.
    /// </summary>
    [TestFixture]
    public class CompIConfigDICOMTransferSyntaxSetGetTransferSyntaxTestCase : CompDataAttributeSubTest
    {
        /// <summary>
        /// object for the component manager
        /// </summary>
        private IDICOMDataAttribute cmp;

        /// <summary>
        /// value of tag is composed of (gggg, eeee)
        /// </summary>
        internal int tag;

        /// <summary>
        /// object for the transfer syntax component
        /// </summary>
        private IDICOMTransferSyntax transferSyntax;

        /// <summary>
        /// Instantiate component based on transfer syntax
        /// </summary>
        /// <param name="testInput"> DataObject Input</param>
        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("CompIConfigDICOMTransferSyntaxSetGetTransferSyntaxTestCase");
            // Input consisting of group, element and TransferSyntax parameters.
            string[] groupElementArray = testInput.GetString(0x8001000B);
            if (groupElementArray == null)
            {
                TestLog.LogError("Input param is null");
                throw new Exception("TestFailed");
            }

            // The strings are bare hex digits: Convert.ToInt32 with base 16 accepts the added "0x"
            // prefix, so "0010" parses to 16, but an input already starting with "0x" would become
            // "0x0x..." and throw FormatException.
            int group = Convert.ToInt32("0x" + groupElementArray[0], 16);
            int element = Convert.ToInt32("0x" + groupElementArray[1], 16);
            TestLog.LogInfo("Group = " + group + " , Element = " + element);
            
            // Composing the tag using group and element
            this.tag = ((group << 16) + (element & Constants.MASK_16LSB));
            TestLog.LogInfo("'tag = f(g,e)' is executed and tag = " + this.tag);
            
            // Create a new instance of DICOM_TransferSyntax
            bool useBigEndian = groupElementArray[2].ToUpper().Equals("TRUE");
            // Flags at indexes 2 and 3 are compared case-insensitively with "TRUE".
            bool useExplicitVR = groupElementArray[3].ToUpper().Equals("TRUE");
            
            int compressFormat = 1;
            string transferSyntaxUID = "JPEG_LOSSY_BASELINE";
            
            // Only the exact, case-sensitive "no" at index 4 gives compressFormat 0 with a null
            // UID; any other text keeps 1 and "JPEG_LOSSY_BASELINE".
            if (groupElementArray[4].CompareTo("no") == 0)
            {
                compressFormat = 0;
                transferSyntaxUID = null;
            }
            
            this.transferSyntax = Broker.CreateInstance("IDICOMTransferSyntax", "DICOM") as IDICOMTransferSyntax;
            this.transferSyntax.Init(useBigEndian, useExplicitVR, compressFormat, transferSyntaxUID);
        }

        /// <summary>
        /// This method tests TransferSyntax of DICOMDataAttribute by calling setter property
        /// of transferSyntax and gets transferSyntax using getter property.
        /// </summary>
        /// <param name="testInput"> DataObject Input </param>
        [DataObjectTest(TargetXmlFiles = new string[] { @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml", @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            this.Init(testInput);
            try
            {
                TestLog.LogInfo("Starting execution of theSetGetTransferSyntax subtest");
                try
                {
                    // Creating Component 'C' using brokeringinterface. 
                    this.cmp = (IDICOMDataAttribute)Broker.GetBroker("DICOM").CreateInstance("IDataAttribute");
                    TestLog.LogInfo("Component 'C' is created");
                }
                catch (BrokerObjectCreationException e)
                {
                    TestLog.LogInfo("Unable to create component 'C'");
                    // A broker creation failure is wrapped here and then wrapped again as
                    // "TestFailed" by the outer handler.
                    throw new Exception("BrokerObjectCreationException", e);
                }
                
                TestLog.LogInfo(" checking for exception if the componentis not initialized for 'setTransferSyntax' method");

                // By default it is assigned false.
                bool testCompleted = false;
                TestLog.LogInfo("'testCompleted is set to false");
                // The property is looked up on the runtime type, so calls go through
                // MethodInfo.Invoke, which wraps anything the accessor throws in a
                // TargetInvocationException; that is why the inner exception is checked below.
                System.Reflection.MethodInfo setMethod = this.cmp.GetType().GetProperty("TransferSyntax").GetSetMethod();
                try
                {
                    setMethod.Invoke(this.cmp, new object[] { this.transferSyntax });
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    // Only a FailException counts; if the setter returns normally or throws any
                    // other type, testCompleted stays false and the run fails.
                    if (e.InnerException is FailException)
                    {
                        testCompleted = true;
                    }
                    else
                    {
                        testCompleted = false;
                    }
                }

                if (testCompleted)
                {
                    TestLog.LogInfo("'testCompleted == true' is true");
                }
                else
                {
                    TestLog.LogError("'testCompleted == true' is false");
                    throw new Exception("TestFailed");
                }
                
                // Comparing expected result with the actual output in case of get method of transfersyntax.
                TestLog.LogInfo(" checking for exception if the componentis not initialized for 'getTransferSyntax' method");
                
                // By default it is assigned false.
                testCompleted = false;
                TestLog.LogInfo("'testCompleted is set to false");
                System.Reflection.MethodInfo getMethod = this.cmp.GetType().GetProperty("TransferSyntax").GetGetMethod();
                // The value is discarded; this call only checks that the getter of an
                // uninitialised attribute throws FailException.
                try
                {
                    IDICOMTransferSyntax tempTransferSyntax = (IDICOMTransferSyntax)getMethod.Invoke(this.cmp, null);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    if (e.InnerException is FailException)
                    {
                        testCompleted = true;
                    }
                    else
                    {
                        testCompleted = false;
                    }
                }

                if (testCompleted)
                {
                    TestLog.LogInfo("'testCompleted == true' is true");
                }
                else
                {
                    TestLog.LogError("'testCompleted == true' is false");
                    throw new Exception("TestFailed");
                }

                TestLog.LogInfo("Checking the functionality of setgetTransferSyntax");
                try
                {
                    // Init composed value to DICOMDataAttribute component.
                    ((IDataAttribute)this.cmp).Init((uint)tag);
                    TestLog.LogInfo("Init method executed");
                    
                    // call the setMethod of transferSyntax property
                    setMethod.Invoke(this.cmp, new object[] { this.transferSyntax });
                    TestLog.LogInfo("'SetTransferSyntax' method executed");
                    
                    // call the getMethod ie) getTransferSyntax
                    IDICOMTransferSyntax localTransferSyntax = (IDICOMTransferSyntax)getMethod.Invoke(this.cmp, null);
                    bool testIsPassed = false;

                    // Compare the transfer syntax parameters to check whether
                    // output from get is same as the parameters use during set
                    if ((localTransferSyntax.UseBigEndian == this.transferSyntax.UseBigEndian) &&
                        (localTransferSyntax.UseExplicitVR == this.transferSyntax.UseExplicitVR) &&
                       (localTransferSyntax.CompressFormat == this.transferSyntax.CompressFormat))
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
                catch (Exception)
                {
                    throw;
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
            // Only the attribute reference is cleared; transferSyntax and tag are replaced by the
            // next Init.
            this.cmp = null;
        }
    }
}
