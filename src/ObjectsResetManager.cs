/*
 * Declares an empty singleton component with no state or behaviour.
 */
using UnityEngine;
public class ObjectsResetManager : SingletonForScripts<ObjectsResetManager>
{	
}
