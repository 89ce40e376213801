/*
 * Orbits this object around the Player-tagged object each frame, 0.3 degrees about world up.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
    Transform target;
   
   
    void Start()
    {
        target = GameObject.FindWithTag("Player").transform;
    }

   
    
    void Update()
    {
        transform.RotateAround(target.position, Vector3.up, 0.3f);
    }
}
