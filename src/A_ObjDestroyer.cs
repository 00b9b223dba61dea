/*
 * Destroys its own game object lifeTime seconds after every enable.
 */
using UnityEngine;

public class A_ObjDestroyer : MonoBehaviour
{
    public float lifeTime;
    private void OnEnable()
    {
        Invoke("DestroyObj", lifeTime);
    }
    public void DestroyObj()
    {
        Destroy(gameObject);
    }
}
