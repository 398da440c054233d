using UnityEngine;

public class DestroyByTime : MonoBehaviour
{
    public float lifeTime;

    public bool isDestroyByTime;

    // Use this for initialization
    void Start()
    {
        // With the flag off, the object stays until DestroyObj is called.
        if (isDestroyByTime)
        {
            Destroy(gameObject, lifeTime);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DestroyObj()
    {
        Destroy(gameObject);
    }
}
