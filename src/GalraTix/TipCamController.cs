/*
 * Keeps a camera rig at the boom tip of the active crane. When LVCranesManager reports an active
 * cab change, ChangeCrane parents the rig to the boom's "Sheave Joint", or to the sheave when that
 * joint is absent, and places it by positionOffset. Update then reapplies the offset each frame
 * along the cab's forward, up and right axes and keeps it facing negative cab right. SetOffset
 * takes effect from the next Update.
 */
using UnityEngine;

namespace GalraTix
{
    public class TipCamController : MonoBehaviour
    {
        [SerializeField] private Camera _camera;
        [SerializeField] private Vector3 positionOffset;

        private Transform activeSlewing;
        private LVCraneData data;

        void OnEnable()
        {
            LVCranesManager.activeCabChanged += ChangeCrane;
        }

        private void OnDisable()
        {
            LVCranesManager.activeCabChanged -= ChangeCrane;
        }

        // Update is called once per frame
        void Update()
        {
            // Nothing happens until a crane with a sheave has been accepted.
            if (data == null) { return; }

            // The look direction is negative CabRight whatever the position, so turning before
            // moving still faces the same way.
            transform.LookAt(-data.CabRight + transform.position, Vector3.up);
            // z is measured along CabForward from the parent hook, then y along world up and x
            // along CabRight.
            transform.position = transform.parent.position + positionOffset.z * data.CabForward;
            transform.position += Vector3.up * positionOffset.y + data.CabRight * positionOffset.x;
        }

        private void ChangeCrane(LVCraneData data)
        {
            // On a missing sheave the rig stays with the previous crane's data and parent.
            if (data.Sheave == null)
            {
                Debug.LogError($"No sheave to attach tip cam. {data.CraneDescription.make} {data.CraneDescription.model}", data.Base);
                return;
            }

            // The Sheave Joint under the boom (made with the rigging) is preferred over the sheave itself.
            var sheaveHook = data.Boom.GetChildByName("Sheave Joint", false)?.transform;

            if(sheaveHook == null)
            {
                sheaveHook = data.Sheave.transform;
            }

            this.data = data;
            activeSlewing = data.Slewing.transform;

            transform.SetParent(sheaveHook);
            // This uses the slewing axes, but Update replaces this placement on the next frame.
            transform.localPosition = Vector3.zero - positionOffset.z * activeSlewing.transform.right;
            transform.position += Vector3.up * positionOffset.y + activeSlewing.transform.forward * positionOffset.x;
            transform.LookAt(transform.position - data.CabRight, Vector3.up);
        }

        public void SetOffset(Vector3 offset)
        {
            positionOffset = offset;
        }
    }
}
