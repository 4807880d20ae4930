/*
 * Base class for the top-bar dropdown menus. The menu button toggles menuContainer with a short
 * clip-mask fade. Each toggle raises the static MenuButtonClicked, and every other subscribed menu
 * then hides its container at once, so only one dropdown stays open. While open, a menu listens to
 * InputManager.OnPostClick and closes on any click outside its own hierarchy.
 */
using System;
using System.Collections;
using NovaSamples.UIControls;
using UnityEngine;

namespace NovaEditors
{
    public abstract class TopMenu : MonoBehaviour
    {
        public static event Action<TopMenu> MenuButtonClicked;

        [SerializeField]
        protected Button menuButton;

        [SerializeField]
        protected GameObject menuContainer;

        protected Nova.ClipMask clipMask;

        protected Nova.AnimationHandle fadeIn;

        protected Nova.AnimationHandle fadeOut;

        /// <summary>
        /// Derived menus that declare their own OnEnable or OnDisable hide these methods and must
        /// call them through base.
        /// </summary>
        protected void OnEnable()
        {
            clipMask = menuContainer.GetComponent<Nova.ClipMask>();
            menuButton.Clicked += ToggleMenu;
            MenuButtonClicked += MenuOpened;
        }

        protected void OnDisable()
        {
            menuButton.RemoveAllClickListeners();
        }

        protected void ToggleMenu()
        {
            if (menuContainer.activeSelf) CloseMenu();
            else OpenMenu();

            MenuButtonClicked?.Invoke(this);
        }

        protected void OpenMenu()
        {
            // The argument to Run is the fade duration of 0.1 s. The container is shown right
            // after the fade starts.
            fadeIn = new FadeIn(clipMask).Run(.1f);
            menuContainer.SetActive(true);
            InputManager.OnPostClick += ListenToClicks;
        }

        /// <summary>
        /// A null block means the click hit no UI block. A block whose nearest TopMenu is another
        /// menu, or none at all, also closes this one.
        /// </summary>
        private void ListenToClicks(Nova.UIBlock block)
        {
            if (block == null)
            {
                CloseMenu();
                return;
            }
            if (block.GetComponentInParent<TopMenu>() != this)
                CloseMenu();
        }

        protected void CloseMenu()
        {
            // Unsubscribes first so that clicks during the fade-out are ignored.
            InputManager.OnPostClick -= ListenToClicks;
            StartCoroutine(FadeOutAndClose());
        }

        private IEnumerator FadeOutAndClose()
        {
            // While the app is quitting or scenes are changing, the coroutine stops before fading,
            // and the container stays active.
            if (Utilities.appIsQuitting || Utilities.changingScenes) yield break;
            fadeOut = new FadeOut(clipMask).Run(.1f);
            yield return new WaitUntil(() => fadeOut.IsComplete());
            menuContainer.SetActive(false);
        }

        protected void MenuOpened(TopMenu menuOpened)
        {
            if (menuOpened != this && menuContainer != null)
                menuContainer.SetActive(false);
        }

        private struct FadeOut : Nova.IAnimation
        {
            public Nova.ClipMask clipMask;

            public FadeOut(Nova.ClipMask clipMask)
            {
                this.clipMask = clipMask;
                var startTint = clipMask.Tint;
                startTint.a = 1;
            }
            public void Update(float percentDone)
            {
                var tint = clipMask.Tint;
                // Alpha falls linearly: at 0.25 done it is 0.75.
                tint.a = 1 - percentDone;
                clipMask.Tint = tint;
            }
        }

        private struct FadeIn : Nova.IAnimation
        {
            public Nova.ClipMask clipMask;

            public FadeIn(Nova.ClipMask clipMask)
            {
                this.clipMask = clipMask;
                var startTint = clipMask.Tint;
                startTint.a = 0;
            }
            public void Update(float percentDone)
            {
                var tint = clipMask.Tint;
                // Alpha rises with progress: halfway through it is 0.5.
                tint.a = percentDone;
                clipMask.Tint = tint;
            }
        }
    }
}
