/*
 * Each frame, destroys its own game object once it has had at least one child and then lost them
 * all.
 */
using UnityEngine;

public class RiggingPlaceHolderSnapSphere : MonoBehaviour {
    
    private bool hasChildren = false;

    private void Update() {

        if (!hasChildren && transform.childCount > 0) {
            hasChildren = true;
        }

        // A sphere that never had a child stays.
        if (hasChildren && transform.childCount == 0) {
            Destroy(gameObject);
        }
    }
}
