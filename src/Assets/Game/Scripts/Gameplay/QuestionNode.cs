/*
 * A dialogue node that hands itself to the QuestionManager singleton when it runs, then moves on
 * when an answer index is chosen. In plain mode, answer i follows nextNode[i]. With
 * ConditionedResults set, answer i evaluates Statements[i] instead and runs that statement's true
 * or false target. In the editor it draws colored arrows from this node to those conditional
 * targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestionNode : Node
{
    [Space(9)]
    public List<Answer> answers;
    [Space(9)]
    public bool ConditionedResults=false;
    public List<ConditionedStatement> Statements;
   /// <summary>
   /// Runs the shared node logic first, then passes this node to the QuestionManager singleton.
   /// </summary>
   public override  void Do()
    {
        base.Do();
        QuestionManager.p.SetQuestion(this);



    }
   /// <summary>
   /// The index must be within nextNode or Statements, depending on the mode, or the lookup throws.
   /// A null nextNode entry or a null statement means the selection runs nothing.
   /// </summary>
   public void Select(int index)
    {
        if (!ConditionedResults)
        {
            if (nextNode[index])
            {
                // Clears this node's running flag before passing control on, so only the next node
                // is marked as running.
                running = false;
                nextNode[index].Do();
            }
        }
        else
        {
            if (Statements[index]!=null)
            {
                if (Statements[index].CalculateResult())
                {
                    Statements[index].AnswerIfTrue.Do();
                }
                else
                    Statements[index].AnswerIfFalse.Do();


            }
        }
    }
    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();
        if (!ConditionedResults)
        {
            for (int i = 0; i < nextNode.Length; i++)
            {
                if (nextNode[i])
                {
                }
            }
        }
        else
        {
            if (Statements.Count > 0)
            {
                foreach (ConditionedStatement statement in Statements)
                {
                    // Green marks the branch taken when the condition holds, and red marks the one
                    // taken when it fails.
                    if (statement.AnswerIfTrue)
                    {
                        Gizmos.color = Color.green;
                        Gizmos.DrawLine(transform.position, statement.AnswerIfTrue.transform.position);
                        Vector3 mid = (transform.position + statement.AnswerIfTrue.transform.position) / 2;
                        Vector3 toSecond = (statement.AnswerIfTrue.transform.position - transform.position).normalized;
                        // The arrowhead uses two points half a unit behind the midpoint, pushed
                        // sideways on the horizontal plane, and joins each to the midpoint. For
                        // example, from the origin to (4,0,0) the midpoint is (2,0,0) and
                        // Cross(up, (1,0,0)) is (0,0,-1). Left is then (1.5,0,-0.5) and Right is
                        // (1.5,0,0.5), which forms a V pointing toward the target.
                        Vector3 Left =  mid - toSecond*0.5f + Vector3.Cross(Vector3.up, toSecond) * .5f;
                        Vector3 Right = mid - toSecond * 0.5f - Vector3.Cross(Vector3.up, toSecond) * .5f;
                        Gizmos.DrawLine(Left, mid);
                        Gizmos.DrawLine(Right, mid);
                    }
                    if (statement.AnswerIfFalse)
                    {
                        Gizmos.color = Color.red;
                        Gizmos.DrawLine(transform.position, statement.AnswerIfFalse.transform.position);
                        Vector3 mid = (transform.position + statement.AnswerIfFalse.transform.position) / 2;
                        Vector3 toSecond = (statement.AnswerIfFalse.transform.position - transform.position).normalized;
                        Vector3 Left = mid - toSecond * 0.5f + Vector3.Cross(Vector3.up, toSecond) * .5f;
                        Vector3 Right = mid - toSecond * 0.5f - Vector3.Cross(Vector3.up, toSecond) * .5f;
                        Gizmos.DrawLine(Left, mid);
                        Gizmos.DrawLine(Right, mid);
                    }
                    

                }
            }
        }

    }

}
