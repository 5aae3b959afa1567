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
            GameObject pooledObj = Instantiate(obj);
            pooledObj.transform.SetParent(this.transform);
            // Resizable prefabs get their scale reset to one after reparenting under the pool.
            if (isResizable)
            {
                pooledObj.transform.localScale = Vector3.one;
            }
            pooledObj.SetActive(false);
            stackPool.Push(pooledObj);
        }
	}

    public GameObject Pop()
    {
        // An empty pool returns null rather than growing; callers must handle null.
        if (stackPool.Count < 1)
        {
            return null;
        }
        GameObject pooledObj = stackPool.Pop();
        if (pooledObj)
           pooledObj.SetActive(true);
        return pooledObj;
    }

    /// <summary>
    /// Objects returned here are deactivated and reused; pushing one twice would hand it out twice.
    /// </summary>
    public void Push(GameObject pooledObj)
    {
        pooledObj.SetActive(false);
        stackPool.Push(pooledObj);
    }
}
