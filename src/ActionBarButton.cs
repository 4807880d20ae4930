/*
 * Links a button to a serialized action handler: clicking toggles the handler's action, the
 * handler's completion resets the sibling button indicator, and the cancel hotkey asks the handler
 * to cancel. All three links are made on enable and removed on disable, so Awake must have fetched
 * the components and created the input actions first.
 */
using NovaSamples.UIControls;
using Sirenix.OdinInspector;
using UnityEngine.InputSystem;
using Sirenix.Serialization;
using NovaEditors;
using UnityEngine;

public class ActionBarButton: SerializedMonoBehaviour
{
   private Button button;
   private ButtonIndicator buttonIndicator;
   [OdinSerialize]
   private IHaveActionButton ActionManager;
   
   private HotKeyInputActions action;
   void Awake()
   {
      button = GetComponent<Button>();
      buttonIndicator = GetComponent<ButtonIndicator>();
      // Each button gets its own input actions instance, so enabling or disabling its cancel
      // action works on this instance only.
      action = new HotKeyInputActions();
   }

   private void OnEnable()
   {
      
      button.Clicked += ActionManager.ToggleAction;

      ActionManager.ActionComplete += buttonIndicator.Reset;
      
      action._3DLP.CancelAction.started += CancelAction;
      
      action._3DLP.CancelAction.Enable();

   }
   
   private void OnDisable()
   {
      button.Clicked -= ActionManager.ToggleAction;
      
      ActionManager.ActionComplete -= buttonIndicator.Reset;
      
      action._3DLP.CancelAction.started -= CancelAction;

      action._3DLP.CancelAction.Disable();
   }
   
   
   
   private void CancelAction(InputAction.CallbackContext context)
   {
      ActionManager.CancelAction();
   }
   
   
   
   
}
