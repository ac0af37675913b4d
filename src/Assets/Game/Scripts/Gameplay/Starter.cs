/*
 * Entry node that runs itself on start, then goes to its next node.
 */
using UnityEngine;

public class Starter : BaseNode
{

	void Start () {
        Do();
        GotoNextNode();


    }
    
}
