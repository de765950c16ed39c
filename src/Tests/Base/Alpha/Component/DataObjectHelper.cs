/*
 * Test helpers for data objects. CreateDataObject obtains an instance from the broker, initializes
 * it with a type and a dictionary, and loads its mandatory attributes. CompareDataObjects decides
 * equality in stages and returns false at the first difference: runtime type, attribute count, tag
 * arrays in order, values per tag, and finally the tags of the attribute lists by position.
 */
using System.Collections;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Utilities.DataDictionaryIndexCollections;
using Zentevik.EvvaVex.Private.Base.Utilities.FileSystemUtilities;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.MessageEncoding;
using DorlelioBD = Zentevik.EvvaVex.Private.Base.Utilities.BuildDetails;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	public class DataObjectHelper
	{
		/// <summary>
		/// Returns null if the broker cannot create the object, so callers must check for null;
		/// other exceptions propagate. Init must run before LoadMandatoryAttributes.
		/// </summary>
		public static IDataObject CreateDataObject(string       dataObjectType, IDataDictionary dataDictionary)
		{
			IDataObject dataObject;
			try
			{
				dataObject = (IDataObject) Broker.GetBroker(null).CreateInstance("IDataObject");
			}
			catch(BrokerObjectCreationException)
			{
				return null;
			}
			
			((IPkgDataObject)dataObject).Init(dataObjectType, dataDictionary);
			CompSubtest.LoadMandatoryAttributes(dataObject, dataDictionary);
			return dataObject;
		}
		
		
		
		
		
		
		public static bool CompareDataObjects(IDataObject dataObject1, IDataObject dataObject2)
		{
  
			try
			{
				// Objects of different runtime types are never equal.
				if (dataObject1.GetType() != dataObject2.GetType())
				{
					return false;
				}
				
				int noAttr1 = dataObject1.NumberOfAttributes;
				int noAttr2 = dataObject2.NumberOfAttributes;
				if (noAttr1 != noAttr2)
				{
					return false;
				}
				
				uint[] attrTags1 = new uint[noAttr1];
				uint[] attrTags2 = new uint[noAttr2];
				int[] numberOfAttrRead = new int[1];
				int[] numberOfAttrWritten = new int[1];
				
				attrTags1 = dataObject1.AttributeTags;
				attrTags2 = dataObject2.AttributeTags;
				
				int attrLength1 = attrTags1.Length;
				int attrLength2 = attrTags2.Length;
				
				if ((attrLength1 != attrLength2) || (numberOfAttrRead[0] != numberOfAttrWritten[0]))
				{
					return false;
				}
				
				// Tags are compared by position, so the same tags in a different order count as
				// different.
				for (int i = 0; i < attrTags1.Length; i++)
				{
					if (attrTags1[i] != attrTags2[i])
					{
						return false;
					}
				}
				
				try
				{ 
					for (int i = 0; i < attrTags1.Length; i++)
					{
						
						
						
						// attrTags1 serves as the key for both objects because the loop above
						// proved both tag arrays identical. Values are compared with the !=
						// operator on whatever GetAttributeValue returns.
						if (dataObject1.GetAttributeValue(attrTags1[i]) != dataObject2.GetAttributeValue(attrTags1[i]))
						{
							return false;
						}
					}
				}
				catch (NotPresentException)
				{
					// A tag whose value is not present on either side makes the objects unequal.
					return false;
				}
				
				IList attrCollection1 = dataObject1.Attributes;
				IList attrCollection2 = dataObject2.Attributes;
				IDataAttribute dataAttribute1, dataAttribute2;
				for (int i = 0; i < attrCollection1.Count; i++)
				{
					dataAttribute1 = (IDataAttribute) attrCollection1[i];
					dataAttribute2 = (IDataAttribute) attrCollection2[i];
					
					
					
					if (dataAttribute1.Tag != dataAttribute2.Tag)
					{
						return false;
					}
				}
			}
			catch (FailException)
			{
				
				// Only FailException is turned into false; null arguments and other exceptions
				// propagate to the caller.
				return false;
			}
			return true;
		}
	}
}
