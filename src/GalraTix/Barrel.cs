/*
 * Raises the static barrelHit event, passing this barrel, on every collision with an object that
 * has a RiggingObject component.
 */
using System;
using UnityEngine;


namespace GalraTix
{
    public class Barrel : RodeoObject {


        public static event Action<Barrel> barrelHit;
       
        void OnCollisionEnter(UnityEngine.Collision collision)
        {
            if(collision.gameObject.GetComponent<RiggingObject>())
            {
                barrelHit?.Invoke(this);
               
            }
        }
    }
}
