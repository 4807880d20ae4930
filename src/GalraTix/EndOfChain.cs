/*
 * Records the chain end's height when enabled. When the end stops touching FillHole or
 * BaseTerrain, it waits 0.1 seconds and raises endOfChainOffGround if it is then more than 0.025
 * units above that height.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GalraTix
{
    public class EndOfChain : MonoBehaviour
    {
        private float tolerance = .025f;
        private float startHeight;
        public static event Action<EndOfChain> endOfChainOffGround;
        private void OnEnable()
        {
            startHeight = transform.position.y;
        }

        void OnCollisionExit(Collision collision)
        {
            if(collision.gameObject.name == "FillHole" || collision.gameObject.name == "BaseTerrain")
            {
                StartCoroutine(DelayHeightCheck());
            }
        }

        private IEnumerator DelayHeightCheck()
        {
            yield return new WaitForSeconds(.1f);
            // Example: if the end was enabled at y = 1.0, the event fires only when y exceeds
            // 1.025.
            if(transform.position.y > startHeight + tolerance)
            {
                endOfChainOffGround?.Invoke(this);
            }
        }

    }
}
