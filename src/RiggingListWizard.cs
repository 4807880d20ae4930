using UnityEngine; public class RiggingListWizard : MonoBehaviour
{
}
