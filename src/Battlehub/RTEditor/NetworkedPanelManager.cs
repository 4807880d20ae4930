/*
 * Base for panels that sync their contents with a server through CommLineOut. Subclasses supply
 * the URI, the command name, the outgoing parameter and how incoming data is applied. Sending
 * posts the parameter and locks input by disabling the EventSystem and raising the shared
 * OnPanelLock event. A coroutine re-enables input after delayTime and re-selects the field that
 * had focus. Edits are batched into one post per frame through requestingNewData, and the
 * navigation methods either load a panel directly or send first and load it from the post's
 * callback.
 */
using System.Collections;
using TalraRix.Scripts;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using TMPro;
using NovaEditors;

namespace Battlehub.RTEditor
{
    public abstract class NetworkedPanelManager : PanelManager
    {
        [Header("Navigation")]
        [SerializeField] protected GameObject previousPanel;
        [SerializeField] protected GameObject nextPanel;

        [SerializeField] protected MenuPanelSelect PreviousPanel;
        [SerializeField] protected MenuPanelSelect NextPanel;

        public static UnityEvent OnPanelLock = new UnityEvent();

        private  static bool PanelLockEvent { get; set; } = false;
        private bool PanelIsLocked {get;set;}
        /// <summary>
        /// Set while an end-of-frame send is pending; see SendUpdatesAtEndOfFrame.
        /// </summary>
        protected bool requestingNewData;
        protected bool initialized;

        public abstract void UpdateMenu(AbstractParameter _abstractParameter);
        public abstract string GetURI();
        public abstract string GetCommandName();
        public abstract AbstractParameter GetUpdatedParameter();

        public virtual void Start()
        {
            // OnPanelLock is static, so every panel instance shares it, and each Start adds the
            // LockLoadingEffect listener to that same event.
            if (OnPanelLock == null) OnPanelLock = new UnityEvent();

            if (OnPanelLock != null)
            {
                var loadingEffect = GameObject.Find("LockLoadingEffect");
                if(null != loadingEffect)
                {
                    var eventListener = loadingEffect.GetComponentInChildren<InputLockEventListener>();
                    if(null != eventListener)
                    {
                        OnPanelLock.AddListener(eventListener.OnLockEvent);
                    }
                }
            }
        }

        public virtual void SendServerUpdates()
        {
            // A null URI means the panel has nothing to sync, so nothing is posted and input is
            // not locked.
            if (GetURI() == null)
            {
                return;
            }
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(GetURI(), GetUpdatedParameter(), null);
            // Without a callback, the only unlock is the delayed one started inside
            // LockInputFields.
            LockInputFields();
    
        }

        public virtual void SendServerUpdates(System.Action callback)
        {
            if (GetURI() == null)
            {
                return;
            }
            // Input is unlocked when the post completes and again by the forced unlock after
            // delayTime; the caller's callback runs after this unlock.
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(GetURI(), GetUpdatedParameter(), delegate
            {
                UnlockInputFields();
                callback?.Invoke();
            });
            LockInputFields();
        }


        public virtual void RefreshData()
        {
            if (GetURI() == null)
            {
                return;
            }
            // Posts the current values and then, as the post's callback, asks the server for fresh
            // data; this path does not lock input.
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(GetURI(), GetUpdatedParameter(), RequestServerUpdate);

        }

        public override void RequestServerUpdate()
        {
            if (GetURI() == null)
            {
                return;
            }
            // Input is unlocked right after the request is issued, not when the data arrives.
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(GetURI(), GetCommandName(), (System.Action)null);
            UnlockInputFields();
        }

        public virtual void RequestServerUpdate(System.Action callback)
        {
            if (GetURI() == null)
            {
                return;
            }
            // Unlike the parameterless overload, this one leaves input locking alone.
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(GetURI(), GetCommandName(), callback);
        }

        public void SendUpdatesAtEndOfFrame()
        {
            // Several edits in one frame start only one coroutine, and the flag stays set until
            // the post has gone out. For example, three fields finishing their edits in the same
            // frame give a single post.
            if (!requestingNewData)
            {
                StartCoroutine(WaitToSendRequest());
            }
            requestingNewData = true;
        }

        private IEnumerator WaitToSendRequest()
        {
            yield return new WaitForEndOfFrame();
            // The TopAndBottomBar flag is cleared before posting; FindObjectOfType has to find one
            // such object in the scene.
            FindObjectOfType<NovaEditors.TopAndBottomBar>().UpdatedSinceLastPost = false;
            SendServerUpdates();
            requestingNewData = false;
        }

