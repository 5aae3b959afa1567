/*
 * Toggles the eye object every 0.75 seconds, showing it about one time in nine, once StartBlink is
 * called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EyeBlink : MonoBehaviour
{
    [SerializeField]
    private GameObject objEye;

	void Start ()
    {
		
	}

    public void StartBlink()
    {
        StartCoroutine(PlayBlinkEye());
    }

    IEnumerator PlayBlinkEye()
    {
        var delay = new WaitForSeconds(0.75f);
        // The loop stops when objEye is destroyed or unassigned.
        while (objEye)
        {
            // Random.Range with integers excludes the upper bound, so it returns 1 to 9 and the
            // eye is visible with a chance of 1 in 9.
            objEye.SetActive(Random.Range(1,10)==1);
            yield return delay;
        }
    }
}
