/*
 * Holds the shared step that copies one test data row into an attribute definition, used by the
 * derived test cases. InitializeDAD reads the row in a fixed order and writes each value through
 * IDataAttributeDefinitionModify, so the instance passed in must implement that interface.
 */
using System;
using System.Xml.XPath;

using NUnit.Framework;

using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.DataAccess;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.Marshalling;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Sub tests with any of the DORLELIO 2.0 Base Alpha component, this class represents a generic
	/// data attribute definition sub test level of bundling testcases.
    /// </summary>
    public abstract class DataAttributeDefinitionSubTest
    {
        /// <summary>
        /// Arranges the input data in the correct order
        /// to enable DAD creation
        /// </summary>
        public virtual IDataAttributeDefinition 
            InitializeDAD(string[] inputData, IDataAttributeDefinition dad)
        {
            // Seven entries are read in order; a shorter row throws IndexOutOfRangeException and
            // extra entries are ignored.
            int index = 0;
            ((IDataAttributeDefinitionModify)dad).Name                = inputData[index++];
            // Group and element are hex text; the remaining four entries are parsed as decimal.
            int  tagGroup           = Convert.ToInt32(inputData[index++], 16);
            int  tagElement         = Convert.ToInt32(inputData[index++], 16);
            // For group "0010" the shift gives 0x00100000, and the masked element fills the lower
            // 16 bits.
            int tag                 = (tagGroup << 16) + (tagElement & Constants.MASK_16LSB);
            ((IDataAttributeDefinitionModify)dad).Tag                 = (uint)tag;
            ((IDataAttributeDefinitionModify)dad).DICOMRepresentation = Int32.Parse(inputData[index++]);
            ((IDataAttributeDefinitionModify)dad).Representation      = Int32.Parse(inputData[index++]);
            ((IDataAttributeDefinitionModify)dad).MinMultiplicity     = Int32.Parse(inputData[index++]);
            ((IDataAttributeDefinitionModify)dad).MaxMultiplicity     = Int32.Parse(inputData[index++]);
            // Returns the same instance it was given, now modified.
            return dad;
        }
        #region Test Attributes
        protected internal const int timeOut = 30000;
        protected internal string[] tds;

        #endregion
    }
}
