/*
 * Conditions test whether nodes have been triggered. A conditioned statement joins a list of them
 * with AND or OR to choose between two answer nodes. Only the isTriggered flags are read, so
 * results depend on which nodes have already run Do.
 */
using UnityEngine;
using System.Collections.Generic;

public enum CONDITION_OF_ACTION {NODE1_TRIGGERED, NODE1_NOT_TRIGGERED, AND, OR, XOR, NOTHING}

public enum STATEMENT_CONDITION {AND, OR}

[System.Serializable]
public class Condition {
	public BaseNode node1;
	public BaseNode node2;
	
	public CONDITION_OF_ACTION condition;
	
	/// <summary>
	/// The NODE1 cases read only node1, while AND, OR and XOR also read node2. NOTHING passes
	/// without reading either node.
	/// </summary>
	public static bool GetResult(Condition cond) {
		switch(cond.condition) {
		case CONDITION_OF_ACTION.NODE1_TRIGGERED:
			if(cond.node1.isTriggered)
				return true;
			return false;
			
		case CONDITION_OF_ACTION.NODE1_NOT_TRIGGERED:
			if(cond.node1.isTriggered)
				return false;
			return true;
			
		case CONDITION_OF_ACTION.AND:
			if(cond.node1.isTriggered && cond.node2.isTriggered)
				return true;
			return false;
			
		case CONDITION_OF_ACTION.OR:
			if(cond.node1.isTriggered || cond.node2.isTriggered)
				return true;
			return false;
			
		case CONDITION_OF_ACTION.XOR:
			if((cond.node1.isTriggered ^ cond.node2.isTriggered) == true)
				return true;
			return false;
			
		case CONDITION_OF_ACTION.NOTHING:
			return true;
			
		default:
			return false;
		}
	}
}

[System.Serializable]
public class ConditionedStatement {
	public List<Condition> conditions;
	public STATEMENT_CONDITION SC;
	
	public BaseNode AnswerIfTrue;
	public BaseNode AnswerIfFalse;
	
	public bool CalculateResult() {
		bool tmp = false;
		switch(SC) {
		// Stops at the first false condition, so an empty list yields true.
		case STATEMENT_CONDITION.AND:
			foreach( Condition cond in conditions) {
				if(!Condition.GetResult(cond))
					return false;
			}
			
			return true;
			
		// Checks every condition without stopping early. The result is true if any condition
		// holds, and an empty list yields false.
		case STATEMENT_CONDITION.OR:
			tmp = false;
			
			foreach(Condition cond in conditions) {
				if(Condition.GetResult(cond))
					tmp = true;
			}
			
			if(tmp)
				return true;
			return false;
			
		// Reached only by values outside the two named enum members.
		default:
			return true;
		}
	}
}
