/*
 * Places a HUD beside the active crane's seat whenever the active cab changes, listening to that
 * event only while enabled. The HUD is parented to the seat, offset to its left and upward by the
 * serialized distances, and turned to face horizontally away from the seat.
 */
using UnityEngine;

namespace GalraTix
{
    public class VRHUD : MonoBehaviour
    {
        [SerializeField] float horizontalOffset = 0.6f;
        [SerializeField] float verticalOffset = 0.6f;

        private void OnEnable()
        {
            LVCranesManager.activeCabChanged += PlaceHUDInCab;
        }

        private void OnDisable()
        {
            LVCranesManager.activeCabChanged -= PlaceHUDInCab;
        }

        private void PlaceHUDInCab(LVCraneData myCraneData)
        {
            if (myCraneData.Seat == null)
                Debug.LogError("No cab found.", myCraneData.gameObject);

            Transform cab = myCraneData.Seat?.transform;

            // Without a seat the HUD keeps its current parent and pose.
            if (cab == null)
            {
                Debug.LogError("No seat found, can't place VR HUD.", myCraneData.gameObject);
                return;
            }

            transform.SetParent(cab);
            // For example, with both offsets at 0.6, the HUD sits 0.6 units to the seat's left and
            // 0.6 units above it.
            transform.position = cab.position - cab.right * horizontalOffset + cab.up * verticalOffset;

            Vector3 center = transform.position - new Vector3(cab.position.x, transform.position.y, cab.position.z);
            transform.LookAt(center + transform.position);
        }
    }
}
