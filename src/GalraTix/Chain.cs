/*
 * Turns a chain's children into a free-hanging physics chain: ProcessChain fixes the child named
 * Top to the parent's Rigidbody, records every ChainLink child, marks the last one with
 * EndOfChain, and detaches the links from this transform one frame later. While the runtime
 * selection tool drags the chain, the links are put back under it so they move with it, and they
 * are released again on drop.
 */
using Battlehub.RTHandles;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GalraTix
{
    public class Chain : MonoBehaviour
    {

        private List<GameObject> chainLinks = new List<GameObject>();
        private void OnEnable()
        {
            RuntimeSelectionComponent.selectionBeforeDrag += ReParentLinks;
            RuntimeSelectionComponent.selectionOnDrop += UnParentLinks;
        }
        private void OnDisable()
        {
            RuntimeSelectionComponent.selectionBeforeDrag -= ReParentLinks;
            RuntimeSelectionComponent.selectionOnDrop -= UnParentLinks;

            // Detached links no longer follow this object's lifetime, so they are destroyed here
            // explicitly.
            for(int i = 0; i < chainLinks.Count; ++i)
            {
                Destroy(chainLinks[i]);
            }
        }
        public void ProcessChain()
        {
            chainLinks.Clear();
            foreach (Transform child in transform)
            {
                if(child.name.Equals("Top"))
                {
                    FixedJoint joint = child.gameObject.AddComponent<FixedJoint>();
                    joint.connectedBody = transform.parent.GetComponent<Rigidbody>();
                }
                else if (child.name.Contains("ChainLink"))
                {
                    chainLinks.Add(child.gameObject);
                }
            }
            // Expects at least one ChainLink child; the last one in hierarchy order becomes the
            // end that reports lifting off the ground.
            chainLinks[chainLinks.Count - 1].AddComponent<EndOfChain>();
            StartCoroutine(UnParentLinksDelayed());
        }

        private IEnumerator UnParentLinksDelayed()
        {
            yield return null;
            UnParentLinks();
        }

        private void UnParentLinks(GameObject[] obj)
        {
            UnParentLinks();
        }
        private void ReParentLinks(GameObject[] obj)
        {
            ReParentLinks();
        }

        private void UnParentLinks()
        {
            chainLinks.ForEach(x => x.transform.SetParent(null));
        }

        private void ReParentLinks()
        {
            chainLinks.ForEach(x => x.transform.SetParent(transform));
        }
    }
}
