using System;

using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;

using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Interfaces.Dicom.DataAccess;
using Zentevik.EvvaVex.Public.Exceptions;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Utility class for this area
    /// </summary>
    public class CompTestUtil
    {
        /// <summary>
        /// Create an attribute definition dictionary based on the configuration
        /// (indexFile and recognitionCodeDefinitionFile attributes are required)
        /// in the current configuration hive [every consumer area can have it's own hives based on namespace]
        /// It is assumed that the current broker context has been set appropriately
        /// (and hope that it isn't changed until the component tests are complete)
        /// </summary>
        public static IDataDictionary CreateDictionary(IBroker contextBroker, string propertyBundleName)
        {
            IDataDictionary dataDictionary = null;

            try
            {
                // Creation failure is rethrown as InitializationException so callers handle a
                // single exception type.
                dataDictionary = (IDataDictionary)contextBroker.
                    CreateInstance("DataDictionary");
            }
            catch (BrokerObjectCreationException bocex)
            {
                String excMsg = "BrokerObjectCreationException during creation of dictionary: " + bocex.Message;
                TestLog.LogInfo(excMsg);
                throw new InitializationException(excMsg, bocex);
            }
            TestLog.LogInfo("Data dictionary object created");

            // The directory is fixed here. The bundle supplies only the index file and the
            // recognition code files.
            String defaultDirectory = @"Tests/Base/Alpha/Component/Properties/";//Default as per tests

            PropertyBundle env = PropertyBundle.GetBundle(propertyBundleName);

            // These casts run outside the try, so a value of another type throws
            // InvalidCastException unwrapped.
            String dictionaryIndex = (String)env["dataDictionaryIndexFile"];
            String[] recCodeDictionary = (String[])env["recognitionCodeDefinitionFile"];

            try
            {
                // Both branches are gated on recognition code files being present. Without them
                // the dictionary is returned uninitialized, even for the non-DICOM path that never
                // uses them.
                if ((recCodeDictionary != null) && (recCodeDictionary.Length > 0))
                {
                    // Only the DICOM dictionary receives the recognition code files.
                    if (dataDictionary is IDICOMDataDictionary)
                    {
                        ((IDICOMDataDictionaryModify)dataDictionary).InitDICOM(defaultDirectory, dictionaryIndex, recCodeDictionary, null, null);
                    }
                    else
                    {
                        /* In case of DORLELIO data dictionary support tag group and local element mapping which is required for
                         * any test case which requires TestDataObject
                         */
                        ((IDataDictionaryModify)dataDictionary).Init(defaultDirectory, dictionaryIndex, null, true);
                    }
                }
            }
            catch (Exception ex)
            {
                String excMsg = "Error during initialization of dictionary: " + ex.Message;
                TestLog.LogInfo(excMsg);
                throw new InitializationException(excMsg, ex);
            }
            TestLog.LogInfo("Data dictionary object initialized");

            return dataDictionary;
        }

        /// <summary>
        /// Another overload that makes creation simpler
        /// Broker context creation/creation is left to caller as creation of the dictionary
        /// may be done multiple tmes.
        /// </summary>
        /// <param name="brokerContextName"></param>
        /// <param name="propertyBundleName"></param>
        /// <returns></returns>
        public static IDataDictionary CreateDictionary(String brokerContextName, string propertyBundleName)
        {
            // The broker is looked up by name on every call, so a changed context affects later
            // dictionaries.
            IBroker ctxBroker = Broker.GetBroker(brokerContextName);

            return CreateDictionary(ctxBroker, propertyBundleName);
        }
    }
}
