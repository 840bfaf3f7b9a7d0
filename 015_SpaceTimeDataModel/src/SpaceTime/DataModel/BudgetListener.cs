/*
 * Keeps the "grass" node's totalBudget money property including its current crisis budget. The
 * amount already folded in is remembered, and on each change to that node the old amount is taken
 * out and the new one added.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel {

  public class BudgetListener : ChangeListener, IIdlEntity
  {
    private SpaceTimeNode _grass;
    private int _extraBudgetValue = 0;

    public BudgetListener(SpaceTimeNode grass)
    {
      _grass = grass;
      // The crisis amount present at construction is treated as already part of totalBudget.
      _extraBudgetValue = GetCrisisBudgetValue();
    }

    public void WorldStateNodeChanged (SpaceTimeNode node, NodeChangeSummary summary)
    {
      if(node.Name.Equals("grass")){
	int newExtraBudget = GetCrisisBudgetValue();
	if(_extraBudgetValue != newExtraBudget){
	  SpaceTimeProperty totalBudget = _grass.GetProperty("totalBudget");
	  // Example: total 1000, counted 200, now 300 gives 1000 + 300 - 200 = 1100.
	  int totalBudgetInt = totalBudget.MoneyValue + newExtraBudget
	    - _extraBudgetValue;
	  _extraBudgetValue = newExtraBudget;
      	  totalBudget.SetMoneyValue(totalBudgetInt);
	}
      }
    }

    private int GetCrisisBudgetValue()
    {
      int value = 0;
      SpaceTimeProperty prop = _grass.GetProperty("crisisBudget");
      // A missing or "unknown" crisis budget counts as 0; an uncertain value contributes its
      // minimum.
      if(prop != null && ! "unknown".Equals(prop.StringValue)){
	UncertaintyDistributionData udd = prop.GetUncertaintyData();
	if(udd != null){
	  value = (int)udd.GetMin();
	}
	else {
	  value = prop.MoneyValue;
	}
      }
      return value;
    }
    
    public void WorldStateGlobalScoreUpdated (double score) {}
    public void WorldStateNodeAdded (SpaceTimeNode node) {}
    public void WorldStateNodeScoreUpdated (string nodeId, double score) {}
  }
}
