/*
 * A property bundle that holds the data dictionary index file path under "dataDictionaryIndexFile"
 * and an array of recognition code definition files under "recognitionCodeDefinitionFile". The
 * initialized flag makes InitializeContents fill these entries only on its first call.
 */
namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component 
{
    using Zentevik.EvvaVex.Private.Base.Utilities.Collections;

    public class DICOMNetworkDataDictionaryBundle : PropertyBundle
	{
		private const string DATA_DICTIONARY_INDEX_FILE = "Tests/Base/Alpha/Component/Properties/DICOMNetworkDataDictionaryIndex.apf";

		private static readonly string[] RECOGNITION_CODE_DEFS = { "Dicom/DICOMRecognitionCodeDefinition.apf" };
		private bool initialized = false;

		public override void InitializeContents()
		{
			if (!initialized)
			{
				this["dataDictionaryIndexFile"] = DATA_DICTIONARY_INDEX_FILE;
				this["recognitionCodeDefinitionFile"] = RECOGNITION_CODE_DEFS;
				initialized = true;
			}
		}
	}
}
