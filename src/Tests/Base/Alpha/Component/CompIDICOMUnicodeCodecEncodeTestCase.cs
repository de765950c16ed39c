/*
 * Round-trips a byte stream through a DICOM data attribute. Init parses one data-driven row into a
 * component name, an optional list of specific character sets, a value-representation index, a
 * flag and the input bytes. It then sets up a transfer syntax whose Unicode codec is built from
 * those sets. Execute decodes the bytes into the component by reflection and feeds every decoded
 * string to a character-set creator, which derives the sets the values need. It then rebuilds the
 * codec from that result and encodes the component again, and the encoded bytes must match the
 * expected hex strings in count and, ignoring case, in value. Execute calls Init first, and
 * CleanUp resets the arrays between rows.
 */
using System;
using System.Text;
using System.Reflection;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Interfaces.Dicom;
using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
using NUnit.Framework;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	/// <summary>
	/// Class for CompIDICOMUnicodeCodecEncodeTestCase testcase.
    /// </summary>
    [TestFixture]
	public class CompIDICOMUnicodeCodecEncodeTestCase
	{
		/// <summary>
		/// Character set names from the input row; left null when the row lists none, and later
		/// replaced by the sets the creator derives.
		/// </summary>
		private string[] charSetArray;
		private byte[] inputByteArray;
		private string[] expectedResults;
		/// <summary>
		/// Index of the first entry in DicomValueRepresentationStrings.dicomVRStrings that the
		/// row's VR string ends with; stays 0 if no entry matches.
		/// </summary>
		private int dicomRepresentation;
        private IDICOMTransferSyntax transferSyntax;
        /// <summary>
        /// Codec taken from the freshly initialized transfer syntax; both codecs the test installs
        /// are made by calling Create on this one, not on the codec that replaced it.
        /// </summary>
        private IDICOMUnicodeCodec codec;
        /// <summary>
        /// Read from the row; when false, Execute builds the creator with a null set list.
        /// </summary>
        private bool hasDicomSpecificCharacterSet = true;
        private string compName;

        public void Init(IDataObject testInput)
        {
            // Init of the test cases are done using data driven framework. 
            try
            {
                TestLog.LogInfo("CompositeDecodeTestCase");
                // The row is positional: name, count N, N set names, VR string, flag, then hex
                // bytes. With N = 1 and 7 strings, the VR is at index 3, the flag at 4 and the
                // bytes at 5 and 6.
                string[] readString = testInput.GetString(0x8001000B);
                if (readString == null)
                {
                    throw new Exception("Test data input param null!!");
                }
                TestLog.LogInfo("Input = " + string.Join(",", readString));
                compName = readString[0];
                int NoofSpecificCharacter = Int32.Parse(readString[1]);
                // A count of 0 leaves charSetArray untouched, which is why CleanUp nulls it
                // between rows.
                if (NoofSpecificCharacter > 0)
                {
                    charSetArray = new string[NoofSpecificCharacter];
                    for (int counter = 0;counter < NoofSpecificCharacter;counter ++)
                    {
                        charSetArray[counter] = readString[counter + 2];
                    }
                }
                string dicomRepresentationStr= readString[NoofSpecificCharacter + 2];
                for (int i = 0; i < DicomValueRepresentationStrings.dicomVRStrings.Length; i++)
                {
                    // EndsWith lets the row carry a longer string whose tail names the VR; the
                    // first matching table entry wins.
                    if (dicomRepresentationStr.EndsWith(DicomValueRepresentationStrings.dicomVRStrings[i]))
                    {
                        dicomRepresentation = i;
                        break;
                    }
                }
                // Case-insensitive: TRUE, true and True all set the flag; any other text clears
                // it.
                hasDicomSpecificCharacterSet = readString[NoofSpecificCharacter + 3].ToUpper().Equals("TRUE");
                int byteStreamCounter = NoofSpecificCharacter + 4;
                // Every string after the flag is one byte, so the byte count is whatever remains
                // of the row.
                int byteStreamLength = readString.Length - byteStreamCounter;
                inputByteArray = new byte[byteStreamLength];
                int byteIndex = 0;
                while (byteStreamCounter < readString.Length)
                {
                    // Each entry is parsed as base-16; a value above FF or non-hex text throws and
                    // is rewrapped by the catch below.
                    byte outByte = System.Convert.ToByte(readString[byteStreamCounter++], 16);
                    inputByteArray[byteIndex++] = outByte;
                }
                // Expected output is a list of hex strings, one per encoded byte.
                expectedResults = testInput.GetString(0x8001000C);
                if (expectedResults == null)
                {
                    throw new Exception("Test data output param null!!");
                }
                transferSyntax = (Broker.CreateInstance("IDICOMTransferSyntax",
                    "DICOM") as IDICOMTransferSyntax);
                transferSyntax.Init(true,false);
                codec = transferSyntax.DICOMUnicodeCodec;
                // Installs a codec for the row's sets so that Decode in Execute reads the input
                // bytes with them.
                transferSyntax.DICOMUnicodeCodec = codec.Create(charSetArray, null);
            }
            catch(Exception e)
            {
                TestLog.LogError("Test Failed during initialization");
                // Keeps the message and passes the original exception on as the inner exception.
                throw new Exception(e.Message,e);
            }
        }
		/// <summary>
		/// This function is required by the Test framework since
		/// it calls Init, Execute and CleanUp functions of the sub test cases. 
		/// </summary>
		/// <param name="testInput"></param>
		[DataObjectTest(TargetXmlFiles = new String[] 
			{@"Tests\Base\Alpha\Component\Properties\CompTestInput.xml",
			 @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{
			// Init of the test cases are done using data driven framework. 
            Init(testInput);

            string varValue = null;
		    string[] attributes = null;
            // This type is resolved by name at run time, and all of its members are reached by
            // reflection.
            string specificCharacterSetCreatorClassName = "Zentevik.EvvaVex.Private.Connectivity.Utilities.DICOMSpecificCharacterSetCreator";
            try
            {
                TestLog.LogInfo("Starting execution of "  +
                    "DICOMUnicodeCodecDecoding...");
                // The component named in the row is created through the DICOM broker; Decode and
                // Encode are then looked up by name on its concrete type.
                IDataAttributeValue inDataAttribute = 
                    (Broker.GetBroker("DICOM").CreateInstance(compName)
                    as IDataAttributeValue);
                MethodInfo decode = inDataAttribute.GetType().GetMethod("Decode");
                if (decode == null)
                {
                    string message = "Could not execute DICOMUnicodeCodecDecoding test case " + 
                        "Error in getting method information";
                    TestLog.LogError(message);
                    throw new Exception(message);
                }
                // Arguments are positional: the input bytes, null, offset 0, the transfer syntax
                // carrying the row's codec, and the VR index.
                decode.Invoke(inDataAttribute, new object[] { inputByteArray, null, 0, transferSyntax, 
                    dicomRepresentation });
                // Multi-valued components yield elements 0 through NrOfElements - 1; any other
                // component must be an IString, or the cast throws and the test fails.
                if (inDataAttribute is IStringArray)
                {
                    int noOfElements = inDataAttribute.NrOfElements;
                    attributes = new string[noOfElements];
                    attributes = ((IStringArray)inDataAttribute).GetElementsRange(0, noOfElements - 1);
                }
                else
                {
                    attributes = new string[1];
                    attributes[0] = ((IString)inDataAttribute).Value;
                }
                // Get Specific Character set created
                TestLog.LogInfo("Starting execution of "  +
                    "DICOMUnicodeCodecEncoding...");
                // Without a specific character set, the creator starts from no sets rather than
                // from the row's list.
                if (hasDicomSpecificCharacterSet == false)
                {
                    charSetArray = null;
                }
                Type specificCharacterSetCreatorType = 
                    AssemblyUtil.GetType(specificCharacterSetCreatorClassName);
                object specificCharacterSetCreatorObject = 
                    Activator.CreateInstance(specificCharacterSetCreatorType, 
                    charSetArray,hasDicomSpecificCharacterSet);
                decode = specificCharacterSetCreatorType.GetMethod("UpdateSets", 
                    new Type[] { typeof(int), typeof(string) });
                if (decode == null)
                {
                    string message = "Could not execute DICOMUnicodeCodecDecoding test case " + 
                        "Error in getting method information";
                    TestLog.LogError(message);
                    throw new Exception(message);
                }
                // UpdateSets sees every decoded string in order, so the derived set list covers
                // all values of the component.
                for(int index = 0;index < attributes.Length;index ++)
                {
                    decode.Invoke(specificCharacterSetCreatorObject, 
                        new object[] { dicomRepresentation,attributes[index] });
                }
                PropertyInfo pi = specificCharacterSetCreatorType.GetProperty("SpecificCharacterSetArray");
                decode = pi.GetGetMethod();
                if (decode == null)
                {
                    string message = "Could not execute DICOMUnicodeCodecDecoding test case " + 
                        "Error in getting method information";
                    TestLog.LogError(message);
                    throw new Exception(message);
                }
                // The derived sets replace the row's list and a new codec is built from them, so
                // Encode uses what the creator chose rather than the input sets.
                charSetArray = (string[])decode.Invoke(specificCharacterSetCreatorObject, null);
                transferSyntax.DICOMUnicodeCodec = codec.Create(charSetArray, null);
                MethodInfo encode = inDataAttribute.GetType().GetMethod("Encode");
                if (encode == null)
                {
                    string message = "Could not execute DICOMUnicodeCodecDecoding test case " + 
                        "Error in getting method information";
                    TestLog.LogError(message);
                    throw new Exception(message);
                }
                // Encode takes null, offset 0, the transfer syntax and the VR index, and returns
                // the whole encoding as one array.
                byte[] byteStream = (byte[])encode.Invoke(inDataAttribute, 
                    new object[] { null, 0, transferSyntax, dicomRepresentation });
                // On a length mismatch, every encoded byte is logged as comma-separated hex before
                // the test fails.
                if (expectedResults.Length != byteStream.Length)
                {
                    string message = " Length of encoded byte array: " + byteStream.Length + 
                        " is not same as the expected byte stream: " + expectedResults.Length;
                    StringBuilder charStream = new StringBuilder();
                    for (int i = 0; i < byteStream.Length; ++i)
                    {
                        int nOut;
                        nOut = byteStream[i] & 0x00ff;
                        varValue = System.Convert.ToString(nOut, 16);
                        if (i == byteStream.Length - 1)
                        {
                            charStream.Append(varValue);
                        }
                        else
                        {
                            charStream.Append(varValue + ", ");
                        }
                    }
                    TestLog.LogInfo("Encoded byte array is " + charStream.ToString());
                    TestLog.LogInfo(message);
                    throw new Exception(message);
                }
                for (int k = 0; k < byteStream.Length; ++k)
                {
                    int nOut;
                    nOut = byteStream[k] & 0x00ff;
                    // Convert.ToString with base 16 gives lowercase hex without padding, so 0x0A
                    // becomes "a"; expected entries must read "a" or "A", not "0A", to match.
                    varValue = System.Convert.ToString(nOut, 16);
					// Case is ignored on both sides of the comparison.
					if (!varValue.ToUpper().Equals(expectedResults[k].ToUpper()))
					{
                        // The failing position is reported one-based.
                        string message = (k + 1) +
                            "th element of expected results havemismatch, Expected Byte is " +
                            expectedResults[k] + " Encoded byte is " + varValue;
                        TestLog.LogInfo(message);
                        StringBuilder charStream = new StringBuilder();
                        for (int i = 0; i < byteStream.Length; ++i)
                        {
                            nOut = byteStream[i] & 0x00ff;
                            varValue = System.Convert.ToString(nOut, 16);
                            if (i == byteStream.Length - 1)
                            {
                                charStream.Append(varValue);
                            }
                            else
                            {
                                charStream.Append(varValue + ", ");
                            }
                        }
                        TestLog.LogInfo("Encoded byte array is " + charStream.ToString());
                        throw new Exception(message);
					}
				}
                TestLog.LogInfo("Test Passed");
            }
            catch (Exception e)
            {
                TestLog.LogError("Test Failed");
                // Any failure, including the checks above, is logged once and rethrown with its
                // message and the original as inner exception.
                throw new Exception(e.Message,e);
            }
		}
		/// <summary>
		/// TearDown function of the NUnit framework. This function is called by
		/// the framework after executing the subTest cases. Put all the cleanup
		/// activities required for your tests into this function.
		/// </summary>
		[TearDown]
        public void CleanUp()
		{
			// Free all reference/dependent components 
			// created for testing purpose.
			charSetArray = null;
			// Because charSetArray was cleared above, a following row with a count of 0 starts
			// from null rather than from this row's sets.
			inputByteArray = null;
			expectedResults = null;
		}
	}
}
