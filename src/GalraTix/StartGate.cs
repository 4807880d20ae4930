/*
 * A start gate: when a rigging object enters its trigger, it clicks the UI button named Rodeo,
 * raises gatePassed so RodeoStats starts timing, and hides itself.
 */
using Battlehub.RTHandles;
using System;
using System.Linq;
using UnityEngine;

namespace GalraTix
{
    public class StartGate : RodeoObject
    {
        public static event Action<StartGate> gatePassed;

        private void OnTriggerEnter(Collider other)
        {
            if (IsRiggingObject(other))
            {
                // FindObjectsOfType returns only active objects, so nothing is clicked if that
                // button is inactive.
                FindObjectsOfType<UnityEngine.UI.Button>().Where(x => x.gameObject.name == "Rodeo").FirstOrDefault()?.onClick.Invoke();

                gatePassed?.Invoke(this);

                gameObject.SetActive(false);
            }        
        }

        /// <summary>
        /// Checks the collider's own object and its direct parent only; a RiggingObject further up
        /// is not found.
        /// </summary>
        private bool IsRiggingObject(Collider other)
        {
            if (other.GetComponent<RiggingObject>() != null) 
            {
                return true;
            }
            
            if(other.transform.parent != null && other.transform.parent.GetComponent<RiggingObject>())
            {
                return true;
            }

            return false;
        }
    }
}
