/*
 * Data-driven NUnit test that checks how a component decodes raw bytes. Init reads the input
 * parameter strings of a test data object: the component name, a byte count, the bytes, the
 * explicit-VR, big-endian and compression flags, and a VR name. From these it builds a transfer
 * syntax, finds a VR index and turns the byte strings into a byte array. Execute then creates a
 * fresh component through the DICOM broker and calls its Decode method by reflection. The row
 * passes if Decode throws when "Exception" is expected, or if GetCompValueEquals finds the decoded
 * value equal to the expected text; Init must run first because it fills every field Execute
 * reads.
 */
using System;
using System.Text;
using System.Reflection;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using NUnit.Framework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Interfaces.Dicom.Access;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Init overwrites the per-row fields at the start of each Execute, and CleanUp clears the byte
    /// data and the expected result afterwards.
    /// </summary>
    [TestFixture]
    public class CompDataAttributeValueDecodeTestCase
    {

        private byte[] data;
        private int capacity;
        private IDICOMTransferSyntax transferSyntax;
        /// <summary>
        /// Index into DicomValueRepresentationStrings.dicomVRStrings, later compared with
        /// DicomValueRepresentation values cast to int, so positions in that array must line up
        /// with the enum values.
        /// </summary>
        private int dicomRepresentation;
        /// <summary>
        /// Either the literal "Exception", meaning Decode must fail, or the text form of the value
        /// the decoded component must hold.
        /// </summary>
        private string exResult;
        /// <summary>
        /// Used only for interface tests that choose parsing rules; Execute decodes into a separate
        /// instance.
        /// </summary>
        private IDataAttributeValue comp;
        private String compName;
        private String context = "DEFAULT";

        public void Init(IDataObject testInput)
        {
            TestLog.LogInfo("PrimaryDecodeTestCase");

            // Parameter layout: [0] component name, [1] byte count n, [2 .. n+1] byte values, then
            // the explicit-VR flag, big-endian flag, compression flag and VR name. With n = 2 the
            // flags sit at 4, 5 and 6 and the VR name at 7.
            String[] testParam = testInput.GetString(0x8001000B);
            if (testParam == null)
            {
                throw new Exception("Test data input param null!!");
            }

            int j = 0;
            compName = testParam[0];
            comp = (IDataAttributeValue)Broker.CreateInstance(compName, context);
            capacity = Int32.Parse(testParam[1]);
            TestLog.LogInfo("capacity = " + capacity);
            String[] values = new String[capacity];
            j = 2;

            // Builds a list such as "[1,2,3]" only for the log; no comma is added after the last
            // value.
            String str = "[";
            for (int i = 0; i < capacity; i++)
            {
                values[i] = testParam[j++];
                str += values[i];
                if (i != capacity - 1)
                {
                    str += ",";
                }
            }
            str += "]";
            TestLog.LogInfo("data = " + str);

            // ToUpper makes the check case-insensitive, so "true" and "True" give true and any
            // other text gives false.
            bool explicitVR = testParam[j++].ToUpper().Equals("TRUE");
            bool bigEndian = testParam[j++].ToUpper().Equals("TRUE");

            int compressFormat = 1;
            String transferSyntaxUID = "JPEG_LOSSY_BASELINE";

            // Only the exact lowercase text "no" turns compression off (format 0, null UID); any
            // other value, including "No", keeps format 1 with "JPEG_LOSSY_BASELINE".
            if (testParam[j++].CompareTo("no") == 0)
            {
                compressFormat = 0;
                transferSyntaxUID = null;
            }

            transferSyntax = Broker.CreateInstance("IDICOMTransferSyntax", "DICOM") as IDICOMTransferSyntax;
            transferSyntax.Init(explicitVR, bigEndian, compressFormat, transferSyntaxUID);

            String vrName = testParam[j++];

            // Takes the first entry that is a suffix of the VR name, so array order decides
            // between entries that both match. If none matches, the field keeps its previous
            // value, which is 0 on a new instance.
            for (int i = 0; i < DicomValueRepresentationStrings.dicomVRStrings.Length; i++)
            {
                if (vrName.EndsWith(DicomValueRepresentationStrings.dicomVRStrings[i]))
                {
                    dicomRepresentation = i;
                    break;
                }
            }

            data = new byte[capacity];

            // Byte strings are read as decimal for the IS, DS and UI representations and for
            // IInt64 and IString components, and as hexadecimal otherwise; the encode test reads
            // its expected bytes by the same rule.
            if (dicomRepresentation == (int)DicomValueRepresentation.IS || comp is IInt64 || dicomRepresentation == (int)DicomValueRepresentation.DS || comp is IString || dicomRepresentation == (int)DicomValueRepresentation.UI)
            {
                for (int i = 0; i < capacity; i++)
                {
                    data[i] = Byte.Parse(values[i]);
                }
            }
            else
            {
                for (int i = 0; i < capacity; i++)
                {
                    // Convert.ToByte in base 16 accepts the "0x" prefix, so "41" yields 65 here,
                    // whereas the decimal branch reads "41" as 41. Values above FF throw an
                    // OverflowException.
                    String hexString = "0x" + values[i];
                    data[i] = Convert.ToByte(hexString, 16);
                }
            }
            TestLog.LogInfo(" TransferSyntax 'tx'(UseExplicitVR,UseBigIndian,CompressFormat) = " + explicitVR + "," + bigEndian + "," + compressFormat + " DICOM rep 'dr' = " + dicomRepresentation);

            // Only the first output string is used as the expectation.
            String[] exOutput = testInput.GetString(0x8001000C);
            if (exOutput == null)
            {
                throw new Exception("Test data output param null!!");
            }
            exResult = exOutput[0];
            TestLog.LogInfo("Expectedresults = " + exResult);
            if (comp is IString)
            {
                // Escape sequences in the expected text are converted through CompXXXSubTest, so
                // that a decoded string is compared with the converted form.
                exResult = CompXXXSubTest.ReplaceEscapeChars(exResult);
            }
        }

        [DataObjectTest(TargetXmlFiles = new string[]{"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml", 
            "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
        public void Execute(IDataObject testInput)
        {

            Init(testInput);
            try
            {
                TestLog.LogInfo("Starting execution of the Decode subtest");

                IDataAttributeValue decodedComp = null;
                TestLog.LogInfo("TransferSyntax object is created");

                // This new DICOM-brokered instance, not comp, receives the decoded bytes.
                decodedComp = (IDataAttributeValue)Broker.GetBroker("DICOM").CreateInstance(compName);

                // Calling Decode method on the component C with an input byte array 'd'
                TestLog.LogInfo("Checking the 'Decode' method");
                Boolean status = false;
                MethodInfo decodeMethodInfo = null;

                try
                {
                    TestLog.LogInfo("Decode method is called on comp'C'");
                    // If the component has no public method named Decode, GetMethod returns null
                    // and the Invoke below throws. The general handler then counts that as a pass
                    // only when "Exception" is expected.
                    decodeMethodInfo = decodedComp.GetType().GetMethod("Decode");
                    // The argument array must match Decode's parameter list in count and order, or
                    // Invoke throws.
                    decodeMethodInfo.Invoke(decodedComp, new object[] { data, null, 0, transferSyntax, dicomRepresentation });
                }
                catch (FailException)
                {
                    // If the expectation is anything other than "Exception", status stays false
                    // and the value check below still runs.
                    if (exResult.CompareTo("Exception") == 0)
                    {
                        status = true;
                    }
                }
                catch (Exception ex)
                {
                    if (exResult.CompareTo("Exception") == 0)
                    {
                        TestLog.LogInfo("Expected Exception,TestPassed");
                        status = true;
                    }
                    else
                    {
                        // The outer handler wraps this exception once more before it reaches
                        // NUnit.
                        throw new Exception("TestFailed", ex);
                    }
                }
                if (!status)
                {
                    Boolean status1 = GetCompValueEquals(decodedComp, exResult);
                    if (status1)
                    {
                        status = true;
                    }
                }



                if (status)
                {
                    TestLog.LogInfo("Test Passed");
                }
                else
                {
                    throw new Exception("Test Failed!!");
                }
                TestLog.LogInfo("Test Passed");
            }

            catch (Exception ex)
            {
                // Every failure, including an unmet expectation, is logged and rethrown so the
                // data row is marked failed.
                TestLog.LogError(ex.Message);
                throw new Exception("Test Failed!!", ex);
            }
        }

        [TearDown]
        public void CleanUp()
        {
            data = null;
            exResult = null;
        }

        /// <summary>
        /// Parses the expected text into the component's value type and compares it with Value. The
        /// first interface in the chain that matches decides. A null expectation or a type outside
        /// the chain returns false, and text that does not parse throws, which Execute reports as a
        /// failure.
        /// </summary>
        public Boolean GetCompValueEquals(IDataAttributeValue cmp, String data)
        {
            if (data != null)
            {
                if (cmp is IInt16)
                {
                    Int16 value = Int16.Parse(data);
                    if (((IInt16)cmp).Value == value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (cmp is IInt32)
                {
                    Int32 value = Int32.Parse(data);
                    if (((IInt32)cmp).Value == value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else if (cmp is IInt64)
                {
                    Int64 value = Int64.Parse(data);
                    if (((IInt64)cmp).Value == value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else if (cmp is IString)
                {
                    String value = data;
                    if (((IString)cmp).Value == value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else if (cmp is IUInt16)
                {
                    UInt16 value = UInt16.Parse(data);
                    if (((IUInt16)cmp).Value == value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (cmp is IUInt32)
                {
                    UInt32 value = UInt32.Parse(data);
                    if (((IUInt32)cmp).Value == value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (cmp is IDouble)
                {
                    // Double and Single values are parsed with the current culture and compared
                    // with exact equality, so the expected text must parse to exactly the decoded
                    // value.
                    Double value = Double.Parse(data);
                    if (((IDouble)cmp).Value == value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (cmp is IDataROID)
                {
                    // The ROID value is compared with the expected text directly, without parsing.
                    if (((IDataROID)cmp).Value == data)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else if (cmp is ISingle)
                {
                    Single value = Single.Parse(data);
                    if (((ISingle)cmp).Value == value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }
    }
}
