/*
 * Checks a broker-created data object's getters before and after initialization against values
 * read from a data-driven input record. Execute calls Init first, which fills the fields with a
 * dictionary property name, an object type, an expected attribute count and two tags. Execute then
 * builds the dictionary and object and requires each getter to throw FailException while the
 * object is uninitialized. After Init and mandatory attributes are loaded, it checks the type,
 * count, attribute list and tag array against the type definition, expects tagP present and tagA
 * absent, and fails with a generic Exception at the first mismatch. TearDown drops the object and
 * dictionary.
 */
using System;
using NUnit.Framework;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using System.Collections;


namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{	
	///<summary> Component subtest for DataObject   
	///</summary>
	[TestFixture()]
	public class DOIPMSDOgetXXXTestCase: CompSubtest	
    {		
        /// <summary>
        /// Broker obtained by the name "DICOM" in Init; it creates both the dictionary and the
        /// object under test.
        /// </summary>
        private IBroker contextBroker;
        private string dataObjectProperty;
        /// <summary>
        /// Object type name passed to the object's Init and later compared with the Type the object
        /// reports.
        /// </summary>
        private string dOType;
        /// <summary>
        /// Expected attribute count after mandatory attributes are loaded; NumberOfAttributes must
        /// equal it exactly.
        /// </summary>
        private int attrNo;
        /// <summary>
        /// Packed tag that must be present after loading and that GetAttribute must return.
        /// </summary>
        private int tagP;
        /// <summary>
        /// Packed tag not defined for the type: HasAttribute must be false and GetAttribute must
        /// throw NotPresentException.
        /// </summary>
        private int tagA;
        private IDataObject dO;
        private IDataDictionary dD;

        public void Init (IDataObject testInput)
        {
            //read the input
            contextBroker= Broker.GetBroker("DICOM");
            // The input record is a string array read from a fixed key; a null result stops the
            // test, while fewer than seven entries end it with an index error.
            string []inputs= testInput.GetString(0x8001000B);
            if (null == inputs) { throw new Exception("Test data input param null!!");}
            TestLog.LogInfo("Input = " + string.Join(" ", inputs));
            // Entries in order are the dictionary property, the object type, the expected count,
            // then group and element hex digits for tagP and for tagA.
            dataObjectProperty = inputs[0];
            dOType = inputs[1];
            string strattrNo = inputs[2];
            // int.Parse throws on non-numeric text, so a bad count ends the test before any object
            // is made.
            attrNo = int.Parse(strattrNo);
            //group number is in the format "0010"
            //element number is in the format 0xxx.
            //Container variable used MUST be of type 'String'			
            string hexgrpNum = "0x" + inputs[3];//"0x" appended at the time of copy to avoid test case not passing				
            // The record holds bare hex digits, so "0x" is prefixed and parsed base 16; for group
            // "0010" this gives 16.
            int grpNum = System.Convert.ToInt32(hexgrpNum, 16);
            int elNum = System.Convert.ToInt32("0x" + inputs[4],16);//"0x" appended at the time of copy to avoid test case not passing		
            // The group fills the upper 16 bits and the masked element is added below it, so group
            // "0010" contributes 0x00100000.
            tagP = (grpNum << 16) + (elNum & Constants.MASK_16LSB);
            int grpNumA = System.Convert.ToInt32("0x" + inputs[5],16);//"0x" appended at the time of copy to avoid test case not passing				
            int elNumA = System.Convert.ToInt32("0x" + inputs[6],16);//"0x" appended at the time of copy to avoid test case not passing		
            // Same packing as tagP, built from the fifth and sixth entries.
            tagA = (grpNumA << 16) + (elNumA & Constants.MASK_16LSB);            
        }
						
		/// <summary>
		/// Data-driven test whose input records come from the two named XML files.
		/// </summary>
		[DataObjectTest( TargetXmlFiles = new String[]{@"Tests\Base\Alpha\Component\Properties\CompTestInput.xml", 
		@"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml"})]
		/// <summary>
		/// Testcase:IPMSDataObjectgetXXXTestCase
		/// The Unit Test case for checking following methods of DataObject object :
        /// GetType();GetNumberOfAttributes();GetAttributes();GetAttributeTags();HasAttribute();GetAttribute()
		/// </summary>
		public void Execute(IDataObject testInput)
		{
			// Init must run first because every later check reads the fields it sets.
			Init (testInput);
			try
			{
				TestLog.LogInfo("Starting execution of DataObjectIPMSDataObjectgetXXXTestCase...");
				string errMsg;
				//create dictionary as per the property
				try
				{
				 dD = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
				}
				catch(InitializationException ex)
				{
				 // A dictionary failure is logged and rewrapped so the outer handler reports the
				 // test as failed.
				 errMsg = "Error creating dictionary from bundle "+ dataObjectProperty +". Exception: " + ex.Message;
				 TestLog.LogInfo(errMsg);
				 throw new Exception(errMsg, ex);
				}
				//Create Object under test
				try
				{
					// The broker creates the object by interface name; the cast assumes it returns
					// an IDataObject.
					dO= (IDataObject)(contextBroker.CreateInstance("IDataObject"));
				}
				catch(BrokerObjectCreationException ex)
				{
					TestLog.LogInfo("BrokerObjectCreationException for DataObject object!!");
					throw new Exception("BrokerObjectCreationException!!", ex);
				}
				TestLog.LogInfo("DataObject object created");
				//check get methods for exception before init
				string logHdr = "Check get methods for exception before initialization of data object";
				TestLog.LogInfo(logHdr);
				//getNumberOfAttributes()
				TestLog.LogInfo("Check GetNumberOfAttributes() for exception");
				// Each getter is tried once before initialization; its flag turns true only when
				// FailException is thrown, and the flags are judged together afterwards.
				Boolean validExp1=false;
				try
				{
				  int noOfAttributesBeforeInit= dO.NumberOfAttributes;
				}
				catch(FailException)
				{
				 TestLog.LogInfo("Valid FailException, getNumberOfAttributes method");
				 validExp1=true;
				}
				//getAttributes()
				TestLog.LogInfo("Check GetAttributes() for exception");
				Boolean validExp2=false;
				try
				{
				  IList dataAttributesBeforeInit= dO.Attributes;
				}
				catch(FailException)
				{
				 TestLog.LogInfo("Valid FailException, getAttributes method");
				 validExp2=true;
				}
				//hasAttribute()
				TestLog.LogInfo("Check HasAttribute() for exception");
				Boolean validExp3=false;
				try
				{
				  dO.HasAttribute((uint)tagP);
				}
				catch(FailException)
				{
				 TestLog.LogInfo("Valid FailException, hasAttribute method");
				 validExp3=true;
				}
				//getAttributeTags()
				TestLog.LogInfo("Check GetAttributeTags() for exception");
				Boolean validExp4=false;
				// tags4Len only stores the array length so the assigned value is used.
				int []tags4Len={0};
				//To avoid array index out of bounds exception in case the getAttributeTags API does not throw the exception
				uint[] tagsBeforeInit= new uint[100];
				try
				{
				  tagsBeforeInit = dO.AttributeTags;
				  tags4Len[0]=tagsBeforeInit.Length; //just to avoid build warning
				}
				catch(FailException)
				{
				 TestLog.LogInfo("Valid FailException, getAttributeTags method");
				 validExp4=true;
				}
				//getAttribute()
				TestLog.LogInfo("Check GetAttribute() for exception");
				Boolean validExp5=false;
				IDataAttribute dataAttribute=null;
				try
				{
				  // A null return is turned into NotPresentException, which is logged as invalid
				  // and leaves validExp5 false.
				  dataAttribute = dO.GetAttribute((uint)tagP);
				  if (null == dataAttribute)
				  {
				   throw new NotPresentException();
				  }
  				}
				catch(FailException)
				{
				 TestLog.LogInfo("Valid FailException, getAttribute method");
				 validExp5=true;
				}
				catch(NotPresentException)
				{
				 TestLog.LogInfo("Invalid NotPresentException got for getAttribute method!!");
				}
				//getType()
				TestLog.LogInfo("Check GetType() for exception");
				Boolean validExp6=false;
				try
				{
				  String dOType1=dO.Type;
				}
				catch(FailException)
				{
				 TestLog.LogInfo("Valid FailException, getType method");
				 validExp6=true;
				}
				// Each missing exception is logged on its own before the combined check, so one
				// run reports all of them.
				if(validExp1 == false)
				{
					TestLog.LogInfo("Valid FailException not got for getNumberOfAttributes method!!");
				}			
				if(validExp2 == false)
				{
					TestLog.LogInfo("Valid FailException not got for getAttributes method!!");
				}
				if(validExp3 == false)
				{
					TestLog.LogInfo("Valid FailException not got for hasAttribute method!!");
				}
				if(validExp4 == false)
				{
					TestLog.LogInfo("Valid FailException not got for getAttributeTags method!!");
				}	
				if(validExp5 == false)
				{
					TestLog.LogInfo("Valid FailException not got for getAttribute method!!");
				}
				if(validExp6 == false)
				{
					TestLog.LogInfo("Valid FailException not got for getType method!!");
				}	
				// Non-short-circuit OR over plain flags; any false flag fails the test here,
				// before initialization is attempted.
				if(validExp1==false | validExp2==false | validExp3==false | validExp4==false |
					validExp5==false | validExp6==false)
				{
					throw new Exception("Valid FailException not got!!");
				}
				//Init the Object under test
				try
				{
					((IPkgDataObject)dO).Init(dOType, dD);
				}
				catch(FailException ex)
				{
					// Init is reached through the IPkgDataObject cast above; its FailException
					// message is kept in the rethrown exception.
					TestLog.LogInfo("FailException in init method" + ex.Message + "!!");
					throw new Exception(ex.Message + "!!", ex);
				}
				TestLog.LogInfo("DataObject object initialized");
				//load mandatory attributes
				if (CompSubtest.LoadMandatoryAttributes(dO, dD)==false)
				{
				 // LoadMandatoryAttributes returning false means the object cannot reach the state
				 // the later count and tag checks expect.
				 TestLog.LogInfo("Could not load mandatory attributes!!");
				 throw new Exception("Could not load mandatory attributes!!");
				}
				//get data after init()				
				TestLog.LogInfo("Check functionality of getType method");				
				string getTypeDOType;
				try
				{
					getTypeDOType = dO.Type;
				}
				catch(FailException ex)
				{
					TestLog.LogInfo("FailException in getType method " + ex.Message + "!!");
					throw new Exception("FailException in getType method!!", ex);
				}				
				TestLog.LogInfo("dO.Type executed");							
				// CompareTo returns zero only for equal strings; a null reported type compares as
				// greater, so it fails.
				int nCmp = dOType.CompareTo(getTypeDOType);
				TestLog.LogInfo("check if dOType is equal to erDOType");
				if(nCmp == 0)
				{
					TestLog.LogInfo("dOType is equal to erDOType");
				}
				else
				{
					TestLog.LogInfo("dOType is not equal to erDOType!!");
					throw new Exception("dOType is not equal to erDOType!!");
				}
				TestLog.LogInfo("Check functionality of getNumberOfAttributes method");				
				int noOfAttributes=0;
				try
				{
				 noOfAttributes = dO.NumberOfAttributes;
				}
				catch(FailException ex)
				{
					TestLog.LogInfo("Invalid FailException, getNumberOfAttributes method!!");
					throw new Exception("Invalid FailException!!", ex);
				}
				TestLog.LogInfo("dO.GetNumberOfAttributes() executed");
				// An exact match is required, so any extra or missing attribute after loading
				// fails here.
				if (noOfAttributes== attrNo){
					TestLog.LogInfo("noOfAttributes is equal to attrNo");
				}
				else{
					TestLog.LogInfo("noOfAttributes is not equal to attrNo!!");
					throw new Exception("noOfAttributes is not equal to attrNo!!");
				}				
				TestLog.LogInfo("Check functionality of getAttributes method");
				IList dataAttributesOC;
				int getSize;
				try{
				  dataAttributesOC=dO.Attributes;
				}
				catch(FailException ex)
				{
				 TestLog.LogInfo("Invalid FailException, getAttributes method!!");
				throw new Exception("Invalid FailException!!", ex);
				}
				TestLog.LogInfo("dO.GetAttributes() executed");
				//dD already created. Create objectTypeDefinition
				IDataObjectTypeDefinition iDOTD;
				try{
				 // The type definition from the dictionary is the reference both tag loops check
				 // against.
				 iDOTD = dD.GetObjectTypeDefinition(dOType);
				}
				catch(NotPresentException ex)
				{
				 TestLog.LogInfo("Invalid NotPresentException!!");
				 throw new Exception("Invalid NotPresentException!!", ex);
				}
				TestLog.LogInfo("dD.GetObjectTypeDefinition(dOType) executed");							
				// Count drives the loop; each element is cast to IDataAttribute, so a foreign
				// element type throws a cast error.
				getSize=dataAttributesOC.Count;
                TestLog.LogInfo("dataAttributesOC.GetSize() executed");
				TestLog.LogInfo("iDOTD.HasAttributeDefinition(tag) must be true for all elements of ordered collection");
				// Every attribute in the list must have a definition for the object's type; the
				// first undefined tag ends the test.
				for(int i=0;i<getSize;i++)
				{
					IDataAttribute oCattribute=(IDataAttribute)dataAttributesOC[i];
					if(iDOTD.HasAttributeDefinition(oCattribute.Tag))
					{
						TestLog.LogInfo("Tag "+oCattribute.Tag+" present in DataObject");
					}
					else
					{
						TestLog.LogInfo("Tag "+oCattribute.Tag+" not present in DataObject!!");					
						throw new Exception("Tag not present in DataObject!!");
					}
				}
				TestLog.LogInfo("Check functionality of hasAttribute method");
				// tagP is expected among the loaded attributes, so false here fails the test.
				Boolean flag = dO.HasAttribute((uint)tagP);
				if(flag)
				{
					TestLog.LogInfo("Tag "+tagP+" present in DataObject (hasAttribute method)");															
				}
				else 
				{
					TestLog.LogInfo("Tag "+tagP+" absent in DataObject (hasAttribute method)!!");															
					throw new Exception("Tag absent in DataObject!!");
				}	
				TestLog.LogInfo("check for attribute not defined in data dictionary for DOType");				
				// tagA is expected undefined for the type, so true here fails the test.
				Boolean flagA = dO.HasAttribute((uint)tagA);
				if(flagA)
				{
					TestLog.LogInfo("Tag "+tagA+" present in DataObject (hasAttribute method)!!");															
					throw new Exception("Tag present in DataObject!!");
				}
				else 
				{
					TestLog.LogInfo("Tag "+tagA+" absent in DataObject (hasAttribute method)");															
				}	
				TestLog.LogInfo("Check functionality of getAttributeTags method");								
				// The preallocated array is replaced by the one AttributeTags returns.
				uint[] tags = new uint[noOfAttributes];
				try{
				 tags = dO.AttributeTags;
				 int tagLength=tags.Length;
				}
				catch(FailException ex)
				{
				 TestLog.LogInfo("Invalid FailException, getAttributeTags method!!");
				 throw new Exception("Invalid FailException!!", ex);
				}
				TestLog.LogInfo("dO.GetAttributeTags() executed");			
				TestLog.LogInfo("Check for all tags IDOTD.HasAttributeDefinition(tags[i]) == true)");
				// The loop runs over the returned array's own length and needs each tag to be
				// defined for the type.
				for(int i=0;i<tags.Length;i++)
				{					
					if(iDOTD.HasAttributeDefinition(tags[i]))
					{
						TestLog.LogInfo("Tag "+tags[i]+" present in DataObject getAttributeTags method.");
					}
					else
					{
						TestLog.LogInfo("Tag "+tags[i]+" not present in DataObject getAttributeTags method!!");					
						throw new Exception("Tag not present in DataObject!!");
					}
				}				
				TestLog.LogInfo("Check functionality of getAttribute method");				
				IDataAttribute getAttribute = null;
				try{
				  getAttribute = dO.GetAttribute((uint)tagP);
				}
				catch(FailException ex)
				{
				 TestLog.LogInfo("Invalid FailException, getAttribute method!!");
				 throw new Exception("Invalid FailException, getAttribute method!!", ex);
				}
				catch(NotPresentException ex)
				{
				 TestLog.LogInfo("Invalid NotPresentException, getAttribute method!!");
				 throw new Exception("Invalid NotPresentException, getAttribute method!!", ex);
				}
				TestLog.LogInfo("dO.GetAttribute(tagP) executed");
				// The returned attribute must be non-null and carry the requested tag; its
				// unsigned Tag is cast to int for the comparison.
				if (getAttribute != null && tagP == (int)getAttribute.Tag){
					TestLog.LogInfo("Tag "+tagP+" present in DataObject (getAttribute method)");
				}
				else{
					TestLog.LogInfo("Tag "+tagP+" not present in DataObject (getAttribute method)!!");
					throw new Exception("Tag not present in DataObject!!");
				}		
				TestLog.LogInfo("Check NotPresentException for getAttribute method when a tag which is not present is passed");
				// Success here means NotPresentException; a normal return throws a plain Exception
				// that the outer handler treats as failure.
				try{
				    dO.GetAttribute((uint)tagA);				  
				    TestLog.LogInfo("Valid NotPresentException not got, getAttribute method!!");
				    throw new Exception("Valid NotPresentException not got!!");
				}
				catch(FailException ex)
				{
				 TestLog.LogInfo("Invalid FailException, getAttribute method!!");
				 throw new Exception("Invalid FailException!!", ex);
				}
				catch(NotPresentException)
				{
				 TestLog.LogInfo("Valid NotPresentException, getAttribute method");
				}
			}
			catch(Exception)
			{
				// Every failure path is logged as an error, then rethrown with throw; so the
				// original stack trace is kept.
				TestLog.LogError("Test Failed!!");
				throw;
			}
		}

		/// <summary>
		/// performs cleaning up
		/// </summary>			
		[TearDown]
		public void CleanUp()
		{
		  // Runs after each test and clears both references so no object or dictionary carries
		  // over to the next record.
		  dO=null;
		  dD=null;
		}
	}
}
