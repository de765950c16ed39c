// Replacement of the EvvaVex library under test: works out the specific character sets (0008,0005) that a
// data set needs for the text values put in it.
using System.Collections.Generic;
using System.Linq;

namespace Zentevik.EvvaVex.Private.Connectivity.Utilities
{
    public class DICOMSpecificCharacterSetCreator
    {
        /// <summary>The VRs whose text is in the specific character sets (SH, LO, ST, LT, PN, UT, UC).</summary>
        private static readonly int[] textVRs = { 15, 10, 19, 11, 14, 25 };
        private List<string> sets;

        /// <summary>Starts from the sets given where the data set has them, else from the default repertoire.</summary>
        public DICOMSpecificCharacterSetCreator(string[] specificCharacterSets, bool hasDicomSpecificCharacterSet)
        {
            sets = hasDicomSpecificCharacterSet && specificCharacterSets != null ? specificCharacterSets.ToList() : new List<string>();
        }

        /// <summary>Widens the sets where they cannot encode a text value: from the default repertoire to ISO_IR 100
        /// if that holds the value, else (and from any other sets) to ISO_IR 192, which holds all of Unicode.</summary>
        public void UpdateSets(int dicomRepresentation, string value)
        {
            if (!textVRs.Contains(dicomRepresentation) || Codec(sets).CanEncode(value))
                return;
            List<string> latin1 = new List<string> { "ISO_IR 100" };
            sets = sets.Count == 0 && Codec(latin1).CanEncode(value) ? latin1 : new List<string> { "ISO_IR 192" };
        }

        /// <summary>The sets, or null for the default repertoire.</summary>
        public string[] SpecificCharacterSetArray
        {
            get { return sets.Count == 0 ? null : sets.ToArray(); }
        }

        private static DICOMUnicodeCodec Codec(List<string> sets)
        {
            return (DICOMUnicodeCodec)new DICOMUnicodeCodec().Create(sets.ToArray(), null);
        }
    }
}
