using UnityEngine;

public class SetLayer : MonoBehaviour {

    public int orderInLayer = 0;
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
        GetComponent<Renderer>().sortingOrder=orderInLayer;
    
    }
}
