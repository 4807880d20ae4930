/*
 * Base for crane movement parts: it holds the crane ID, which is -1 until SetCraneID, and an
 * identity control curve, while subclasses supply Move and may override UpdateData and Stop, which
 * do nothing here.
 */
using UnityEngine;

namespace GalraTix
{
    public abstract class CraneControl : MonoBehaviour
    {
        protected int craneID = -1;
        protected ControlCurve controlCurve = new ControlCurve();
        public abstract void Move(float sensitivity);
        protected virtual void UpdateData(int craneID, MyCraneDetailsParameter craneData)
        {
            if(this.craneID != craneID)
            {
                return;
            }
        }
        
        public virtual void Stop()
        {

        }

        public void SetCraneID(int craneID)
        {
            this.craneID = craneID;
        }

        public int GetCraneID()
        {
            return craneID;
        }
    }
}
