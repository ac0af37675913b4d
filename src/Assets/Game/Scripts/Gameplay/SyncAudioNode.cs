/*
 * Node that plays one audio clip and fires a timed list of child nodes in step with it. Do
 * registers it as the active audio node, resets the clock and every entry's fired flag, and hands
 * the clip to SoundManager. While running, Update advances the clock, fires each entry once its
 * time passes and stops the one fired before it. After the last entry's time it moves on to the
 * next nodes. Refresh rewinds everything and calls Do again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SyncAudioNode : BaseNode
{

    public AudioClip clip;
    public float time =0;

    [System.Serializable]
    public class AudioNode
    {
        public float time;
        public Node node;
        public bool activated = false;
    }
    public List<AudioNode> nodes;

    bool isMakingSound;
    AudioNode prevNode;
    public void Save()
    {

    }

    public override void Do()
    {
        NodeManager.p.ActiveAudioNode = this;
       
        base.Do();

        foreach (AudioNode node in nodes)
        {
            node.activated = false;
        }
        time = 0;
        SoundManager.p.SetSound(clip);
        
    }
    void Update()
    {
        if (running)
        {

            // The end time is the last entry's, so the list is expected non-empty and ascending.
            // Example: last time 5, clock 4.99 plus a 0.02 frame gives 5.01, so the last entry
            // fires now and GotoNextNode runs next frame.
            if (time < nodes[nodes.Count - 1].time)
            {

                time += Time.deltaTime;
                foreach (AudioNode node in nodes)
                {

                    if (time > node.time && !node.activated)
                    {

                        node.activated = true;
                        node.node.Do();
                        // Only the most recently fired entry keeps running.
                        if (prevNode != null)
                            prevNode.node.running = false;
                        prevNode = node;
                        isMakingSound = true;
                    }
                }
            }
            else
            {
                isMakingSound = false;
               
                GotoNextNode();
            }
        }
    }
    void OnGUI()
    {

    }
    protected override void OnDrawGizmos()
    {
        DrawIcon();
        Vector3 prevPos = transform.position;

        Gizmos.color = Color.yellow;
        for (int i = 0; i < nodes.Count; i++)
        {
            AudioNode node = nodes[i];
            if (node == null || !node.node)
                continue;
            Gizmos.DrawLine(prevPos, node.node.transform.position);
            Vector3 mid = (prevPos + node.node.transform.position) / 2;
            Vector3 toSecond = (node.node.transform.position - prevPos).normalized;
            // Arrowhead arms start half a unit back from the midpoint and half a unit to either
            // side; from (0,0,0) to (4,0,0) they run from (1.5,0,-0.5) and (1.5,0,0.5) to (2,0,0).
            Vector3 Left = mid - toSecond * 0.5f + Vector3.Cross(Vector3.up, toSecond) * .5f;
            Vector3 Right = mid - toSecond * 0.5f - Vector3.Cross(Vector3.up, toSecond) * .5f;
            Gizmos.DrawLine(Left, mid);
            Gizmos.DrawLine(Right, mid);
            prevPos = node.node.transform.position;


        }

        if (nextNode == null)
            return;
        Gizmos.color = Color.green;

        foreach (BaseNode n in nextNode)
        {
            if (!n)
                continue;
            Gizmos.DrawLine(prevPos, n.transform.position);
            Vector3 mid = (prevPos + n.transform.position) / 2;
            Vector3 toSecond = (n.transform.position - prevPos).normalized;
            Vector3 Left = mid - toSecond * 0.5f + Vector3.Cross(Vector3.up, toSecond) * .5f;
            Vector3 Right = mid - toSecond * 0.5f - Vector3.Cross(Vector3.up, toSecond) * .5f;
            Gizmos.DrawLine(Left, mid);
            Gizmos.DrawLine(Right, mid);
        }
    }

    protected override void DrawIcon()
    {
        if (running)
            Gizmos.DrawIcon(transform.position, "audioSync_running", false);
        else
            Gizmos.DrawIcon(transform.position, "audioSync", false);

    }
    public void Refresh()
    {
        time = 0;

        // Hides the answer desk if a question is showing, before the sequence restarts.
        if(QuestionManager.p.answerDesk.GetComponent<Animation>().IsPlaying("ShowQuestionDesk"))
        {
            QuestionManager.p.answerDesk.GetComponent<Animation>().Play("HideQuestionDesk");
        }
        foreach (AudioNode node in nodes)
        {
            if (node.node.visibleItems != null)
                node.node.RefreshVisibles();
            node.node.RefreshVisibles();
            node.activated = false;
        }


        isMakingSound = false;
        Do();
    }
}
