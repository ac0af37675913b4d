/*
 * Node that, when run, waits time seconds on a coroutine and then continues to its next nodes.
 */
using UnityEngine;
using System.Collections;

public class Wait : BaseNode {

    public float time = 1;
    public override void Do()
    {
        base.Do();
        StartCoroutine(WaitThenGoToNextNode());
    
    }

    IEnumerator WaitThenGoToNextNode()
    {
        // Uses scaled game time, so a zero time scale stalls it.
        yield return new WaitForSeconds(time);
        GotoNextNode();

    }
    protected override void DrawIcon()
    {
        if (running)
            Gizmos.DrawIcon(transform.position, "wait_running.png", false);
        else
            Gizmos.DrawIcon(transform.position, "wait.png", false);
    }
}
