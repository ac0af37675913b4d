/*
 * Links scene objects into a graph where running one node can run its successors. The graph is
 * drawn in the editor as green arrows, and each node is drawn as a sphere that is yellow while
 * running.
 */
using UnityEngine;

public class BaseNode : MonoBehaviour {
	
	public bool running;
	public BaseNode[] nextNode;
	public bool isTriggered;
	
	public virtual void Do() {
		running = true;
		print(gameObject.name);
		isTriggered = true;
	}
	
	/// <summary>
	/// Clears running only when there are successors, so a node with none stays marked running.
	/// Each non-null successor's Do is then called at once, in array order.
	/// </summary>
	public void GotoNextNode() {
		if(nextNode != null && nextNode.Length >0)
			running = false;
		
		foreach(BaseNode node in nextNode) {
			if(node != null) {
				node.Do();
			}
		}
	}
	
	#region GUI
	protected virtual void OnDrawGizmos() {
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
			
			// Arrowhead strokes start 0.5 back from the midpoint and 0.5 to either side. For a
			// link from (0,0,0) to (4,0,0), the midpoint is (2,0,0) and the strokes start at
			// (1.5,0,-0.5) and (1.5,0,0.5).
			Vector3 sharp1 = middle-dir*0.5f+0.5f*Vector3.Cross(Vector3.up, dir);
			Vector3 sharp2 = middle-dir*0.5f-0.5f*Vector3.Cross(Vector3.up, dir);
			
			Gizmos.DrawLine(sharp1, middle);
			Gizmos.DrawLine(sharp2, middle);
		}
	}
	
	protected virtual void DrawIcon() {
		Gizmos.color = running ? Color.yellow : Color.red;
		Gizmos.DrawSphere(transform.position, 1);
	}
	#endregion
}
