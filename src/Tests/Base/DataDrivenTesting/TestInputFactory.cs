/*
 * Builds a data object named TestInput from one <TestCase> element: each <Attribute> child becomes
 * a string-array attribute under its hexadecimal Tag, holding the text of its <Value> children in
 * order.
 */
using System;
using System.Globalization;
using System.Xml;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Type = Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.Type;

namespace Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting
{
    /// <summary>
    /// Turns one &lt;TestCase&gt; element into the data object that the fixture's Execute reads.
    /// </summary>
    internal static class TestInputFactory
    {
        private const int StringArrayRepresentation = (int)Type.STRINGARRAY;

        public static IDataObject Create(XmlElement testCase)
        {
            IDataObject input = (IDataObject)Broker.GetBroker(null).CreateInstance("IDataObject");
            ((IPkgDataObject)input).Init("TestInput", null);
            // Each attribute gets the DICOM representation LO, passed as its index in the
            // library's table of representation names.
            int vr = Array.IndexOf(DicomValueRepresentationStrings.dicomVRStrings, "LO");
            foreach (XmlElement attribute in testCase.SelectNodes("Attribute"))
            {
                string tag = attribute.GetAttribute("Tag");
                // A 0x prefix is optional, so 8001000B and 0x8001000B give the same tag; a tag
                // that is not hex makes uint.Parse throw, which BuildFrom reports as a test that
                // cannot run.
                if (tag.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                    tag = tag.Substring(2);
                XmlNodeList valueNodes = attribute.SelectNodes("Value");
                string[] values = new string[valueNodes.Count];
                for (int i = 0; i < values.Length; i++)
                    values[i] = valueNodes[i].InnerText;
                input.SetString(uint.Parse(tag, NumberStyles.HexNumber), StringArrayRepresentation, vr, values);
            }
            return input;
        }
    }
}
