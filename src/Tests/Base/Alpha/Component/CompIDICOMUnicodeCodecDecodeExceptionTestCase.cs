/*
 * Runs negative decode cases: a DICOM attribute component is expected to throw when it decodes the
 * given bytes with a given character-set codec. Init parses the component name, the character
 * sets, a value representation and hex bytes from the test input, then installs a codec built for
 * those character sets on a new transfer syntax. If building the codec throws, the case counts as
 * passed and Execute returns at once. Otherwise Execute creates the component through the DICOM
 * broker and calls its Decode method through reflection; the test passes only if that call throws.
 */
namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    using System;
    using System.Text;
    using NUnit.Framework;

    using Zentevik.EvvaVex.Private.Base.Utilities.BootStrapping;
    using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Private.Interfaces.Dicom;
    using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;
    using Zentevik.EvvaVex.Private.Interfaces.Dicom.DataAccess;

    using Zentevik.EvvaVex.Private.Tests.Base;
    using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
    using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

    using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// This class instantiates a codec for the given character sets, creates the data attribute
    /// component, decodes the input data based on the value representation being tested
    /// and checks for exception.
    /// </summary>
    [TestFixture]
    public class CompIDICOMUnicodeCodecDecodeExceptionTestCase
    {
        /// <summary>
        /// A static constructor runs once per process before the type is first used, so the
        /// "strictIllegalStateDecode" flag stored here applies to every test case and instance of
        /// this class.
        /// </summary>
        static CompIDICOMUnicodeCodecDecodeExceptionTestCase()
        {
            characterSetWall = Wall.RootGetCreateWall("CharacterSets");
            characterSetWall.Put("strictIllegalStateDecode", true);
        }

        /// <summary>
        /// Stays null when the input gives a character-set count of 0, and in that case null is
        /// what the codec's Create receives.
        /// </summary>
        private string[] charSetArray;

        private byte[] inputByteArray;

        /// <summary>
        /// The index of the first entry in DicomValueRepresentationStrings.dicomVRStrings that the
        /// input VR string ends with; this is passed to Decode as its last argument.
        /// </summary>
        private int dicomRepresentation;

        private IDICOMTransferSyntax transferSyntax;

        private IDICOMUnicodeCodec codec;

        private static Wall characterSetWall;
        
        private string compName;

        /// <summary>
        /// Set by Init when building the codec throws, which tells Execute to stop and treat the
        /// case as passed.
        /// </summary>
        private bool charSetRefused;

        public void Init(IDataObject testInput)
        {
            // Set just before the codec is built, so the outer handler can tell an expected codec
            // refusal apart from a failure in parsing or setup.
            bool isExpectedException = false;
            this.charSetRefused = false;
            try
            {
                TestLog.LogInfo("CompositeDecodeTestCase");

                // Initializing the component
                string[] testDataInputArray = testInput.GetString(0x8001000B);

                if (testDataInputArray == null)
                {
                    throw new Exception("Test data input param null!!");
                }

                TestLog.LogInfo("Input = " + string.Join(",", testDataInputArray));
                compName = testDataInputArray[0];
                // The input layout is component name, character-set count n, n character-set
                // names, a VR string, and then one hex byte per string; for example ["C", "1",
                // "S1", "PN", "1b", "28"] gives one character set "S1", VR "PN" and the bytes 0x1B
                // and 0x28.
                int charSetCnt = int.Parse(testDataInputArray[1]);
                if (charSetCnt > 0)
                {
                    charSetArray = new string[charSetCnt];
                    for (int i = 0; i < charSetCnt; i++)
                    {
                        charSetArray[i] = testDataInputArray[i + 2];
                    }
                }

                // When n is 0 the VR is read from index 2, directly after the count.
                string myVR = testDataInputArray[charSetCnt + 2];

                for (int i = 0; i < DicomValueRepresentationStrings.dicomVRStrings.Length; i++)
                {
                    // The first entry the input ends with wins, so the order of dicomVRStrings
                    // decides the match; if no entry matches, dicomRepresentation keeps its
                    // previous value, which is 0 on a new instance.
                    if (myVR.EndsWith(DicomValueRepresentationStrings.dicomVRStrings[i]))
                    {
                        this.dicomRepresentation = i;
                        break;
                    }
                }

                // Skip to the param after the value representation in xml input for data array
                int indx = (charSetCnt + 3);
                int totalNumOfBytes = testDataInputArray.Length - indx;
                this.inputByteArray = new byte[totalNumOfBytes];
                int dataCount = 0;
                while (indx < testDataInputArray.Length)
                {
                    byte tempByte = Convert.ToByte(testDataInputArray[indx++], 16);
                    this.inputByteArray[dataCount++] = tempByte;
                }

                // Create a new instance of DICOM_TransferSyntax
                this.transferSyntax = Broker.CreateInstance("IDICOMTransferSyntax", "DICOM") as IDICOMTransferSyntax;
                    
                // Uses the two-argument Init with fixed values, so no transfer-syntax setting is
                // read from the input in this test.
                this.transferSyntax.Init(true, false);
                this.codec = this.transferSyntax.DICOMUnicodeCodec;
                try
                {
                    // Create is called on the transfer syntax's current codec, and the result
                    // replaces that codec, so Decode later works with the requested character
                    // sets.
                    this.transferSyntax.DICOMUnicodeCodec = this.codec.Create(this.charSetArray, null);
                }
                catch (Exception e)
                {
                    isExpectedException = true;
                    throw new Exception(e.Message, e);
                }
            }
            catch (Exception e)
            {
                 // Only an exception from codec creation counts as a pass; any other error in Init
                 // is logged and rethrown as a failure.
                 if (isExpectedException)
                {
                    TestLog.LogInfo("Invalid Input: " + e.Message);
                    TestLog.LogInfo("Test Passed");
                    this.charSetRefused = true;
                }
                else
                {
                    TestLog.LogError("Test Failed during initialization");
                    throw new Exception(e.Message, e);
                }
            }
        }

        /// <summary>
        /// This method instantiates component 'compName' using the DICOM broker,
        /// decodes the input data with the transfer syntax from above and checks for exceptions.
        /// </summary>
        /// <param name="testInput"></param>
        [DataObjectTest(TargetXmlFiles = new string[] { @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml", @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml" })]		
        public void Execute(IDataObject testInput)
        {
            Init(testInput);
            // Nothing is left to check once the codec has refused the character sets.
            if (this.charSetRefused)
            {
                return;
            }
            bool isExpectedException = false;
            try
            {
                TestLog.LogInfo("Starting execution of DICOMUnicodeCodec Decoding...");

                // Create an attribute and set initial data.
                IDataAttributeValue mut = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance(compName);
                System.Reflection.MethodInfo myDecodeMethod = mut.GetType().GetMethod("Decode");

                // Set only after the component and its Decode method have been obtained, so a
                // failure in those earlier steps still counts as a test failure.
                isExpectedException = true;
                // The Decode arguments are the input bytes, null, offset 0, the transfer syntax
                // carrying the new codec, and the VR index found in Init.
                myDecodeMethod.Invoke(mut, new object[] { this.inputByteArray, null, 0, this.transferSyntax, this.dicomRepresentation });

                TestLog.LogInfo("Test Failed");
                // Reaching this line means Decode returned normally; clearing the flag makes the
                // handler below treat the thrown message as a failure.
                isExpectedException = false;
                string expectedResults = "Expected an exception, but the test executed to completion";
                throw new Exception(expectedResults);
            }
            catch (Exception e)
            {
                // Any exception type counts as the expected one, including the
                // TargetInvocationException that Invoke wraps around the exception thrown by
                // Decode.
                if (isExpectedException)
                {
                    TestLog.LogInfo("Invalid Input: " + e.Message);
                    TestLog.LogInfo("Test Passed");
                }
                else
                {
                    throw new Exception(e.Message, e);
                }
            }
        }
        
        /// <summary>
        /// CleanUp
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            // The other fields are replaced by the next Init; the static wall setting stays in
            // place.
            this.charSetArray = null;
            this.inputByteArray = null;
        }
    }
}
