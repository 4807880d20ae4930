/*
 * Animates a Nova UI button between a resting state and a popped-out state. A click grows the
 * block to finalSize and moves it by finalOffset, and a second click returns it to its original
 * width at the origin. A static event shared by all indicators makes one that slides out pull back
 * its enabled siblings under the same parent. Each animation runs for 0.1 seconds, and disabling
 * an indicator slides it back in.
 */
using Nova;
using NovaSamples.UIControls;
using System;
using UnityEngine;

namespace NovaEditors
{
    public class ButtonIndicator : MonoBehaviour
    {
        /// <summary>
        /// This is the popped-out size; both width and height are set to it.
        /// </summary>
        [SerializeField] float finalSize = 50f;
        [SerializeField] Vector2 finalOffset = new Vector2(10f, 0f);

        AnimationHandle animationHandle;

        UIBlock block;
        Button button;
        /// <summary>
        /// The width captured in Awake is the resting size for both axes, since the pop-in
        /// animation applies it to X and Y alike.
        /// </summary>
        float startSize;

        public bool IsOut
        {
            get
            {
                return isOut;
            }
        }
        bool isOut = false;

        /// <summary>
        /// Because the event is static, one invocation reaches every enabled indicator whatever its
        /// parent; ButtonToggled filters by parent.
        /// </summary>
        public static event Action<ButtonIndicator> buttonToggled = null;


        private void Awake()
        {
            block = GetComponent<UIBlock>();
            button = GetComponent<Button>();
            startSize = block.Size.Value.x;
        }

        private void OnEnable()
        {
            button.Clicked += ButtonClicked;
            buttonToggled += ButtonToggled;
        }

        private void OnDisable()
        {
            button.Clicked -= ButtonClicked;
            buttonToggled -= ButtonToggled;
            Reset();
        }

        public void Reset()
        {
            SlideIn();
        }

        /// <summary>
        /// Whether the block is in or out is read from its current position, not isOut. With
        /// finalOffset (10, 0), a popped-out block sits at X 10 &gt; 0, so a click slides it in; at
        /// X 0 the click slides it out. An offset with no positive component always leads to
        /// SlideOut.
        /// </summary>
        void ButtonClicked()
        {
            // depending on offset, check block position in x &y 
            if (block.Position.X.Value > 0 && finalOffset.x > 0)
            {
                SlideIn();
            }
            else if(block.Position.Y.Value > 0 && finalOffset.y > 0)
            {
                SlideIn();
            }
            else
            {
                SlideOut();
            }
        }

        public void SlideOut()
        {        
            animationHandle = new PopOutAnimation(block, finalSize, finalOffset).Run(0.1f);
            // Siblings are notified before isOut is set; listeners ignore the sender, so this
            // order does not affect the sender's state.
            buttonToggled?.Invoke(this);
            isOut = true;
        }


        void SlideIn()
        {
            animationHandle = new PopInAnimation(block, startSize).Run(0.1f);
            isOut = false;
        }

        void ButtonToggled(ButtonIndicator indicator)
        {
            // Every other sibling under the same parent slides in, even one already in, which
            // restarts a 0.1 s animation to the same state.
            if(indicator == this || indicator.transform.parent != transform.parent)
            {
                return;
            }
            SlideIn();
        }



        /// <summary>
        /// The current width is taken at construction. For example, going from 30 to 50,
        /// percentDone 0.5 gives a size of 40, while the position moves from zero toward the offset
        /// whatever it was before.
        /// </summary>
        struct PopOutAnimation : IAnimation
        {
            public UIBlock block;
            public float finalSize;

            float startSize;
            Vector2 offset;

            public PopOutAnimation(UIBlock block, float finalSize, Vector2 offset)
            {
                this.block = block;
                this.finalSize = finalSize;

                startSize = block.Size.Value.x;
                this.offset = offset;
            }

            public void Update(float percentDone)
            {
                float diff = finalSize - startSize;

                block.Size.Value = new Vector3(startSize + diff * percentDone, startSize + diff * percentDone, 0);
                block.Position.Value = offset * percentDone;
            }
        }

        /// <summary>
        /// This reverses PopOutAnimation: the size moves from the current width to finalSize, here
        /// the resting width, and the position shrinks linearly from its current value to zero.
        /// </summary>
        struct PopInAnimation : IAnimation
        {
            public UIBlock block;
            public float finalSize;

            float startSize;
            Vector2 startOffset;


            public PopInAnimation(UIBlock block, float finalSize)
            {
                this.block = block;
                this.finalSize = finalSize;

                startSize = block.Size.Value.x;
                startOffset = (Vector2)block.Position.Value;
            }
            public void Update(float percentDone)
            {
                float diff = finalSize - startSize;

                block.Size.Value = new Vector3(startSize + diff * percentDone, startSize + diff * percentDone, 0);
                block.Position.Value = startOffset * (1 - percentDone);
            }
        }
    }
}
