/*
 * Adapts the action button interface to inspector-assigned UnityEvents: toggle, start and cancel
 * each fire their own event, while the completion callback is stored on and read from the
 * serialized completion handler.
 */
using UnityEngine;
using Sirenix.Serialization;
using Sirenix.OdinInspector;
using Battlehub.RTHandles;
using UnityEngine.Events;

public class ActionButtonBridge : SerializedMonoBehaviour, IHaveActionButton
{
   [OdinSerialize]
   private ICompleteAction ActionManager;
   public System.Action ActionComplete { get => ActionManager.ActionComplete; set=> ActionManager.ActionComplete = value; }
   
   
   public UnityEvent ToggleEvent;
   public UnityEvent StartEvent;
   public UnityEvent CancelEvent;
   
   
   public void CancelAction()
   {
      CancelEvent?.Invoke();
   }

   public void StartAction()
   {
      StartEvent?.Invoke();
   }

   public void ToggleAction()
   {
      ToggleEvent?.Invoke();
   }
   
}
