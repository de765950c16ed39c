/*
 * Runs a data-driven check of hierarchical data objects. Execute calls Init to parse one test
 * record into input and expected-result fields, builds a data dictionary, and confirms that a new,
 * uninitialized object throws FailException from each parent and child getter. It then calls
 * CreateHierarchy to build a fixed tree of eleven objects. One node, chosen by type name and
 * ordinal, goes to CheckParentChildRelationsfor, which compares its parent type, child counts and
 * child types with the expected results. The methods share state only through instance fields, so
 * the order is Init, dictionary, CreateHierarchy, then the check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zentevik.EvvaVex.Private.Base.Utilities.Brokering;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.Miscellaneous;
using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Private.Tests.Base;
using Zentevik.EvvaVex.Private.Tests.Base.TestFramework;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Private.Tests.Base.DataDrivenTesting;

namespace Zentevik.EvvaVex.Private.Tests.Base.Alpha.Component
{
    /// <summary>
    /// Tests HierarchicalDataObject objects.
    /// </summary>
    [NUnit.Framework.TestFixture]
    public class HDOIPMSHDOTestCase : CompSubtest
    {
        /// <summary>
        /// Set in Init and used for every CreateInstance call and for building the dictionary, so
        /// it is null until Init has run.
        /// </summary>
        private IBroker contextBroker;
        /// <summary>
        /// Bundle name taken from the first input value and passed to
        /// CompTestUtil.CreateDictionary.
        /// </summary>
        private string dataObjectProperty;
        /// <summary>
        /// Together with hDONumber this picks which node of the tree Execute checks. For example,
        /// "FindSeries" with 2 selects hDOFindSeries2.
        /// </summary>
        private string hDOType;
        private int hDONumber;
    
        /// <summary>
        /// Expected type of the selected node's parent. When the node has no parent, this name must
        /// not be defined in the dictionary for the check to pass.
        /// </summary>
        private string erParentDOType;
        /// <summary>
        /// Expected total child count. It also sets the length of erChildrenDOTypes, so it decides
        /// how many expected child types Init reads.
        /// </summary>
        private int erNumberOfChildren;
        /// <summary>
        /// Type name passed to GetNumberOfChildrenOfType and to the second GetChildrenOfType call.
        /// childrenDOTypeAbsent is the name that GetChildrenOfType must reject with FailException.
        /// </summary>
        private string childrenDOType;
        private string childrenDOTypeAbsent;
        /// <summary>
        /// Expected number of children whose type equals childrenDOType.
        /// </summary>
        private int erNumberOfChildrenOfType;
        /// <summary>
        /// Expected child types in position order. Entry i is compared with the type of element i
        /// of the node's Children list.
        /// </summary>
        internal string[] erChildrenDOTypes;
    
        /// <summary>
        /// Tree nodes built by CreateHierarchy. The name gives the type each node is initialized
        /// with, and the trailing digit matches the ordinal used in Execute's selection.
        /// </summary>
        private IHierarchicalDataObject hDOFindPatient1, hDOFindStudy1, hDOMoveStudy1, hDOFindSeries1, hDOFindSeries2, hDOMoveSeries1;
        private IHierarchicalDataObject hDOFindImage1, hDOFindImage2, hDOMoveImage1, hDOMoveImage2, hDOMoveImage3;
 
        /// <summary>
        /// Assigned in Execute before CreateHierarchy runs. Every tree node is initialized with it,
        /// and the parent check queries it for type definitions.
        /// </summary>
        private IDataDictionary dD;

        /// <summary>
        /// Must run before anything else, because every other method reads the fields it sets.
        /// </summary>
        public void Init(IDataObject testInput)
        {
            contextBroker = Broker.GetBroker("DICOM");
            // Reads the input strings stored under this tag of the test record. A missing field
            // returns null and is handled below.
            string[] inputValue = testInput.GetString(0x8001000B);
            // Throws before any field is assigned. Init runs outside Execute's try block, so this
            // failure does not produce the "Test Failed!!" log line.
            if (inputValue == null)
            {
                TestLog.LogInfo("Test data input param null!!");
                throw new Exception("Test data input param null!!");
            }
            TestLog.LogInfo("Input = " + string.Join(" ", inputValue));

            string[] expResults = testInput.GetString(0x8001000C);
            if (expResults == null)
            {
                TestLog.LogInfo("Test data Output param null!!");
                throw new Exception("Test data Output param null!!");
            }
            TestLog.LogInfo("Expected Results = " + string.Join(" ", expResults));

            // Input layout: bundle name, node type, node ordinal, type to count children of, and
            // type expected to be unknown. Fewer than five entries throws
            // IndexOutOfRangeException.
            dataObjectProperty = inputValue[0];
            hDOType = inputValue[1];
            // int.Parse throws FormatException for a non-numeric ordinal, which also ends the run
            // before any object is created.
            hDONumber = int.Parse(inputValue[2]);
            childrenDOType = inputValue[3];
            childrenDOTypeAbsent = inputValue[4];

            // Expected-result layout: parent type, total child count, count of children of
            // childrenDOType, then one child type per child.
            erParentDOType = expResults[0];
            erNumberOfChildren = int.Parse(expResults[1]);
            erNumberOfChildrenOfType = int.Parse(expResults[2]);
            // Example: {"FindPatient","3","2","FindSeries","FindSeries","MoveSeries"} gives a
            // count of 3 and copies entries 3 to 5. If fewer than 3 + count entries exist, the
            // loop throws; any extra entries are ignored.
            erChildrenDOTypes = new string[erNumberOfChildren];

            int j = 3; // 3 is also the index of first erChildDOType in expResult array
            for (int i = 0; i < erNumberOfChildren; i++)
            {
                erChildrenDOTypes[i] = expResults[j++];
            }
        }

        /// <summary>
        /// Creates parent-child relations of hierarchical data objects
        /// and initialize the objects
        /// </summary>
        public virtual void CreateHierarchy()
        {
            // Needs contextBroker from Init and dD from Execute, because each new object is
            // initialized against the dictionary.
            TestLog.LogInfo("CreateHierarchy of Hierarchical Data Objects");
            try
            {
                // Each node is a separate broker instance, even when two nodes share a type name
                // such as FindSeries.
                hDOFindPatient1 = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                hDOFindStudy1 = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                hDOMoveStudy1 = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                hDOFindSeries1 = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                hDOFindSeries2 = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                hDOMoveSeries1 = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                hDOFindImage1 = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                hDOFindImage2 = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                hDOMoveImage1 = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                hDOMoveImage2 = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                hDOMoveImage3 = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");

                ((IPkgDataObject)hDOFindPatient1).Init("FindPatient", dD);
                ((IPkgDataObject)hDOFindStudy1).Init("FindStudy", dD);
                ((IPkgDataObject)hDOMoveStudy1).Init("MoveStudy", dD);
                ((IPkgDataObject)hDOFindSeries1).Init("FindSeries", dD);
                ((IPkgDataObject)hDOFindSeries2).Init("FindSeries", dD);
                ((IPkgDataObject)hDOMoveSeries1).Init("MoveSeries", dD);
                ((IPkgDataObject)hDOFindImage1).Init("FindImage", dD);
                ((IPkgDataObject)hDOFindImage2).Init("FindImage", dD);
                ((IPkgDataObject)hDOMoveImage1).Init("MoveImage", dD);
                ((IPkgDataObject)hDOMoveImage2).Init("MoveImage", dD);
                ((IPkgDataObject)hDOMoveImage3).Init("MoveImage", dD);
                 
                // Reached only after all eleven objects have been initialized with their type
                // names and dD.
                TestLog.LogInfo("Hierarchical data objects initialized");
                // Links are set from both sides: each child's Parent first, then AddChild on the
                // parent. The resulting tree is FindPatient1 over FindStudy1 and MoveStudy1;
                // FindStudy1 over FindSeries1, FindSeries2 and MoveSeries1; and FindSeries1 over
                // FindImage1, FindImage2 and MoveImage1 to 3. The AddChild calls set the order of
                // each parent's children.
                TestLog.LogInfo("Set Parent-Child relations of hierarchical data objects");

                ((IHierarchicalDataObjectModify)hDOFindPatient1).Parent = null;
                ((IHierarchicalDataObjectModify)hDOFindStudy1).Parent = hDOFindPatient1;
                ((IHierarchicalDataObjectModify)hDOMoveStudy1).Parent = hDOFindPatient1;
                ((IHierarchicalDataObjectModify)hDOFindSeries1).Parent = hDOFindStudy1;
                ((IHierarchicalDataObjectModify)hDOFindSeries2).Parent = hDOFindStudy1;
                ((IHierarchicalDataObjectModify)hDOMoveSeries1).Parent = hDOFindStudy1;
                ((IHierarchicalDataObjectModify)hDOFindImage1).Parent = hDOFindSeries1;
                ((IHierarchicalDataObjectModify)hDOFindImage2).Parent = hDOFindSeries1;
                ((IHierarchicalDataObjectModify)hDOMoveImage1).Parent = hDOFindSeries1;
                ((IHierarchicalDataObjectModify)hDOMoveImage2).Parent = hDOFindSeries1;
                ((IHierarchicalDataObjectModify)hDOMoveImage3).Parent = hDOFindSeries1;
                
                ((IHierarchicalDataObjectModify)hDOFindPatient1).AddChild(hDOFindStudy1);
                ((IHierarchicalDataObjectModify)hDOFindPatient1).AddChild(hDOMoveStudy1);
                ((IHierarchicalDataObjectModify)hDOFindStudy1).AddChild(hDOFindSeries1);
                ((IHierarchicalDataObjectModify)hDOFindStudy1).AddChild(hDOFindSeries2);
                ((IHierarchicalDataObjectModify)hDOFindStudy1).AddChild(hDOMoveSeries1);
                ((IHierarchicalDataObjectModify)hDOFindSeries1).AddChild(hDOFindImage1);
                ((IHierarchicalDataObjectModify)hDOFindSeries1).AddChild(hDOFindImage2);
                ((IHierarchicalDataObjectModify)hDOFindSeries1).AddChild(hDOMoveImage1);
                ((IHierarchicalDataObjectModify)hDOFindSeries1).AddChild(hDOMoveImage2);
                ((IHierarchicalDataObjectModify)hDOFindSeries1).AddChild(hDOMoveImage3);

                TestLog.LogInfo("CreateHierarchy() executed");
            }
            catch(Exception exc)
            {
                // Logs the message and rethrows it wrapped, keeping the original exception as the
                // inner exception.
                TestLog.LogInfo(exc.Message);
                throw new Exception(exc.Message,exc);
            }
        }       
        /// <summary>
        /// Main test method for HierarchicalDataObject methods.
        /// </summary>
        [DataObjectTest(TargetXmlFiles = new String[] { @"Tests\Base\Alpha\Component\Properties\CompTestInput.xml", @"Tests\Base\Alpha\Component\Properties\DataObjectInput.xml" })]
        public void Execute(IDataObject testInput)
        {
            // Called before the try block, so parse errors propagate without the "Test Failed!!"
            // log.
            Init(testInput);

            try
            {															 
                TestLog.LogInfo("Starting execution of HDOIPMSHDOTestCase...");

                try
                {
                    // Must complete before CreateHierarchy, which passes dD to every object's
                    // Init.
                    dD = CompTestUtil.CreateDictionary(contextBroker, dataObjectProperty);
                }
                catch(Exception exc)
                {
                    // Includes the bundle name in the message, so a bad input value can be
                    // identified from the log alone.
                    string errMsg = "Error creating dictionary from bundle "+dataObjectProperty+". Exception: "+exc.Message;
                    TestLog.LogInfo(errMsg); 
                    throw new Exception(errMsg,exc);
                }

                TestLog.LogInfo("Data dictionary object created");
                TestLog.LogInfo("Data dictionary object initialized");

                IHierarchicalDataObject hDO = null;
            	try
                {
                    // A standalone object that is never initialized. It is used only for the
                    // negative checks below and is not part of the tree.
                    hDO = (IHierarchicalDataObject)contextBroker.CreateInstance("IHierarchicalDataObject");
                }
                catch(BrokerObjectCreationException exc)
                {
                    TestLog.LogInfo("BrokerObjectCreationException for DataObject object!!");
                    throw new Exception("BrokerObjectCreationException!!",exc);
                }
                TestLog.LogInfo("HierarchicalDataObject created");

                // Each getter below must throw FailException on this object. The flags record the
                // outcome of each call, and all five are combined into one decision after the last
                // call.
                TestLog.LogInfo("Check get methods for exception before initialization of hierarchical data object.");

                TestLog.LogInfo("Check GetParent() for exception");
                string msg;
                bool failExc = false;
                try
                {
                    IHierarchicalDataObject hdoParent = hDO.Parent;
                    // A null parent is turned into NotPresentException, which the catch below
                    // reports as a failure. A getter that quietly returns null therefore does not
                    // count as correct.
                    if (hdoParent == null)
                    {
                    	throw new NotPresentException();
                    }
                }
                catch(FailException)
                {
					// FailException is the accepted outcome for an uninitialized object.
					TestLog.LogInfo("Valid FailException, getParent method");
					failExc = true;
                }			
                catch (NotPresentException exc)
                {
					msg = "Invalid NotPresentException, get_Parent method!!";
                    TestLog.LogInfo(msg);
                    throw new Exception(msg,exc);
                }			
				
				TestLog.LogInfo("Check get_NumberOfChildren() for exception.");
				bool failExc1 = false;
            	try
                {
					// Only FailException is caught here. Any other exception, including
					// NotPresentException, goes to the outer catch and fails the test.
					int numOfChildren  = hDO.NumberOfChildren;
                }
                catch(FailException)
                {
					TestLog.LogInfo("Valid FailException, get_NumberOfChildren() method");
					failExc1 = true;
                }
				
				TestLog.LogInfo("Check get_NumberOfChildrenOfType() for exception.");
				bool failExc2=false;
				try
                {
					// The return value is ignored; only whether FailException is thrown matters.
					hDO.GetNumberOfChildrenOfType(childrenDOType);
                }
                catch(FailException)
                {
					TestLog.LogInfo("Valid FailException, get_NumberOfChildrenOfType() method");
					failExc2 = true;
                }
               
                TestLog.LogInfo("Check GetChildren() for exception.");
                bool failExc3 = false;
            	try
                {
					// Here NotPresentException is caught explicitly and treated as a wrong
					// exception type.
					IList hdoChildrenCltn = hDO.Children;
                }
                catch(FailException)
                {
					TestLog.LogInfo("Valid FailException, get_Children() method");
					failExc3 = true;
                }			
                catch (NotPresentException exc)
                {
					msg = "Invalid NotPresentException, get_Children method!!";
                    TestLog.LogInfo(msg);
                    throw new Exception(msg,exc);
                }			

                TestLog.LogInfo("Check GetChildrenOfType() for exception.");
				bool failExc4 = false;
            	try
                {
					// Uses the same childrenDOType as the count check above. NotPresentException
					// is again rejected.
					IList hdoChildrenOfTypeCltn = hDO.GetChildrenOfType(childrenDOType);
                }
				catch(FailException)
                {
					TestLog.LogInfo("Valid FailException, GetChildrenOfType() method");
					failExc4 = true;
                }			
                catch (NotPresentException exc)
                {
					msg = "Invalid NotPresentException, getChildrenOfType method!!";
                    TestLog.LogInfo(msg);
                    throw new Exception(msg,exc);
                }

                // Each missing exception is logged separately before the single throw below, so
                // the log names every getter that did not throw.
                if(!failExc) TestLog.LogInfo("Valid FailException not got for GetParent() method!!");
                if(!failExc1) TestLog.LogInfo("Valid FailException not got for GetNumberOfChildren() method!!");
       	    	if(!failExc2) TestLog.LogInfo("Valid FailException not got for getNumberOfChildrenOfType method!!");
                if(!failExc3) TestLog.LogInfo("Valid FailException not got for GetChildren() method!!");
				if(!failExc4) TestLog.LogInfo("Valid FailException not got for GetChildrenOfType() method!!");
				// Fails if even one of the five getters returned without FailException.
				if(!(failExc && failExc1 && failExc2 && failExc3 && failExc4)) throw new Exception("Valid FailException not got!!");

				// The tree is built only after the negative checks pass, and it reuses the
				// dictionary created above.
				CreateHierarchy();

				TestLog.LogInfo("Check parent child relations of the HierarchicalDataObject selected" + 
								" from input test data");
	
				// The type comparison is case-sensitive. A pair that matches no branch, such as
				// "FindPatient" with 2, runs no relation check, and Execute returns normally.
				if(hDOType.Equals("FindPatient") && hDONumber == 1)
				{
                    TestLog.LogInfo("CheckParentChildRelationsfor(hDOFindPatient1)");
					CheckParentChildRelationsfor(hDOFindPatient1);                    
				}
				else if(hDOType.Equals("FindStudy") && hDONumber == 1)
				{
                    TestLog.LogInfo("CheckParentChildRelationsfor(hDOFindStudy1)");
					CheckParentChildRelationsfor(hDOFindStudy1);
				}
				else if(hDOType.Equals("MoveStudy") && hDONumber == 1)
				{
                    TestLog.LogInfo("CheckParentChildRelationsfor(hDOMoveStudy1)");
					CheckParentChildRelationsfor(hDOMoveStudy1);
				}
				else if(hDOType.Equals("FindSeries") && hDONumber == 1)
				{
                    TestLog.LogInfo("CheckParentChildRelationsfor(hDOFindSeries1)");
					CheckParentChildRelationsfor(hDOFindSeries1);
				}				
				else if(hDOType.Equals("FindSeries") && hDONumber == 2)
				{
                    TestLog.LogInfo("CheckParentChildRelationsfor(hDOFindSeries2)");
					CheckParentChildRelationsfor(hDOFindSeries2);
				}
                else if(hDOType.Equals("MoveSeries") && hDONumber == 1)
				{
                    TestLog.LogInfo("CheckParentChildRelationsfor(hDOMoveSeries1)");
					CheckParentChildRelationsfor(hDOMoveSeries1);
				}
                else if(hDOType.Equals("FindImage") && hDONumber == 1)
				{
                    TestLog.LogInfo("CheckParentChildRelationsfor(hDOFindImage1)");
					CheckParentChildRelationsfor(hDOFindImage1);
				}
				else if(hDOType.Equals("FindImage") && hDONumber == 2)
				{
					TestLog.LogInfo("CheckParentChildRelationsfor(hDOFindImage2)");
					CheckParentChildRelationsfor(hDOFindImage2);
				}
				else if(hDOType.Equals("MoveImage") && hDONumber == 1)
				{
					TestLog.LogInfo("CheckParentChildRelationsfor(hDOMoveImage1)");
					CheckParentChildRelationsfor(hDOMoveImage1);
				}
				else if(hDOType.Equals("MoveImage") && hDONumber == 2)
				{
					TestLog.LogInfo("CheckParentChildRelationsfor(hDOMoveImage2)");
					CheckParentChildRelationsfor(hDOMoveImage2);
				}
				else if(hDOType.Equals("MoveImage") && hDONumber == 3)
				{
                    TestLog.LogInfo("CheckParentChildRelationsfor(hDOMoveImage3)");
					CheckParentChildRelationsfor(hDOMoveImage3);
				}
			}
            catch (Exception)
            {
                // Logs the failure and rethrows with a bare throw, which keeps the original
                // exception and its stack trace for the test runner.
                TestLog.LogError("Test Failed!!"); 
                throw; 
            }
		}  // execute
        
        /// <summary>
        /// Runs the parent, child-count, typed-count, children-list and typed-list checks in that
        /// order. The first mismatch throws, so later checks run only if the earlier ones passed.
        /// </summary>
        public virtual void CheckParentChildRelationsfor(IHierarchicalDataObject hDO)
        {
            TestLog.LogInfo( "Check functionality of GetParent() method");
            string msg;
            IHierarchicalDataObject isParentPresent = null;
            try
            {
                // On an initialized node the getter must not throw. Both exception types are
                // turned into test failures.
                isParentPresent = hDO.Parent;
            }
            catch (FailException exc)
            {
                msg = "Invalid FailException, get_Parent method!!";
                TestLog.LogInfo(msg);
                throw new Exception(msg,exc);
            }			
            catch (NotPresentException exc)
            {
                msg = "Invalid NotPresentException, getParent method!!";
                TestLog.LogInfo(msg);
                throw new Exception(msg,exc);
            }
            
            TestLog.LogInfo("getParent() executed");
     					
            // A missing parent passes only if erParentDOType is unknown to the dictionary. For the
            // root hDOFindPatient1, the test data must give a parent type name that dD does not
            // define.
            if(isParentPresent == null)
            {
                TestLog.LogInfo("The parent of this hierarchical data object is null");				
                if (dD.HasObjectTypeDefinition(erParentDOType))
                {
                    msg = "The parent is null, but a parent of type " + erParentDOType + " is expected!!";
                    TestLog.LogInfo(msg);
                    throw new Exception(msg);
                }
            }
			
            // When a parent exists, its Type must match erParentDOType exactly.
            if (isParentPresent != null)
			{
				string parentDOType;
                try
                {
					parentDOType = isParentPresent.Type;
				}
				catch (FailException exc )
                {
					msg = "Invalid FailException, getType method!!";
                    TestLog.LogInfo(msg);
                    throw new Exception(msg,exc);
				}
				
                TestLog.LogInfo("((IDataObject)parent).Type executed");
					
				// Case-sensitive string comparison between the actual and expected parent type.
				if(parentDOType.Equals(erParentDOType))
				{
                    TestLog.LogInfo("parentDOType is equal to erParentDOType");
					
				}
				else
				{
					msg = "parentDOType is not equal to erParentDOType!!"; 
					TestLog.LogInfo(msg);
					throw new Exception(msg);					
				}	
			}
        
            TestLog.LogInfo("Check functionality of GetNumberOfChildren() method");

            int numberOfChildren = 0;
            try
            {
                // Example from the tree built here: hDOFindSeries1 has five children,
                // hDOFindStudy1 three, and each image node none.
                numberOfChildren  = hDO.NumberOfChildren;
            }
            catch (FailException exc)
            {
                msg = "Invalid FailException, get_NumberOfChildren() method!!";
                TestLog.LogInfo(msg);
                throw new Exception(msg,exc);
            }
			
            TestLog.LogInfo("getNumberOfChildren() executed");
				
            // Any difference from the expected total fails immediately, before the typed count is
            // checked.
            if (numberOfChildren == erNumberOfChildren)
            {                
                TestLog.LogInfo("numberOfChildren is equal to erNumberOfChildren");
            }
					
            else
            {
                msg = "numberOfChildren is not equal to erNumberOfChildren!!";
                TestLog.LogInfo(msg);
                throw new Exception(msg);						
            }

            TestLog.LogInfo("Check functionality of GetNumberOfChildrenOfType() method");
                    
            int numOfChildrenOfType = 0;
            try
            {
                // Example: for hDOFindSeries1 with childrenDOType "MoveImage", the tree holds
                // three such children, so the test data would expect 3.
                numOfChildrenOfType = hDO.GetNumberOfChildrenOfType(childrenDOType);
            }
            catch (FailException exc)
            {
                msg = "Invalid FailException,getNumberOfChildrenOfType() method!!";
                TestLog.LogInfo(msg);
                throw new Exception(msg,exc);
            }

            TestLog.LogInfo("getNumberOfChildrenOfType() executed");

			// Exact match required. The typed list below is checked again against the same
			// expected count.
			if (numOfChildrenOfType == erNumberOfChildrenOfType)
			{                
		        TestLog.LogInfo("numberOfChildrenOfType is equal to erNumberOfChildrenOfType");
			}
					
			else
			{
				msg = "numberOfChildrenOfType is not equal to erNumberOfChildrenOfType!!";
                TestLog.LogInfo(msg);
                throw new Exception(msg);						
			}

            TestLog.LogInfo("Check functionality of GetChildren() method");

            // Fetched independently of NumberOfChildren, so the list size and the count are
            // verified separately.
            IList hdoChildrenCltn = null;
            try
            {
				hdoChildrenCltn  = hDO.Children;
            }
            catch (FailException exc)
            {
                msg = "Invalid FailException, get_Children() method!!";
                TestLog.LogInfo(msg);
                throw new Exception(msg,exc);
            }			
            catch (NotPresentException exc)
            {
                msg = "Invalid NotPresentException, getChildren method!!";
                TestLog.LogInfo(msg);
                throw new Exception(msg,exc);
            }			

            TestLog.LogInfo("getChildren() executed");

            int size1;
            size1 = hdoChildrenCltn.Count;
            TestLog.LogInfo("hdoChildrenCltn.GetSize() executed");

            if(size1 == 0) //no children of the hierarchical data object exist
            {
				// With an empty list, only an expected count of zero passes.
				if(erNumberOfChildren != 0)
				{
					msg = "size of hdoChildrenCltn is equal to 0 and erNumberOfChildren is not equal to 0!!"; 
					TestLog.LogInfo(msg);
					throw new Exception(msg);	
				}		       
		        TestLog.LogInfo("erNumberOfChildren = 0 and size of hdoChildrenCltn = 0");			
			}
			else  //children of the hierarchical data object exists
			{
				// The list must hold exactly the expected number of children. This also keeps the
				// loop index below within erChildrenDOTypes.
				if (size1 == erNumberOfChildren)
				{
                    TestLog.LogInfo("size of ordered collection of children is equal to expected result erNumberOfChildren, getChildren() method");
				}
				else
				{
					msg = "size of ordered collection of children is not equal to expected result erNumberOfChildren, GetChildren() method!!"; 
					TestLog.LogInfo(msg);
					throw new Exception(msg);	
				}
				TestLog.LogInfo("For all elements in the Ordered Collection, check if data object type is equal to expected result erChildrenDOTypes[count]");
				// Compares types position by position. The same types in a different order
				// therefore fail.
				for (int i = 0; i < size1; i++)
                {
                    // An element that does not implement IHierarchicalDataObject throws
                    // InvalidCastException, which fails the test.
                    IHierarchicalDataObject tmpHDO = (IHierarchicalDataObject)hdoChildrenCltn[i];
                    if(erChildrenDOTypes[i].Equals(tmpHDO.Type))
					{
                        TestLog.LogInfo("child doType is equal to "+erChildrenDOTypes[i]+", expected result");
					}
					else
					{
						msg = "child doType "+tmpHDO.Type+" is not equal to expected result "+erChildrenDOTypes[i]; 
						TestLog.LogInfo(msg);
						throw new Exception(msg);						
					}
				}				
			}

            TestLog.LogInfo("Check functionality of GetChildrenOfType() method");
            TestLog.LogInfo("Check GetChildrenOfType() for exception when a data object type unknown in the data repository (data dictionary) is passed.");

            // Holds the result of the rejected call first, and is reassigned by the valid call
            // further down.
            IList hdoChildrenOfTypeCltn2 = null;
            bool typeUnknownExc = false;
            TestLog.LogInfo("Call hDO.GetChildrenOfType(childrenDOTypeAbsent)");
            try
            {
                // Passing a type the dictionary does not know must raise FailException; returning
                // normally counts as a failure.
                hdoChildrenOfTypeCltn2 = hDO.GetChildrenOfType(childrenDOTypeAbsent);
            }
            catch (FailException exc)
            {
                TestLog.LogInfo("Valid FailException, data object type unknown, getChildrenOfType() method, " + exc.Message);
                typeUnknownExc = true;
            }
            catch (NotPresentException exc)
            {
                msg = "Invalid NotPresentException, getChildrenOfType method!!";
                TestLog.LogInfo(msg);
                throw new Exception(msg, exc);
            }

            // Fails the test if the unknown type was accepted without FailException.
            if (!typeUnknownExc)
            {
                msg = "Valid FailException not got when unknown data object type passed!!";
                TestLog.LogInfo(msg);
                throw new Exception(msg);
            }

            try
            {
                // With a known type the same method must now succeed. Either exception type is a
                // failure here.
                hdoChildrenOfTypeCltn2  = hDO.GetChildrenOfType(childrenDOType);
            }
            catch (FailException exc)
            {
                msg = "Invalid FailException, " + exc.Message;
                TestLog.LogInfo(msg);
                throw new Exception(msg,exc);
            }			
            catch (NotPresentException exc)
            {
                msg = "Invalid NotPresentException, getChildrenOfType method!!";
                TestLog.LogInfo(msg);
                throw new Exception(msg,exc);
            }			
            TestLog.LogInfo("getChildrenOfType(childrenDOType) executed");

            int size2;
            size2 = hdoChildrenOfTypeCltn2.Count;
            TestLog.LogInfo("hdoChildrenOfTypeCltn.GetSize() executed");

            if(size2 == 0) //no children of the hierarchical data object exist
			{
				// An empty typed list passes only when zero children of that type are expected.
				if(erNumberOfChildrenOfType != 0)
				{
					msg = "size of hdoChildrenOfTypeCltn is equal to 0 and erNumberOfChildrenOfType is not equal to 0!!"; 
					TestLog.LogInfo(msg);
					throw new Exception(msg);	
				}
				TestLog.LogInfo("erNumberOfChildrenOfType = 0 and size of hdoChildrenOfTypeCltn = 0");
				// Ends the check early; with no matching children there are no elements to
				// type-check.
				return;
			}

            //children of the hierarchical data object exists
            if (size2 == erNumberOfChildrenOfType)
            {
                TestLog.LogInfo("size of ordered collection of children of type " + childrenDOType + " is equal to expected result erNumberOfChildrenOfType, GetChildrenOfType() method");
            }
            else
            {
                msg = "size of ordered collection of children of type " + childrenDOType + " is not equal to expected result erNumberOfChildrenOfType, getChildrenOfType() method!!";
                TestLog.LogInfo(msg);
                throw new Exception(msg);
            }

            TestLog.LogInfo("For all elements in the Ordered Collection, check if data object type is equal to childrenDOType");
            // size2 equals erNumberOfChildrenOfType at this point, and every element returned must
            // carry exactly childrenDOType.
            for (int j = 0; j < size2; j++)
            {
                // As in the full list check, a non-hierarchical element throws
                // InvalidCastException.
                IHierarchicalDataObject tmpHDO = (IHierarchicalDataObject)hdoChildrenOfTypeCltn2[j];
                if (childrenDOType.Equals(tmpHDO.Type))
                {
                    TestLog.LogInfo("child doType of " + j + "th element of ordered collection is equal to expected result, " + childrenDOType);
                }
                else
                {
                    msg = "child doType of " + j + "th element of ordered collection " + tmpHDO.Type + " is not equal to expected result " + childrenDOType + ", GetChildrenOfType() method!!";
                    TestLog.LogInfo(msg);
                    throw new Exception(msg);
                }
            } 
        }// CheckParentChildRelationsfor
        
        /// <summary>
        /// Releases the references held by the test case
        /// </summary>
        public void CleanUp()
        {
            // Clears the dictionary and the eleven tree nodes. contextBroker and the parsed fields
            // are kept, but the next Execute reassigns all of them through Init and dictionary
            // creation.
            dD = null;

            hDOFindPatient1 = null;
            hDOFindStudy1 = null;
            hDOMoveStudy1 = null;
            hDOFindSeries1 = null;
            hDOFindSeries2 = null;
            hDOMoveSeries1 = null;
            hDOFindImage1 = null;
            hDOFindImage2 = null;
            hDOMoveImage1 = null;
            hDOMoveImage2 = null;
            hDOMoveImage3 = null;	

		}
    }//class HDOIPMSHDOTestCase
}//namespace
