#region EBIIPMHDOIPMSDOReadWriteAccessSetGetTypeTestCase3

#region Using directives

using System;

using NUnit.Framework;

using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;

using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;

using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Base.Foundation.ToolKit;
using Zentevik.EvvaVex.Private.Tests.Framework;
#endregion

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
	/// <summary>
	/// This tests the Get methods of a HDO with a combined tag that is not present in the HDO.
	/// Step 1:Read the input params from the xml 
	/// a. The name of the bundle 
	/// b. hdoDosType
	/// c. the two parts of the combined tag
	/// Step 2:Execute the test case
	/// a.) Create a data dictionary from the bundle.
	/// b.) Create a HDO object and initialise it with the dos type and the dictionary.
	/// c.) Invoke all get methods with the combined tag and verify that each returns null.
	/// </summary>
	[TestFixture]
	public class HDOIPMSDOReadWriteAccessSetGetTypeTestCase3: CompSubtest
	{
		/// <summary>
		/// Broker object
		/// </summary>
		IBroker contextBroker;

		/// <summary>
		/// Bundle name 
		/// </summary>
		string dataObjectProperty;

		/// <summary>
		/// Dos type
		/// </summary>
		string dOType;

		/// <summary>
		/// combined tag Z
		/// </summary>
		int tagZ;

		/// <summary>
		/// HDO object of the hdoType defined in the bundle
		/// </summary>
		IHierarchicalDataObject hDO;

		/// <summary>
		/// Initializes all variables used in this class and the other test cases
		/// </summary>
		/// <param name="testInput">contains input test parameters read from xml</param>
		public void Init(IDataObject testInput)
		{
			//assign DICOM broker
			contextBroker = Broker.GetBroker( "DICOM" );
			// Parameters come as one string array and are used by position: bundle name, DOS type,
			// then the high and low hex parts of the combined tag. An array with fewer than four
			// elements makes the indexing below throw IndexOutOfRangeException.
			string []tmp = testInput.GetString( 0x8001000b );

			// A missing array is reported with its own message here, not as a
			// NullReferenceException at the first index.
			if( tmp == null )
			{
				TestLog.LogInfo("Test data input param null!!");
				throw new Exception("Test data input param null!!");
			}

			TestLog.LogInfo( "Input = " + string.Join( ", ", tmp ) ); //shows input parameters
			dataObjectProperty = tmp[ 0 ];
			dOType = tmp[ 1 ];
			// Convert.ToInt32 with base 16 accepts a leading "0x", so the input must hold bare hex
			// digits. A value already written as "0x0010" becomes "0x0x0010" and throws
			// FormatException.
			int highPart = Convert.ToInt32("0x" + tmp[2], 16);
			int lowPart = Convert.ToInt32("0x" + tmp[3], 16);
			// The high part fills the upper 16 bits and the masked low part is added below it. For
			// example, high "0010" gives 0x00100000 before the low part is added. A high part of
			// 0x8000 or more shifts into the sign bit and makes tagZ negative. The (uint) casts at
			// the getter calls turn that back into the same 32-bit pattern.
			tagZ = (highPart << 16) + ( lowPart & Constants.MASK_16LSB);
		}

		/// <summary>
		/// <pre>
		/// -Call Init  
		/// -create HDO object
		/// -use Init to initialise it with the DataObject created from the bundle
		/// -Use the get methods with the Combined tag z and hooe all the methods do not execute
		/// </pre>
		/// </summary>
		/// <param name="testInput">contains input test parameters read from xml</param>
		[DataObjectTestAttribute(TargetXmlFiles = new string[] 
		{"Tests\\Base\\Alpha\\Component\\Properties\\CompTestInput.xml",
		 "Tests\\Base\\Alpha\\Component\\Properties\\DataObjectInput.xml"})]
		public void Execute(IDataObject testInput)
		{

			//call Init		
			Init(testInput);

			// Init is called before this try, so its exceptions propagate without the "Test
			// Failed!!" log. Any exception raised inside is logged once in the catch below and
			// rethrown unchanged.
			try
			{
				TestLog.LogInfo("Starting execution of HDOIPMSDOReadWriteAccessSetGetTypeTestCase3...");
				
				IDataDictionary lDataDictionary;				
				try
				{
					// Only InitializationException is wrapped with the bundle name. Any other
					// exception, including a failed cast of contextBroker to Broker, reaches the
					// outer catch as it is.
					lDataDictionary = CompTestUtil.CreateDictionary((Broker) contextBroker, dataObjectProperty);
				}
				catch(InitializationException e)
				{
					//Logging of the exception specific to a test case is done in the respective test case
					//only, in the catch block
					string error = "Error creating dictionary from bundle " +  dataObjectProperty + ". Exception: " + e.Message;
					TestLog.LogInfo( error );
					throw new Exception( error, e );
				}

				try
				{

					//create HDO object
					hDO = ( IHierarchicalDataObject) contextBroker.CreateInstance( "IHierarchicalDataObject" );
				}
				catch(BrokerObjectCreationException exp)
				{
					TestLog.LogInfo("BrokerObjectCreationException forHDO object!!");
					throw new Exception("BrokerObjectCreationException!!", exp);
				}
				TestLog.LogInfo("HDO object created");
				try
				{
					//HDO object is initialized with the DataObject created from the dataobject
					IPkgDataObject m_IPkgDataObject = (IPkgDataObject)hDO;
					// The HDO must be initialised before any getter call. If the broker's object
					// does not implement IPkgDataObject, the cast throws InvalidCastException,
					// which this FailException catch does not handle.
					m_IPkgDataObject.Init(dOType,lDataDictionary);
				}

				catch(FailException exp)
				{
					TestLog.LogInfo("FailException in init method" + exp.Message+ "!!");
					throw new Exception(exp.Message+ "!!", exp);
				}
				TestLog.LogInfo("HDO initialized");

				//try for all get methods for exception, when tag array 'tagZ' not present in HDO 
				TestLog.LogInfo("Check all get methods for exception when tag 'tagZ' doesn't exist in HDO");
				// Passes only if the combined tag from the input is absent from the HDO, so that
				// every getter returns null.
				CheckExceptionWhenTagNotPresent();
				
			}

			catch(Exception)
			{
				TestLog.LogError("Test Failed!!");
				throw;

			}					

		}
		
		/// <summary>
		/// Test for FailException when tag not present in the Data Object
		/// </summary>
		public virtual void CheckExceptionWhenTagNotPresent()
		{

			//Test get methods with the combined tag data,when the tag array not present in the HDO
			//Get methods do not execute (i.e.throw exception) when the tag array not present in the HDO
			//IPkgReadOnlyAccess

			TestLog.LogInfo("Check getByte method for null value");
			// Each flag becomes true only when its getter returns null. A FailException or a
			// non-null array leaves it false. Each getter has its own try, so all of them run and
			// are logged before the single verdict at the end.
			bool isFailExceptionForMethodByte = false;
			byte[] value = null;
			
			// A FailException is logged and swallowed so the remaining getters still run; it
			// counts as a failure only through the flag. Exceptions of other types are not caught
			// and end the check at this getter.
			try
			{
				value = hDO.GetByte((uint)tagZ);
				if ( value == null )
				{ 
					TestLog.LogInfo( "Valid Null, " + "tagZ, " + "getByte method" );
					isFailExceptionForMethodByte = true; 
				}
			}
			catch (  FailException  )
			{ 
				TestLog.LogInfo( "Invalid FailException, " +"HDOalready initialised, "+ "getByte method!!" );
			}

			TestLog.LogInfo("Check getShort method for null value");
			bool isFailExceptionForMethodShort = false;
			short[] shorts = null;
			
			try
			{
				shorts = hDO.GetInt16((uint)tagZ);
				if ( shorts == null )
				{ 
					TestLog.LogInfo( "Valid Null, " + "tagZ, " + "getShort method" );					
					isFailExceptionForMethodShort  = true;
				}
			}
			catch (  FailException  )
			{ 
				TestLog.LogInfo( "Invalid FailException, " +"HDO already initialised,"+ "getShort method!!" );
			}  

			TestLog.LogInfo("Check getUnsignedShort method for null value");
			bool isFailExceptionForMethodUnsignedShort = false;
			//get the array of unsignedshort valuues
			ushort[] unsignedShorts = null;
			
			try
			{
				unsignedShorts = hDO.GetUInt16((uint)tagZ);
				if ( unsignedShorts == null )
				{ 
					TestLog.LogInfo( "Valid Null, " + "tagZ, " + "getUnsignedShort method" );					
					isFailExceptionForMethodUnsignedShort  = true;
				}
			}
			catch (  FailException  )
			{ 
				TestLog.LogInfo( "Invalid FailException, " +"HDO already initialised," + "getUnsignedShort method!!" );
			}  

			TestLog.LogInfo("Check getLong method for null value");
			bool isFailExceptionForMethodLong = false;
			//get the array of Int32 valuues
			int[] longs = null;
			
			try
			{
				longs = hDO.GetInt32((uint)tagZ);
				if ( longs == null )
				{ 
					TestLog.LogInfo( "Valid Null, " + "tagZ, " + "getLong method" );
					isFailExceptionForMethodLong  = true;
				}
			}
			catch (  FailException  )
			{
				TestLog.LogInfo( "Invalid FailException, " +"HDO already initialised,"+ "getLong method!!" );
			}  

			TestLog.LogInfo("Check getUnsignedLong method for null value");
			bool isFailExceptionForMethodUnsignedLong = false;
			uint[] unsignedLongs = null;
			
			try
			{
				unsignedLongs = hDO.GetUInt32((uint)tagZ);
				if ( unsignedLongs == null )
				{ 
					TestLog.LogInfo( "Valid Null, " + "tagZ, " + "getUnsignedLong method," );
					isFailExceptionForMethodUnsignedLong  = true;
				}
			}
			catch (  FailException  )
			{ 
				TestLog.LogInfo( "Invalid FailException, " +"HDO already initialised,"+ "getUnsignedLong method!!" );
			}   

			TestLog.LogInfo("Check getHyper method for null value");
			bool isFailExceptionForMethodHyper = false;
			long[]hypers = null;
			
			try
			{
				hypers = hDO.GetInt64((uint)tagZ);
				if ( hypers == null )
				{ 
					TestLog.LogInfo( "Valid Null, " + "tagZ, " + "getHyper method" );					
					isFailExceptionForMethodHyper = true;
				}
			}
			catch (  FailException  )
			{ 
				TestLog.LogInfo("Invalid FailException, " +"HDO already initialised,"+ "getHyper method!!" );
			}

			TestLog.LogInfo("Check getFloat method for null value");
			bool isFailExceptionForMethodFloat = false;
			float []floats = null;
			
			try
			{
				floats = hDO.GetSingle((uint)tagZ);
				if ( floats == null )
				{ 
					TestLog.LogInfo( "Valid Null, " + "tagZ, " + "getFloat method" );
					isFailExceptionForMethodFloat = true;
				}
			}
			catch (  FailException  )
			{ 
				TestLog.LogInfo( "Invalid FailException, " +"HDO already initialised,"+ "getFloat method!!" );
			}
    
			TestLog.LogInfo("Check getDouble method for null value");
			bool isFailExceptionForMethodDouble = false;			
			double []doubles = null;
			
			try
			{
				doubles = hDO.GetDouble((uint)tagZ);
				if ( doubles == null )
				{ 
					TestLog.LogInfo( "Valid Null, " + "tagZ, " + "getDouble method" );
					isFailExceptionForMethodDouble = true;
				}
			}
			catch (  FailException  )
			{
				TestLog.LogInfo( "Invalid FailException, " + "HDO already initialised,"+ "getDouble method!!" );
			}

			TestLog.LogInfo("Check getString method for null value");
			bool isFailExceptionForMethodString = false;
			string[] strings = null;
			
			try
			{
				strings = hDO.GetString((uint)tagZ);
				if ( strings == null )
				{ 
					TestLog.LogInfo( "Valid Null, " + "tagZ, " + "getString method" );
					isFailExceptionForMethodString = true;
				}
			}
			catch (  FailException  )
			{ 
				TestLog.LogInfo( "Invalid FailException, " +"HDO not yet initialised,"+ "getString method!!" );
			}
			
			TestLog.LogInfo("Check getDataROID method for null value");
			bool isFailExceptionForMethodDataROID = false;
			string[] dataROIDs = null;
			
			try
			{
				dataROIDs = hDO.GetDataROID((uint)tagZ);
				if ( dataROIDs == null )
				{ 
					TestLog.LogInfo( "Valid Null, " + "tagZ, " + "getDataROID method" );
					isFailExceptionForMethodDataROID = true;
				}
			}
			catch (  FailException  )
			{ 
				TestLog.LogInfo( "Invalid FailException, " + "HDO already initialised,"+ "getDataROID method!!" );
			}
			
			TestLog.LogInfo("Check getDataObject method for null value");
			bool isFailExceptionForMethodDataObject = false;
			IDataObject[] dataObject = null;
			
			try
			{
				dataObject = hDO.GetDataObject((uint)tagZ);
				if ( dataObject == null )
				{ 
					TestLog.LogInfo( "Valid Null, " + "tagZ, " + "getDataObject method" );
					isFailExceptionForMethodDataObject = true;
				}
			}
			catch (  FailException  )
			{ 
				TestLog.LogInfo( "Invalid FailException, " +"HDO already initialised,"+ "getDataObject method!!" );
			}
	
			TestLog.LogInfo("Check getBulkData method for null value");
			bool isFailExceptionForMethodBulkData = false;
			
			try
			{
				IBulkData[] bulkData = hDO.GetBulkData((uint)tagZ);
				if ( bulkData == null )
				{ 
					TestLog.LogInfo( "Valid Null, " + "tagZ, " + "getBulkData method" );
					isFailExceptionForMethodBulkData = true;
				}
			}
			catch (  FailException  )
			{ 
				TestLog.LogInfo( "Invalid FailException, " +"HDO already initialised,"+ "getBulkData method!!" );
			}  

			//Write out warnings for valid null values and check whether valid null value got for all the methods
			if( ! isFailExceptionForMethodByte ) 
			{ 
				TestLog.LogInfo( "Valid Null Value  not got for getByte method!!" );
			}
			if( ! isFailExceptionForMethodShort ) 
			{ 
				TestLog.LogInfo( "Valid Null Value  not got for getShort method!!" );
			}
			if( ! isFailExceptionForMethodUnsignedShort ) 
			{ 
				TestLog.LogInfo( "Valid Null Value  not got for getUnsignedShort method!!" );
			}
			if( ! isFailExceptionForMethodLong ) 
			{ 
				TestLog.LogInfo( "Valid Null Value  not got for getLong method!!");
			}
			if( ! isFailExceptionForMethodUnsignedLong ) 
			{ 
				TestLog.LogInfo( "Valid Null Value  not got for getUnsignedLong method!!" );
			}
			if( ! isFailExceptionForMethodHyper ) 
			{ 
				TestLog.LogInfo( "Valid Null Value  not got for getHyper method!!" ); 
			}
			if( ! isFailExceptionForMethodFloat ) 
			{ 
				TestLog.LogInfo( "Valid Null Value  not got for getFloat method!!" ); 
			}
			if( ! isFailExceptionForMethodDouble ) 
			{ 
				TestLog.LogInfo( "Valid Null Value  not got for getDouble method!!" ); 
			}
			if( ! isFailExceptionForMethodString ) 
			{ 
				TestLog.LogInfo( "Valid Null Value  not got for getString method!!" );
			}
			if( ! isFailExceptionForMethodDataROID ) 
			{ 
				TestLog.LogInfo( "Valid Null Value  not got for getDataROID method!!" );
			}
			if( ! isFailExceptionForMethodDataObject ) 
			{ 
				TestLog.LogInfo( "Valid Null Value  not got for getDataObject method!!" );
			}
			if( ! isFailExceptionForMethodBulkData ) 
			{ 
				TestLog.LogInfo( "Valid Null Value  not got for getBulkData method!!" );
			}

			// Fails if any getter did not return null. The message does not say which one, but the
			// per-getter lines logged above do.
			if (!isFailExceptionForMethodByte|| !isFailExceptionForMethodShort || !isFailExceptionForMethodUnsignedShort
				|| !isFailExceptionForMethodLong|| !isFailExceptionForMethodUnsignedLong|| 
				!isFailExceptionForMethodHyper || !isFailExceptionForMethodFloat || !isFailExceptionForMethodDouble ||
				!isFailExceptionForMethodString || !isFailExceptionForMethodDataROID ||
				!isFailExceptionForMethodDataObject|| !isFailExceptionForMethodBulkData )
			{
				//valid null value not got in atleast one method
				throw new Exception( "Valid Null Value not got!!" );
			}
			TestLog.LogInfo("Tag Not Present checking passed");
		}

		/// <summary>
		/// Nullify unused objects to ensure garbage collection can collect them.
		/// </summary>
		[TearDown]
		public void CleanUp()
		{
			// Runs after each test. Execute creates a new HDO on each run, so dropping the
			// reference here keeps one HDO from being shared between data rows.
			hDO = null;
		}


	}//End of Class HDOIPMSDOReadWriteAccessSetGetTypeTestCase3
}//End of namespace 
#endregion EBIIPMHDOIPMSDOReadWriteAccessSetGetTypeTestCase3. 
