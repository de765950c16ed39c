using System;
using System.Collections;

using NUnit.Framework;
using System.Collections.Generic;

using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Base.Utilities.Marshalling;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Sub tests with any of the DORLELIO 2.0 Base Alpha component, this class represents a generic abstract level of bundling testcases.
    /// </summary>
    public abstract class CompSubtest
    {
        #region Methods

        /// <summary>
        /// Performs initialization of a DataObject with mandatory attributes whose values are some dummy values.
        /// <para>Assumes that the DataObject will know how to create the data object if caller passes an empty DataObject</para>
        /// </summary>
        /// <param name="dataObject">Empty or partially initialized DataObject</param>
        /// <param name="dataDictionary">DataDictionary that captures the mandatory attributes</param>
        /// <returns>'true' if the mandatory attributes were set with some values
        /// 'false' otherwise
        /// </returns>
        public static bool LoadMandatoryAttributes(IDataObject dataObject, IDataDictionary dataDictionary)
        {
            IDataObjectTypeDefinition def;

            String dataObjectType = dataObject.Type;
            #region Note on Dictionary Index
            //The DataObject cannot be initialized incase the specified type is not 
            //listed in the dictionary index even if there are templates defined
            #endregion
            if (dataDictionary != null && dataObjectType != null)
            {
                try
                {
                    // A null definition is treated the same as an unknown type.
                    def = dataDictionary.GetObjectTypeDefinition(dataObjectType);

                    if (def == null)
                    {
                        throw new NotPresentException();
                    }
                }
                catch (NotPresentException)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            if (def == null)
            {
                return false;
            }

            // An empty attribute list sets nothing and still returns true.
            IList attrDef = def.AttributeDefinitions;

            int attrCount = attrDef.Count;
            for (int index = 0; index < attrCount; index++)
            {
                IDataAttributeDefinition dad = (IDataAttributeDefinition)attrDef[index];

                uint attrTag = dad.Tag;

                try
                {
                    // Only ObjectKey and Mandatory attributes get a value, which is null, set with
                    // the definition's own representations. Conditional and any other
                    // mandatoriness are left unset.
                    switch (def.GetMandatoriness(attrTag))
                    {
                        case (int)MandatorinessType.ObjectKey:
                        case (int)MandatorinessType.Mandatory:
                            try
                            {
                                dataObject.
                                    SetAttributeValue(attrTag,
                                    dad.Representation,
                                    dad.DICOMRepresentation,
                                    null);
                            }
                            catch (FailException)
                            {
                                // A false return does not roll back attributes already set in
                                // earlier iterations, so dataObject may be partly filled.
                                return false;
                            }
                            break;
                        case (int)MandatorinessType.Conditional:
                        default:
                            break;
                    }
                }
                catch (NotPresentException)
                {
                    // NotPresentException from GetMandatoriness aborts the same way, again leaving
                    // earlier attributes in place.
                    return false;
                }
            }
            return true;
        }

        #endregion
        
        #region Test Attributes
        protected internal const int defaultTimeout = 300000;

        #endregion
    }

}
