/*
 * Component whose Start is empty, so it adds no behavior to its object.
 */
using UnityEngine;

public class TutorialMaster : MonoBehaviour {
    void Start() {
    }  
}
