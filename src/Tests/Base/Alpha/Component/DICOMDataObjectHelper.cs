/*
 * Builds data objects through the broker and compares two data objects structurally for tests.
 * CreateDataObject asks the broker of a context for an "IDataObject", initializes it with a type
 * and dictionary, and fills its mandatory attributes. CompareDataObjects checks attribute count,
 * then the tag set, then each value. It routes some representation codes to CompareArrComp and the
 * others to the value's own Compare. CompareArrComp recurses back into CompareDataObjects for
 * nested data object arrays, so whole trees are compared.
 */
namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component 
{
    using System;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
    using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Private.Base.Utilities.Collections;
    using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;

    public class DICOMDataObjectHelper
	{
		public static IDataObject CreateDataObject(String dataObjectType, IDataDictionary dataDictionary)
		{
			// Uses the "DEFAULT" broker context.
			return CreateDataObject(dataObjectType,dataDictionary, "DEFAULT");
		}

		public static IDataObject CreateDataObject(String dataObjectType, IDataDictionary dataDictionary, String context)
		{			
			IDataObject newObject;
			try
			{
				// A broker creation failure yields null instead of an exception, so callers must
				// check for null; other exceptions propagate.
				newObject = (IDataObject) Broker.GetBroker(context).CreateInstance("IDataObject");
			}
			catch (BrokerObjectCreationException)
			{
				return null;
			}

			((IPkgDataObject) newObject).Init(dataObjectType, dataDictionary);

			CompSubtest.LoadMandatoryAttributes(newObject,dataDictionary); 

			return newObject;
		}

		/// <summary>
		/// Returns false rather than throwing on FailException or NotPresentException; other
		/// exceptions still propagate to the caller.
		/// </summary>
		public static bool CompareDataObjects(IDataObject dataObject1, IDataObject dataObject2)
		{
			try 
			{
				/* Compare the number of attributes */
				int numDo1 = dataObject1.NumberOfAttributes;
				int numDo2 = dataObject2.NumberOfAttributes;
				// Different attribute counts end the comparison early.
				if (numDo1 != numDo2)
				{
					return false;
				}
				
				uint[] atTag1 = new uint[numDo1]; 
				uint[] atTag2 = new uint[numDo2];
                
				int[] group1 = new int[1];
				int[] group2 = new int[1];
                
				atTag1 = dataObject1.AttributeTags;
				atTag2 = dataObject2.AttributeTags;
                
				/* Compare all attribute tags */
				int tag1Number = atTag1.Length;
				int tag2Number = atTag2.Length;
                
				if (tag1Number != tag2Number ||group1[0] != group2[0])
				{
					return false;
				}
				// Tag order does not matter: every tag of the first object must appear somewhere
				// in the second. For example, {A,B} against {B,A} passes, while {A,B} against
				// {A,C} fails at B.
				for (int a = 0; a<atTag1.Length; a++)
				{
					bool flag = false;
					for (int b=0; b<atTag2.Length; b++)
					{
						if (atTag1[a] == atTag2[b])
						{
							flag = true;
						}
					}
					if(!flag)
						return false;
				}

				/* Compare attribute values */
					
				try
				{
					for (int c = 0; c < atTag1.Length; c++) 
					{
						// The representation code comes from the first object only; the second
						// object's value is fetched by the same tag.
						int vr = dataObject1.GetAttribute(atTag1[c]).DORLELIORepresentation;
							
                        switch (vr)
                        {
							// These codes get element-by-element comparison; every other code must
							// give CompareResult.Equal from Compare.
							case 0:
							case 2:
							case 4:
							case 6:
							case 8:
							case 10:
							case 12:
							case 14:
							case 16:
							case 20:
								if ( !CompareArrComp(dataObject1.GetAttributeValue(atTag1[c]), dataObject2.GetAttributeValue(atTag1[c])) )
								   return false;
								break;
							default:
								if ( dataObject1.GetAttributeValue(atTag1[c]).Compare(dataObject2.GetAttributeValue(atTag1[c])) != CompareResult.Equal )
								   return false; 
								break;
                        } 
					} 
				}
				catch (NotPresentException npe)
				{
					// A tag that cannot be read makes the objects unequal.
					return false; 
				}
			} 
			catch (FailException fe)
			{
				return false; 
			}
			return true;
		}
		
		/// <summary>
		/// Chooses the branch by the runtime type of value1 and casts value2 to the same interface.
		/// Capacity and element count must match before elements are compared in order. flag starts
		/// true only when both values are null, so a type not listed here yields false. For
		/// example, two int32 arrays of capacity 4 holding {1,2,3} and {1,2,4} give false at index
		/// 2.
		/// </summary>
		public static bool CompareArrComp(IDataAttributeValue value1, IDataAttributeValue value2)
		{     
			bool flag = value1 == null && value2 == null;

			if (value1 is IInt16Array)
			{
				if (((IInt16Array)value1).Capacity == ((IInt16Array)value2).Capacity)
				{
					if (value1.NrOfElements == value2.NrOfElements) 
					{
						int size1 = value1.NrOfElements;
						flag = true;
						for (int j =0; j<size1; j++)
						{
							if (((IInt16Array)value1)[j] !=((IInt16Array)value2)[j])
							{
								flag = false;
								break;
							}
						}
					}
				}
			}
			else if (value1 is IInt32Array)
			{	
				if (((IInt32Array)value1).Capacity == ((IInt32Array)value2).Capacity)
				{
					if (value1.NrOfElements == value2.NrOfElements) 
					{
						int size1 = value1.NrOfElements;
						flag = true;
						for (int j =0; j<size1; j++)
						{
							if (((IInt32Array)value1)[j] != ((IInt32Array)value2)[j])
							{
								flag = false;
								break;
							}
						}
					}
				}
			}

			else if (value1 is IInt64Array)
			{	
				if (((IInt64Array)value1).Capacity == ((IInt64Array)value2).Capacity)
				{
					if (value1.NrOfElements == value2.NrOfElements) 
					{
						int size1 = value1.NrOfElements;
						flag = true;
						for (int j =0; j<size1; j++)
						{
							if (((IInt64Array)value1)[j] != ((IInt64Array)value2)[j])
							{
								flag = false;
								break;
							}
						}
					}
				}
			}
			else if (value1 is IUInt32Array)
			{	
				if (((IUInt32Array)value1).Capacity == ((IUInt32Array)value2).Capacity)
				{
					if (value1.NrOfElements == value2.NrOfElements) 
					{
						int size1 = value1.NrOfElements;
						flag = true;
						for (int j =0; j<size1; j++)
						{
							if (((IUInt32Array)value1)[j] != ((IUInt32Array)value2)[j])
							{
								flag = false;
								break;
							}
						}
					}
				}
			}
				
			else if (value1 is IUInt16Array)
			{	
				if (((IUInt16Array)value1).Capacity == ((IUInt16Array)value2).Capacity)
				{
					if (value1.NrOfElements == value2.NrOfElements) 
					{
						int size1 = value1.NrOfElements;
						flag = true;
						for (int j =0; j<size1; j++)
						{
							if (((IUInt16Array)value1)[j] != ((IUInt16Array)value2)[j])
							{
								flag = false;
								break;
							}
						}
					}
				}
			}
			else if (value1 is IDataObjectArray)
			{	
				if (((IDataObjectArray)value1).Capacity == ((IDataObjectArray)value2).Capacity)
				{
					if (value1.NrOfElements == value2.NrOfElements)
					{
						int size1= value1.NrOfElements;
						flag = true;
						for (int j =0; j<size1; j++)
						{
							IDataObject do1 = ((IDataObjectArray)value1)[j];
							IDataObject do2 = ((IDataObjectArray)value2)[j];
							// Nested data objects are compared recursively with the full attribute
							// check.
							if (!CompareDataObjects(do1,do2))
							{
								flag = false;
								break;
							}
						}
					}
				}
			}
			else if (value1 is ISingleArray)
			{	
				if (((ISingleArray)value1).Capacity == ((ISingleArray)value2).Capacity)
				{
					if (value1.NrOfElements == value2.NrOfElements)
					{
						int size1 = value1.NrOfElements;
						flag = true;
						for (int j =0; j<size1; j++)
						{
							// Uses float !=, so a NaN element never equals another NaN and makes
							// the arrays unequal.
							if (((ISingleArray)value1)[j] != ((ISingleArray)value2)[j])
							{
								flag = false;
								break;
							}
						}
					}
				}
			}
			else if (value1 is IDoubleArray)
			{	
				if (((IDoubleArray)value1).Capacity == ((IDoubleArray)value2).Capacity)
				{
					if (value1.NrOfElements == value2.NrOfElements)
					{
						int size1 = value1.NrOfElements;
						flag = true;
						for (int j =0; j<size1; j++)
						{
							if (((IDoubleArray)value1)[j] != ((IDoubleArray)value2)[j])
							{
								flag = false;
								break;
							}
							flag = true;
						}
					}
				}
			}
			else if (value1 is IStringArray)
			{	
				if (((IStringArray)value1).Capacity == ((IStringArray)value2).Capacity)
				{
					if (value1.NrOfElements == value2.NrOfElements)
					{
						int size1 = value1.NrOfElements;
						flag = true;
						for (int j =0; j<size1 ; j++)
						{
							// string.CompareTo uses a culture-sensitive comparison; only a result
							// of 0 counts as equal.
							if (((IStringArray)value1)[j].CompareTo(((IStringArray)value2)[j])
								!=0)
							{
								flag = false;
								break;
							}
						}
					}
				}
			}
			else if (value1 is IDataROIDArray)
			{	
				if (((IDataROIDArray)value1).Capacity == ((IDataROIDArray)value2).Capacity)
				{ 
					if (value1.NrOfElements == value2.NrOfElements)
					{
						int size1 = value1.NrOfElements;
						flag = true;
						for (int j =0; j<size1; j++)
						{
							// ROID elements are equal only when CompareTo returns 0.
							if (((IDataROIDArray)value1)[j].CompareTo(((IDataROIDArray)value2)[j])
								!=0)
							{                                                    
								flag = false;
								break;
							}
						}
					}
				}
			}
            else if (value1 is IByteArray)
			{	
				if (((IByteArray)value1).Capacity == ((IByteArray)value2).Capacity)
				{
					if (value1.NrOfElements == value2.NrOfElements)
					{
                        int size1 = value1.NrOfElements;
                        flag = true;
						for (int j =0; j<size1; j++)
						{
							if (((IByteArray)value1)[j] != ((IByteArray)value2)[j])
							{
								flag = false;
								break;
							}
						}
					}
				}
			}
            return flag;
		}
	}
}
