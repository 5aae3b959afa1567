using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPool : MonoBehaviour
{
    [SerializeField]
    private short count;

    [SerializeField]
    private bool isResizable;

    [SerializeField]
    private GameObject obj;

    private Stack<GameObject> stackPool;

    // Use this for initialization
    void Start ()
    {
        // Objects are created once at Start; calling Pop before Start runs would hit a null stack.
        stackPool = new Stack<GameObject>(count);
        for (int i = 0; i < count; ++i)
        {
            GameObject tempObj = Instantiate(obj);
            tempObj.transform.SetParent(this.transform);
            // Resizable prefabs get their scale reset to one after reparenting under the pool.
            if (isResizable)
            {
                tempObj.transform.localScale = Vector3.one;
            }
            tempObj.SetActive(false);
            stackPool.Push(tempObj);
        }
	}

    public GameObject Pop()
    {
        // An empty pool returns null rather than growing; callers must handle null.
        if (stackPool.Count < 1)
        {
            return null;
        }
        GameObject tempObj = stackPool.Pop();
        if (tempObj)
           tempObj.SetActive(true);
        return tempObj;
    }

    /// <summary>
    /// Objects returned here are deactivated and reused; pushing one twice would hand it out twice.
    /// </summary>
    public void Push(GameObject tempObj)
    {
        tempObj.SetActive(false);
        stackPool.Push(tempObj);
    }
}
