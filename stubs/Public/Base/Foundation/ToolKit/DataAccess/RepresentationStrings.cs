// Replacement of the EvvaVex library under test: the names of the value representations and of the mandatoriness values, indexed by their numbers.
namespace Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess
{
    public static class DicomValueRepresentationStrings
    {
        public static readonly string[] dicomVRStrings =
        {
            "AE", "AS", "AT", "CS", "DA", "DS", "DT", "FL", "FD", "IS", "LO", "LT", "OB", "OW",
            "PN", "SH", "SL", "SQ", "SS", "ST", "TM", "UI", "UL", "UN", "US", "UT", "OF", "OL",
        };
    }

    /// <summary>The DICOM value representations, numbered as in dicomVRStrings.</summary>
    public enum DicomValueRepresentation
    {
        AE, AS, AT, CS, DA, DS, DT, FL, FD, IS, LO, LT, OB, OW, PN, SH, SL, SQ, SS, ST, TM, UI, UL, UN, US, UT, OF, OL,
    }

    public static class DORLELIOValueRepresentationStrings
    {
        public static readonly string[] dorlelioVRInterfaceStrings =
        {
            "IByteArray", "IInt16", "IInt16Array", "IUInt16", "IUInt16Array", "IInt32", "IInt32Array",
            "IUInt32", "IUInt32Array", "IInt64", "IInt64Array", "ISingle", "ISingleArray", "IDouble", "IDoubleArray",
            "IString", "IStringArray", "IDataROID", "IDataROIDArray", "IDataObject", "IDataObjectArray", "IBulkData",
        };
    }

    public static class MandatorinessStrings
    {
        /// <summary>The names of the MandatorinessType values, indexed by their numbers.</summary>
        public static readonly string[] dataTypeStrings = { "ObjectKey", "Mandatory", "Conditional", "Optional" };
    }
}
