using UnityEngine;
/// <summary>
/// Node base class. All interactive objects should be derived from this class.
/// </summary>
public class Node : BaseNode {
	/// <summary>
	/// The items that should be visible when this node receives Run message.
	/// </summary>
    public Page[] visibleItems;

	/// <summary>
	/// The items that should be invisible when this node receives Run message.
	/// </summary>
    public Page[] invisibleItems;
	
	/// <summary>
	/// Whether this node is a clicked node or an airiv node.
	/// if true:
	/// When some event occures and "Run" function of this node is called, the visible items
	/// become visible and the invisible ones go invisible, But on condition the user does 
	/// not click the screen, nothing goes on and the items will remain that way.
	/// if false:
	/// The same will occur, but it automatically goes to next node
	/// </summary>
	public bool withClick = true;
	
	[Space(24)]
	
	public bool OperatesOnConditions;
	public ConditionedStatement Statement;

	/// <summary>
	/// Raises the start event.
	/// </summary>
	protected void Start() {
		NodeManager.p.AddNode(this);
	}
	
	/// <summary>
	/// Refreshs the visible items.
	/// </summary>
	public void RefreshVisibles() {
		foreach(Page go in visibleItems) {
			print ("Hiding Pages");
			go.gameObject.SetActive(false);
		}
	}
	
	public override void Do() {
		base.Do ();
		foreach(Page go in visibleItems) {
			go.Show();
		}
		
		foreach(Page go in invisibleItems) {
			StartCoroutine(go.Hide());
		}
		
	
		if(!OperatesOnConditions) {
			if(!withClick)
			GotoNextNode();	
		}else if(Statement != null){
			print("statement node:"+gameObject.name+" statement:"+Statement.CalculateResult());
			if(Statement.CalculateResult()) {
				Statement.AnswerIfTrue.Do();
			}else {
				Statement.AnswerIfFalse.Do();
			}
		}
	}
	#region GUI
	/// <summary>
	/// Raises the draw gizmos event.
	/// </summary>
	protected override void OnDrawGizmos() {
		if(!OperatesOnConditions) {
			base.OnDrawGizmos();
			DrawIcon();
			
			if(nextNode == null)
				return;
			Gizmos.color = Color.green;
			foreach(BaseNode node in nextNode) {
				if(!node)
					continue;
				Gizmos.DrawLine(transform.position, node.transform.position);
				
				Vector3 middle = (transform.position + node.transform.position)/2;
				Vector3 dir = (node.transform.position - transform.position).normalized;
				
				Vector3 sharp1 = middle-dir*0.5f+0.5f*Vector3.Cross(Vector3.up, dir);
				Vector3 sharp2 = middle-dir*0.5f-0.5f*Vector3.Cross(Vector3.up, dir);
				
				Gizmos.DrawLine(sharp1, middle);
				Gizmos.DrawLine(sharp2, middle);
			}
		}else {
			if(Statement.AnswerIfTrue != null) {
				Gizmos.color = Color.cyan;
				Gizmos.DrawLine(transform.position, Statement.AnswerIfTrue.transform.position);
				
				Vector3 middle = (transform.position + Statement.AnswerIfTrue.transform.position)/2;
				Vector3 dir = (Statement.AnswerIfTrue.transform.position - transform.position).normalized;
				
				Vector3 sharp1 = middle-dir*0.5f+0.5f*Vector3.Cross(Vector3.up, dir);
				Vector3 sharp2 = middle-dir*0.5f-0.5f*Vector3.Cross(Vector3.up, dir);
				
				Gizmos.DrawLine(sharp1, middle);
				Gizmos.DrawLine(sharp2, middle);
			}
			
			if(Statement.AnswerIfFalse != null) {
				Gizmos.color = Color.magenta;
				Gizmos.DrawLine(transform.position, Statement.AnswerIfFalse.transform.position);
				
				Vector3 middle = (transform.position + Statement.AnswerIfFalse.transform.position)/2;
				Vector3 dir = (Statement.AnswerIfFalse.transform.position - transform.position).normalized;
				
				Vector3 sharp1 = middle-dir*0.5f+0.5f*Vector3.Cross(Vector3.up, dir);
				Vector3 sharp2 = middle-dir*0.5f-0.5f*Vector3.Cross(Vector3.up, dir);
				
				Gizmos.DrawLine(sharp1, middle);
				Gizmos.DrawLine(sharp2, middle);
			}
		}
	}
	#endregion///
}
