/*
 * Whenever LVRodeoObjectManager reports that its rodeo objects are processed, adds a LiftableLoad
 * component to each remaining jobsite object. This makes ordinary scene objects liftable while
 * leaving pens, text, maps, ground, rodeo props and excluded descriptions alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace GalraTix
{
    public class LVObjectManager : MonoBehaviour 
    {
        /// <summary>
        /// Matched by exact runtime type, so subclasses of these types are not excluded.
        /// </summary>
        private static readonly List<Type> ExcludeTypes = new List<Type>
        {
            typeof(PenObjectLogic),
            typeof(TextObjectLogic),
            typeof(MapObjectLogic),
            typeof(GroundObjectLogic)
        };

        private static readonly List<string> ExcludeObjects = new List<string>
        {
            "LV Road"
        };

        private void OnEnable()
        {
            LVRodeoObjectManager.rodeoObjectsProcessed += ProcessJobsiteObjects;
        }

        private void OnDisable()
        {
            LVRodeoObjectManager.rodeoObjectsProcessed -= ProcessJobsiteObjects;
        }

        private void ProcessJobsiteObjects()
        {
            // Only direct children of "Jobsite" that are not excluded types and are not already
            // rodeo props. Any object without a parent is skipped.
            List<BasicObjectLogic> targetObjects = FindObjectsByType<BasicObjectLogic>(FindObjectsSortMode.None).ToList().Where(bol => !ExcludeTypes.Contains(bol.GetType())).Where(bol => bol.gameObject.GetComponent<RodeoObject>() == null).Where(bol => bol.transform.parent != null && bol.transform.parent.name == "Jobsite").ToList();
            // For each excluded name, removes only the first object whose Description contains it.
            // The break also leaves the foreach before the removal could invalidate its
            // enumerator, and objects without a Description are kept.
            for (int i = ExcludeObjects.Count - 1; i >= 0; --i)
            {
                foreach (BasicObjectLogic bol in targetObjects)
                {
                    if (bol.gameObject.GetComponent<Description>()?.description.Contains(ExcludeObjects[i]) == true)
                    {
                        targetObjects.Remove(bol);
                        break;
                    }
                }
            }
            foreach (BasicObjectLogic bol in targetObjects)
            {
                bol.gameObject.AddComponent<LiftableLoad>();
            }
        }
    }
}
