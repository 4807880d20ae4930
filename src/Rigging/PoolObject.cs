using System;
using UnityEngine;

namespace Rigging
{
    /// <summary>
    /// An object a pool hands out and takes back: when it is disabled (it, or the container it
    /// sits in) it runs the pool's return action once, and once it is enabled again it can be
    /// returned again.
    /// </summary>
    public class PoolObject : MonoBehaviour
    {
        private Action mReturnAction;
        private bool mReturned;

        public void SetReturnAction(Action aReturnAction)
        {
            mReturnAction = aReturnAction;
        }

        private void OnEnable()
        {
            mReturned = false;
        }

        private void OnDisable()
        {
            if (!mReturned && mReturnAction != null)
            {
                mReturned = true;
                mReturnAction();
            }
        }
    }
}
