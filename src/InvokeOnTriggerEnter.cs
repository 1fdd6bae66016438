/*
 * Calls a method chosen by name, using reflection, when another collider enters this trigger. The
 * type is resolved from targetClass by Type.GetType. A static method is called on no object, while
 * an instance method is called on the component of that class found on targetObject or, if that is
 * unset, on the entering collider's GameObject.
 */
using System;
using System.Reflection;
using UnityEngine;

public class InvokeOnTriggerEnter : MonoBehaviour
{
    [Tooltip("The GameObject on which the target component exists. If left blank, the GameObject the other collider is on is assumed.")]
    public Transform targetObject;
    [Tooltip("If static, the class the action belongs to. Otherwise the component on the target GameObject the action belongs to.")]
    public string targetClass;
    [Tooltip("The function to be called.")]
    public string action;
    public bool destroyAfter = false;
    [Tooltip("Whether or not the action is static.")]
    public bool isStatic = true;

    public void OnTriggerEnter(Collider other)
    {
        // Only public members match, and FlattenHierarchy lets inherited static methods be found
        // too.
        var flags = BindingFlags.Public
            | BindingFlags.FlattenHierarchy
            | (isStatic ? BindingFlags.Static : BindingFlags.Instance);


        var type = Type.GetType(targetClass);

        // A missing type, method or component ends the call quietly, and the object is destroyed
        // only after an invocation.
        if (type != null)
        {
            var method = type.GetMethod(action, flags);

            if (method != null)
            {
                if (isStatic)
                {
                    // An empty argument array means the method must take no parameters.
                    method.Invoke(null, new object[0]);

                    if (destroyAfter)
                    {
                        Destroy(gameObject);
                    }
                }
                else
                {
                    Component target;
                    if (targetObject != null)
                    {
                        target = targetObject.GetComponent(targetClass);
                    }
                    else
                    {
                        target = other.gameObject.GetComponent(targetClass);
                    }

                    if (target != null)
                    {
                        method.Invoke(target, new object[0]);

                        if (destroyAfter)
                        {
                            Destroy(gameObject);
                        }
                    }
                }
            }
        }

    }

}
