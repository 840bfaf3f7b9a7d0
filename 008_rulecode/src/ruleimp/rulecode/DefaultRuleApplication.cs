using System;
using System.Collections;
using System.Reflection;
using System.Xml;
using System.IO;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using SpaceTime.DataModel;
using Numeric_PUDW;
using SpaceTime.DataModel.VendorOrders;
using System.Text;

namespace SpaceTimeMain
{
    /// <summary>
    /// This class parses a set of rules from an input stub file and applies
    /// the rules to a root world state.
    /// </summary>
    public class DefaultRuleApplication
    {
        private class UnknownPropPriority
        {
            public UnknownPropPriority() { }
        }
        
        private UnknownPropPriority unknownPropPriority = new UnknownPropPriority();
        private int m_maxPUDPerPLF;
        private int m_maxPriority;
        private int m_defaultInheritedPriority;
        private string m_functionClassName;
        private string m_functionNamespace;
        private Assembly m_functionAssembly;
        private bool m_debugMode;
        private ArrayList m_propertiesInWorldState;
        private bool m_printPUDs;

        private static FileStream m_debugFS = null;
        private static StreamWriter m_debuggingLog = null;

        public DefaultRuleApplication(SpaceTimeDataAdapter worldStateDataInput, string functionsFileNameInput,
            string functionClassNameInput, string functionNameSpaceInput)
        {
            Parameters basicParameters = worldStateDataInput.GetParameters();
            m_maxPUDPerPLF = basicParameters.defaultRuleGranularity;
            m_debugMode = basicParameters.debugModeOn;

            if (m_debugMode)
            {
                if(m_debuggingLog == null)
                {
                    if(!Directory.Exists("../debug"))
                    {
                        Directory.CreateDirectory("../debug");
                    }
                    m_debugFS = new FileStream("../debug/rules.txt", FileMode.OpenOrCreate, FileAccess.Write);
                    m_debuggingLog = new StreamWriter(m_debugFS);
                    m_debuggingLog.AutoFlush = true;
                }
            }

            m_printPUDs = false;
            m_maxPriority = basicParameters.maxPriority;
            m_defaultInheritedPriority = basicParameters.inheritedPriorityVal;
            m_functionClassName = functionClassNameInput;
            m_functionNamespace = functionNameSpaceInput;

            if (functionsFileNameInput != null)
            {
                m_functionAssembly = BuildAssembly(functionsFileNameInput);
            }

            m_propertiesInWorldState = new ArrayList();
            int pdefCount = worldStateDataInput.PdefCount();
            int epdefCount = worldStateDataInput.EpdefCount();

            for (int i = 0; i < pdefCount; i++)
            {
                m_propertiesInWorldState.Add(worldStateDataInput.PdefAt(i).Id);
            }
            for (int i = 0; i < epdefCount; i++)
            {
                m_propertiesInWorldState.Add(worldStateDataInput.EpdefAt(i).Id);
            }
        }

        public bool applyCostRules(SpaceTimeDataAdapter worldData, XmlNode rulesDoc, int functionPriority)
        {
            return applyCostOrBumpingRules(worldData, rulesDoc, functionPriority, "cost");
        }

        public bool applyBumpingRules(SpaceTimeDataAdapter worldData, XmlNode rulesDoc, int functionPriority)
        {
            return applyCostOrBumpingRules(worldData, rulesDoc, functionPriority, "bump");
        }
        
        public bool applyRoomRules(SpaceTimeDataAdapter worldData, XmlNode rulesDocInput, ArrayList validRooms)
        {
            return applyRoomOrEventRules(worldData, rulesDocInput, validRooms, "room");
        }

        public bool applyEventRules(SpaceTimeDataAdapter worldData, XmlNode rulesDocInput, ArrayList validEvents)
        {
            return applyRoomOrEventRules(worldData, rulesDocInput, validEvents, "event");
        }

        public bool applyCostOrBumpingRules(SpaceTimeDataAdapter worldData, XmlNode rulesDoc, int functionPriority, string ruleType)
        {
            int totalRules = 0;
            int appPriority;
            int highestPriority = 0;
            double proximity = 0.0;
            double prob = 0.0;
            bool passedProbPreconditions = false;
            bool applyRule;
            string highestPriorityRuleResult = null;
            string currRuleResult;
            ArrayList ruleList = new ArrayList();
            ArrayList priorityList = new ArrayList();
            Hashtable allRules = new Hashtable();
            XmlNode currentRule;
            XmlNode defaultsNode;

            totalRules = getRulesData(rulesDoc, ruleType, ruleList, priorityList, allRules);
            object[] currRuleList = ruleList.ToArray();
            object[] currRulePriorities = priorityList.ToArray();
            Array.Sort(currRulePriorities, currRuleList);
            ArrayList currFunctionPriorityList = new ArrayList();
            currFunctionPriorityList.Add(functionPriority);
            for (int i = totalRules - 1; i >= 0; i--)
            {
                currentRule = (XmlNode)allRules[currRuleList[i]];
                appPriority = (int)currRulePriorities[i];
                ArrayList currSpecifiedVariables = new ArrayList();
                ArrayList currModifiedPropertyNames = new ArrayList();
                Hashtable currValidVariables = new Hashtable();
                
                applyRule = checkApplicability(currentRule, null, worldData.GetNodeById("grass"), ref appPriority, ruleType, currValidVariables,
                                               currSpecifiedVariables, currModifiedPropertyNames, out defaultsNode);
                if (applyRule && defaultsNode != null)
                {
                    currRuleResult = (string)computeRuleEffect(defaultsNode, appPriority, currFunctionPriorityList, currValidVariables,
                                                               currSpecifiedVariables, "cost")[0];
                    if(currRuleResult != null)
                    {
                        highestPriorityRuleResult = currRuleResult;
                        highestPriority = appPriority;
                    }
                }
            }
            if(highestPriorityRuleResult != null)
            {
                try
                {
                    XmlDocument costOrBumpDoc = new XmlDocument();
                    costOrBumpDoc.LoadXml(highestPriorityRuleResult);
                    CertainPlf costOrBumpFunction = new CertainPlfImpl();
                    passedProbPreconditions = false;
                    foreach (XmlNode currFunctionNode in costOrBumpDoc.DocumentElement)
                    {
                        if (!passedProbPreconditions)
                        {
                            proximity = double.Parse(currFunctionNode.InnerText);
                            passedProbPreconditions = true;
                        }
                        else if (passedProbPreconditions)
                        {
                            prob = double.Parse(currFunctionNode.InnerText);
                            costOrBumpFunction.AddPoint(proximity, prob);
                            passedProbPreconditions = false;
                        }
                    }
                    if (ruleType.Equals("cost"))
                    {
                        ((VendorsManagerImpl)worldData.GetVendorsManager()).SetCostFunction(costOrBumpFunction);
                        ((VendorsManagerImpl)worldData.GetVendorsManager()).SetCostFunctionPriority(highestPriority);
                    }
                    else if (ruleType.Equals("bump"))
                    {
                        ((SpaceTimeDataAdapterImpl)worldData).SetBumpingPenaltyFunction(costOrBumpFunction);
                        ((SpaceTimeDataAdapterImpl)worldData).SetBumpingPenaltyFunctionPriority(highestPriority);
                    }
                    else
                    {
                        throw new Exception();
                    }
                    return true;
                }
                catch (Exception e)
                {
                    debugPrint("An exception occurred: {0}\nStack Trace:\n{1}", e.Message, e.StackTrace);
                    return false;
                }
            }
            return false;
        }

