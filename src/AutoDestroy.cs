/*
 * Destroys its own GameObject once lifeTime seconds of frame time have elapsed.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float lifeTime = 1;
    void Update()
    {
        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
