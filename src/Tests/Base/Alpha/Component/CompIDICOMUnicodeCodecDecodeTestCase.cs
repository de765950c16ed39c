/*
 * Runs positive decode cases: a DICOM attribute component decodes given bytes with a given
 * character-set codec, and the result is compared with expected UTF-16 code units. Init parses the
 * component name, character sets, value representation and hex bytes from the first input entry
 * and the expected hex codes from a second entry. It then installs a codec built for those
 * character sets on a new transfer syntax. Execute creates the component through the DICOM broker,
 * calls Decode through reflection, turns the attribute's value into one string, and checks its
 * length and then each character's hex code against the expected list.
 */
namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    using System;
    using System.Text;
    using NUnit.Framework;

    using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Private.Interfaces.Dicom;
    using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;
    using Zentevik.EvvaVex.Private.Tests.Base;
    using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
    using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

    using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// This class gets the string and its syntax representation and compares with
    /// the expected results while decoding in unicodecodec.
    /// </summary>
    [TestFixture]
    public class CompIDICOMUnicodeCodecDecodeTestCase
    {
        private string[] charSetArray;

        private byte[] inputByteArray;

        /// <summary>
        /// One hex code per UTF-16 code unit of the decoded string, such as "4e2d"; Execute
        /// compares them case-insensitively.
        /// </summary>
        private string[] expectedResults;

        /// <summary>
        /// The VR index taken from Init's suffix match and passed as Decode's last argument.
        /// </summary>
        private int dicomRepresentation;

        private IDICOMTransferSyntax transferSyntax;

        private IDICOMUnicodeCodec codec;

        private string compName;

        public void Init(IDataObject testInput)
        {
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
                // The layout is component name, character-set count n, n character-set names, a VR
                // string and then one hex byte per string; for example ["C", "0", "PN", "41"]
                // gives no character sets, VR "PN" and the single byte 0x41.
                int charSetCnt = int.Parse(testDataInputArray[1]);
                // With a count of 0, charSetArray stays null and Create below receives null.
                if (charSetCnt > 0)
                {
                    charSetArray = new string[charSetCnt];
                    for (int i = 0; i < charSetCnt; i++)
                    {
                        charSetArray[i] = testDataInputArray[i + 2];
                    }
                }

                string myVR = testDataInputArray[charSetCnt + 2];

                for (int i = 0; i < DicomValueRepresentationStrings.dicomVRStrings.Length; i++)
                {
                    // The first matching suffix in dicomVRStrings decides the index, and without a
                    // match the field keeps its previous value.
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
                    // Each remaining string must be one byte in hex; a value above "ff" throws
                    // OverflowException, which the handler reports as an initialisation failure.
                    byte tempByte = Convert.ToByte(testDataInputArray[indx++], 16);
                    this.inputByteArray[dataCount++] = tempByte;
                }

                // Read the expected results array from xml input
                expectedResults = testInput.GetString(0x8001000C);
                if (expectedResults == null)
                {
                    throw new Exception("Test data output param null!!");
                }

                // Create a new instance of DICOM_TransferSyntax
                this.transferSyntax = Broker.CreateInstance("IDICOMTransferSyntax", "DICOM") as IDICOMTransferSyntax;
                // The transfer syntax is created with fixed values, and its codec is then replaced
                // by one built for the requested character sets.
                this.transferSyntax.Init(true, false);
                this.codec = this.transferSyntax.DICOMUnicodeCodec;
                this.transferSyntax.DICOMUnicodeCodec = this.codec.Create(this.charSetArray, null);
            }
            catch (Exception e)
            {
                // Every setup error, including a codec refusal, counts as a failure here, unlike
                // in the exception test case.
                TestLog.LogError("Test Failed during initialization");
                throw new Exception(e.Message, e);
            }
        }

        /// <summary>
        /// This method instantiates component 'compName' using the DICOM broker,
        /// decodes the input data with the transfer syntax from above and checks whether
        /// the decoded string matches with the expected outcome.
        /// </summary>
        /// <param name="testInput"></param>
        [DataObjectTest(TargetXmlFiles = new string[] { @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml", @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            this.Init(testInput);

            string stringFirstChar = null;
            string decodedString = null;

            try
            {
                TestLog.LogInfo("Starting execution of DICOMUnicodeCodecDecoding...");

                // Create an attribute and set initial data.
                IDataAttributeValue mut = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance(compName);
                System.Reflection.MethodInfo myDecodeMethod = mut.GetType().GetMethod("Decode");

                myDecodeMethod.Invoke(mut, new object[] { this.inputByteArray, null, 0, this.transferSyntax, this.dicomRepresentation });

                // A multi-valued attribute is joined with no separator, so elements "ab" and "c"
                // give "abc", and expectedResults must list the code units of the joined text.
                if (mut is IStringArray)
                {
                    int numOfValues = mut.NrOfElements;
                    string[] values = new string[numOfValues];
                    values = ((IStringArray)mut).GetElementsRange(0, numOfValues - 1);

                    StringBuilder listValues = new StringBuilder();
                    for (int indx = 0; indx < numOfValues; indx++)
                    {
                        listValues.Append(values[indx]);
                    }

                    decodedString = listValues.ToString();
                }
                else
                {
                    // A component that implements neither IStringArray nor IString fails this
                    // cast, and the handler reports that as an execution failure.
                    decodedString = ((IString)mut).Value;
                }

                // Lengths are counted in UTF-16 code units, so a character outside the Basic
                // Multilingual Plane needs two expected entries.
                if (this.expectedResults.Length != decodedString.Length)
                {
                    string results = " Length of decoded string:" + decodedString.Length +
                        "is not same as the expected string: " + this.expectedResults.Length;
                    TestLog.LogInfo(results);

                    StringBuilder listValues = new StringBuilder();
                    for (int charVal = 0; charVal < decodedString.Length; charVal++)
                    {
                        // The decoded text is logged as hex code units joined by ", " so it can be
                        // compared with the expected input list.
                        stringFirstChar = Convert.ToString((int)decodedString[charVal], 16);
                        if (charVal == decodedString.Length - 1)
                        {
                            listValues.Append(stringFirstChar);
                        }
                        else
                        {
                            listValues.Append(stringFirstChar + ", ");
                        }
                    }

                    TestLog.LogInfo("Decoded String as Chars is " + listValues.ToString());
                    throw new Exception(results);
                }

                for (int val = 0; val < decodedString.Length; val++)
                {
                    // Convert.ToString with base 16 writes no leading zeros, so a code unit of
                    // 0x0041 becomes "41" and an expected entry of "0041" would not match.
                    stringFirstChar = Convert.ToString((int)decodedString[val], 16);
                    if (!stringFirstChar.ToUpper().Equals(expectedResults[val].ToUpper()))
                    {
                        // The position in the message is 1-based, so a mismatch at index 0 is
                        // reported as the 1th element.
                        string results = (val + 1) +
                            "th element of expected results havemismatch, Expected Char is " + expectedResults[val] + " decodedChar Char is " + stringFirstChar;
                        TestLog.LogInfo(results);

                        StringBuilder listValues = new StringBuilder();
                        for (int charVal = 0; charVal < decodedString.Length; charVal++)
                        {
                            stringFirstChar = Convert.ToString((int)decodedString[charVal], 16);
                            if (charVal == decodedString.Length - 1)
                            {
                                listValues.Append(stringFirstChar);
                            }
                            else
                            {
                                listValues.Append(stringFirstChar + ", ");
                            }
                        }

                        TestLog.LogInfo("Decoded String as Chars is " + listValues.ToString());
                        throw new Exception(results);
                    }
                }

                TestLog.LogInfo("Test Passed");
            }
            catch (Exception e)
            {
                TestLog.LogError("Test Failed during execution");
                throw new Exception(e.Message, e);
            }
        }
        
        /// <summary>
        /// Clean up
        /// </summary>
        [TearDown]
        public void CleanUp()
        {
            // The input and expected arrays are cleared after each case; the next Init fills them
            // again.
            this.charSetArray = null;
            this.inputByteArray = null;
            this.expectedResults = null;
        }
    }
}