        public void SendThenMoveTo(GameObject menuPrefab)
        {
            if (menuPrefab == null)
            {
                Debug.LogError("No menu prefab provided.", gameObject);
                return;
            }
            SendServerUpdates(delegate
            {
                GlobalSettings.MenusLibrary.LoadMenu(menuPrefab, false);
            });
        }

        public void SendThenMoveTo(MenuPanelSelect menuPanel)
        {
            if(menuPanel == null)
            {
                Debug.LogError("No menu prefab provided.", gameObject);
                return;
            }
            SendServerUpdates(delegate
            {
                menuPanel.LoadMenu();
            });
        }

        public void SendThenMoveToNext()
        {
            if (nextPanel == null && NextPanel == null)
            {
                Debug.LogError("There is no next panel assigned.");
                return;
            }
            // A nextPanel GameObject takes precedence; NextPanel is used only when nextPanel is
            // unset.
            if (nextPanel != null)
            {
                SendServerUpdates(delegate
                {
                    MoveToNext();
                });
            }
            else if(NextPanel != null)
            {
                SendThenMoveTo(NextPanel);
            }
        }

        public void MoveToNext()
        {
            if (nextPanel == null)
            {
                Debug.LogError("There is no next panel assigned.");
                return;
            }
            GlobalSettings.MenusLibrary.LoadMenu(nextPanel, false);
        }
        /// <summary>
        /// Same as MoveToNext except that LoadMenu receives true.
        /// </summary>
        public void MoveToNextFullScreen()
        {
            if (nextPanel == null)
            {
                Debug.LogError("There is no next panel assigned.");
                return;
            }
            GlobalSettings.MenusLibrary.LoadMenu(nextPanel, true);
        }

        public void SendThenMoveToPrev()
        {
            if (previousPanel == null)
            {
                Debug.LogError("There is no prev panel assigned.");
                return;
            }
            // With a null URI, SendServerUpdates would return without running its callback, so the
            // move is made directly here.
            if (GetURI() == null)
            {
                MoveToPrevious();
                return;
            }
            SendServerUpdates(delegate
            {
                MoveToPrevious();
            });
        }

        public void MoveToPrevious()
        {
            if (previousPanel == null)
            {
                Debug.LogError("There is no prev panel assigned.");
                return;
            }
            GlobalSettings.MenusLibrary.LoadMenu(previousPanel, false);
        }
        public void MoveToPreviousFullscreen()
        {
            if (previousPanel == null)
            {
                Debug.LogError("There is no prev panel assigned.");
                return;
            }
            GlobalSettings.MenusLibrary.LoadMenu(previousPanel, true);
        }



        /// <summary>
        /// Seconds ForceUnlockAfterDelay waits before re-enabling input.
        /// </summary>
        private float delayTime = 0.2f;

        public virtual void LockInputFields()
        {
            SaveFocusedInputField(); // 保存当前聚焦的输入框

            OnPanelLock?.Invoke(); // 加载动画触发
            var eventSystem = FindObjectOfType<EventSystem>();
            if (eventSystem != null)
            {
                eventSystem.enabled = false;
            }

            // Started on every lock, so input comes back after delayTime seconds even if no server
            // reply ever unlocks it.
            StartCoroutine(ForceUnlockAfterDelay());
        }

        public virtual void UnlockInputFields()
        {
            // The same OnPanelLock event fires on unlock as on lock, so listeners get one call for
            // each.
            OnPanelLock?.Invoke();
            var eventSystem = FindObjectOfType<EventSystem>();
            if (eventSystem != null)
            {
                eventSystem.enabled = true;
            }
        }

        /// <summary>
        /// After delayTime (0.2 seconds) input is re-enabled and the saved field re-selected; this
        /// runs for every lock, including ones a callback has already unlocked.
        /// </summary>
        private IEnumerator ForceUnlockAfterDelay()
        {
            yield return new WaitForSeconds(delayTime);

            UnlockInputFields();

            RestoreFocusedInputField(); // 恢复输入框的聚焦状态
        }



        private TMP_InputField focusedInputField; // 保存被聚焦的输入框

        private void SaveFocusedInputField()
        {
            TMP_InputField[] inputFields = FindObjectsOfType<TMP_InputField>();
            // Scans from the end of the array and keeps the first focused field found; if none is
            // focused, the field saved by an earlier lock is kept and re-selected later.
            for (int i = inputFields.Length - 1; i >= 0; i--)
            {
                if (inputFields[i].isFocused)
                {
                    focusedInputField = inputFields[i]; // 保存当前聚焦的输入框
                    return;
                }
            }
        }

        private void RestoreFocusedInputField()
        {
            if (focusedInputField != null)
            {
                focusedInputField.Select(); // 恢复聚焦状态
            }
        }
    }
}
