/*
 * Empty serializable base class that every parameter payload type shown derives from.
 */
using System;
using Sirenix.OdinInspector;
[Serializable]
public class AbstractParameter
{

}
