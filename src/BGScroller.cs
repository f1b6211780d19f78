using UnityEngine;

/// <summary>
/// Empty component; it has no behaviour while both hooks are blank.
/// </summary>
public class BGScroller : MonoBehaviour {

    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
		
	}
}
