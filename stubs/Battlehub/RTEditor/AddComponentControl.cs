// Stand-in for Battlehub.RTEditor.AddComponentControl (runtime-editor asset): the inspector's add-component picker; reports the type picked.
using System;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class AddComponentControl : MonoBehaviour
    {
        public event Action<Type> ComponentSelected;
    }
}