        public bool applyRoomOrEventRules(SpaceTimeDataAdapter worldData, XmlNode rulesDocInput, ArrayList validNodes, string ruleType)
        {
            int totalRules;
            int currPropIndex;
            int appPriority;
            int numApplied;
            bool tryApplyingRules;
            bool applyRule;
            ArrayList ruleList = new ArrayList();
            ArrayList priorityList = new ArrayList();
            Hashtable allRules = new Hashtable();

            totalRules = getRulesData(rulesDocInput, ruleType, ruleList, priorityList, allRules);
            object[] currRuleList = ruleList.ToArray();
            object[] currRulePriorities = priorityList.ToArray();
            Array.Sort(currRulePriorities, currRuleList);
            foreach (string currRoomName in validNodes)
            {
                tryApplyingRules = true;
                numApplied = 0;
                SpaceTimeNode currNode = worldData.GetNodeById(currRoomName);
                bool propertyChanged = true;
                if (currNode == null)
                {
                    continue;
                }
                while (propertyChanged && (tryApplyingRules || numApplied < (totalRules-1)))
                {
                    propertyChanged = false;

                    for (int i = totalRules - 1; i >= 0; i--)
                    {
                        numApplied++;
                        XmlNode currentRule = (XmlNode)allRules[currRuleList[i]];
                        appPriority = (int)currRulePriorities[i];
                        Hashtable currValidVariables = new Hashtable();
                        ArrayList currSpecifiedVariables = new ArrayList();
                        ArrayList currModifiedPropertyNames = new ArrayList();

                        XmlNode defaultsNode;

                        applyRule = checkApplicability(currentRule, currNode, worldData.GetNodeById("grass"), ref appPriority, ruleType,
                                                       currValidVariables, currSpecifiedVariables, currModifiedPropertyNames, out defaultsNode);

                        if (applyRule && defaultsNode != null)
                        {
                            //The rule matches! Now compute the effect of the rule.
                            ArrayList currentRuleEffect;
                            ArrayList localCurrPriorities = new ArrayList(currModifiedPropertyNames.Count);
                            for (int j = 0; j < currModifiedPropertyNames.Count; j++)
                            {
                                localCurrPriorities.Add(null);
                            }
                            currPropIndex = -1;
                            foreach (string currPropName in currModifiedPropertyNames)
                            {
                                currPropIndex++;

                                //default the priority to low for a non-existent property.
                                localCurrPriorities[currPropIndex] = -1000;

                                //update the priority if this property already exists in the world state.
                                SpaceTimeProperty currProperty = currNode.GetProperty(currPropName);
                                if (currProperty != null)
                                {
                                    localCurrPriorities[currPropIndex] = currProperty.Priority;
                                    if(currProperty.ToString().ToLower().Trim().Equals("unknown"))
                                    {
                                        localCurrPriorities[currPropIndex] = unknownPropPriority;
                                    }
                                    else if ((int)localCurrPriorities[currPropIndex] == (m_maxPriority + 1) &&
                                        !currNode.Name.Equals(currProperty.OwnerNode.Name))
                                    {
                                        localCurrPriorities[currPropIndex] = m_defaultInheritedPriority;
                                    }
                                }
                            }
                            currentRuleEffect = computeRuleEffect(defaultsNode, appPriority, localCurrPriorities, currValidVariables,
                                                                      currSpecifiedVariables, ruleType);
                            currPropIndex = -1;
                            foreach (string currDetermination in currentRuleEffect)
                            {
                                currPropIndex++;
                                if (currDetermination != null)
                                {
                                    //If we got here, then apply the computed rule.
                                    //mark the node as changed and set numApplied to zero so that we
                                    //can reapply all rules based on the changed property.
                                    numApplied = 0;
                                    propertyChanged = true;
                                    try
                                    {
                                        SetPropertyValue(currDetermination, (string)currModifiedPropertyNames[currPropIndex], currNode, worldData, appPriority);
                                    }
                                    catch (Exception e)
                                    {
                                        debugPrint("An exception occurred: {0}\nStack Trace:\n{1}", e.Message, e.StackTrace);
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
                tryApplyingRules = false;
            }
            return true;
        }

        private void SetPropertyValue(string valueXml, string modifiedPropertyName, SpaceTimeNode currNode,
            SpaceTimeDataAdapter worldData, int appPriority)
        {
            string tmp = valueXml;
            valueXml = "<p type=\"" + modifiedPropertyName + "\" default=\"true\" priority=\"" + appPriority + "\">" + tmp + "</p>";
            debugPrint("  setting a property value for {0}. value XML:", currNode.Name);
            debugPrint("  {0}", valueXml);
            XmlDocument setterDoc = new XmlDocument();
            setterDoc.LoadXml(valueXml);
            SpaceTimeProperty newValueProperty = SpaceTimeDataAdapterImpl.LoadProperty((SpaceTimeDataAdapterImpl)worldData,
                (XmlNode)setterDoc.DocumentElement);
            ((SpaceTimeNodeImpl)currNode).RemoveLocalProperty(modifiedPropertyName);
            currNode.AddProperty(newValueProperty);
        }

        //Returns the total number of rules found of type ruleTypeInput, and stores them to the appropriate 
        //data structures.
        private int getRulesData(XmlNode rulesDocInput, string ruleTypeInput, ArrayList ruleListInput, 
            ArrayList priorityListInput, Hashtable allRulesInput)
        {
            int rulesFound = 0;

            foreach (XmlNode currRule in rulesDocInput)
            {
                String currName = "";
                int currPriority = -1;
                bool isValid = true;

                //Filter out all comments
                if (((System.Enum)currRule.NodeType).Equals(XmlNodeType.Comment))
                {
                    continue;
                }

                if(currRule.Attributes["id"] != null)
                {
                    currName =((XmlNode)currRule.Attributes["id"]).Value.ToLower();
                }
                else
                {
                    debugPrint("Error: A rule did not have a name specified. Ignoring that rule.");
                    continue;
                }

                if(currRule.Attributes["type"] == null)
                {
                    debugPrint("Error: Rule {0} did not have a type specified. Ignoring that rule.", currName);
                    continue;
                }
                else if (!((XmlNode)currRule.Attributes["type"]).Value.ToLower().Equals(ruleTypeInput))
                {
                    debugPrint("Skipping rule {0} because it is not of the correct type.", currName);
                    continue;
                }

                foreach(XmlNode currAttr in currRule)
                {
                    if(!isValid)
                    {
                        break;
                    }
                    String subAttrType = "";

                    //Filter out all comments
                    if (((System.Enum)currAttr.NodeType).Equals(XmlNodeType.Comment))
                    {
                        continue;
                    }

                    //Verify that the rule priority tags are valid.
                    //We can't validate the rule's priority against other rule's priorities
                    //without just having them be the same, which doesn't seem like the right thing to do
                    if(currAttr.Name.Equals("p") && currAttr.Attributes["type"] == null)
                    {
                        debugPrint("Error: A rule property in rule {0} did not have a type specified.", currName);
                        isValid = false;
                        break;
                    }

                    subAttrType = ((XmlNode)currAttr.Attributes["type"]).Value;

                    if(subAttrType.Equals("priority"))
                    {
                        try
                        {
                            currPriority = int.Parse(currAttr.InnerText);
                        }
                        catch
                        {
                            debugPrint("Error: The priority for rule {0} was not a valid integer.", currName);
                            isValid = false;
                            break;
                        }

                        if(currPriority < 0 || currPriority > m_maxPriority)
                        {
                            debugPrint("Error: Rule {0} did not have a priority between 0 and the maximum priority of {1}.",
                                currName, m_maxPriority);
                            isValid = false;
                            break;
                        }
                    }
                    else if (subAttrType.Equals("property") || subAttrType.Equals("conferenceProperty"))
                    {
                        if((currAttr.Attributes["property"] == null))
                        {
                            debugPrint("Error: There was no property name specified for a precondition of rule {0}.", currName);
                            isValid = false;
                            break;
                        }

                        if (!m_propertiesInWorldState.Contains(((XmlNode)currAttr.Attributes["property"]).Value))
                        {
                            debugPrint("Error: Rule {0} references undefined property {1} in its preconditions",
                                currName, ((XmlNode)currAttr.Attributes["property"]).Value);
                            isValid = false;
                            break;
                        }
                    }
                    else if (subAttrType.Equals("defaults"))
                    {
                        foreach(XmlNode currEffectSubAttr in currAttr)
                        {
                            //Filter out all comments
                            if (((System.Enum)currEffectSubAttr.NodeType).Equals(XmlNodeType.Comment))
                            {
                                continue;
                            }
                            if (currEffectSubAttr.Attributes["type"] == null)
                            {
                                debugPrint("Error: The effect for rule {0} did not specify which property it modifies.", currName);
                                isValid = false;
                                break;
                            }

                            if (!m_propertiesInWorldState.Contains(((XmlNode)currEffectSubAttr.Attributes["type"]).Value))
                            {
                                if (ruleTypeInput.Equals("room") || ruleTypeInput.Equals("event"))
                                {
                                    debugPrint("Error: The property being modified by rule {0} is not found in any pdef or " +
                                        "epdef tag in the worldstate.", currName);
                                    isValid = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                if(isValid)
                {
                    ruleListInput.Add(currName);
                    priorityListInput.Add(currPriority);
                    allRulesInput.Add(currName, currRule);
                    rulesFound++;
                }
                else
                {
                    debugPrint("Error: Ignoring rule {0} because it is invalid.", currName);
                }
            }
            return rulesFound;
        }

        /// <summary>
        /// Checks whether the preconditions of a rule match the given node.
        /// </summary>
        /// <param name="ruleInput">The rule to check.</param>
        /// <param name="appPriorityInputRef">The application priority is set to the rule's priority.
        /// It is lowered to the priority of a matched property if that priority is lower.
        /// </param>
        /// <param name="defaultsNodeInputRef">Receives the defaults node of the rule, if it has one.</param>
        /// <returns>True if the rule applies to the node.</returns>
        private bool checkApplicability(XmlNode ruleInput, SpaceTimeNode nodeInput, SpaceTimeNode grassInput, ref int appPriorityInputRef, 
            string ruleTypeInput, Hashtable validVariablesInput, ArrayList specifiedVariablesInput,
            ArrayList modifiedPropertyNamesInput, out XmlNode defaultsNodeInputRef)
        {
            //check to see if the preconditions match
            bool applyRule = true;
            defaultsNodeInputRef = null;
            foreach (XmlNode precondition in ruleInput)
            {
                if (!applyRule)
                {
                    break;
                }

                //Filter out all comments
                if (((System.Enum)precondition.NodeType).Equals(XmlNodeType.Comment))
                {
                    continue;
                }

                string precondType = ((XmlNode)precondition.Attributes["type"]).Value.ToLower();

                if (precondType.Equals("property") || precondType.Equals("conferenceproperty"))
                {
                    string propertyName = ((XmlNode)precondition.Attributes["property"]).Value;

                    //make sure the precondition is not specifying that a property is known or unknown
                    string requiredPropertyState = precondition.InnerText.ToLower().Trim();
                    SpaceTimeNode nodeToCheck = null;
                    if(precondType.Equals("property"))
                    {
                        nodeToCheck = nodeInput;
                    }
                    else if (precondType.Equals("conferenceproperty"))
                    {
                        nodeToCheck = grassInput;
                    }
                    else
                    {
                        throw new Exception();
                    }

                    //if the precondition is specifying that a property value needs to be known,
                    //then we have to verify that the property exists in the world state and that
                    //it is set to a value other than "absent" or "unknown".
                    if (requiredPropertyState.Equals("known"))
                    {
                        if(nodeToCheck.GetProperty(propertyName) == null ||
                            ((SpaceTimeProperty)nodeToCheck.GetProperty(propertyName)).ToString().ToLower().Trim().Equals("absent") ||
                            ((SpaceTimeProperty)nodeToCheck.GetProperty(propertyName)).ToString().ToLower().Trim().Equals("unknown"))
                        {
                            applyRule = false;
                            break;
                        }
                    }
                    else if(requiredPropertyState.Equals("unknown"))
                    {
                        if(!((nodeToCheck.GetProperty(propertyName) == null && 
                            !ruleTypeInput.Equals("event")) ||
                            (nodeToCheck.GetProperty(propertyName) != null && 
                            ((SpaceTimeProperty)nodeToCheck.GetProperty(propertyName)).ToString().ToLower().Trim().Equals("unknown"))))
                        {
                            applyRule = false;
                            break;
                        }
                    }
                    else if (requiredPropertyState.Equals("absent"))
                    {
                        if(!((nodeToCheck.GetProperty(propertyName) == null && 
                            !ruleTypeInput.Equals("room")) ||
                            (nodeToCheck.GetProperty(propertyName) != null && 
                            ((SpaceTimeProperty)nodeToCheck.GetProperty(propertyName)).ToString().ToLower().Trim().Equals("absent"))))
                        {
                            applyRule = false;
                            break;
                        }
                    }
                    //If the property value was not specified as absent, unknown, or known,
                    //then we assume the property specifies a PUD tag or another tag that describes
                    //a particular value for the node, such as a style or temperature, and we need to check it.

                    //if it is not a known property, then we need to see if the valid values for the
                    //precondition match.  If they don't, then the rule does not apply, so we can
                    //skip it.
                    else if (!evaluateIfValidProperty(precondition, nodeToCheck.GetProperty(propertyName)))
                    {
                        applyRule = false;
                        break;
                    }
                    //if there is no specified value for the property, then continue on.
                    //else if it is a specified value, then store the value in our data structure
                    //mapping variable names to values so that we can use it later when
                    //we evaluate any computations.
                    if (!requiredPropertyState.Equals("unknown"))
                    {
                        string sVariableValue = getPropertyValue(nodeToCheck.GetProperty(propertyName), ruleTypeInput).ToLower();
                        if (sVariableValue.Equals("error"))
                        {
                            debugPrint("Error: There was an error getting the value for a property.");
                            applyRule = false;
                        }
                        else
                        {
                            validVariablesInput.Add(propertyName, sVariableValue);
                        }
                    }
                    //update the priority of the rule application function if the precondition matches
                    //the property's value and the property value is not unknown.
                    if (nodeToCheck.GetProperty(propertyName) != null && 
                        !((SpaceTimeProperty)nodeToCheck.GetProperty(propertyName)).ToString().ToLower().Trim().Equals("unknown"))
                    {
                        int propPriority = nodeToCheck.GetProperty(propertyName).Priority;
                        if ((propPriority == (m_maxPriority + 1)) &&
                            !nodeToCheck.Name.Equals(nodeToCheck.GetProperty(propertyName).OwnerNode.Name))
                        {
                            propPriority = m_defaultInheritedPriority;
                        }
                        if ((int)propPriority < (int)appPriorityInputRef)
                        {
                            appPriorityInputRef = (int)propPriority;
                        }
                    }
                }
                else if (precondType.Equals("variables") || precondType.Equals("conferenceVariables"))
                {
                    foreach (XmlNode currVariable in precondition)
                    {
                        //Filter out all comments
                        if (((System.Enum)currVariable.NodeType).Equals(XmlNodeType.Comment))
                        {
                            continue;
                        }
                        string sCurrentVariableName = "";
                        if (currVariable.Attributes["name"] == null || ((XmlNode)currVariable.Attributes["name"]).Value.Equals(""))
                        {
                            debugPrint("A variable in rule {0} does not have a valid name. Skipping this rule.", 
                                ((XmlNode)ruleInput.Attributes["id"]).Value);
                            applyRule = false;
                            break;
                        }
                        else
                        {
                            sCurrentVariableName = ((XmlNode)currVariable.Attributes["name"]).Value;
                        }
                        specifiedVariablesInput.Add(sCurrentVariableName);
                        //also add the variables specified to the list of variables we can use as parameters for
                        //our determination, but only if it has not already been specified.
                        if (!validVariablesInput.ContainsKey(sCurrentVariableName))
                        {
                            string sProposedWorldPropertyValue = "";
                            if (precondType.Equals("variables"))
                            {
                                sProposedWorldPropertyValue = getPropertyValue(nodeInput.GetProperty(sCurrentVariableName), ruleTypeInput).ToLower();
                            }
                            else
                            {
                                sProposedWorldPropertyValue = getPropertyValue(grassInput.GetProperty(sCurrentVariableName), ruleTypeInput).ToLower();
                            }

                            if (sProposedWorldPropertyValue.Equals("error"))
                            {
                                debugPrint("Error: There was an error getting the value for a property.");
                                applyRule = false;
                            }
                            else
                            {
                                validVariablesInput.Add(sCurrentVariableName, sProposedWorldPropertyValue);
                            }
                        }
                    }
                }
                else if (precondType.Equals("type"))
                {
                    //the rule applies if any of the listed types matches the current node or one of its ancestors.
                    bool typeMatches = false;
                    foreach (XmlNode currType in precondition)
                    {
                        if (typeMatches)
                        {
                            break;
                        }
                        SpaceTimeNode nodeToCheck = nodeInput;
                        //Filter out all comments
                        if (((System.Enum)currType.NodeType).Equals(XmlNodeType.Comment))
                        {
                            continue;
                        }
                        if(currType.Attributes["type"] == null || ((XmlNode)currType.Attributes["type"]).Value.Equals(""))
                        {
                            applyRule = false;
                            break;
                        }

                        string currRuleType = ((XmlNode)currType.Attributes["type"]).Value;

                        for( ; nodeToCheck != null; nodeToCheck = nodeToCheck.Parent)
                        {
                            if(nodeToCheck.Name != null && nodeToCheck.Name.Equals(currRuleType))
                            {
                                typeMatches = true;
                                break;
                            }
                        }
                    }
                    if (!typeMatches)
                    {
                        //if we get here, the node was not of any of the listed types.
                        applyRule = false;
                        break;
                    }
                }
                else if (precondType.Equals("defaults"))
                {
                    defaultsNodeInputRef = precondition;
                    foreach (XmlNode currEffect in defaultsNodeInputRef)
                    {
                        //Filter out all comments
                        if (currEffect != null && ((System.Enum)currEffect.NodeType).Equals(XmlNodeType.Comment))
                        {
                            continue;
                        }
                        if (currEffect == null || currEffect.Attributes["type"] == null)
                        {
                            applyRule = false;
                            break;
                        }
                        modifiedPropertyNamesInput.Add(((XmlNode)currEffect.Attributes["type"]).Value);
                    }
                }
            }
            return applyRule;
        }

        private ArrayList computeRuleEffect(XmlNode defaultsNode, int appPriority, ArrayList currPriorities, Hashtable validVariables,
            ArrayList specifiedVariables, string ruleType)
        {
            ArrayList determinations = new ArrayList(currPriorities.Count);
            for (int i = 0; i < currPriorities.Count; i++)
            {
                determinations.Add(null);
            }

            int currPropIndex = -1;
            foreach (XmlNode effectNode in defaultsNode)
            {
                //Filter out all comments
                if (((System.Enum)effectNode.NodeType).Equals(XmlNodeType.Comment))
                {
                    continue;
                }
                //For each effect, execute the computations and store the computed variable names and values in a hashtable.
                currPropIndex++;
                //if this propery is not yet known OR
                //this property exists and its priority is lower or the same as the application priority of this rule,
                //then we can modify the property and set it up to apply this rule's effect.
                if (currPriorities[currPropIndex] is UnknownPropPriority || 
                    (int)currPriorities[currPropIndex] < 0 || (int)currPriorities[currPropIndex] < appPriority)
                {
                    if(currPriorities[currPropIndex] is UnknownPropPriority)
                    {
                        debugPrint("This property is unknown.");
                    }
                    XmlNode valueNode = null;
                    SortedList computations = new SortedList();
                    bool oneOfComputationsFailed = false;
                    foreach (XmlNode computation in effectNode)
                    {
                        if (computation.Name.ToLower().Equals("computation"))
                        {
                            if (computation.Attributes["id"] == null)
                            {
                                debugPrint("Error: A computation for a property in a rule did not have an id specified. " +
                                    "Skipping this effect.");
                                oneOfComputationsFailed = true;
                                break;
                            }
                            string computationValue = "";

                            try
                            {
                                computationValue = evaluateComputation(computation, validVariables, specifiedVariables, null, null);
                            }
                            catch (Exception computationException)
                            {
                                debugPrint("{0}\nStack Trace:\n{1}", computationException.Message,
                                    computationException.StackTrace);
                            }
                            if (computationValue == null || computationValue.ToLower().Trim().Equals("unknown") ||
                                computationValue.Equals(""))
                            {
                                oneOfComputationsFailed = true;
                                break;
                            }
                            
                            computations.Add(((XmlNode)computation.Attributes["id"]).Value, computationValue);
                            if(specifiedVariables.Count > 0 && !specifiedVariables.Contains(((XmlNode)computation.Attributes["id"]).Value))
                            {
                                specifiedVariables.Add(((XmlNode)computation.Attributes["id"]).Value);
                            }
                            if (validVariables[((XmlNode)computation.Attributes["id"]).Value] != null)
                            {
                                debugPrint("Error: A variable or previous computation has the same name as the current " +
                                    "computation being evaluated.");
                            }
                            else
                            {
                                validVariables.Add(((XmlNode)computation.Attributes["id"]).Value, computationValue);
                            }
                        }
                        else if (computation.Name.ToLower().Equals("value"))
                        {
                            valueNode = computation;
                            determinations[currPropIndex] = computation.InnerXml;
                        }
                    }
                    if (oneOfComputationsFailed)
                    {
                        debugPrint("Error: Skipping this effect because its results could not be computed.");
                        determinations[currPropIndex] = "";
                    }
                    else if (determinations[currPropIndex] == null || ((string)determinations[currPropIndex]).Equals(""))
                    {
                        debugPrint("Error: The value for a property in an effect was missing or empty.");
                        determinations[currPropIndex] = "";
                    }
                    else
                    {
                        //find out if the computed variable names show up in the desired effect value
                        //if they do: replace the variable with the computed value
                        //if they don't: throw it out.
                        int computationCount = computations.Count;

                        ArrayList pudVarNames = new ArrayList();
                        ArrayList pudVarValues = new ArrayList();

                        for (int i = 0; i < computationCount; i++)
                        {
                            string currVarName = (string)computations.GetKey(i);
                            string currVarValue = computations.GetByIndex(i).ToString();
                            //verify the pudw xml is discretized for printing purposes.
                            bool hasBeenReplaced = false;
                            try
                            {
                                XmlDocument pudXml = new XmlDocument();
                                pudXml.LoadXml(currVarValue);
                                XmlNode pudNode = ((XmlNode)pudXml.DocumentElement).FirstChild;
                                //Check if it is discrete by verifying each piece's probability is equal to 1,
                                //and each piece's low value is equal to its high value.

                                //if the PUD is discrete then just make the variable equal its string value.
                                if (((XmlNode)pudNode.Attributes["prob"]).Value.Equals("1"))
                                {
                                    if (pudNode.Attributes["low"] != null && pudNode.Attributes["high"] != null
                                        && ((XmlNode)pudNode.Attributes["low"]).Value.Equals(((XmlNode)pudNode.Attributes["high"]).Value))
                                    {
                                        currVarValue = ((XmlNode)pudNode.Attributes["low"]).Value;
                                        //Search outcome for variable name, and replace with computed value.
                                        determinations[currPropIndex] = ((string)determinations[currPropIndex]).Replace(currVarName, currVarValue);
                                        hasBeenReplaced = true;
                                    }
                                }
                                else if (((System.Enum)valueNode.FirstChild.NodeType).Equals(XmlNodeType.Text))
                                {
                                    //If the property value is a simple tag, then the variable is replaced
                                    //with the computed value as it is.
                                    determinations[currPropIndex] = ((string)determinations[currPropIndex]).Replace(currVarName, currVarValue);
                                }
                                else if (!hasBeenReplaced)
                                {
                                    //the property to update is a pud tag, so we need to compute the cartesian product
                                    //of all the variables and run the function for every product.
                                    foreach (XmlNode currValue in valueNode.FirstChild)
                                    {
                                        //if this currValue is the variable that holds the value for one the pud pieces with
                                        //name currVarName
                                        if (currValue.InnerText.Equals(currVarName))
                                        {
                                            if (currValue.Name.ToLower().Equals("v1"))
                                            {
                                                if (m_maxPUDPerPLF == 0)
                                                {
                                                    debugPrint("\nError: <v1> is a simple tag and cannot contain a pud.");
                                                    return null;
                                                }
                                                else if (m_maxPUDPerPLF == 1)
                                                {
                                                    //if a simple tag was specified, then just store the mean value and dont bother with making multiple
                                                    //valued pud.
                                                    RealPUDW tmpPud = new RealPUDW(currVarValue);
                                                    currVarValue = tmpPud.Mean().ToString();
                                                    determinations[currPropIndex] = ((string)determinations[currPropIndex]).Replace(currVarName, currVarValue);
                                                }
                                                else
                                                {
                                                    RealPUDW newPud = new RealPUDW(currVarValue);
                                                    pudVarValues.Add(newPud);
                                                    pudVarNames.Add(currVarName);
                                                }
                                            }
                                            else if (currValue.Name.ToLower().Equals("v2"))
                                            {
                                                //Only considering simple combinations where each value is just multiplied by
                                                //some probability.

                                                //Note: This expression is also used in per priority reasoners - update there if this changes.
                                                determinations[currPropIndex] = ((string)determinations[currPropIndex]).Replace(currVarName, currVarValue);
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                debugPrint("Error: A computation was not properly computed." + e.Message);
                                return null;
                            }
                        }

                        //Compute the cartesian product of the pud values, run the function for each value,
                        //and assign probabilities for each answer.
                        if (pudVarValues.Count != 0)
                        {
                            int k = computeK(m_maxPUDPerPLF, pudVarValues.Count);
                            string result = "<pud>";
                            cartesian(pudVarValues, pudVarNames, 0, 1.0, (string)determinations[currPropIndex], k, ref result);
                            result += "</pud>";
                            determinations[currPropIndex] = result;
                        }
                    }
                }
            }
            return determinations;
        }

        private string evaluateComputation(XmlNode computation, 
            Hashtable firstValidVariables, ArrayList firstSpecifiedVariables,
            Hashtable secondValidVariables, ArrayList secondSpecifiedVariables)
        {
            //first make sure the variables passed in via "room" parameter exist.
            if(firstValidVariables == null || firstSpecifiedVariables == null)
            {
                throw new Exception("Error evaluating computation: firstValidVariables of firstSpecifiedVariables was null.");
            }
            //Two cases: First case, if the first child node of the child is text - then the value
            //of this node is the value of the variable named by its InnerText.
            //Second case, if the first child is not text - then it should be a function, and we have to
            //evaluate that function for every possible value.

            //First, set up the parameters to be passed to the function, and
            //count the number of parameters that are pud 
            //so we know how to compute k.
            if (((System.Enum)computation.FirstChild.NodeType).Equals(XmlNodeType.Text))
            {
                string variableName = computation.InnerText.Trim();
                Hashtable validVariables = firstValidVariables;
                ArrayList specifiedVariables = firstSpecifiedVariables;
                if(computation.Attributes["room"] != null)
                {
                    //if the attribute value is secondroom, then use the second valid variables
                    //and secondspecified variables.
                    if(((XmlNode)computation.Attributes["room"]).Value.ToLower().Equals("secondroom"))
                    {
                        if(secondValidVariables == null || secondSpecifiedVariables == null)
                        {
                            throw new Exception("Error evaluating computation: " +
                                "tried to access data from second room but valid variables or specified variables was null");
                        }
                        validVariables = secondValidVariables;
                        specifiedVariables = secondSpecifiedVariables;
                    }
                    else if(!((XmlNode)computation.Attributes["room"]).Value.ToLower().Equals("firstroom"))
                    {
                        throw new Exception("Error evaluating computation: the room attribute in a computation tag was not a valid value.");
                    }
                }
                if (specifiedVariables.Count > 0 && !specifiedVariables.Contains(variableName))
                {
                    throw new Exception("Badly formed computation: variable specified in a computation tag was not in the list of " +
                        "allowed variables.  Variable name: " + variableName);
                }
                if (validVariables[variableName] == null || validVariables[variableName].ToString().ToLower().Trim().Equals("unknown"))
                {
                    return "unknown";
                }
                double outNum;
                RealPUDW pud;
                if (Double.TryParse((string)validVariables[variableName], System.Globalization.NumberStyles.Any, null, out outNum))
                {
                    pud = new RealPUDW(outNum);
                }
                else
                {
                    pud = new RealPUDW((string)validVariables[variableName]);
                }
                return pud.toXml().InnerXml;
            }

            XmlNode function = null;
            foreach (XmlNode node in computation)
            {
                //Filter out all comments
                if (((System.Enum)node.NodeType).Equals(XmlNodeType.Comment))
                {
                    continue;
                }
                function = node;
                break;
            }

            if (function.Name.Equals("function"))
            {
                XmlNode currFunction = function;
                if (currFunction.Attributes["name"] == null || ((XmlNode)currFunction.Attributes["name"]).Value.Equals(""))
                {
                    throw new Exception("Badly formed computation: A function tag did not have the name of the function specified " +
                        "or the name was blank.");
                }
                string functionName = ((XmlNode)currFunction.Attributes["name"]).Value;
                int currNumPud = 0;
                ArrayList args = new ArrayList();
                foreach (XmlNode currArg in currFunction)
                {
                    //Filter out all comments
                    if (((System.Enum)currArg.NodeType).Equals(XmlNodeType.Comment))
                    {
                        continue;
                    }
                    if (!currArg.Name.Equals("arg"))
                    {
                        throw new Exception("Badly formed computation: Expected arg tag in a function but got another tag instead.");
                    }
                    //if the function argument is a variable
                    if (currArg.Attributes["name"] != null && !((XmlNode)currArg.Attributes["name"]).Value.Equals(""))
                    {
                        string variableName = ((XmlNode)currArg.Attributes["name"]).Value;
                        Hashtable validVariables = firstValidVariables;
                        ArrayList specifiedVariables = firstSpecifiedVariables;
                        
                        if (specifiedVariables.Count > 0 && !specifiedVariables.Contains(variableName))
                        {
                            throw new Exception("Badly formed computation: variable specified in an arg tag was not in the list of " +
                                "allowed variables.  Variable name: " + variableName);
                        }
                        if (validVariables[variableName] == null)
                        {
                            return "unknown";
                        }
                        if (((string)validVariables[variableName]).ToLower().IndexOf("pud") != -1)
                        {
                            currNumPud++;
                        }
                        args.Add(validVariables[variableName]);
                    }
                    //if the function value is a specific value
                    else if (currArg.Attributes["value"] != null && !((XmlNode)currArg.Attributes["value"]).Value.Equals(""))
                    {
                        args.Add(((XmlNode)currArg.Attributes["value"]).Value);
                    }
                    else
                    {
                        throw new Exception("Badly formed computation: An argument for a function did not have a name specified " +
                            "or the name was blank.");
                    }
                }
                ArrayList vals = new ArrayList();
                ArrayList probs = new ArrayList();
                //First put them all into a list.
                ArrayList argsBuilt = new ArrayList(args.Count);
                for (int i = 0; i < args.Count; i++)
                {
                    argsBuilt.Add(null);
                }
                int k = computeK(m_maxPUDPerPLF, currNumPud);
                string val = null;
                try
                {
                    functionCartesian(args, argsBuilt, vals, probs, 0, 1.0, k, functionName);
                    int count = vals.Count;

                    if (count == 1)
                    {

                        //In this case, we don't want to create a PUD tag.
                        val = vals[0].ToString();
                    }
                    else
                    {
                        val = "<pud>";
                        for (int i = 0; i < count; i++)
                        {
                            val += "<piece prob=\"" + probs[i] + "\" low=\"" + vals[i] + "\" high=\"" + vals[i] + "\" />";
                        }
                        val += "</pud>";
                        IntegerPUDW integerPud = new IntegerPUDW(val);
                        integerPud.Normalize();
                        val = integerPud.toXml().InnerXml;
                    }
                    
                }
                catch (Exception e)
                {
                    debugPrint("An exception has occurred: " + e.Message + "\n" + e.StackTrace);
                    return "unknown";
                }
                if (val == null)
                {
                    return "unknown";
                }

                RealPUDW tmpPud;
                double outDoub;
                if (Double.TryParse(val.ToString().Trim(), System.Globalization.NumberStyles.Any, null, out outDoub))
                {
                    tmpPud = new RealPUDW(outDoub);
                }
                else
                {
                    try
                    {
                        tmpPud = new RealPUDW(val);
                    }
                    catch (Exception e)
                    {
                        return "unknown" + e.Message; 
                    }
                }
                return tmpPud.toXml().InnerXml;
            }
            bool v1HasBeenSpecified = true;
            RealPUDW computationResult = new RealPUDW();
            RealPUDW currValue = new RealPUDW();
            foreach (XmlNode childVar in computation)
            {
                //Filter out all comments
                if (((System.Enum)childVar.NodeType).Equals(XmlNodeType.Comment))
                {
                    continue;
                }
                string elementName = childVar.Name.ToLower();

                //make sure the node values are not named incorrectly.
                //ie, we expect a certain sequence of v1 and v2 values that must match their
                //expected order.
                if (v1HasBeenSpecified && !elementName.Equals("v1"))
                {
                    throw new Exception("Badly formed computation: expected v1 tag but got another tag instead");
                }
                if (elementName.Equals("v1"))
                {
                    double tmp = 0.0;
                    if (!Double.TryParse(childVar.InnerText, System.Globalization.NumberStyles.Any, null, out tmp))
                    {
                        string valueToModify = childVar.InnerText;
                        Hashtable validVariables = firstValidVariables;
                        ArrayList specifiedVariables = firstSpecifiedVariables;

                        //Check for a 'room' attribute in case the user wants to use a
                        //variable from a different room state.
                        if (childVar.Attributes["room"] != null)
                        {
                            //if the attribute value is secondroom, then use the second valid variables
                            //and secondspecified variables.
                            if (((XmlNode)childVar.Attributes["room"]).Value.ToLower().Equals("secondroom"))
                            {
                                if (secondValidVariables == null || secondSpecifiedVariables == null)
                                {
                                    throw new Exception("Error evaluating computation: " +
                                        "tried to access data from second room but valid variables or specified variables was null");
                                }
                                validVariables = secondValidVariables;
                                specifiedVariables = secondSpecifiedVariables;
                            }
                            else if (!((XmlNode)childVar.Attributes["room"]).Value.ToLower().Equals("firstroom"))
                            {
                                throw new Exception("Error evaluating computation: the room attribute in a v2 tag was not a valid value.");
                            }
                        }

                        if (specifiedVariables.Count > 0 && !specifiedVariables.Contains(valueToModify))
                        {
                            throw new Exception("Badly formed computation: variable specified in a v2 tag was not in the list of " +
                                "allowed variables.  Variable name: " + valueToModify);
                        }
                        if (validVariables[valueToModify] == null || ((string)validVariables[valueToModify]).ToLower().Trim().Equals("unknown"))
                        {
                            return "unknown";
                        }
                        currValue = new RealPUDW((string)validVariables[valueToModify]);
                    }
                    else
                    {
                        currValue = new RealPUDW(tmp);
                    }
                    v1HasBeenSpecified = false;
                }
                else if (elementName.Equals("v2"))
                {
                    string valueToMultiply = childVar.InnerText;
                    Hashtable validVariables = firstValidVariables;
                    ArrayList specifiedVariables = firstSpecifiedVariables;
                    if (childVar.Attributes["room"] != null)
                    {
                        //if the attribute value is secondroom, then use the second valid variables
                        //and secondspecified variables.
                        if (((XmlNode)childVar.Attributes["room"]).Value.ToLower().Equals("secondroom"))
                        {
                            if (secondValidVariables == null || secondSpecifiedVariables == null)
                            {
                                throw new Exception("Error evaluating computation: " +
                                    "tried to access data from second room but valid variables or specified variables was null");
                            }
                            validVariables = secondValidVariables;
                            specifiedVariables = secondSpecifiedVariables;
                        }
                        else if (!((XmlNode)childVar.Attributes["room"]).Value.ToLower().Equals("firstroom"))
                        {
                            throw new Exception("Error evaluating computation: the room attribute in a v2 tag was not a valid value.");
                        }
                    }
                    if (specifiedVariables.Count > 0 && !specifiedVariables.Contains(valueToMultiply))
                    {
                        throw new Exception("Badly formed computation: variable specified in a v2 tag was not in the list of " +
                            "allowed variables.  Variable name: " + valueToMultiply);
                    }
                    if (validVariables[valueToMultiply] == null || ((string)validVariables[valueToMultiply]).ToLower().Trim().Equals("unknown"))
                    {
                        return "unknown";
                    }
                    RealPUDW secondPud;
                    double outDoub;
                    if (Double.TryParse((string)validVariables[valueToMultiply], System.Globalization.NumberStyles.Any, null, out outDoub))
                    {
                        secondPud = new RealPUDW(outDoub);
                    }
                    else
                    {
                        secondPud = new RealPUDW((string)validVariables[valueToMultiply]);
                    }
                    computationResult = computationResult + (currValue * secondPud);
                    currValue = null;
                    v1HasBeenSpecified = true;
                }
                else
                {
                    throw new Exception("Badly formed computation: there was an invalid tag as part of the computation");
                }
            }
            if (!v1HasBeenSpecified)
            {
                throw new Exception("Badly formed computation: There was not a matching v2 tag for every v1 tag in a computation");
            }
            return computationResult.toXml().InnerXml;
        }

        private Assembly BuildAssembly(string fileNameInput)
        {
            
            CSharpCodeProvider provider = new CSharpCodeProvider();
            ICodeCompiler compiler = provider.CreateCompiler();
            CompilerParameters compilerparams = new CompilerParameters();
            compilerparams.GenerateExecutable = false;
            compilerparams.GenerateInMemory = true;

            CompilerResults results = compiler.CompileAssemblyFromFile(compilerparams, fileNameInput);

            if (results.Errors.HasErrors)
            {
                StringBuilder errors = new StringBuilder("Compiler Errors :\r\n");
                foreach (CompilerError error in results.Errors)
                {
                    errors.AppendFormat("Line {0},{1}\t: {2}\n",
                           error.Line, error.Column, error.ErrorText);
                }
                throw new Exception(errors.ToString());
            }
            return results.CompiledAssembly;
        }

        private object ExecuteFunction(string functionName, bool isStatic, params object[] args)
        {
            if (m_functionAssembly == null)
            {
                debugPrint("\nError: Could not execute code because Assembly was null.  This is possibly due " +
                    "to the file name for the code to compile being missing.\n");
                return null;
            }
            if (m_functionNamespace == null || m_functionNamespace.Equals(""))
            {
                debugPrint("\nError: Namespace for functions to be executed from file was missing or blank.\n");
                return null;
            }
            if (m_functionClassName == null || m_functionClassName.Equals(""))
            {
                debugPrint("\nError: Class name for functions to be executed from file was missing or blank.\n");
                return null;
            }
            if (functionName == null || functionName.Equals(""))
            {
                debugPrint("\nError: Function name for function to be executed from file was missing or blank.\n");
                return null;
            }

            object returnValue = null;
            object classObject = null;
            Type classType = null;
            if (isStatic)
            {
                classType = m_functionAssembly.GetType(m_functionNamespace + "." + m_functionClassName);
                //if true then call static methods and fields
            }
            else
            {
                classObject = m_functionAssembly.CreateInstance(m_functionNamespace + "." + m_functionClassName);
                classType = classObject.GetType();
            }

            MethodInfo mi = classType.GetMethod(functionName);
            returnValue = mi.Invoke(classObject, args);
            return returnValue;
        }

        #region Helper Methods: evaluateIfValidProperty, getPropertyValue, debugPrint
        private bool isInputParametersValid(XmlNode rule, SpaceTimeProperty property)
        {
            if (property == null)
            {
                return false;
            }
            else if (rule.FirstChild == null)
            {
                debugPrint("\nError: A precondition for a rule had no child nodes to use in evaluateIfValidProperty.\n");
                return false;
            }
            return true;
        }

        //Validates the xml document to verify that it was constructed properly.
        private void validateIntervalDataSyntax(XmlNode rangeNodeInput, ref string rangeTypeRef)
        {
            if(!rangeNodeInput.Name.ToLower().Equals("range"))
            {
                debugPrint("\nError: Expected a range tag but got another tag instead.");
                throw new Exception();
            }
            if(rangeTypeRef.Equals(""))
            {
                if ((XmlNode)rangeNodeInput.Attributes["type"] != null)
                {
                    rangeTypeRef = ((XmlNode)rangeNodeInput.Attributes["type"]).Value.ToLower();
                }
                else
                {
                    debugPrint("\nError: A range tag had no type specified.");
                    throw new Exception();
                }
            }
            else
            {
                debugPrint("\nError: More than one range was specified for a given precondition.");
                throw new Exception();
            }
        }

        //Gathers interval data from the passed in xml document and populates it into
        //the arraylist.  Throws an exception if there was a problem.
        private void parseIntervalData(XmlNode rangeNodeInput, string rangeTypeInput,
            ref ArrayList intervalValuesRef)
        {
            //put the ranges into an arrayList that we will iterate over
            //for now, we're assuming that the rule file is constructed properly
            //in the form where you do not exceed the maximum priority.
            foreach (XmlNode interval in rangeNodeInput)
            {
                //Filter out all comments
                if (((System.Enum)interval.NodeType).Equals(XmlNodeType.Comment))
                {
                    continue;
                }
                if (rangeTypeInput.Equals("numeric"))
                {
                    double low = double.Parse(((XmlNode)interval.Attributes["low"]).Value);
                    double high = double.Parse(((XmlNode)interval.Attributes["high"]).Value);
                    if(low > high)
                    {
                        debugPrint("\nError: The low attribute of an interval was greater than the high attribute.");
                        throw new Exception();
                    }
                    intervalValuesRef.Add(low);
                    intervalValuesRef.Add(high);
                }
                else if(rangeTypeInput.Equals("nominal"))
                {
                    intervalValuesRef.Add(interval.InnerText.Trim().ToLower());
                }
                else
                {
                    debugPrint("\nError: The type of a range tag was not a valid type.");
                    throw new Exception();
                }
            }
        }

        //Validates the data from the xml document for parsing.  Throws an exception
        //if there was a problem.
        private void validateIntervalData(string rangeTypeInput, ArrayList intervalValuesInput)
        {
            //if intervalValues.Count is not greater than 0 then no ranges/values were specified.
            if (intervalValuesInput.Count == 0)
            {
                debugPrint("\nError: No intervals or values were specified for a range.");
                throw new Exception();
            }
            //if the range type is numeric and there are not an even # of intervals or values then the rule was built
            //improperly - throw an exception.
            if (rangeTypeInput.Equals("numeric") && (intervalValuesInput.Count % 2) == 1)
            {
                debugPrint("\nError: The intervals for a numeric range were constructed improperly.");
                throw new Exception();
            }
        }

        //For numeric PUDs - Compares a local representation of a range/interval structure to the
        //passed in PUD to detect if all pieces of the pud fall into
        //the given range.  Returns true if the pud matches the interval.
        private bool numericRangeMatch(UncertaintyDistributionData pudInput, int numPiecesInput, ArrayList intervalValuesInput)
        {
            //See if the pud matches the range.
            for (int i = 0; i < numPiecesInput; i++)
            {
                Item pudItem = pudInput.GetItem(i);
                double currLow = double.Parse(pudItem.Low);
                double currHigh = double.Parse(pudItem.High);

                bool matchFound = false;
                bool tryAgain = true;
                while (!matchFound && tryAgain != false)
                {
                    tryAgain = false;
                    for (int j = 0; j < intervalValuesInput.Count; j += 2)
                    {
                        double lowerBound = (double)intervalValuesInput[j];
                        double upperBound = (double)intervalValuesInput[j + 1];

                        //if the interval does not match
                        if (currLow > upperBound || currHigh < lowerBound)
                        {
                            continue;
                        }
                        //if the interval matches
                        else if (currLow >= lowerBound && currHigh <= upperBound)
                        {
                            matchFound = true;
                            break;
                        }
                        //If only part matches, we need to try again with a corrected interval.
                        else
                        {
                            tryAgain = true;
                            if (currLow >= lowerBound && currLow <= upperBound)
                            {
                                currLow = upperBound;
                            }
                            else if (currHigh <= upperBound && currHigh >= lowerBound)
                            {
                                currHigh = lowerBound;
                            }
                        }
                    }
                }
                if (!matchFound)
                {
                    return false;
                }
            }
            return true;
        }

        //For non-numeric PUDs - compares the values in the pud with the ruleset values.
        //Returns true if a pud piece matches one of the values.
        private bool nominalRangeMatch(UncertaintyDistributionData pudInput, int numPiecesInput, ArrayList intervalValuesInput)
        {
            bool breakMe = false;
            for (int i = 0; i < numPiecesInput; i++)
            {
                Item pudItem = pudInput.GetItem(i);
                //get the nominal value for this item
                if (pudItem.Nominal == null)
                {
                    debugPrint("\nError: A piece tag did not have a nominal attribute when attempting to compare a PUD to a nominal range.");
                    return false;
                }
                string nominalValue = pudItem.Nominal.ToLower();
                for (int j = 0; j < intervalValuesInput.Count; j++)
                {
                    if (nominalValue.Equals((string)intervalValuesInput[j]))
                    {
                        breakMe = true;
                        break;
                    }
                }
            }
            return breakMe;
        }

        //Compares the local representation of a range/interval/value structure to the
        //passed in PUD to detect if all pieces of the pud fall into
        //the given range.  Returns true if the pud matches the interval.
        private bool pudFallIntoInterval(UncertaintyDistributionData pudInput, string rangeTypeInput,
            ArrayList intervalValuesInput)
        {
            //get pud values
            int numPieces = pudInput.Size();

            //if this is not true, then the pud is of poor quality.
            if (numPieces == 0)
            {
                debugPrint("\nError: The PUD has no piece tags");
                return false; 
            }

            if (rangeTypeInput.Equals("numeric"))
            {
                return numericRangeMatch(pudInput, numPieces, intervalValuesInput);
            }
            else
            {
                return nominalRangeMatch(pudInput, numPieces, intervalValuesInput);
            }
        }

        //
        //The next 3 functions check to see if the passed in propertyValue matches the passed in
        //local range/interval/value structure.  They return true if there is a match, and false otherwise.
        //
        private bool numericValueMatch(string valueInput, ArrayList intervalValuesInput)
        {
            double localProperty = 0.0;
            bool matchObserved = false;

            //This method should not be called if the property value is absent or unknown.
            if ("absent".Equals(valueInput) || "unknown".Equals(valueInput))
            {
                return false;
            }

            try
            {
                localProperty = Double.Parse(valueInput);
            }
            catch (Exception e)
            {
                debugPrint("\nError: There was an error extracting the property value in evaluateIfValidProperty.\n" +
                    "Stack Trace: {0}", e.StackTrace);
                return false;
            }
            //for all intervals
            for (int i = 0; i < intervalValuesInput.Count; i += 2)
            {
                double lowerBound = (double)intervalValuesInput[i];
                double upperBound = (double)intervalValuesInput[i + 1];
                if (localProperty >= lowerBound && localProperty <= upperBound)
                {
                    matchObserved = true;
                    break;
                }
            }
            return matchObserved;
        }

        private bool nominalValueMatch(string valueInput, ArrayList intervalValuesInput)
        {
            for (int i = 0; i < intervalValuesInput.Count; i++)
            {
                if (valueInput.Equals((string)intervalValuesInput[i]))
                {
                    return true;
                }
            }
            return false;
        }

        private bool valueFallIntoInterval(SpaceTimeProperty propertyInput, string rangeTypeInput,
            ArrayList intervalValuesInput)
        {
            string propertyValue = propertyInput.ToString().ToLower().Trim();
            if (rangeTypeInput.Equals("numeric"))
            {
                return numericValueMatch(propertyValue, intervalValuesInput);
            }
            else
            {
                return nominalValueMatch(propertyValue, intervalValuesInput);
            }
        }

        //Gathers range/interval/all valid values for a property into a local range/interval/value structure
        //and checks whether property values are contained within the valid value ranges.
        //returns true if the property's value falls into the specified range.
        private bool evaluateIfValidProperty(XmlNode rule, SpaceTimeProperty property)
        {
            if(!isInputParametersValid(rule, property))
            {
                return false;
            }
            //This local representation supports numeric ranges [intervalStart, intervalEnd] and
            //nominal values.
            string rangeType="";
            ArrayList intervalValues = new ArrayList();
            //if the property value is a range
            if (!((System.Enum)rule.FirstChild.NodeType).Equals(XmlNodeType.Text) )
            {
                IEnumerator ranges = rule.GetEnumerator();
                if (ranges == null)
                {
                    debugPrint("\nError: There was no value or range specified for a property in the rule");
                    return false;
                }

                try
                {
                    while (ranges.MoveNext())
                    {
                        XmlNode interval = (XmlNode)ranges.Current;
                        //Filter out all comments
                        if (((System.Enum)interval.NodeType).Equals(XmlNodeType.Comment))
                        {
                            continue;
                        }
                        validateIntervalDataSyntax(interval, ref rangeType);
                        parseIntervalData(interval, rangeType, ref intervalValues);  
                        validateIntervalData(rangeType, intervalValues);
                    }
                }
                catch (Exception e)
                {
                    debugPrint("\nError: There was an error constructing the interval data for a range in evaluateIfValidProperty.\n" +
                    "Message: {0}\nStack Trace: {1}\n", e.Message, e.StackTrace);
                    return false;
                }

                //check if property is probabilistic
                UncertaintyDistributionData propertyPud = property.GetUncertaintyData();
                if (propertyPud != null)
                {
                    if (!pudFallIntoInterval(propertyPud, rangeType, intervalValues))
                    {
                        return false;
                    }
                    return true;
                }
                //if the property is deterministic
                return valueFallIntoInterval(property, rangeType, intervalValues);
            }
            else
            {
                //if we get here, then we are dealing with a plain value.
                //if the property is probabilistic, do not try to validate it based on a
                //non-range data structure.  return false because we need more data than
                //was given in the precondition.
                if(property.GetUncertaintyData() != null)
                {
                    return false;
                }
                string preconditionValue = rule.InnerText.ToLower().Trim();
                string propertyValue = ((SpaceTimeProperty)property).ToString().ToLower().Trim();
                if (preconditionValue.Equals(propertyValue))
                {
                    return true;
                }
            }
            return false;
        }

        private string getPropertyValue(SpaceTimeProperty property, string ruleType)
        {
            //by default, the property value for something that is being removed is absent,
            if ((object)property == null && ruleType.Equals("event"))
            {
                return "absent";
            }
            if ((object)property == null)
            {
                return "unknown";
            }
            return ((SpaceTimeProperty)property).ToString();
        }
        #endregion

        #region PUD Support Functions
        //Approximates the number of pieces into which n
        //pieces can be split on b different points, so as to
        //spell 1 combination per point, and such that each point
        //is a possible combination to compose the overall
        //PUD.
        private int computeK(int n, int b)
        {
            //if there are no stochastic parameters,
            //there should be one piece resulting from
            //the cartesian combination.
            if (b == 0)
            {
                return 1;
            }
            //if there is exactly one stochastic parameter
            else if (b == 1)
            {
                return n;
            }
            int a = 2;
            while (Math.Pow((double)a, b) <= n)
            {
                a++;
            }
            a--;
            return a;
        }

        //assumes we have a bunch of pudws to build the cartesian product from.
        private void cartesian(ArrayList xPuds, ArrayList varNames, int pos, 
            double prob, string valueXml, int k, ref string result)
        {
            //xpuds is a list of all the pud variables to be combined using cartesian product
            //varnames is a list attached to xpuds and contains the variable names (to be put into the function).
            //This function recursively computes the cartesian product of all values,
            //and runs the function for each of them.
            //We can discretize the pud into k # of pieces before
            //doing the recursion.
            if (pos == xPuds.Count)
            {
                result += "<piece prob=\"" + prob + "\">" + valueXml + "</piece>";
                //We've computed an entry in the function's domain, so just run the function,
                //and we're done.
                return;
            }
            else
            {
                string currVarName = (string)varNames[pos];
                RealPUDW currPUDW = (RealPUDW)xPuds[pos];
                //iterate over each value in the domain of the pud, discretized into k pieces,
                //and replace all instances of the variable with the piece in "valueXml" until they have all been
                //replaced.
                int size = currPUDW.Size();
                if (m_printPUDs)
                {
                    debugPrint("original PUD:");
                    for (int i = 0; i < size; i++)
                    {
                        debugPrint("  prob: {0} low: {1} high: {2}", currPUDW.GetProb(i),
                            currPUDW.GetLowerBound(i), currPUDW.GetUpperBound(i));
                    }
                }
                RealPUDW tmpPUDW = ((RealPUDW)currPUDW).Discretize(k);
                int tmpSize = tmpPUDW.Size();
                if (m_printPUDs)
                {
                    debugPrint("discretized PUD:");
                    for (int i = 0; i < tmpSize; i++)
                    {
                        debugPrint("  prob: {0} low: {1} high: {2}",
                            tmpPUDW.GetProb(i), tmpPUDW.GetLowerBound(i), tmpPUDW.GetUpperBound(i));
                    }
                }
                for (int i = 0; i < tmpSize; i++)
                {
                    //replace the pud variable name with the current value in xPuds[pos] (in pos 'pos') in the function arg list.
                    string newValueXml = valueXml.Replace(currVarName, tmpPUDW.GetLowerBound(i).ToString());
                    cartesian(xPuds, varNames, pos + 1, prob * tmpPUDW.GetProb(i), newValueXml, k, ref result);
                }
            }
        }

        private void functionCartesian(ArrayList args, ArrayList argsBuilt, ArrayList vals, 
            ArrayList probs, int pos, double prob, int k, string functionName)
        {
            //args is a list of all the variables to be combined using cartesian product
            //This function recursively computes the cartesian product of all values,
            //and runs the function for each of them.
            //We can discretize the pud into k # of pieces before
            //doing the recursion.
            if (pos == args.Count)
            {
                object val = ExecuteFunction(functionName, true, argsBuilt.ToArray());
                vals.Add(val);
                probs.Add(prob);
            }
            else
            {
                string curr = (string)args[pos];
                if (curr.IndexOf("pud") != -1)
                {
                    RealPUDW currPudw = new RealPUDW(curr);

                    int size = currPudw.Size();
                    if (m_printPUDs)
                    {
                        debugPrint("original PUD:");
                        for (int i = 0; i < size; i++)
                        {
                            debugPrint("  prob: {0} low: {1} high: {2}", currPudw.GetProb(i),
                                currPudw.GetLowerBound(i), currPudw.GetUpperBound(i));
                        }
                    }
                    RealPUDW tmpPudw = ((RealPUDW)currPudw).Discretize(k);
                    int tmpSize = tmpPudw.Size();
                    if (m_printPUDs)
                    {
                        debugPrint("discretized PUD:");
                        for (int i = 0; i < tmpSize; i++)
                        {
                            debugPrint("  prob: {0} low: {1} high: {2}",
                                tmpPudw.GetProb(i), tmpPudw.GetLowerBound(i), tmpPudw.GetUpperBound(i));
                        }
                    }

                    for (int i = 0; i < tmpSize; i++)
                    {
                        argsBuilt[pos] = tmpPudw.GetLowerBound(i).ToString();
                        functionCartesian(args, argsBuilt, vals, probs, pos + 1, 
                            prob * tmpPudw.GetProb(i), k, functionName);
                    }
                }
                else
                {
                    argsBuilt[pos] = curr;
                    functionCartesian(args, argsBuilt, vals, probs, pos + 1, prob, k, functionName);
                }
            }
        }
        #endregion

        #region Debugging
        private void debugPrint(object msg)
        {
            if(m_debugMode)
            {
                m_debuggingLog.WriteLine(msg);
                m_debuggingLog.Flush();
            }
        }

        private void debugPrint(string format, params object[] args)
        {
            if (m_debugMode)
            {
                m_debuggingLog.WriteLine(format, args);
                m_debuggingLog.Flush();
            }
        }
        #endregion
    }
}
