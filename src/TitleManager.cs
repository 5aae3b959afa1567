/*
 * Component whose Start is empty, so it adds no behavior to its object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour {	
	void Start () {
	}
}
