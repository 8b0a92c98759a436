/*
 * Runs a callback after a delay by starting a coroutine on one shared MonoBehaviour, so that
 * static code with no component of its own can schedule work. The instance is set in Awake, so a
 * call made before any Awake has run throws on a null instance, and each later Awake replaces the
 * earlier one.
 */
using UnityEngine;
using System.Collections;

public class KludgeYielder : MonoBehaviour
{
    private static KludgeYielder instance; // there can be only one!

	public delegate void KludgeYieldDelegateNoParams();
    public delegate void KludgeYieldDelegateWithParams(object[] delegateParams);


    private void Awake()
    {
        instance = this;
    }
    
    public static void KludgeYield(KludgeYieldDelegateNoParams returnMethod, float delayTime)
    {
        instance.StartCoroutine(instance.KludgeYield_Instance(returnMethod, delayTime));
    }

    public static void KludgeYield(KludgeYieldDelegateWithParams returnMethod, object[] methodParams, float delayTime)    
    {
        instance.StartCoroutine(instance.KludgeYield_Instance(returnMethod, methodParams, delayTime));
    }
	
    private IEnumerator KludgeYield_Instance(KludgeYieldDelegateNoParams returnMethod, float delayTime)
    {
        // WaitForSeconds counts scaled time, and the callback never runs if the host GameObject is
        // deactivated or destroyed first.
        yield return new WaitForSeconds(delayTime);

        returnMethod();
    }


    private IEnumerator KludgeYield_Instance(KludgeYieldDelegateWithParams returnMethod, object[] methodParams, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        returnMethod(methodParams);
    }
}
